/*
 * Shows one Go game record as a board, a game tree, an annotation pane and an info pane, and keeps
 * them in step. The tree view holds the record and the current node, and goGameState, once
 * attached to it, raises events that the handlers here turn into board stones, move numbers, the
 * last-stone circle, shadow stones for variations, annotation text and markers, and toolbar state.
 * Board clicks go to tree view operations according to the mode buttons (view, problem, edit) and
 * the edit submode (move, setup, markers). A record must be loaded through NewTree, LoadSSR or
 * ImportSgf, which all pass through InitGoTree. Items this class adds to the board are tracked
 * separately (_shadowStones, _markers, _nextNewItem) so each kind can be removed without touching
 * game stones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;

namespace Velrelin.GoGame
{
    public partial class GoSheet : UserControl
    {

        #region constructor

        /// <summary>
        /// Only the controls are built here; goGameState has no tree view attached until InitGoTree
        /// runs, so no game events arrive before a record is loaded.
        /// </summary>
        public GoSheet()
        {
            InitializeComponent();
        }

        #endregion

        #region style
        /// <summary>
        /// Lets a host set the annotation pane font without reaching the private RichTextBox.
        /// </summary>
        public Font AnnotationFont
        {
            get
            {
                return txtAnnotation.Font;
            }
            set
            {
                txtAnnotation.Font = value;
            }
        }
        /// <summary>
        /// Same pass-through for the info pane under the game tree.
        /// </summary>
        public Font InfoFont
        {
            get
            {
                return txtInfo.Font;
            }
            set
            {
                txtInfo.Font = value;
            }
        }

        #endregion

        #region numbers marker

        /// <summary>
        /// When false, SetNumbers hides every move number whatever _showNumbers holds.
        /// </summary>
        private bool _numberVisible;
        /// <summary>
        /// Each change recomputes number visibility at once, inside the same
        /// SuspendLayout/ResumeLayout pair used for other bulk board updates here.
        /// </summary>
        public bool NumberVisible
        {
            get
            {
                return _numberVisible;
            }
            set
            {
                _numberVisible = value;
                goBoard.SuspendLayout();
                SetNumbers();
                goBoard.ResumeLayout();
            }
        }

        /// <summary>
        /// How many of the latest moves show their numbers; zero or less means all of them. The
        /// default 5 matches miLast5 being checked in the designer.
        /// </summary>
        private int _showNumbers = 5;
        public int ShowNumbers
        {
            get
            {
                return _showNumbers;
            }
            set
            {
                _showNumbers = value;
                goBoard.SuspendLayout();
                SetNumbers();
                goBoard.ResumeLayout();
            }
        }

        /// <summary>
        /// Defaults to true, matching miMarkLastStone checked in the designer.
        /// </summary>
        private bool _lastStoneMarker = true;
        public bool LastStoneMarker
        {
            get
            {
                return _lastStoneMarker;
            }
            set
            {

                // The circle comes off the old last stone before anything else, so turning the
                // option off leaves no circle behind and turning it on never leaves two.
                if (_lastStone != null)
                {
                    _lastStone.Marker = null;
                }
                _lastStoneMarker = value;
                goBoard.SuspendLayout();
                // SetNumbers also refreshes _lastStone, so the circle goes on the stone that
                // currently holds the highest number.
                SetNumbers();
                if (_lastStoneMarker && _lastStone != null)
                {
                    // Pen width 3 matches the circle drawn in goGameState_PositionChanged, so both
                    // paths give the same look.
                    GoMarker circle = new GoCircleMarker(_lastStone.Position);
                    circle.PenWidth = 3;
                    _lastStone.Marker = circle;
                }
                goBoard.ResumeLayout();
            }
        }

        /// <summary>
        /// The numbered stone on the board with the highest number, found by SetNumbers; cleared in
        /// InitGoTree because the board is emptied there.
        /// </summary>
        private GoStone _lastStone;

        /// <summary>
        /// Walks every GoStone on the board that has a number, sets its NumberVisible by one of
        /// three rules and, in the same pass, records the highest-numbered stone in _lastStone.
        /// Unnumbered stones (setup stones, shadow stones, previews) are left alone. maxNumber
        /// starts at 0, so only numbers above 0 can become the last stone; when no numbered stone
        /// is found, _lastStone keeps whatever it held before.
        /// </summary>
        private void SetNumbers()
        {
            int maxNumber = 0;

            // Numbers are off: hide all of them but still look for the last stone, since the
            // last-stone circle does not depend on numbers being shown.
            if (!_numberVisible)
            {
                foreach (GoItem item in goBoard.Items)
                {
                    if (item is GoStone)
                    {
                        if (((GoStone)item).Number != null)
                        {
                            ((GoStone)item).NumberVisible = false;
                            if (((GoStone)item).Number > maxNumber && ((GoStone)item).Number != null)
                            {
                                maxNumber = (int)((GoStone)item).Number;
                                _lastStone = ((GoStone)item);
                            }
                        }
                    }
                }
            }
            else if (_showNumbers <= 0)
            {
                // Numbers on with a window of zero or less (the All Moves item): every number is
                // shown.
                foreach (GoItem item in goBoard.Items)
                {
                    if (item is GoStone)
                    {
                        if (((GoStone)item).Number != null)
                        {
                            ((GoStone)item).NumberVisible = true;
                            if (((GoStone)item).Number > maxNumber && ((GoStone)item).Number != null)
                            {
                                maxNumber = (int)((GoStone)item).Number;
                                _lastStone = ((GoStone)item);
                            }
                        }
                    }
                }
            }
            else
            {
                // The window is counted back from the game state's last move number, not from the
                // board maximum found in this loop. Example: LastNumber 12 and _showNumbers 5 show
                // numbers greater than 7, that is moves 8 to 12.
                int lastNumber = goGameState.LastNumber;
                foreach (GoItem item in goBoard.Items)
                {
                    if (item is GoStone)
                    {
                        if (((GoStone)item).Number != null)
                        {
                            ((GoStone)item).NumberVisible = ((GoStone)item).Number > lastNumber - _showNumbers && ((GoStone)item).Number != null;
                            if (((GoStone)item).Number > maxNumber && ((GoStone)item).Number != null)
                            {
                                maxNumber = (int)((GoStone)item).Number;
                                _lastStone = ((GoStone)item);

                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region shadow stones

        private bool _shadowVariations;
        /// <summary>
        /// Shadow stones this class placed for the variations of the current node; kept apart so
        /// they can be removed without touching game stones.
        /// </summary>
        private List<GoStone> _shadowStones = new List<GoStone>();

        public bool ShadowVariations
        {
            get
            {
                return _shadowVariations;
            }
            set
            {
                _shadowVariations = value;
                SetShadowVariations();
            }
        }
        /// <summary>
        /// Old shadow stones are always removed first, so calling this with the option off simply
        /// clears them. With it on, each variation path from goGameState is resolved to its leaf,
        /// and a shadow stone of the mover's side is added for each stone move; passes,
        /// resignations and leaves that are not moves add nothing. goGameState_CurrentChanged calls
        /// this again, so shadows follow the current node.
        /// </summary>
        private void SetShadowVariations()
        {

            goBoard.SuspendLayout();
            foreach (GoStone item in _shadowStones)
            {
                goBoard.RemoveItem(item);
            }
            goBoard.ResumeLayout();
            // The list is cleared only after every item is off the board, so no shadow stone stays
            // drawn without a record of it.
            _shadowStones.Clear();

            if (_shadowVariations)
            {
                List<GoTreeLeafPath> map = goGameState.Variations;
                // With no variation list the board is left without shadows, since the old ones are
                // already gone.
                if (map == null)
                {
                    return;
                }

                goBoard.SuspendLayout();
                foreach (GoTreeLeafPath path in map)
                {
                    GoTreeLeaf leaf = GoTreeBranch.GetLeaf(path);
                    if (leaf is GoTreeMove)
                    {
                        GoTreeMove move = (GoTreeMove)leaf;
                        if (move.MoveType == GoMoveType.Stone)
                        {
                            GoStone stone = new GoStone(move.Position);
                            stone.ItemType = GoItemType.Shadow;
                            stone.ItemSide = move.MoveSide;
                            _shadowStones.Add(stone);
                            goBoard.AddItem(stone);

                        }
                    }
                }
                goBoard.ResumeLayout();

                // Keeps the menu check in step when the property is set from code rather than from
                // the menu.
                miShowVariations.Checked = _shadowVariations;
            }
        }
        #endregion

        #region colors

        /// <summary>
        /// Colour for the "prompt&gt; " part of annotation lines and the "field: " part of info
        /// lines; the text after it keeps the box colour.
        /// </summary>
        private Color _promptColor = Color.Blue;
        /// <summary>
        /// Reapplied as the annotation box ForeColor each time ChangeAnnotation rebuilds the pane.
        /// </summary>
        private Color _annotationColor = Color.Black;

        #endregion

        #region markers

        /// <summary>
        /// Board markers drawn for the annotation now on show; ClearMarkers removes exactly these,
        /// so markers from one annotation never stay when another is shown.
        /// </summary>
        private List<GoMarker> _markers = new List<GoMarker>();

        #endregion

        #region State Changed

        /// <summary>
        /// The board has to stay square and centred whenever its panel is resized.
        /// </summary>
        private void pnlBoard_SizeChanged(object sender, EventArgs e)
        {
            AlignBoard();
        }

        /// <summary>
        /// Uses the shorter panel side for both board sides and centres the board in the longer
        /// one. Example: a 617x558 panel gives a 558x558 board at (29, 0).
        /// </summary>
        private void AlignBoard()
        {
            int d = Math.Min(pnlBoard.Width, pnlBoard.Height);
            goBoard.Size = new Size(d, d);
            goBoard.Location = new Point((pnlBoard.Width - goBoard.Width) / 2, (pnlBoard.Height - goBoard.Height) / 2);
        }

        /// <summary>
        /// Replaces the shown record with tree. The game state is detached while the tree is
        /// swapped and the board emptied, and is attached again only after the board size has been
        /// checked, so it is never tied to a tree the board cannot show. The hover preview and
        /// _lastStone are cleared because RemoveAllItems takes their board items away.
        /// </summary>
        public void InitGoTree(GoTree tree)
        {
            _lastStone = null;
            goBoard.RemoveAllItems();
            goGameState.GoTreeView = null;
            goTreeView.Tree = tree;
            txtAnnotation.Clear();
            btnTryAgain.Enabled = false;
            RemoveNextNewItem();
            try
            {
                // The int value of the BoardSize enum is compared with the tree's line count.
                // Example: a 13-line tree on a 19-line board switches the board to Size13 and
                // realigns it; an 11-line tree throws.
                if ((int)goBoard.BoardSize != goTreeView.BoardSize)
                {
                    if (goTreeView.BoardSize == (int)BoardSize.Size9 
                        || goTreeView.BoardSize == (int)BoardSize.Size13 
                        || goTreeView.BoardSize == (int)BoardSize.Size19)
                    {
                        goBoard.BoardSize = (BoardSize)goTreeView.BoardSize;
                    }
                    else
                    {
                        // This exception, and any thrown while attaching the state, ends in the
                        // catch below, which drops the tree and reports a format problem instead
                        // of passing the exception on.
                        throw new ApplicationException("Board Size");
                    }
                    AlignBoard();
                }
                goGameState.GoTreeView = goTreeView;
            }
            catch
            {
                // The tree view gets no tree, the title falls back to its unknown-players text,
                // and the user sees an error box.
                goTreeView.Tree = null;
                lblInfo.Text = "? - ?";
                MessageBox.Show("File format problem", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success and failure alike, so the toolbar always matches whether a tree
                // is loaded.
                ChangeInterfaceState();
            }
        }

        /// <summary>
        /// Applies each change op from the game state to the board: the stone at the op position is
        /// removed, and unless the op side is Empty a new stone of that side is put there, numbered
        /// when Number is above 0. An op with side Empty, such as a capture, only clears the point.
        /// The old last-stone circle comes off first because SetNumbers may choose a different last
        /// stone, and the circle goes on again after it.
        /// </summary>
        private void goGameState_PositionChanged(object sender, EventArgs e)
        {
            List<GoPosChangeOp> changes = goGameState.Changes;
            goBoard.SuspendLayout();
            if (_lastStoneMarker && _lastStone != null)
            {
                _lastStone.Marker = null;
            }
            foreach (GoPosChangeOp op in changes)
            {
                RemoveStoneAt(op.Position);
                if (op.Side != GoItemSide.Empty)
                {
                    GoStone stone = new GoStone(op.Position);
                    stone.ItemSide = op.Side;
                    if (op.Number > 0)
                    {
                        stone.Number = op.Number;
                    }
                    goBoard.AddItem(stone);
                }
            }
            SetNumbers();
            if (_lastStoneMarker && _lastStone != null)
            {
                GoMarker circle = new GoCircleMarker(_lastStone.Position);
                circle.PenWidth = 3;
                _lastStone.Marker = circle;
            }
            goBoard.ResumeLayout();
        }

        /// <summary>
        /// Removes the first GoStone found at p. The loop breaks right after the removal, so the
        /// enumeration does not go on over a collection that has just changed.
        /// </summary>
        private void RemoveStoneAt(Point p)
        {
            foreach (GoItem item in goBoard.Items)
            {
                if (item is GoStone && ((GoStone)item).Position == p)
                {
                    goBoard.RemoveItem(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Caps the tree pane at goTreeView.MaxWidth by moving the splitter back. Example: a
        /// container 894 wide with MaxWidth 300 and a wider right panel gets SplitterDistance 594.
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (splitContainer1.Panel2.Width > goTreeView.MaxWidth)
            {
                splitContainer1.SplitterDistance = splitContainer1.Width - goTreeView.MaxWidth;
            }
        }

        /// <summary>
        /// Order on each node change: drop the hover preview, refresh toolbar state, rebuild shadow
        /// stones for the new node's variations, then rebuild the annotation pane. ChangeAnnotation
        /// runs last and sets the prev and next annotation buttons again, replacing what
        /// ChangeInterfaceState worked out from the old annotation index.
        /// </summary>
        private void goGameState_CurrentChanged(object sender, EventArgs e)
        {
            RemoveNextNewItem();
            ChangeInterfaceState();
            if (_shadowVariations)
            {
                SetShadowVariations();
            }
            ChangeAnnotation();
        }

        /// <summary>
        /// Rebuilds the annotation pane for the current leaf. Every new leaf starts at annotation
        /// 0. An info leaf shows the game comment. An annotation leaf shows itself. A move shows
        /// its first annotation.
        /// </summary>
        private void ChangeAnnotation()
        {
            _moveAnnotationIndex = 0;
            GoTreeLeaf leaf = goGameState.Current;
            txtAnnotation.Clear();
            txtAnnotation.ForeColor = _annotationColor;
            // Also clears board selections, which stand for markers of unknown type.
            ClearMarkers();
            if (leaf is GoTreeInfo)
            {
                GoTreeInfo info = (GoTreeInfo)leaf;
                if (info.Comment != null && info.Comment != "")
                {
                    AddAnnotation("Game Comment", info.Comment);
                }
            }
            if (leaf is GoTreeAnnotation)
            {
                GoTreeAnnotation annotation = (GoTreeAnnotation)leaf;
                SetAnnotation(annotation);
            }
            // Prev stays off because a new move always starts at index 0; Next is on only when the
            // move has two or more annotations.
            btnNextAnnotation.Enabled = false;
            btnPrevAnnotation.Enabled = false;
            if (leaf is GoTreeMove)
            {
                GoTreeMove move = (GoTreeMove)leaf;
                if (move.Annotations != null)
                {
                    btnNextAnnotation.Enabled = move.Annotations.Count > 1;
                    if (move.Annotations.Count > 0)
                    {
                        SetAnnotation(move.Annotations[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the annotation's markers, then writes up to two lines, each prefixed by the
        /// annotator's name taken from the tree's Annotators by AnnotatorId: first the grade text,
        /// unless Grade is None, then the comment, unless it is empty. Example: an emphasized Good
        /// grade with comment "x" gives "name&gt; Very Good" and "name&gt; x".
        /// </summary>
        private void SetAnnotation(GoTreeAnnotation annotation)
        {
            SetMarkers(annotation.Markers);
            string annotator = goTreeView.Tree.Annotators[annotation.AnnotatorId];
            if (annotation.Grade != SgfAnnotation.None)
            {
                string grade = AnnotationGradeToString(annotation);
                AddAnnotation(annotator, grade);
            }
            if (annotation.Comment != "")
            {
                AddAnnotation(annotator, annotation.Comment);
            }
        }

        /// <summary>
        /// Turns the SGF grade into display text. "Very " is put in front only when there is grade
        /// text and the annotation is Emphasized; None and values not listed give "", which
        /// SetAnnotation never reaches for None anyway.
        /// </summary>
        private string AnnotationGradeToString(GoTreeAnnotation annotation)
        {
            string grade = "";
            switch (annotation.Grade)
            {
                case SgfAnnotation.Bad:
                    grade = "Bad";
                    break;
                case SgfAnnotation.Doubtful:
                    grade = "Doubtful";
                    break;
                case SgfAnnotation.Even:
                    grade = "Even";
                    break;
                case SgfAnnotation.Good:
                    grade = "Good";
                    break;
                case SgfAnnotation.GoodForBlack:
                    grade = "Good for Black";
                    break;
                case SgfAnnotation.GoodForWhite:
                    grade = "Good for White";
                    break;
                case SgfAnnotation.Hotspot:
                    grade = "Hotspot";
                    break;
                case SgfAnnotation.Interesting:
                    grade = "Interesting";
                    break;
                case SgfAnnotation.Unclear:
                    grade = "Unclear position";
                    break;
                case SgfAnnotation.None:
                    grade = "";
                    break;
            }
            if ((grade != "") && annotation.Emphasize == SgfEmphasize.Emphasized)
            {
                grade = "Very " + grade;
            }
            return grade;
        }
        /// <summary>
        /// Appends "prompt&gt; annotation" and a newline, then selects the prompt plus the two
        /// characters "&gt; " and colours that part. Example: prompt "Game Comment" written at
        /// position 0 colours characters 0 to 13. The selection then collapses to the end, so later
        /// appended text is not inside the coloured range.
        /// </summary>
        private void AddAnnotation(string prompt, string annotation)
        {
            int start = txtAnnotation.Text.Length;
            txtAnnotation.AppendText(prompt + "> ");
            txtAnnotation.AppendText(annotation + "\n");
            txtAnnotation.Select(start, prompt.Length + 2);
            txtAnnotation.SelectionColor = _promptColor;
            txtAnnotation.Select(txtAnnotation.Text.Length, 0);
        }

        /// <summary>
        /// Index into the current move's Annotations of the annotation on show; marker editing,
        /// editing and deleting all act on the annotation this index points to.
        /// </summary>
        private int _moveAnnotationIndex;
        /// <summary>
        /// Works only because the button is enabled only when the current leaf is a move and the
        /// index is above 0; the cast and the index rely on that.
        /// </summary>
        private void btnPrevAnnotation_Click(object sender, EventArgs e)
        {
            --_moveAnnotationIndex;
            GoTreeMove move = (GoTreeMove)goGameState.Current;
            txtAnnotation.Clear();
            ClearMarkers();
            SetAnnotation(move.Annotations[_moveAnnotationIndex]);
            btnNextAnnotation.Enabled = _moveAnnotationIndex < move.Annotations.Count - 1;
            btnPrevAnnotation.Enabled = _moveAnnotationIndex > 0;
        }

        /// <summary>
        /// The mirror of the Prev handler; it relies on Next being enabled only when a later
        /// annotation exists.
        /// </summary>
        private void btnNextAnnotation_Click(object sender, EventArgs e)
        {
            ++_moveAnnotationIndex;
            GoTreeMove move = (GoTreeMove)goGameState.Current;
            txtAnnotation.Clear();
            ClearMarkers();
            SetAnnotation(move.Annotations[_moveAnnotationIndex]);
            btnNextAnnotation.Enabled = _moveAnnotationIndex < move.Annotations.Count - 1;
            btnPrevAnnotation.Enabled = _moveAnnotationIndex > 0;
        }

        /// <summary>
        /// Turns tree markers into board markers. Shape markers take their colour from
        /// GoStone.MarkerColor for the side of the stone under them, so they stay visible on black,
        /// white or empty points. Territory markers use the stone colour of their side. Labels get
        /// a bold board font, a board-coloured background and a fill on empty points. Lines are
        /// drawn blue and arrows black. Each marker gets pen width 3 and goes into _markers. A null
        /// list does nothing.
        /// </summary>
        private void SetMarkers(List<GoTreeMarker> treeMarkers)
        {
            if (treeMarkers == null)
            {
                return;
            }
            goBoard.SuspendLayout();
            foreach (GoTreeMarker treeMarker in treeMarkers)
            {
                GoMarker marker = null;
                if (treeMarker is GoTreePointMarker)
                {
                    GoTreePointMarker ptMarker = (GoTreePointMarker)treeMarker;
                    GoBoardSelection selection;
                    switch (ptMarker.MarkerType)
                    {
                        case SgfMarkupType.Circle:
                            marker = new GoCircleMarker(treeMarker.Position);
                            break;
                        case SgfMarkupType.Cross:
                            marker = new GoCrossMarker(treeMarker.Position);
                            break;
                        case SgfMarkupType.Unknown:
                            // Markers of unknown type become a non-solid board selection rather
                            // than a marker; they are not in _markers and are cleared by
                            // RemoveAllSelections in ClearMarkers.
                            selection = new GoBoardSelection();
                            selection.Add(treeMarker.Position);
                            goBoard.AddSelection(selection);
                            selection.IsSolid = false;
                            break;
                        case SgfMarkupType.Square:
                            marker = new GoRectangleMarker(treeMarker.Position);
                            break;
                        case SgfMarkupType.Triangle:
                            marker = new GoTriangleMarker(treeMarker.Position);
                            break;
                        case SgfMarkupType.Diamond:
                            marker = new GoDiamondMarker(treeMarker.Position);
                            break;
                        case SgfMarkupType.BlackTerritory:
                            marker = new GoTerritoryMarker(treeMarker.Position);
                            marker.ForeColor = GoStone.StoneSideColor[(int)GoItemSide.Black];
                            break;
                        case SgfMarkupType.WhiteTerritory:
                            marker = new GoTerritoryMarker(treeMarker.Position);
                            marker.ForeColor = GoStone.StoneSideColor[(int)GoItemSide.White];
                            break;
                    }
                    // Territory markers are skipped here so the side colour set above is kept.
                    if (marker != null && !(marker is GoTerritoryMarker))
                    {
                        GoItemSide side = goGameState.Position[marker.Position.X, marker.Position.Y].Side;
                        marker.ForeColor = GoStone.MarkerColor[(int)side];
                    }
                }
                else if (treeMarker is GoTreeLabelMarker)
                {
                    marker = new GoLabelMarker(treeMarker.Position, ((GoTreeLabelMarker)treeMarker).Text);
                    ((GoLabelMarker)marker).BackgroundColor = goBoard.BackColor;
                    GoItemSide side = goGameState.Position[marker.Position.X, marker.Position.Y].Side;
                    if (side == GoItemSide.Empty)
                    {
                        marker.Filled = true;
                    }
                    marker.Font = new Font(goBoard.Font, FontStyle.Bold);
                    marker.ForeColor = GoStone.MarkerColor[(int)side];
                }
                else if (treeMarker is GoTreeLineMarker)
                {
                    GoTreeLineMarker lineMarker = (GoTreeLineMarker)treeMarker;
                    // The marker position is the rectangle's origin and the marker Size is its
                    // extent.
                    Rectangle r = new Rectangle(treeMarker.Position, lineMarker.Size);
                    switch (lineMarker.LineType)
                    {
                        case SgfLineType.Line:
                            marker = new GoLineMarker(r);
                            marker.ForeColor = Color.Blue;
                            break;
                        case SgfLineType.Arrow:
                            marker = new GoArrowMarker(r);
                            marker.ForeColor = Color.Black;
                            break;
                    }
                }
                if (marker != null)
                {
                    marker.PenWidth = 3;
                    goBoard.AddItem(marker);
                    _markers.Add(marker);
                }
            }
            goBoard.ResumeLayout();
        }

        /// <summary>
        /// Removes only the board markers this class added, then every board selection.
        /// </summary>
        private void ClearMarkers()
        {
            if (_markers.Count > 0)
            {
                goBoard.SuspendLayout();
                foreach (GoMarker marker in _markers)
                {
                    goBoard.RemoveItem(marker);
                }
                goBoard.ResumeLayout();
                _markers.Clear();
            }
            goBoard.RemoveAllSelections();
        }
        #endregion

        #region Options Events

        private void miShowVariations_Click(object sender, EventArgs e)
        {
            ShadowVariations = miShowVariations.Checked;
        }

        private void miMarkLastStone_Click(object sender, EventArgs e)
        {
            LastStoneMarker = miMarkLastStone.Checked;
        }

        private void miShowNumbers_Click(object sender, EventArgs e)
        {
            NumberVisible = this.miShowNumbers.Checked;
        }

        /// <summary>
        /// Makes the four window items act as radio buttons, then maps the choice to a window size:
        /// 2, 5, 10, or 0 for All Moves, which SetNumbers treats as show everything.
        /// </summary>
        private void miLast_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem[] lasts = { miLast2, miLast5, miLast10, miLastAll };
            ToolStripMenuItem current = (ToolStripMenuItem)sender;
            current.Checked = true;
            foreach (ToolStripMenuItem item in lasts)
                if (item != current)
                    item.Checked = false;
            if (current == miLast2)
                ShowNumbers = 2;
            else if (current == miLast5)
                ShowNumbers = 5;
            else if (current == miLast10)
                ShowNumbers = 10;
            else
                ShowNumbers = 0;
        }

        /// <summary>
        /// Switches coordinates and sets IndentFactor to 1.5 with coordinates (the designer's
        /// pairing) or 0.5 without, then realigns the board. The board is hidden while it changes
        /// and shown again after AlignBoard. The menu check is synced so setting the property from
        /// code updates the menu too.
        /// </summary>
        public bool ShowCoordinates
        {
            get
            {
                return goBoard.ShowCoordinates;
            }
            set
            {
                goBoard.Visible = false;
                goBoard.ShowCoordinates = value;
                if (goBoard.ShowCoordinates)
                {
                    goBoard.IndentFactor = 1.5F;
                }
                else
                {
                    goBoard.IndentFactor = 0.5F;
                }
                AlignBoard();
                goBoard.Visible = true;
                miShowCoordinates.Checked = value;
            }
        }

        private void miShowCoordinates_Click(object sender, EventArgs e)
        {
            ShowCoordinates = miShowCoordinates.Checked;
        }

        #endregion

        /// <summary>
        /// Both the title label and the info pane are built from the last entry in
        /// goGameState.Info.
        /// </summary>
        private void goGameState_InfoChanged(object sender, EventArgs e)
        {
            ChangeBoardTitle();
            ChangeInfo();
        }

        /// <summary>
        /// Lists only the fields that are neither null nor empty, in a fixed order, each as "Field:
        /// value". A rank is added in parentheses only when the player's name is present. Example:
        /// a name with rank 5d gives "Black Player: name (5d)".
        /// </summary>
        private void ChangeInfo()
        {
            txtInfo.Clear();
            if (goGameState.Info.Count > 0)
            {
                GoTreeInfo info = goGameState.Info[goGameState.Info.Count - 1];
                if (info.Black.Name != null && info.Black.Name != "")
                {
                    string playerInfo = info.Black.Name;
                    if (info.Black.Rank != null && info.Black.Rank != "")
                    {
                        playerInfo += " (" + info.Black.Rank + ")";
                    }
                    AddInfo("Black Player", playerInfo);
                }

                if (info.Black.TeamName != null && info.Black.TeamName != "")
                {
                    AddInfo("Black Team Name", info.Black.TeamName);
                }

                if (info.White.Name != null && info.White.Name != "")
                {
                    string playerInfo = info.White.Name;
                    if (info.White.Rank != null && info.White.Rank != "")
                    {
                        playerInfo += " (" + info.White.Rank + ")";
                    }
                    AddInfo("White Player", playerInfo);
                }

                if (info.White.TeamName != null && info.White.TeamName != "")
                {
                    AddInfo("White Team Name", info.White.TeamName);
                }

                if (info.Result != null && info.Result != "")
                {
                    AddInfo("Result", info.Result);
                }

                if (info.Handicap != null && info.Handicap != "")
                {
                    AddInfo("Handicap", info.Handicap);
                }

                if (info.Komi != null && info.Komi != "")
                {
                    AddInfo("Komi", info.Komi);
                }

                if (info.TimeLimit != null && info.TimeLimit != "")
                {
                    AddInfo("Time Limit", info.TimeLimit);
                }

                if (info.Rules != null && info.Rules != "")
                {
                    AddInfo("Rules", info.Rules);
                }

                if (info.Event != null && info.Event != "")
                {
                    AddInfo("Event", info.Event);
                }

                if (info.Date != null && info.Date != "")
                {
                    AddInfo("Date", info.Date);
                }

                if (info.Place != null && info.Place != "")
                {
                    AddInfo("Place", info.Place);
                }
            }
        }

        /// <summary>
        /// Same colouring steps as AddAnnotation, with ": " after the field name instead of "&gt;
        /// ".
        /// </summary>
        private void AddInfo(string fieldName, string fieldValue)
        {
            int start = txtInfo.Text.Length;
            txtInfo.AppendText(fieldName + ": ");
            txtInfo.AppendText(fieldValue + "\n");
            txtInfo.Select(start, fieldName.Length + 2);
            txtInfo.SelectionColor = _promptColor;
            txtInfo.Select(txtInfo.Text.Length, 0);
        }

        /// <summary>
        /// Builds the toolbar title "black - white" with ranks in parentheses. With no info it
        /// gives "? - ?", the same text as the designer default and the InitGoTree error path; a
        /// rank without a name gives "? (rank)".
        /// </summary>
        private void ChangeBoardTitle()
        {
            string blackName = "?";
            string whiteName = "?";

            string blackRank = "";
            string whiteRank = "";

            if (goGameState.Info.Count > 0)
            {
                GoTreeInfo info = goGameState.Info[goGameState.Info.Count - 1];
                if (info.Black.Name != null && info.Black.Name != "")
                {
                    blackName = info.Black.Name;
                }
                if (info.Black.Rank != null && info.Black.Rank != "")
                {
                    blackRank = " (" + info.Black.Rank + ")";
                }

                if (info.White.Name != null && info.White.Name != "")
                {
                    whiteName = info.White.Name;
                }
                if (info.White.Rank != null && info.White.Rank != "")
                {
                    whiteRank = " (" + info.White.Rank + ")";
                }
            }
            lblInfo.Text = blackName + blackRank + " - " + whiteName + whiteRank;
        }

        /// <summary>
        /// Opens a link only when it parses as an absolute URI with an http, https or mailto
        /// scheme; every other link text is ignored. Process.Start hands the text to the system's
        /// default handler.
        /// </summary>
        private void txt_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Uri uri;
            if (Uri.TryCreate(e.LinkText, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto))
            {
                Process.Start(e.LinkText);
            }
        }

        /// <summary>
        /// Makes the three mode buttons act as radio buttons; clicking the checked one does
        /// nothing, so ChangeMode runs only on a real change.
        /// </summary>
        private void btnMode_Click(object sender, EventArgs e)
        {
            ToolStripButton clicked = (ToolStripButton)sender;
            if (clicked.Checked)
            {
                return;
            }
            btnEditMode.Checked = false;
            btnViewMode.Checked = false;
            btnProblemMode.Checked = false;
            clicked.Checked = true;
            ChangeMode();
        }

        private void ChangeMode()
        {
            // Problem mode forces move coordinates hidden in the tree and locks the menu item so
            // the user cannot show them.
            miHideMoveCoordinates.Checked = btnProblemMode.Checked;
            miHideMoveCoordinates.Enabled = !btnProblemMode.Checked;
            goTreeView.HideMoveCoords = btnProblemMode.Checked;
            btnTryAgain.Enabled = false;
            ChangeInterfaceState();
            if (btnProblemMode.Checked)
            {
                goTreeView.TurnOnProblemMode();
            }
            else
            {
                // Leaving problem mode calls SetProblemMode with Empty rather than a side.
                goTreeView.SetProblemMode(GoItemSide.Empty);
            }
            goTreeView.EditMode = btnEditMode.Checked;
            // Any hover preview from the previous mode is dropped.
            RemoveNextNewItem();
        }

        /// <summary>
        /// Sends a left click to at most one action. Clicks off the board are ignored; on a 19-line
        /// board valid points run from 0 to 18. With shadow variations on, a click that moves to a
        /// variation sets posChanged, which blocks every later branch so the same click does not
        /// also add a move. The other branches depend on radio-style buttons (problem or edit mode,
        /// then move, setup or markers), so in practice one of them applies.
        /// </summary>
        private void goBoard_MouseClick(object sender, MouseEventArgs e)
        {
            if (goTreeView.CurrentNode != null)
            {
                // Focus goes back to the current tree node first, even when the click ends up
                // doing nothing.
                goTreeView.CurrentNode.Focus();
            }

            bool posChanged = false;
            Point p = goBoard.GetPosition(e.Location);
            if (p.X < 0 || p.Y < 0 || p.X > (int)goBoard.BoardSize - 1 || p.Y > (int)goBoard.BoardSize - 1)
            {
                return;
            }
            if (e.Button == MouseButtons.Left && _shadowVariations)
            {
                posChanged = goTreeView.ToVariation(p);
            }
            if (!posChanged && e.Button == MouseButtons.Left && btnProblemMode.Checked)
            {
                TryMoveResult result = goTreeView.TryMove(p);
                // Try Again is offered after a wrong answer, an error, or the end of the problem
                // line.
                btnTryAgain.Enabled = result == TryMoveResult.No || result == TryMoveResult.Error || result == TryMoveResult.Last;
            }
            if (!posChanged && e.Button == MouseButtons.Left && btnEditMode.Checked && btnMove.Checked && btnMove.Enabled)
            {

                // Occupied points take no new move.
                if (goGameState.Position[p.X, p.Y].Side != GoItemSide.Empty)
                {
                    return;
                }
                GoTreeMove newMove = new GoTreeMove(null, goGameState.NextMoveSide, p);
                goTreeView.AddMove(newMove);
            }
            if (!posChanged && e.Button == MouseButtons.Left && btnEditMode.Checked && btnSetup.Checked && btnSetup.Enabled)
            {
                GoItemSide side;
                if (miBlackStone.Checked)
                {
                    side = GoItemSide.Black;
                }
                else if (miWhiteStone.Checked)
                {
                    side = GoItemSide.White;
                }
                else
                {
                    side = GoItemSide.Empty;
                }
                // An Empty side from the Delete Stone item removes a setup stone at p.
                goTreeView.EditSetup(side, p);
            }
            if (!posChanged && e.Button == MouseButtons.Left && btnEditMode.Checked && btnMarkers.Checked && btnMarkers.Enabled)
            {
                // Clicking an existing marker deletes it; a new marker is made only when nothing
                // was deleted. idx keeps the annotation index from before the tree calls, and the
                // field is set back to it before AddMarker, so the marker goes to the annotation
                // that was on show. ToAnnotation(idx) then redraws that annotation with its
                // changed markers.
                int idx = _moveAnnotationIndex;
                if (!goTreeView.DeleteMarker(p, _moveAnnotationIndex))
                {
                    GoTreeMarker marker = null;
                    if (miBlackTerritory.Checked)
                    {
                        marker = new GoTreePointMarker(p, SgfMarkupType.BlackTerritory);
                    }
                    else if (miCircle.Checked)
                    {
                        marker = new GoTreePointMarker(p, SgfMarkupType.Circle);
                    }
                    else if (miCross.Checked)
                    {
                        marker = new GoTreePointMarker(p, SgfMarkupType.Cross);
                    }
                    else if (miDiamond.Checked)
                    {
                        marker = new GoTreePointMarker(p, SgfMarkupType.Diamond);
                    }
                    else if (miSquare.Checked)
                    {
                        marker = new GoTreePointMarker(p, SgfMarkupType.Square);
                    }
                    else if (miTriangle.Checked)
                    {
                        marker = new GoTreePointMarker(p, SgfMarkupType.Triangle);
                    }
                    else if (miWhiteTerritory.Checked)
                    {
                        marker = new GoTreePointMarker(p, SgfMarkupType.WhiteTerritory);
                    }
                    else if (miLabel.Checked)
                    {
                        EnterLabelForm labelForm = new EnterLabelForm();
                        if (labelForm.ShowDialog() == DialogResult.OK)
                        {
                            // A cancelled dialog or an empty label adds no marker.
                            if (labelForm.Label != "")
                            {
                                marker = new GoTreeLabelMarker(p, labelForm.Label);
                            }
                        }
                    }
                    _moveAnnotationIndex = idx;
                    if (marker != null)
                    {
                        goTreeView.AddMarker(marker, _moveAnnotationIndex);
                    }
                }
                ToAnnotation(idx);
            }
        }

        private void miHideMoveCoordinates_Click(object sender, EventArgs e)
        {
            goTreeView.HideMoveCoords = miHideMoveCoordinates.Checked;
        }

        private void btnTryAgain_Click(object sender, EventArgs e)
        {
            goTreeView.TryProblemAgain();
            btnTryAgain.Enabled = false;
        }

        /// <summary>
        /// Both caps handlers write the same "[ black - white ]" text, so either change refreshes
        /// both counts.
        /// </summary>
        private void goGameState_BlackCapsChanged(object sender, EventArgs e)
        {
            lblCaps.Text = "[ " + goGameState.BlackCaps + " - " + goGameState.WhiteCaps + " ]";
        }

        private void goGameState_WhiteCapsChanged(object sender, EventArgs e)
        {
            lblCaps.Text = "[ " + goGameState.BlackCaps + " - " + goGameState.WhiteCaps + " ]";
        }

        /// <summary>
        /// Passes and resignations are added to the tree for the game state's next side, like board
        /// moves, but are built from a move type instead of a point.
        /// </summary>
        private void btnPass_Click(object sender, EventArgs e)
        {
            GoTreeMove newMove = new GoTreeMove(null, goGameState.NextMoveSide, GoMoveType.Pass);
            goTreeView.AddMove(newMove);
        }

        private void btnResign_Click(object sender, EventArgs e)
        {
            GoTreeMove newMove = new GoTreeMove(null, goGameState.NextMoveSide, GoMoveType.Resign);
            goTreeView.AddMove(newMove);
        }

        /// <summary>
        /// The single hover preview on the board, if any. MouseMove, MouseLeave, node changes, mode
        /// changes and InitGoTree all remove it, so at most one exists.
        /// </summary>
        GoItem _nextNewItem;
        /// <summary>
        /// Draws a preview of what a click at this point would do in the active edit submode. Move:
        /// a Variant stone of the next side on empty points. Markers: a red marker of the chosen
        /// kind, with "@" standing in for a label's text. Setup: a Variant stone of the chosen
        /// side. No preview is drawn on a point with a shadow stone, on a point that already has a
        /// marker (markers submode), or on an empty point when the chosen setup action is Delete
        /// Stone.
        /// </summary>
        private void goBoard_MouseMove(object sender, MouseEventArgs e)
        {
            RemoveNextNewItem();
            Point p = goBoard.GetPosition(e.Location);
            if (p.X < 0 || p.Y < 0 || p.X > (int)goBoard.BoardSize - 1 || p.Y > (int)goBoard.BoardSize - 1)
            {
                return;
            }
            if (btnEditMode.Checked && btnMove.Checked && btnMove.Enabled)
            {

                if (goGameState.Position[p.X, p.Y].Side != GoItemSide.Empty)
                {
                    return;
                }
                foreach (GoStone stone in _shadowStones)
                {
                    if (stone.Position == p)
                    {
                        return;
                    }
                }
                _nextNewItem = new GoStone(p);
                _nextNewItem.ItemSide = goGameState.NextMoveSide;
                _nextNewItem.ItemType = GoItemType.Variant;
                goBoard.AddItem(_nextNewItem);
            }
            else if (btnEditMode.Checked && btnMarkers.Checked && btnMarkers.Enabled)
            {
                foreach (GoStone stone in _shadowStones)
                {
                    if (stone.Position == p)
                    {
                        return;
                    }
                }
                foreach (GoMarker marker in _markers)
                {
                    if (marker.Position == p)
                    {
                        return;
                    }
                }
                if (miCircle.Checked)
                {
                    _nextNewItem = new GoCircleMarker(p);
                }
                else if (miCross.Checked)
                {
                    _nextNewItem = new GoCrossMarker(p);
                }
                else if (miDiamond.Checked)
                {
                    _nextNewItem = new GoDiamondMarker(p);
                }
                else if (miLabel.Checked)
                {
                    _nextNewItem = new GoLabelMarker(p, "@");
                }
                else if (miSquare.Checked)
                {
                    _nextNewItem = new GoRectangleMarker(p);
                }
                else if (miTriangle.Checked)
                {
                    _nextNewItem = new GoTriangleMarker(p);
                }
                else if (miBlackTerritory.Checked)
                {
                    _nextNewItem = new GoTerritoryMarker(p);
                }
                else if (miWhiteTerritory.Checked)
                {
                    _nextNewItem = new GoTerritoryMarker(p);
                }
                ((GoMarker)_nextNewItem).ForeColor = Color.Red;
                goBoard.AddItem(_nextNewItem);
            }
            else if (btnEditMode.Checked && btnSetup.Checked && btnSetup.Enabled)
            {

                if ((goGameState.Position[p.X, p.Y].Side == GoItemSide.Empty) && (miEmpty.Checked))
                {
                    return;
                }
                foreach (GoStone stone in _shadowStones)
                {
                    if (stone.Position == p)
                    {
                        return;
                    }
                }
                _nextNewItem = new GoStone(p);
                if (miBlackStone.Checked)
                {
                    _nextNewItem.ItemSide = GoItemSide.Black;
                }
                else if (miWhiteStone.Checked)
                {
                    _nextNewItem.ItemSide = GoItemSide.White;
                }
                else
                {
                    _nextNewItem.ItemSide = GoItemSide.Empty;
                }
                _nextNewItem.ItemType = GoItemType.Variant;
                goBoard.AddItem(_nextNewItem);
            }
        }

        private void RemoveNextNewItem()
        {
            if (_nextNewItem != null)
            {
                goBoard.RemoveItem(_nextNewItem);
                _nextNewItem = null;
            }
        }

        private void goBoard_MouseLeave(object sender, EventArgs e)
        {
            RemoveNextNewItem();
        }

        /// <summary>
        /// Works out enablement and visibility of the whole toolbar from the current leaf, whether
        /// a tree is loaded, and the mode buttons. Move is available whenever a tree is loaded,
        /// Setup only on a setup leaf, and Markers on an annotation or move leaf. If the checked
        /// submode becomes disabled, Move is checked instead, so the edit toolbar always has a
        /// usable submode.
        /// </summary>
        private void ChangeInterfaceState()
        {
            GoTreeLeaf leaf = goGameState.Current;
            btnEditInfo.Enabled = leaf is GoTreeInfo;

            btnTryAgain.Visible = btnProblemMode.Checked;

            btnMove.Enabled = goTreeView.Tree != null;
            btnSetup.Enabled = goTreeView.Tree != null && leaf is GoTreeSetup;
            btnMarkers.Enabled = goTreeView.Tree != null && (leaf is GoTreeAnnotation || leaf is GoTreeMove);

            if (!btnSetup.Enabled && btnSetup.Checked)
            {
                btnSetup.Checked = false;
                btnMove.Checked = true;
            }
            if (!btnMarkers.Enabled && btnMarkers.Checked)
            {
                btnMarkers.Checked = false;
                btnMove.Checked = true;
            }
            btnPass.Enabled = btnMove.Enabled;
            btnResign.Enabled = btnMove.Enabled;
            btnMarkerChoice.Enabled = btnMarkers.Enabled;
            btnSetupOperations.Enabled = btnSetup.Enabled;
            btnMove.Visible = btnEditMode.Checked;
            btnSetup.Visible = btnEditMode.Checked;
            btnMarkers.Visible = btnEditMode.Checked;
            separator.Visible = btnEditMode.Checked;
            btnPass.Visible = btnEditMode.Checked && btnMove.Checked;
            btnResign.Visible = btnEditMode.Checked && btnMove.Checked;
            btnMarkerChoice.Visible = btnEditMode.Checked && btnMarkers.Checked;
            btnSetupOperations.Visible = btnEditMode.Checked && btnSetup.Checked;
            // Each next-side item is checked only when the current leaf is a setup leaf with that
            // side; on any other leaf all three are unchecked.
            miNextMoveBlack.Checked = (leaf is GoTreeSetup) && ((GoTreeSetup)leaf).NextSide == GoItemSide.Black;
            miNextMoveWhite.Checked = (leaf is GoTreeSetup) && ((GoTreeSetup)leaf).NextSide == GoItemSide.White;
            miNextMoveNone.Checked = (leaf is GoTreeSetup) && ((GoTreeSetup)leaf).NextSide == GoItemSide.Empty;
            btnEditInfo.Visible = btnEditMode.Checked;
            btnEditAnnotation.Enabled = btnEditMode.Checked && (leaf is GoTreeAnnotation || (leaf is GoTreeMove && ((GoTreeMove)leaf).Annotations != null && ((GoTreeMove)leaf).Annotations.Count > 0));
            btnAddAnnotation.Enabled = btnEditMode.Checked && leaf is GoTreeMove;
            btnDeleteAnnotation.Enabled = btnEditMode.Checked && (leaf is GoTreeMove && ((GoTreeMove)leaf).Annotations != null && ((GoTreeMove)leaf).Annotations.Count > 0);
            btnEditAnnotation.Visible = btnEditMode.Checked;
            btnAddAnnotation.Visible = btnEditMode.Checked;
            btnDeleteAnnotation.Visible = btnEditMode.Checked;
            // Example: with three annotations and index 1, Next is on (1 < 2) and Prev is on (1 >
            // 0).
            btnNextAnnotation.Enabled = leaf is GoTreeMove && ((GoTreeMove)leaf).Annotations != null && _moveAnnotationIndex < ((GoTreeMove)leaf).Annotations.Count - 1;
            btnPrevAnnotation.Enabled = leaf is GoTreeMove && _moveAnnotationIndex > 0;
            btnEditAnnotators.Visible = btnEditMode.Checked;
            btnEditAnnotators.Enabled = btnEditMode.Checked && goTreeView.Tree != null;
        }

        /// <summary>
        /// Radio behaviour for the three edit submodes, followed by a toolbar refresh so the right
        /// tools show.
        /// </summary>
        private void btnEditSubMode_Click(object sender, EventArgs e)
        {
            ToolStripButton clicked = (ToolStripButton)sender;
            if (clicked.Checked)
            {
                return;
            }
            btnMove.Checked = false;
            btnSetup.Checked = false;
            btnMarkers.Checked = false;
            clicked.Checked = true;
            ChangeInterfaceState();
        }


        /// <summary>
        /// Radio behaviour over the marker menu, whose items are all menu items; the dropdown
        /// button takes the chosen item's icon.
        /// </summary>
        private void miMarkers_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem clicked = (ToolStripMenuItem)sender;
            if (clicked.Checked)
            {
                return;
            }
            foreach (ToolStripMenuItem item in btnMarkerChoice.DropDownItems)
            {
                item.Checked = false;
            }
            clicked.Checked = true;
            btnMarkerChoice.Image = clicked.Image;
        }

        private void miSetupOperations_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem clicked = (ToolStripMenuItem)sender;
            if (clicked.Checked)
            {
                return;
            }
            miBlackStone.Checked = false;
            miWhiteStone.Checked = false;
            miEmpty.Checked = false;
            clicked.Checked = true;
            btnSetupOperations.Image = clicked.Image;
        }

        /// <summary>
        /// After the radio update, the chosen side is written into the current setup leaf through
        /// the tree view.
        /// </summary>
        private void miNextMoveSide_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem clicked = (ToolStripMenuItem)sender;
            if (clicked.Checked)
            {
                return;
            }
            miNextMoveBlack.Checked = false;
            miNextMoveWhite.Checked = false;
            miNextMoveNone.Checked = false;
            clicked.Checked = true;
            GoItemSide side;
            if (sender == miNextMoveBlack)
            {
                side = GoItemSide.Black;
            }
            else if (sender == miNextMoveWhite)
            {
                side = GoItemSide.White;
            }
            else
            {
                side = GoItemSide.Empty;
            }
            goTreeView.EditNextMoveSide(side);
        }

        /// <summary>
        /// The cast holds because Edit Info is enabled only on an info leaf. After OK, the title
        /// and info pane are rebuilt by calling the InfoChanged handler directly, and the tree node
        /// is refreshed.
        /// </summary>
        private void btnEditInfo_Click(object sender, EventArgs e)
        {
            GoTreeInfo info = (GoTreeInfo)GoTreeBranch.GetLeaf(goTreeView.GetVertNode().LeafPath);
            EditInfoForm editForm = new EditInfoForm(info);
            if (editForm.ShowDialog() == DialogResult.OK)
            {
                goGameState_InfoChanged(null, new EventArgs());
                goTreeView.VertNodeChanged();
            }
        }

        /// <summary>
        /// Deletes the annotation on show, chosen by _moveAnnotationIndex.
        /// </summary>
        private void btnDeleteAnnotation_Click(object sender, EventArgs e)
        {
            goTreeView.DeleteAnnotation(_moveAnnotationIndex);
        }

        /// <summary>
        /// The annotation to edit is either the current leaf itself or the move's annotation at the
        /// current index. The index is saved first so the same annotation is shown again after the
        /// node refresh, and the node tooltip gets the new comment.
        /// </summary>
        private void btnEditAnnotation_Click(object sender, EventArgs e)
        {
            int idx = _moveAnnotationIndex;
            GoTreeLeaf leaf = GoTreeBranch.GetLeaf(goTreeView.GetVertNode().LeafPath);
            GoTreeAnnotation annotation = null;
            if (leaf is GoTreeAnnotation)
            {
                annotation = (GoTreeAnnotation)leaf;
            }
            else if (leaf is GoTreeMove)
            {
                annotation = ((GoTreeMove)leaf).Annotations[_moveAnnotationIndex];
            }
            EditAnnotationForm editForm = new EditAnnotationForm(annotation, goTreeView.Tree);
            if (editForm.ShowDialog() == DialogResult.OK)
            {
                goTreeView.VertNodeChanged();
                ToAnnotation(idx);
                goTreeView.SetNodeToolTip(annotation.Comment);
            }
        }

        /// <summary>
        /// Starts from a blank annotation with no annotator, grade None, normal emphasis and empty
        /// text; only after OK is it added, and the index AddAnnotation returns is shown.
        /// </summary>
        private void btnAddAnnotation_Click(object sender, EventArgs e)
        {
            GoTreeAnnotation annotation = new GoTreeAnnotation(null, SgfAnnotation.None, SgfEmphasize.Normal, "");
            EditAnnotationForm editForm = new EditAnnotationForm(annotation, goTreeView.Tree);
            if (editForm.ShowDialog() == DialogResult.OK)
            {
                ToAnnotation(goTreeView.AddAnnotation(annotation));
            }
        }

        /// <summary>
        /// Shows the annotation at index for a move leaf and does nothing on other leaves. index
        /// must be a valid position in the move's Annotations.
        /// </summary>
        private void ToAnnotation(int index)
        {
            GoTreeLeaf leaf = goGameState.Current;
            if (!(leaf is GoTreeMove))
            {
                return;
            }
            _moveAnnotationIndex = index;
            txtAnnotation.Clear();
            ClearMarkers();
            GoTreeMove move = (GoTreeMove)leaf;
            SetAnnotation(move.Annotations[_moveAnnotationIndex]);
            btnNextAnnotation.Enabled = _moveAnnotationIndex < move.Annotations.Count - 1;
            btnPrevAnnotation.Enabled = _moveAnnotationIndex > 0;
        }

        /// <summary>
        /// The node is refreshed whatever the dialog returns.
        /// </summary>
        private void btnEditAnnotators_Click(object sender, EventArgs e)
        {
            EditAnnotatorsForm frm = new EditAnnotatorsForm(goTreeView.Tree);
            frm.ShowDialog();
            goTreeView.VertNodeChanged();
        }

        #region actions

        /// <summary>
        /// Empty means the record has no file; SaveSSR() without arguments then returns false.
        /// </summary>
        private string _fileName = "";
        public string FileName
        {
            get
            {
                return _fileName;
            }
            // Every set raises FileNameChanged, even when the value is unchanged.
            private set
            {
                _fileName = value;
                OnFileNameChanged();
            }
        }

        /// <summary>
        /// Creates a tree of the given size with an info leaf under the root, so a new record has a
        /// place for game info from the start. TreeChanged is cleared after InitGoTree so the new
        /// record starts unmodified.
        /// </summary>
        public void NewTree(int boardSize)
        {
            FileName = "";
            GoTree tree = new GoTree(boardSize);
            tree.Root.AddLeaf(new GoTreeInfo(tree.Root));
            InitGoTree(tree);
            this.ActiveControl = goTreeView;
            goTreeView.TreeChanged = false;
        }

        /// <summary>
        /// Saves first and takes the new name only afterwards, so a failing save leaves FileName as
        /// it was. Throws when no tree is loaded.
        /// </summary>
        public void SaveSSR(string fileName)
        {
            if (goTreeView.Tree != null)
            {
                goTreeView.Tree.Save(fileName);
                FileName = fileName;
                goTreeView.TreeChanged = false;
            }
            else
            {
                throw new ApplicationException("Can't save Null Tree");
            }
        }

        /// <summary>
        /// Returns false when there is no tree or no file name, so a caller can fall back to asking
        /// for a name.
        /// </summary>
        public bool SaveSSR()
        {
            if (goTreeView.Tree != null && _fileName != "")
            {
                goTreeView.Tree.Save(_fileName);
                goTreeView.TreeChanged = false;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A load that throws stops before InitGoTree, so the shown record is not replaced.
        /// </summary>
        public void LoadSSR(string fileName)
        {
            GoTree tree = new GoTree();
            tree.Load(fileName);
            InitGoTree(tree);
            FileName = fileName;
            goTreeView.TreeChanged = false;
        }

        /// <summary>
        /// An SGF file is not a saved record, so FileName is cleared as for a new record and
        /// SaveSSR() without arguments returns false until a name is given.
        /// </summary>
        public void ImportSgf(string fileName)
        {
            SgfReader reader = new SgfReader(fileName);
            GoTree tree = new GoTree(reader);
            InitGoTree(tree);
            FileName = "";
            goTreeView.TreeChanged = false;
        }

        /// <summary>
        /// Writes SGF without changing FileName or TreeChanged, since the native file is not what
        /// gets saved.
        /// </summary>
        public void ExportSgf(string fileName)
        {
            if (goTreeView.Tree != null)
            {
                goTreeView.Tree.ExportSgf(fileName);
            }
            else
            {
                throw new ApplicationException("Can't save Null Tree");
            }
        }

        /// <summary>
        /// Raised after every FileName set, with this control as sender.
        /// </summary>
        public event EventHandler FileNameChanged;
        private void OnFileNameChanged()
        {
            if (FileNameChanged != null)
            {
                FileNameChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Puts back the same key combinations the designer assigns.
        /// </summary>
        public void ShortcutsOn()
        {
            miShowVariations.ShortcutKeys = (Keys.V | Keys.Control);
            miMarkLastStone.ShortcutKeys = (Keys.L | Keys.Control);
            miShowCoordinates.ShortcutKeys = (Keys.C | Keys.Control);
            miShowNumbers.ShortcutKeys = (Keys.M | Keys.Control);
            miLast2.ShortcutKeys = (Keys.D2 | Keys.Control);
            miLast5.ShortcutKeys = (Keys.D5 | Keys.Control);
            miLast10.ShortcutKeys = (Keys.D1 | Keys.Control);
            miLastAll.ShortcutKeys = (Keys.D0 | Keys.Control);
        }

        /// <summary>
        /// Clears every view-menu shortcut so these key combinations are not caught by the menu
        /// items while shortcuts are off.
        /// </summary>
        public void ShortcutsOff()
        {
            miShowVariations.ShortcutKeys = Keys.None;
            miMarkLastStone.ShortcutKeys = Keys.None;
            miShowCoordinates.ShortcutKeys = Keys.None;
            miShowNumbers.ShortcutKeys = Keys.None;
            miLast2.ShortcutKeys = Keys.None;
            miLast5.ShortcutKeys = Keys.None;
            miLast10.ShortcutKeys = Keys.None;
            miLastAll.ShortcutKeys = Keys.None;
        }

        /// <summary>
        /// The modified flag lives in the tree view; this control only passes it on.
        /// </summary>
        public bool TreeChanged
        {
            get
            {
                return goTreeView.TreeChanged;
            }
        }

        /// <summary>
        /// Passes the tree view's change notice on as this control's own TreeChangedState event,
        /// with this control as sender.
        /// </summary>
        private void goTreeView_TreeChangedState(object sender, EventArgs e)
        {
            OnTreeChanged();
        }

        public event EventHandler TreeChangedState;

        private void OnTreeChanged()
        {
            if (TreeChangedState != null)
            {
                TreeChangedState(this, new EventArgs());
            }
        }

        #endregion
        }
}
