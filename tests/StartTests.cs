using System.Windows.Forms;
using Xunit;

namespace Velrelin.GoGame.Tests
{
    public class StartTests
    {
        [Fact]
        public void J1_MainWindowOpensWithTheGoSheetAndItsPanes()
        {
            using (App app = new App())
            {
                Assert.Equal("Untitled - Go", app.Form.Text);
                Assert.True(app.Sheet.Visible && app.Board.Visible && app.Tree.Visible);
                Assert.True(app.Get<RichTextBox>("txtAnnotation").Visible && app.Get<RichTextBox>("txtInfo").Visible);
                Assert.Null(app.Tree.Tree);

                app.Menu("miNew19");
                Assert.Equal(BoardSize.Nineteen, app.Board.BoardSize);
                Assert.Equal("Info", app.Nodes);
                Assert.Equal("", app.Stones());
            }
        }
    }
}
