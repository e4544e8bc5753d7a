using System;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

namespace Velrelin.GoGame.Tests
{
    public class ExploreTests
    {
        readonly ITestOutputHelper _out;
        public ExploreTests(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void Explore()
        {
            using (App app = new App())
            {
                app.Menu("miNew9");
                app.Click("btnEditMode");
                app.MoveMouse("C3");
                _out.WriteLine("preview: " + app.Stones(GoItemType.Variant));
                app.ClickBoard("C3");
                _out.WriteLine("nodes: " + app.Nodes + " stones: " + app.Stones() + " title " + app.Form.Text);
                app.ClickBoard("D3");
                app.ClickBoard("B3");
                app.ClickBoard("D4");
                app.ClickBoard("C4");
                app.ClickBoard("D2");
                app.ClickBoard("C2");
                _out.WriteLine("nodes: " + app.Nodes + " stones: " + app.Stones() + " caps " + app.Caps);
                app.Click("btnPass");
                app.Click("btnResign");
                _out.WriteLine("nodes: " + app.Nodes + " stones: " + app.Stones() + " caps " + app.Caps);
                app.Key(Keys.Home);
                _out.WriteLine("home stones: " + app.Stones() + " caps " + app.Caps);
                app.Key(Keys.End);
                _out.WriteLine("end stones: " + app.Stones() + " caps " + app.Caps + " items " + string.Join(",", app.Items()));
                app.Key(Keys.Up); app.Key(Keys.Up); app.Key(Keys.Up);
                _out.WriteLine("up3 stones: " + app.Stones() + " caps " + app.Caps);
            }
        }
    }
}
