/*
 * Tests of saving, loading, SGF import and export, and how file errors are handled. Record builds
 * a GoTree in code with many node and marker kinds, and the tests check that saving and loading
 * give back the same tree. An App dump of public properties is compared before and after. SGF
 * tests import files or text, compare an export with a re-export, and check that reading errors
 * throw SgfException while the shown record stays as it was.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Velrelin.GoGame.Tests
{
    public class FileTests
    {
        /// <summary>
        /// Points are zero-based columns and rows counted from the top. On a 9 board, (2, 2) is C7
        /// and (4, 4) is E5.
        /// </summary>
        static Point P(int x, int y) { return new Point(x, y); }

        /// <summary>
        /// A record with every kind of node: info with every field, setup, a move with two
        /// annotations carrying point, label and line markers, a comment with markers, a pass, a
        /// resign and a variation, and an annotator other than "Unknown".
        /// </summary>
        static GoTree Record()
        {
            GoTree tree = new GoTree(9);
            GoTreeBranch root = tree.Root;
            tree.Annotators.Add(1, "Kim");
            GoTreeInfo info = new GoTreeInfo(root);
            info.Black = new GoTreePlayer("Kato", "3d", "East");
            info.White = new GoTreePlayer("Lee", "5d", "West");
            info.Name = "Final"; info.Date = "2026-12-01"; info.Place = "Seoul"; info.Event = "Cup";
            info.Round = "3"; info.Rules = "Japanese"; info.TimeLimit = "3600"; info.OvertimeMethod = "byo-yomi";
            info.Opening = "Chinese"; info.Result = "W+R"; info.Source = "Club"; info.Copyright = "none";
            info.User = "me"; info.Comment = "a long game"; info.Handicap = "0"; info.Komi = "6.5";
            root.AddLeaf(info);
            GoTreeSetup setup = new GoTreeSetup(root);
            // The rectangle spans two columns of one row, x 2 to 3 at y 2. That gives the Black
            // stones C7 and D7. The White stone at (3, 3) is D6, and the empty point at (5, 5) is
            // F4.
            setup.AddStones(GoItemSide.Black, new RectList { new Rectangle(2, 2, 2, 1) });
            setup.AddStones(GoItemSide.White, new RectList { new Rectangle(3, 3, 1, 1) });
            setup.AddEmpties(new RectList { new Rectangle(5, 5, 1, 1) });
            setup.NextSide = GoItemSide.White;
            root.AddLeaf(setup);
            GoTreeMove move = new GoTreeMove(root, GoItemSide.White, P(4, 4));
            GoTreeAnnotation first = new GoTreeAnnotation(null, SgfAnnotation.Good, SgfEmphasize.Emphasized, "good shape", 1);
            first.AddMarker(new GoTreePointMarker(P(0, 0), SgfMarkupType.Triangle));
            first.AddMarker(new GoTreeLabelMarker(P(1, 0), "A"));
            first.AddMarker(new GoTreeLineMarker(new Rectangle(0, 8, 2, -1), SgfLineType.Arrow));
            move.AddAnnotation(first);
            move.AddAnnotation(new GoTreeAnnotation(null, SgfAnnotation.Doubtful, SgfEmphasize.Simple, "or not", 0));
            root.AddLeaf(move);
            GoTreeAnnotation comment = new GoTreeAnnotation(root, SgfAnnotation.Even, SgfEmphasize.Simple, "even", 1);
            comment.AddMarker(new GoTreePointMarker(P(8, 8), SgfMarkupType.Circle));
            root.AddLeaf(comment);
            GoTreeMove pass = new GoTreeMove(root, GoItemSide.Black, GoMoveType.Pass);
            root.AddLeaf(pass);
            root.AddLeaf(new GoTreeMove(root, GoItemSide.White, GoMoveType.Resign));
            // The variation branches from the pass node, so node 4 gets a Variations button. The
            // point (6, 6) is G3.
            tree.AddVariation(root.GetLeafPath(pass), new GoTreeMove(null, GoItemSide.Black, P(6, 6)));
            return tree;
        }

        [Fact]
        public void SavedRecordOpensTheSame()
        {
            using (App app = new App())
            {
                GoTree tree = Record();
                app.Sheet.InitGoTree(tree);
                string file = app.Temp(".ssr");
                app.Sheet.SaveSSR(file);
                // After saving, the window title names the saved file.
                Assert.Equal(Path.GetFileName(file) + " - Go", app.Form.Text);

                // A new board replaces the record first, so only the load can bring the saved tree
                // back.
                app.Menu("miNew9");
                app.Sheet.LoadSSR(file);

                Assert.NotSame(tree, app.Tree.Tree);
                // Dump writes every public property except Parent. This compares node contents,
                // markers and annotators, not object identity.
                Assert.Equal(App.Dump(tree.Annotators) + App.Dump(tree.Root), App.Dump(app.Tree.Tree.Annotators) + App.Dump(app.Tree.Tree.Root));
                Assert.Equal("Info Setup E5 Comment Pass Resign", app.Nodes);
                Assert.Equal("Variations", app.Node(4).Variations.Text);
                app.Key(Keys.End);
                // After End only the setup stones and the White move at E5 are on the board. The
                // pass and the resign place no stones.
                Assert.Equal("B C7 B D7 W D6 W E5", app.Stones());
                Assert.Equal("Kato (3d) - Lee (5d)", app.BoardTitle);
            }
        }

        [Fact]
        public void AFileOfAnotherFormatIsReportedAndTheRecordStays()
        {
            using (App app = new App())
            {
                app.Menu("miNew13");
                string file = app.Temp(".ssr");
                using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
                    writer.Write("SGF4");
                string report = null;
                // The dialog's title and text are read and the dialog is closed, so FileAction can
                // return.
                App.OnDialog<Form>(f => { report = f.Text + ": " + App.Get<string>(f, "msgbox_text"); f.Close(); });
                App.Call(app.Form, "FileAction", new Action(() => app.Sheet.LoadSSR(file)));
                Assert.Equal("Error: Unknown File Format", report);
                // The board size of 13 shows that the failed load left the current record in
                // place.
                Assert.Equal(13, app.Tree.Tree.BoardSize);
            }
        }

        [Fact]
        public void ImportedSgfShowsItsMovesInfoAndVariations()
        {
            using (App app = new App())
            {
                app.Sheet.ImportSgf("data/all.sgf");
                App.Pump();
                Assert.Equal("Untitled - Go", app.Form.Text);
                // The import does not give the record a file of its own. The title reads Untitled,
                // and SaveSSR without a path returns false.
                Assert.False(app.Sheet.SaveSSR());
                Assert.Equal(BoardSize.Nine, app.Board.BoardSize);
                Assert.Equal("Info C7 Comment G3 Comment C3 Comment G7 Comment E5 Comment E4 Comment D5 Comment", app.Nodes);
                Assert.Equal("Kato (3d) - Lee (5d)", app.BoardTitle);
                Assert.Equal("Black Player: Kato (3d)\nWhite Player: Lee (5d)\nResult: B+R\nKomi: 6.5\n", app.Info);
                app.Key(Keys.End);
                Assert.Equal("B C7 W G7 B D5 B E5 W E4 B C3 W G3", app.Stones());
                Assert.Equal("Unknown> main line\n", app.Annotation);

                app.Import("(;SZ[9];B[aa](;W[bb]);B[dd])");
                // This record has no Info node. W[bb] shows as B8, and the button on node 0
                // switches to the other branch, B[dd] at D6.
                Assert.Equal("A9 B8", app.Nodes);
                App.Call(app.Node(0).Variations, "OnClick", EventArgs.Empty);
                Assert.Equal("D6", app.Nodes);
            }
        }

        [Fact]
        public void ExportedSgfImportsBackTheSame()
        {
            using (App app = new App())
            {
                app.Sheet.ImportSgf("data/all.sgf");
                string first = app.Temp(".sgf"), second = app.Temp(".sgf");
                app.Sheet.ExportSgf(first);
                // The tree is dumped after the first export and compared after re-importing that
                // file. A second export must also produce the same text.
                string tree = App.Dump(app.Tree.Tree.Root);
                app.Sheet.ImportSgf(first);
                app.Sheet.ExportSgf(second);

                Assert.Equal(tree, App.Dump(app.Tree.Tree.Root));
                string text = File.ReadAllText(first);
                Assert.Equal(text, File.ReadAllText(second));
                foreach (string property in new[] { "BM[2]", "CR[aa]", "MA[ba]", "SQ[ca]", "TR[da]", "TB[ea]", "TW[fa]",
                    "SL[ga]", "DD[ha]", "LB[ia:X]", "TE[1]", "DM[2]", "DO[]", "GB[1]", "IT[]", "GW[2]", "BM[1]",
                    "HO[1]", "TE[2]", "UC[2]", "LN[aa:cc]", "AR[ii:gg]" })
                    Assert.Contains(property, text);
            }
        }

        [Theory]
        [InlineData("(;FF[4]&)", "Unknown element")]
        [InlineData("(;B)", "Property value expected")]
        [InlineData("(;SZ[9];B[jj])", "Property value error")]
        [InlineData("(;GM[2])", "Not supported game")]
        public void SgfReadingErrorsLeaveTheRecordShown(string sgf, string message)
        {
            using (App app = new App())
            {
                // The new 19 board holds only an Info node. This is still all that is shown after
                // each failed import.
                app.Menu("miNew19");
                SgfException e = Assert.Throws<SgfException>(() => app.Import(sgf));
                Assert.Equal(message, e.Message);
                Assert.Equal("Info", app.Nodes);
            }
        }
    }
}
