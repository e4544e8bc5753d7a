/*
 * Tests of edit mode, driven through the App helper the way a user works the window. Each test
 * opens a fresh App, changes the record with clicks, keys and dialog answers, and checks the
 * stones, markers, tree nodes and texts. Many tests then call Reopen, press End and check again,
 * so the same edits are also tested after a save and load.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Velrelin.GoGame.Tests
{
    public class EditTests
    {
        /// <summary>
        /// Items sorts by row and then by column, so markers come top row first, for example
        /// "Circle A9,Cross B9".
        /// </summary>
        static string Markers(App app)
        {
            return string.Join(",", app.Items().Where(i => !i.StartsWith("B ") && !i.StartsWith("W ")));
        }

        /// <summary>
        /// The temp file is deleted when the App is disposed. After loading, the board may show a
        /// different node, so callers press End before they check the last node.
        /// </summary>
        static void Reopen(App app)
        {
            string file = app.Temp(".ssr");
            app.Sheet.SaveSSR(file);
            app.Sheet.LoadSSR(file);
            App.Pump();
        }

        [Fact]
        public void ProblemModeOffersTryAgainUntilTheRightLine()
        {
            using (App app = new App())
            {
                // The assertions below show that E6 and F5 follow the recorded line of this
                // problem, while A1 and G5 do not.
                app.Sheet.ImportSgf("data/problem.sgf");
                app.Click("btnProblemMode");
                Assert.Equal("Setup    Comment", app.Nodes);
                // A move off the recorded line enables Try Again. Pressing Try Again disables it
                // again.
                app.ClickBoard("A1");
                Assert.True(app.Enabled("btnTryAgain"));
                app.Click("btnTryAgain");
                Assert.False(app.Enabled("btnTryAgain"));

                // After a move on the line, the program plays the recorded reply, which is the W
                // E5 stone in the list below.
                app.ClickBoard("E6");
                Assert.Equal("B C7 B D7 W C6 W D6 B E6 W E5", app.Stones());
                Assert.False(app.Enabled("btnTryAgain"));
                app.ClickBoard("F5");
                Assert.Equal("Unknown> RIGHT\n", app.Annotation);
                Assert.False(app.Enabled("btnTryAgain"));
                app.ClickBoard("G5");
                Assert.True(app.Enabled("btnTryAgain"));
            }
        }

        [Fact]
        public void EditModeAddsMovesPassAndResign()
        {
            using (App app = new App())
            {
                app.Menu("miNew9");
                app.Click("btnEditMode");
                // Hovering over an empty point shows a Variant stone for the side to move. After
                // the click the point is taken, so no Variant stone appears there.
                app.MoveMouse("C3");
                Assert.Equal("B C3", app.Stones(GoItemType.Variant));
                app.ClickBoard("C3");
                app.MoveMouse("C3");
                Assert.Equal("", app.Stones(GoItemType.Variant));
                app.ClickBoard("D4");
                app.Click("btnPass");
                app.Click("btnResign");
                Assert.Equal("Info C3 D4 Pass Resign", app.Nodes);
                // Rows count upward from the bottom, and Items sorts by screen row. That puts D4
                // before C3.
                Assert.Equal("W D4 B C3", app.Stones());
                // Node 4 is Resign. The sides alternate from Black C3: White D4, then Black Pass,
                // so the resign belongs to White.
                Assert.Equal(GoItemSide.White, ((GoTreeMove)GoTreeBranch.GetLeaf(app.Node(4).LeafPath)).MoveSide);
            }
        }

        [Fact]
        public void SetupNodeTakesStonesDeletionsAndTheNextSide()
        {
            using (App app = new App())
            {
                // In SGF coordinates, AB[aa] puts a Black stone on A9. The miEmpty click on A9
                // below takes it away again.
                app.Import("(;SZ[9]AB[aa])");
                app.Click("btnEditMode");
                app.Click("btnSetup");
                app.ClickBoard("C3");
                app.Click("miWhiteStone");
                app.ClickBoard("D4");
                app.Click("miEmpty");
                app.ClickBoard("A9");
                // The setup sets White as the next side. This is why the following move at E5 is
                // White.
                app.Click("miNextMoveWhite");
                Assert.Equal("W D4 B C3", app.Stones());

                app.Click("btnMove");
                app.ClickBoard("E5");
                Assert.Equal("W E5 W D4 B C3", app.Stones());
                Reopen(app);
                app.Key(Keys.End);
                Assert.Equal("W E5 W D4 B C3", app.Stones());
            }
        }

        [Fact]
        public void MarkersAreAddedByClickAndDeletedByASecondClick()
        {
            using (App app = new App())
            {
                app.Menu("miNew9");
                app.Click("btnEditMode");
                app.ClickBoard("C3");
                app.Click("btnMarkers");
                string[] items = { "miCircle", "miCross", "miDiamond", "miSquare", "miTriangle", "miBlackTerritory", "miWhiteTerritory" };
                for (int i = 0; i < items.Length; i++)
                {
                    app.Click(items[i]);
                    // Adding the char to "9" makes a string. Marker i goes to column i of the top
                    // row, from A9 to G9.
                    app.ClickBoard("ABCDEFG"[i] + "9");
                }
                app.Click("miLabel");
                // OnDialog is registered before the click, because the click waits in ShowDialog
                // until the timer answers the dialog.
                App.OnDialog<EnterLabelForm>(f => { App.Type(f, "txtLabel", "Z"); App.Press(f, "btnOK"); });
                app.ClickBoard("H9");
                App.OnDialog<EnterLabelForm>(f => { App.Type(f, "txtLabel", "Y"); App.Press(f, "btnCancel"); });
                app.ClickBoard("J9");
                // Markers are named after their type with "Go" and "Marker" removed. The square
                // therefore reads Rectangle, and both territory kinds read Territory. Their
                // colors, checked below, tell the two territories apart.
                string all = "Circle A9,Cross B9,Diamond C9,Rectangle D9,Triangle E9,Territory F9,Territory G9,Label H9";
                Assert.Equal(all, Markers(app));
                GoTerritoryMarker[] territories = app.Board.Items.OfType<GoTerritoryMarker>().ToArray();
                Assert.Equal(new[] { Color.Black.ToArgb(), Color.White.ToArgb() }, territories.Select(t => t.ForeColor.ToArgb()));

                app.ClickBoard("A9");
                // Substring(10) removes "Circle A9,". A second click on a marked point deletes its
                // marker.
                Assert.Equal(all.Substring(10), Markers(app));
                Reopen(app);
                app.Key(Keys.End);
                Assert.Equal(all.Substring(10), Markers(app));
                Assert.Equal("Z", app.Board.Items.OfType<GoLabelMarker>().Single().Text);
            }
        }

        [Fact]
        public void EditInfoDialogChangesTheGameInfo()
        {
            using (App app = new App())
            {
                app.Menu("miNew9");
                app.Click("btnEditMode");
                App.OnDialog<EditInfoForm>(f => { App.Type(f, "txtBlackName", "Kato"); App.Type(f, "txtBlackRank", "3d"); App.Type(f, "txtWhiteName", "Lee"); App.Type(f, "txtKomi", "6.5"); App.Press(f, "btnOK"); });
                app.Click("btnEditInfo");
                Assert.Equal("Kato (3d) - Lee", app.BoardTitle);
                Assert.Equal("Black Player: Kato (3d)\nWhite Player: Lee\nKomi: 6.5\n", app.Info);

                App.OnDialog<EditInfoForm>(f => { App.Type(f, "txtWhiteName", "Park"); App.Press(f, "btnCancel"); });
                app.Click("btnEditInfo");
                // Cancel throws away the White name typed in the dialog.
                Assert.Equal("Kato (3d) - Lee", app.BoardTitle);
                Reopen(app);
                Assert.Equal("Kato (3d) - Lee", app.BoardTitle);
                Assert.Equal("Black Player: Kato (3d)\nWhite Player: Lee\nKomi: 6.5\n", app.Info);
            }
        }

        [Fact]
        public void AnnotationsAndAnnotatorsAreEditedInTheirDialogs()
        {
            using (App app = new App())
            {
                app.Menu("miNew9");
                app.Click("btnEditMode");
                app.ClickBoard("C3");
                App.OnDialog<EditAnnotationForm>(f => { App.Get<ComboBox>(f, "cbGrade").SelectedIndex = 6; App.Get<CheckBox>(f, "chkEmphasized").Checked = true; App.Type(f, "txtComment", "slow"); App.Press(f, "btnOK"); });
                app.Click("btnAddAnnotation");
                App.OnDialog<EditAnnotationForm>(f => { App.Get<ComboBox>(f, "cbGrade").SelectedIndex = 7; App.Type(f, "txtComment", "fast"); App.Press(f, "btnOK"); });
                app.Click("btnAddAnnotation");
                // The annotation box shows the annotation added last. Deleting it shows the first
                // one again. The assertions show that grade index 7 reads Good and index 6 reads
                // Very Bad.
                Assert.Equal("Unknown> Good\nUnknown> fast\n", app.Annotation);
                app.Click("btnDeleteAnnotation");
                Assert.Equal("Unknown> Very Bad\nUnknown> slow\n", app.Annotation);

                App.OnDialog<EditAnnotatorsForm>(f => { App.Type(f, "txtName", "Kim"); App.Press(f, "btnAdd"); App.Type(f, "txtName", "Park"); App.Press(f, "btnAdd"); App.Press(f, "btnOK"); });
                app.Click("btnEditAnnotators");
                // The assertions show that annotator index 1 is Kim, the first name added. Park
                // stays unused.
                App.OnDialog<EditAnnotationForm>(f => { App.Get<ComboBox>(f, "cbAnnotator").SelectedIndex = 1; App.Type(f, "txtComment", "too slow"); App.Press(f, "btnOK"); });
                app.Click("btnEditAnnotation");
                Assert.Equal("Kim> Very Bad\nKim> too slow\n", app.Annotation);

                App.OnDialog<EditAnnotatorsForm>(f =>
                {
                    // The list item renamed here is Kim. "Delete Unused" then removes Park, which
                    // no annotation refers to, as the next assertion shows.
                    App.Get<ListBox>(f, "lstAnnotators").SelectedIndex = 1;
                    App.Type(f, "txtName", "Kim Sun");
                    App.Press(f, "btnRename");
                    App.Press(f, "btnDeleteUnused");
                    App.Press(f, "btnOK");
                });
                app.Click("btnEditAnnotators");
                Assert.Equal("Unknown,Kim Sun", string.Join(",", app.Tree.Tree.Annotators.Values));
                Assert.Equal("Kim Sun> Very Bad\nKim Sun> too slow\n", app.Annotation);
                Reopen(app);
                app.Key(Keys.End);
                Assert.Equal("Kim Sun> Very Bad\nKim Sun> too slow\n", app.Annotation);
            }
        }

        [Fact]
        public void TreeEditMenuInsertsDeletesAndMakesMain()
        {
            using (App app = new App())
            {
                app.Menu("miNew9");
                app.Click("btnEditMode");
                app.ClickBoard("C3");
                app.ClickBoard("D3");
                GoEditContextMenu menu = App.Get<GoEditContextMenu>(app.Tree, "_editContextMenu");
                // The tree is edited the way a user does it: a right press on the vertical node at
                // the given index opens the edit menu, an optional group button gets focus, and
                // the named choice is pressed.
                System.Action<int, string, string> use = (node, arrow, button) =>
                {
                    App.Call(app.Node(node), "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                    App.Pump();
                    Assert.True(menu.Visible);
                    if (arrow != null)
                        App.Get<Button>(menu, arrow).Focus();
                    App.Press(menu, button);
                    App.Pump();
                };
                use(1, "btnInsertAfter", "btnInsertAfter_Setup");
                // Indexes count from the Info node. The Setup node goes after C3, and then a
                // Comment node goes before it.
                use(1, "btnInsertBefore", "btnInsertBefore_Comment");
                Assert.Equal("Info Comment C3 Setup D3", app.Nodes);
                // Adding a variation at node 2 shows the new branch. The C3 line that was there
                // stays reachable as that node's main variation.
                use(2, "btnAddVariation", "btnAddVariation_Info");
                Assert.Equal("Info Comment Info", app.Nodes);
                Assert.Equal("C3", app.Node(2).MainVariation.Text);
                use(2, null, "btnMakeMain");
                Reopen(app);
                Assert.Equal("Info Comment Info", app.Nodes);

                // Deleting the shown variation goes back to the C3 line.
                use(2, null, "btnDelete");
                Assert.Equal("Info Comment C3 Setup D3", app.Nodes);
                // Deleting the Setup node removes only that node and turns DeleteNodeMode on. The
                // next delete, at C3, turns the mode off and also removes D3, which follows C3.
                use(3, null, "btnDelete");
                Assert.True(menu.DeleteNodeMode);
                Assert.Equal("Info Comment C3 D3", app.Nodes);
                use(2, null, "btnDelete");
                Assert.False(menu.DeleteNodeMode);
                Assert.Equal("Info Comment", app.Nodes);
            }
        }
    }
}
