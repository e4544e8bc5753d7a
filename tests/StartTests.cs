/*
 * Checks the main window at start-up, how the New menu items replace the record and size the
 * board, and how the window title reports the file name and unsaved changes. Each test opens its
 * own App. The last test also reloads the saved file into a fresh tree and view to count its
 * nodes.
 */
using System.Windows.Forms;
using Xunit;

namespace Velrelin.GoGame.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithTheGoSheetAndItsPanes()
        {
            using (App app = new App())
            {
                Assert.Equal("Untitled - Go", app.Form.Text);
                Assert.True(app.Sheet.Visible && app.Board.Visible && app.Tree.Visible);
                Assert.True(app.Get<RichTextBox>("txtAnnotation").Visible && app.Get<RichTextBox>("txtInfo").Visible);
                // No record is loaded until a New item is chosen.
                Assert.Null(app.Tree.Tree);

                app.Menu("miNew19");
                Assert.Equal(BoardSize.Nineteen, app.Board.BoardSize);
                // A new record holds only its info node and an empty board.
                Assert.Equal("Info", app.Nodes);
                Assert.Equal("", app.Stones());
            }
        }

        [Fact]
        public void NewRecordReplacesTheOldOneOnTheChosenBoard()
        {
            using (App app = new App())
            {
                app.Menu("miNew9");
                Assert.Equal(BoardSize.Nine, app.Board.BoardSize);
                app.Click("btnEditMode");
                app.ClickBoard("E5");
                Assert.Equal("B E5", app.Stones());

                // Choosing New again throws away the unsaved E5 record without keeping its stone.
                // The board and the tree both take the new size, and the title goes back to
                // untitled.
                app.Menu("miNew13");
                Assert.Equal(BoardSize.Thirteen, app.Board.BoardSize);
                Assert.Equal(13, app.Tree.Tree.BoardSize);
                Assert.Equal("Info", app.Nodes);
                Assert.Equal("", app.Stones());
                Assert.Equal("Untitled - Go", app.Form.Text);
            }
        }

        [Fact]
        public void TitleShowsTheFileNameAndWhetherTheRecordChanged()
        {
            using (App app = new App())
            {
                app.Menu("miNew9");
                app.Click("btnEditMode");
                // A pass changes the record, so the title shows an asterisk even though no stone
                // is on the board.
                app.Click("btnPass");
                Assert.Equal("Untitled * - Go", app.Form.Text);

                string file = app.Temp(".ssr");
                app.Sheet.SaveSSR(file);
                string name = System.IO.Path.GetFileName(file);
                Assert.Equal(name + " - Go", app.Form.Text);

                app.ClickBoard("C3");
                Assert.Equal(name + " * - Go", app.Form.Text);
                // miSave writes back to the file from SaveSSR and clears the asterisk.
                app.Menu("miSave");
                Assert.Equal(name + " - Go", app.Form.Text);
                // The three nodes are the info node, the pass and C3, so the reloaded file holds
                // both edits.
                Assert.Equal(3, new GoTreeView { Tree = LoadTree(file) }.VertNodes.Count);
            }
        }

        /// <summary>
        /// Loads a saved file into a new GoTree apart from the running window, so the check reads
        /// what was written to disk.
        /// </summary>
        static GoTree LoadTree(string file)
        {
            GoTree tree = new GoTree();
            tree.Load(file);
            return tree;
        }
    }
}
