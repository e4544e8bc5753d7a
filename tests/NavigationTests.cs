/*
 * Drives the Go application through its keyboard, mouse, menu and tree-node handlers and checks
 * the resulting stones, captures and node lists. Each test builds its own App, loads a record from
 * an SGF string or data/all.sgf, moves the current node, and reads the board back as text. Stone
 * lists run from the top row down and from left to right, so "W A9 B B9" puts A9 first. The
 * variation tests build on each other inside one method, so every step expects the line chosen by
 * the step before it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Velrelin.GoGame.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void SteppingShowsEachPositionWithItsCaptures()
        {
            using (App app = new App())
            {
                app.Import("(;SZ[9];B[ba];W[aa];B[ab];W[ee])");
                // SGF "ba" is column b in top row a, which is B9 on a 9x9 board.
                Assert.Equal("B9 A9 A8 E5", app.Nodes);
                app.Select(app.Node(0));
                Assert.Equal("B B9", app.Stones());
                app.Key(Keys.Down);
                Assert.Equal("W A9 B B9", app.Stones());
                // S moves forward like Down. The black move at A8 takes the last liberty of the
                // white stone at A9, so Black is credited with one capture.
                app.Key(Keys.S);
                Assert.Equal("B B9 B A8", app.Stones());
                Assert.Equal("[ 1 - 0 ]", app.Caps);
                // Stepping back with W puts A9 back on the board and lowers the capture count to
                // zero again.
                app.Key(Keys.W);
                Assert.Equal("W A9 B B9", app.Stones());
                Assert.Equal("[ 0 - 0 ]", app.Caps);
                app.Key(Keys.End);
                Assert.Equal("B B9 B A8 W E5", app.Stones());
                app.Key(Keys.Home);
                Assert.Equal("B B9", app.Stones());
                // A wheel delta of -120 is one notch toward the reader. From the first move it
                // advances to the second, like Down.
                App.Call(app.Tree, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                App.Pump();
                Assert.Equal("W A9 B B9", app.Stones());
                // Jumping straight to the third node still shows the A9 capture, so captures are
                // worked out from the record and not only from stepwise moves.
                app.Select(app.Node(2));
                Assert.Equal("B B9 B A8", app.Stones());
                Assert.Equal("[ 1 - 0 ]", app.Caps);
            }
        }

        /// <summary>
        /// In the first case Black A9 has no liberty when played. White B9+C9 and White A8 are
        /// removed first, which gives three captures and frees A9. In the second case no white
        /// stone loses its last liberty, so Black A9 itself is removed and White gets the point. In
        /// the third case only White B9 is taken, and A8 survives on its liberty at A7.
        /// </summary>
        [Theory]
        [InlineData("(;SZ[9]AB[da][bb][cb][ac]AW[ba][ca][ab];B[aa])", "B A9 B D9 B B8 B C8 B A7", "[ 3 - 0 ]")]
        [InlineData("(;SZ[9]AW[ba][ab];B[aa])", "W B9 W A8", "[ 0 - 1 ]")]
        [InlineData("(;SZ[9]AB[ca][bb]AW[ba][ab];B[aa])", "B A9 B C9 W A8 B B8", "[ 1 - 0 ]")]
        public void Rules_GroupsWithoutLibertiesLeaveTheBoardOpponentFirst(string sgf, string stones, string caps)
        {
            using (App app = new App())
            {
                app.Import(sgf);
                app.Select(app.Node(1));
                Assert.Equal(stones, app.Stones());
                Assert.Equal(caps, app.Caps);
            }
        }

        [Fact]
        public void VariationsNodeMainVariationNodeAndArrowKeys()
        {
            using (App app = new App())
            {
                app.Sheet.ImportSgf("data/all.sgf");
                app.Select(app.Node(13));
                GoVariationsNode variations = app.Node(13).Variations;
                Assert.Equal("Variations", variations.Text);
                app.Key(Keys.Right);
                app.Get<RichTextBox>("txtAnnotation").Focus();
                app.Click("btnEditMode");
                // The handler is registered before the click that opens the dialog.
                App.OnDialog<EditAnnotatorsForm>(f => App.Press(f, "btnOK"));
                app.Click("btnEditAnnotators");
                // Neither the Right key nor the annotators dialog moves the tree selection off
                // node 13.
                Assert.Same(app.Node(13), app.Tree.CurrentNode);
                app.Click("btnEditMode");

                app.Select(variations);
                // Choosing the variations node removes it and plays the alternative E6 in place of
                // node 13. The former move, D5, is kept as MainVariation.
                App.Call(variations, "OnClick", EventArgs.Empty);
                App.Pump();
                Assert.True(variations.IsDisposed);
                Assert.True(app.Tree.CurrentNode.Focused);
                Assert.Equal("E6", app.Node(13).Text);
                Assert.Contains("B E6", app.Stones());
                Assert.Equal("D5", app.Node(13).MainVariation.Text);
                // Left and Right switch between the shown move and its main-variation node.
                app.Key(Keys.Left);
                Assert.Same(app.Node(13).MainVariation, app.Tree.CurrentNode);
                app.Key(Keys.Right);
                Assert.Same(app.Node(13), app.Tree.CurrentNode);

                // Choosing the main-variation node brings D5 back and removes that node. The
                // variations node returns, so it can be right-clicked next.
                App.Call(app.Node(13).MainVariation, "OnClick", EventArgs.Empty);
                App.Pump();
                Assert.Equal("D5", app.Node(13).Text);
                Assert.Null(app.Node(13).MainVariation);

                App.Call(app.Node(13).Variations, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                ContextMenuStrip menu = App.Get<ContextMenuStrip>(app.Tree, "variationsMenu");
                // The context menu lists only the moves other than the one shown.
                Assert.Equal("E6", string.Join(",", menu.Items.Cast<ToolStripItem>().Select(i => i.Text)));
                App.Call(menu, "OnItemClicked", new ToolStripItemClickedEventArgs(menu.Items[0]));
                App.Pump();
                Assert.Equal("E6", app.Node(13).Text);
                app.Select(app.Node(14));
                Assert.Equal("Unknown> second line\n", app.Annotation);
            }
        }

        [Fact]
        public void ShadowVariationsFollowTheClickedStone()
        {
            using (App app = new App())
            {
                app.Sheet.ImportSgf("data/all.sgf");
                app.Select(app.Node(13));
                App.Call(app.Form, "OnActivated", EventArgs.Empty);
                // Ctrl+V shows the alternatives at this node as shadow stones.
                app.Key(Keys.Control | Keys.V);
                Assert.Equal("B E6", app.Stones(GoItemType.Shadow));

                // Clicking a shadow stone plays that line, and the move it replaced becomes the
                // shadow.
                app.ClickBoard("E6");
                Assert.Equal("E6", app.Node(13).Text);
                Assert.Equal("B D5", app.Stones(GoItemType.Shadow));
            }
        }

        [Fact]
        public void Rules_ANewMoveAtATakenPlaceIsASecondLineAfterTheMainOne()
        {
            using (App app = new App())
            {
                app.Menu("miNew9");
                app.Click("btnEditMode");
                app.ClickBoard("C3");
                app.ClickBoard("D3");
                app.Select(app.Node(1));
                // E5 is played after C3 while D3 already follows it. E5 becomes a second line and
                // is the one shown, and D3 stays the main variation.
                app.ClickBoard("E5");

                Assert.Equal("Info C3 E5", app.Nodes);
                Assert.Equal("D3", app.Node(2).MainVariation.Text);
                GoTreeFork fork = app.Tree.Tree.Root.Fork;
                // The root fork keeps the main line first. Each branch's first move is turned into
                // letter-plus-number text.
                Assert.Equal("D3 E5", string.Join(" ", fork.Select(b => GoBoard.GetCoordinates(((GoTreeMove)b[0]).Position, 9)).Select(p => p.X + p.Y)));

                string file = app.Temp(".ssr");
                app.Sheet.SaveSSR(file);
                app.Sheet.LoadSSR(file);
                // After the reload, End follows the main line to D3 and not to the later E5.
                app.Key(Keys.End);
                Assert.Equal("Info C3 D3", app.Nodes);
                Assert.Equal("B C3 W D3", app.Stones());
            }
        }
    }
}
