/*
 * Checks how view menu items and annotation data show up on the board, in the tree and in the info
 * and annotation panes. Helpers read real stones and visible move numbers from the board items.
 * The tests use SGF strings, data/all.sgf and a tree built in code, then switch options or nodes
 * and compare text forms of what is shown.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Velrelin.GoGame.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Single throws unless exactly one real stone stands at the coordinates. Shadow stones at
        /// the same point are ignored.
        /// </summary>
        static GoStone Stone(App app, string coordinates)
        {
            return app.Board.Items.OfType<GoStone>().Single(s => s.ItemType == GoItemType.Real && s.CoordinateText == coordinates);
        }

        /// <summary>
        /// Only stones with visible numbers count. Sorting makes the result independent of board
        /// item order.
        /// </summary>
        static string Numbers(App app)
        {
            return string.Join(" ", app.Board.Items.OfType<GoStone>().Where(s => s.NumberVisible).Select(s => s.Number).OrderBy(n => n));
        }

        [Fact]
        public void ViewOptionsChangeTheBoardAndTheTree()
        {
            using (App app = new App())
            {
                app.Import("(;SZ[9];B[cc];W[dd];B[ee];W[ff])");
                app.Key(Keys.End);
                // The last move, F4, carries a circle marker until the option is turned off.
                Assert.IsType<GoCircleMarker>(Stone(app, "F4").Marker);
                app.Click("miMarkLastStone");
                Assert.Null(Stone(app, "F4").Marker);

                Assert.Equal("", Numbers(app));
                app.Click("miShowNumbers");
                Assert.Equal("1 2 3 4", Numbers(app));
                // The Last 2 option numbers only the two newest moves, 3 and 4, out of four.
                app.Click("miLast2");
                Assert.Equal("3 4", Numbers(app));
                app.Click("miLastAll");
                Assert.Equal("1 2 3 4", Numbers(app));

                app.Click("miShowCoordinates");
                Assert.False(app.Board.ShowCoordinates);
                // With coordinates hidden, the board uses an indent factor of 0.5.
                Assert.Equal(0.5f, app.Board.IndentFactor);

                app.Click("miHideMoveCoordinates");
                // Trim lets the check ignore whatever separators stay when every node text is
                // blank.
                Assert.Equal("", app.Nodes.Trim());
                app.Click("miHideMoveCoordinates");
                Assert.Equal("C7 D6 E5 F4", app.Nodes);
            }
        }

        [Fact]
        public void AnnotationPaneShowsGradesCommentsAndMarkersOfEachNode()
        {
            using (App app = new App())
            {
                app.Sheet.ImportSgf("data/all.sgf");
                // Selects each tree node in order, drops the "Unknown> " author prefix and
                // trailing newlines, and joins the results with "|". Empty parts are nodes without
                // annotations.
                string panes = string.Join("|", app.Tree.VertNodes.ToList().Select(n => { app.Select(n); return app.Annotation.Replace("Unknown> ", "").TrimEnd('\n'); }));
                Assert.Equal("|Very Bad||Good|Very Even|Doubtful|Good for Black|Interesting|Very Good for White\ninteresting move"
                    + "|Bad|Hotspot|Very Good|Very Unclear position||main line", panes);

                app.Select(app.Node(2));
                Assert.Equal("Circle A9,Cross B9,Rectangle C9,Triangle D9,Territory E9,Territory F9,Diamond H9,Label J9", string.Join(",", app.Items().Where(i => !i.StartsWith("B ") && !i.StartsWith("W "))));
                // The single selection at point (6, 0) is G9, the one spot on the top row left
                // without a marker.
                Assert.Equal(new Point(6, 0), app.Board.Selections.Single().Single());
                app.Select(app.Node(12));
                Assert.Equal("Line A9,Arrow J1", string.Join(",", app.Items().Where(i => !i.StartsWith("B ") && !i.StartsWith("W "))));
            }
        }

        [Fact]
        public void EveryMoveStartsAtItsFirstAnnotation()
        {
            using (App app = new App())
            {
                GoTree tree = new GoTree(9);
                tree.Root.AddLeaf(new GoTreeInfo(tree.Root));
                GoTreeMove move = new GoTreeMove(tree.Root, GoItemSide.Black, new Point(2, 2));
                // A null author is shown as "Unknown" in the pane.
                move.AddAnnotation(new GoTreeAnnotation(null, SgfAnnotation.Good, SgfEmphasize.Simple, "first"));
                move.AddAnnotation(new GoTreeAnnotation(null, SgfAnnotation.Bad, SgfEmphasize.Simple, "second"));
                tree.Root.AddLeaf(move);
                tree.Root.AddLeaf(new GoTreeMove(tree.Root, GoItemSide.White, new Point(3, 3)));
                app.Sheet.InitGoTree(tree);
                app.Click("btnEditMode");
                app.Select(app.Node(1));
                Assert.Equal("Unknown> Good\nUnknown> first\n", app.Annotation);
                app.Click("btnNextAnnotation");
                Assert.Equal("Unknown> Bad\nUnknown> second\n", app.Annotation);
                Assert.True(app.Enabled("btnPrevAnnotation"));
                app.Click("btnPrevAnnotation");
                Assert.Equal("Unknown> Good\nUnknown> first\n", app.Annotation);
                // This leaves the first move on its second annotation before moving on.
                app.Click("btnNextAnnotation");

                app.Key(Keys.Down);
                app.Click("btnMarkers");
                // Previous is disabled on the next move, so it starts at its own first annotation
                // and does not inherit the index.
                Assert.False(app.Enabled("btnPrevAnnotation"));
                app.ClickBoard("A1");
                // The click at A1 is stored as a marker in that move's only annotation. Point (0,
                // 8) is the bottom-left corner of a 9x9 board.
                GoTreeMove next = (GoTreeMove)GoTreeBranch.GetLeaf(app.Node(2).LeafPath);
                Assert.Equal(new Point(0, 8), next.Annotations.Single().Markers.Single().Position);
                Assert.Contains("Circle A1", app.Items());
            }
        }

        [Fact]
        public void InfoPaneAndBoardTitleFollowTheLastInfoNode()
        {
            using (App app = new App())
            {
                app.Import("(;SZ[9]PB[Kato]BR[3d]BT[East]PW[Lee]WR[5d]WT[West]RE[W+R]HA[0]KM[6.5]TM[3600]RU[Japanese]"
                    + "EV[Cup]DT[2026-12-01]PC[Seoul];B[cc];PW[Park])");
                // The title is built from the player names and ranks in the first info node.
                Assert.Equal("Kato (3d) - Lee (5d)", app.BoardTitle);
                Assert.Equal("Black Player: Kato (3d)\nBlack Team Name: East\nWhite Player: Lee (5d)\nWhite Team Name: West\n"
                    + "Result: W+R\nHandicap: 0\nKomi: 6.5\nTime Limit: 3600\nRules: Japanese\nEvent: Cup\nDate: 2026-12-01\nPlace: Seoul\n", app.Info);
                app.Key(Keys.End);
                // The info node at the end replaces the earlier one. It names only White, so Black
                // shows as "?" and the pane lists just that one field.
                Assert.Equal("? - Park", app.BoardTitle);
                Assert.Equal("White Player: Park\n", app.Info);
            }
        }
    }
}
