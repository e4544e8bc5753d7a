/*
 * Shows a go game tree as a vertical column of position rows, one row per step of the line being
 * followed. Each row can have a node on its left for the main line the column branched away from,
 * and a node on its right holding the other variations at that step. AddNodes builds rows by
 * walking the GoTree forward with GetNext and ToNext, and ReplaceNodes drops a row and everything
 * below it before walking again; switching variations and most structural edits go through these
 * or through InitNodes. Focus is the selection: node_Enter records the last entered node in
 * _activeControl and raises the selection events unless _callEventHandlers is cleared during a
 * rebuild. In problem mode only the rows between the user's own moves are enabled, and TryMove
 * advances the column when the user plays a matching stone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;

namespace Velrelin.GoGame
{
    /// <summary>
    /// Represents a tree view that consists of go positions.
    /// </summary>
    public partial class GoTreeView : ContainerControl
    {
        /// <summary>
        /// Returns the node that last received focus, as recorded by node_Enter; it can be a row or
        /// one of its side nodes, and the Tree setter clears it before the column is rebuilt.
        /// </summary>
        public Control CurrentNode
        {
            get { return _activeControl; }
        }
        #region Tree

        /// <summary>
        /// Represents a go move tree that consists of positions.
        /// </summary>
        /// <value>The tree.</value>
        [Browsable(false)]
        public GoTree Tree
        {
            // Setting a tree discards the remembered node and rebuilds the whole column from the
            // tree's first position.
            set
            {
                _tree = value;
                _activeControl = null;
                InitNodes();
                Invalidate();
            }
            get { return _tree; }
        }
        #endregion // Tree

        #region Tree changed
        /// <summary>
        /// Represents whether the tree has been changed.
        /// </summary>
        public bool TreeChanged
        {
            get { return _treeChanged; }
            // Only a real change raises TreeChangedState, so setting true after every edit
            // notifies listeners once until the flag is cleared again.
            set
            {
                if (_treeChanged != value)
                {
                    _treeChanged = value;
                    OnTreeChangedState();
                }
            }
        }

        /// <summary>
        /// Indicates that the state changed to modified.
        /// </summary>
        public event EventHandler TreeChangedState;

        /// <summary>
        /// Raises TreeChangedState with empty event data when any handler is attached.
        /// </summary>
        private void OnTreeChangedState()
        {
            if (TreeChangedState != null)
                TreeChangedState(this, new EventArgs());
        }
        #endregion // Tree changed

        #region Vertical nodes
        /// <summary>
        /// Exposes the live row list in top-to-bottom order, the same list the view edits during
        /// rebuilds.
        /// </summary>
        public List<GoVertNode> VertNodes
        {
            get { return _nodes; }
        }
        #endregion // Vertical nodes

        #region Max width
        /// <summary>
        /// Gets the maximum width of this node view.
        /// </summary>
        public int MaxWidth
        {
            get
            {
                // With the sizes fixed below this is 5*2 + 75 + 75*2 + 30*2 + 30 = 325 pixels:
                // both margins, the row node, a side node on each side, and the gaps between them.
                return _margin * 2 + _vertNodeSize.Width +
                    _sideNodeSize.Width * 2 + _horIndent * 2 + 30;
            }
        }
        #endregion // Max width

        #region Board size
        /// <summary>
        /// Read straight from the current tree, so it needs Tree to be set.
        /// </summary>
        public int BoardSize { get { return _tree.BoardSize; } }
        #endregion // Board size

        #region Hide move coords
        public bool HideMoveCoords
        {
            get { return _hideMoveCoords; }
            set 
            {
                // Returns early on no change so the column is not walked needlessly.
                if(_hideMoveCoords == value)
                    return;
                _hideMoveCoords = value;
                this.SuspendLayout();
                // Updates each row and its main-variation node; variations nodes are not touched
                // here and take the flag when AddNodes next creates them.
                foreach (GoVertNode vertNode in _nodes)
                {
                    vertNode.HideTitle = _hideMoveCoords;
                    if (vertNode.MainVariation != null)
                        vertNode.MainVariation.HideTitle = _hideMoveCoords;
                }
                this.ResumeLayout();
            }
        }
        #endregion // Hide move coords

        #region Edit mode
        public bool EditMode
        {
            get { return _editMode; }
            // Edit mode only gates the right-click edit menu on rows, in vertNode_MouseDown.
            set { _editMode = value; }
        }
        #endregion // Edit mode

        #region Problem mode
        public bool ProblemMode
        {
            // Problem mode is on whenever a problem side other than GoItemSide.None has been
            // chosen.
            get { return _problemSide != GoItemSide.None; }
        }
        #endregion // Problem mode

        #region Set problem mode
        public void SetProblemMode(GoItemSide problemSide)
        {
            // Setting the same side again does nothing; any other value recomputes which rows are
            // enabled, and None enables every row.
            if (_problemSide == problemSide)
                return;
            _problemSide = problemSide;
            ChangeNodesEnabled();
        }
        #endregion // Set problem mode

        #region Change nodes enabled
        private void ChangeNodesEnabled()
        {
            // Outside problem mode every row and side node is enabled.
            if (_problemSide == GoItemSide.None)
            {
                ChangeAllNodesEnabled(true);
                return;
            }

            // Without a remembered node there is no row to centre the enabled window on, so
            // enabled states stay as they are.
            if (_activeControl == null) return;

            GoVertNode cNode = null;
            // A focused side node is mapped to the row it belongs to.
            if (_activeControl is GoVertNode)
                cNode = (GoVertNode)_activeControl;
            else if (_activeControl is GoMainVariationNode)
                cNode = ((GoMainVariationNode)_activeControl).Vert;
            else if (_activeControl is GoVariationsNode)
                cNode = ((GoVariationsNode)_activeControl).Vert;
            if (cNode == null) return;

            TurnOnNodesEnabledWindow(cNode);
        }

        /// <summary>
        /// Enables only the rows strictly between the nearest problem-side move above the given row
        /// and the nearest one below it. For example, with Black to solve and Black moves in rows 2
        /// and 5, row 3 gives prev 2 and next 5, so rows 3 and 4 stay enabled and all others are
        /// disabled. With no such move above, prev stays -1 and the window starts at row 0; with
        /// none below, next is the row count and the window runs to the last row.
        /// </summary>
        private void TurnOnNodesEnabledWindow(GoVertNode vertNode)
        {
            GoTreeLeaf leaf = GoTreeBranch.GetLeaf(vertNode.LeafPath);
            // When the row itself is a move by the problem side every row is disabled, which
            // blocks keyboard stepping until TryMove or TryProblemAgain enables them again.
            if (leaf is GoTreeMove &&
                ((GoTreeMove)leaf).MoveSide == _problemSide)
            {
                ChangeAllNodesEnabled(false);
                return;
            }

            int i = _nodes.IndexOf(vertNode);
            int prev = -1;
            int next = _nodes.Count;
            for (int j = i + 1; j < _nodes.Count; j++)
            {
                leaf = GoTreeBranch.GetLeaf(_nodes[j].LeafPath);
                if (leaf is GoTreeMove &&
                    ((GoTreeMove)leaf).MoveSide == _problemSide)
                {
                    next = j;
                    break;
                }
            }
            for (int j = i - 1; j >= 0; j--)
            {
                leaf = GoTreeBranch.GetLeaf(_nodes[j].LeafPath);
                if (leaf is GoTreeMove &&
                    ((GoTreeMove)leaf).MoveSide == _problemSide)
                {
                    prev = j;
                    break;
                }
            }
            for (int j = 0; j < _nodes.Count; j++)
            {
                if (j <= prev)
                    ChangeHorBranchEnabled(_nodes[j], false);
                else if (j >= next)
                    ChangeHorBranchEnabled(_nodes[j], false);
                else
                    ChangeHorBranchEnabled(_nodes[j], true);
            }
        }

        /// <summary>
        /// A row's enabled state is copied to both of its side nodes, so keyboard moves onto them
        /// follow the same window.
        /// </summary>
        private void ChangeHorBranchEnabled(GoVertNode vertNode, bool enabled)
        {
            vertNode.Enabled = enabled;
            if(vertNode.MainVariation != null)
                vertNode.MainVariation.Enabled = enabled;
            if (vertNode.Variations != null)
                vertNode.Variations.Enabled = enabled;
        }

        /// <summary>
        /// Applies one state to every row and its side nodes.
        /// </summary>
        private void ChangeAllNodesEnabled(bool enabled)
        {
            foreach (GoVertNode vertNode in _nodes)
                ChangeHorBranchEnabled(vertNode, enabled); 
        }
        #endregion // Change nodes enabled
        #region Private members
        private List<GoTreeLeafPath> _vertBranch = new List<GoTreeLeafPath>();
        /// <summary>
        /// These sizes, gaps and margin drive every position computed in AddNodes and GetVertNodeX
        /// as well as MaxWidth.
        /// </summary>
        private Size _vertNodeSize = new Size(75, 23);
        private Size _sideNodeSize = new Size(75, 23);
        /// <summary>
        /// _vertIndent is the vertical gap between rows; _horIndent is the horizontal gap between a
        /// row and its side nodes.
        /// </summary>
        private int _vertIndent = 10;
        private int _horIndent = 30;
        private int _margin = 5;

        /// <summary>
        /// Rows of the column; list order matches on-screen order because AddNodes always appends
        /// below the last row.
        /// </summary>
        private List<GoVertNode> _nodes = new List<GoVertNode>();
        /// <summary>
        /// Last node to receive focus, updated in node_Enter even while events are suppressed; used
        /// to find the current row and to restore focus after a click on empty space.
        /// </summary>
        private Control _activeControl;
        /// <summary>
        /// Cleared while rows are removed during a rebuild, so Enter events fired as focus moves
        /// between the controls being removed raise no selection events.
        /// </summary>
        private bool _callEventHandlers = true;

        /// <summary>
        /// Represnts whether go position has been changed by the user.
        /// </summary>
        private bool _treeChanged;

        private GoTree _tree;
        private ContextMenuStrip variationsMenu;
        private ToolTip nodeTip;

        /// <summary>
        /// One-shot flags set by keyboard steps down or up; node_Enter passes them with
        /// SelectedVertNodeChanged and then clears them.
        /// </summary>
        private bool _isNextStep = false;
        private bool _isPrevStep = false;

        private bool _hideMoveCoords;
        private bool _editMode;
        /// <summary>
        /// None means problem mode is off; otherwise this is the side whose moves the user must
        /// find.
        /// </summary>
        private GoItemSide _problemSide;
        #endregion // Private members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GoTreeView"/> class.
        /// </summary>
        public GoTreeView()
        {
            // Double buffering together with AllPaintingInWmPaint keeps the dotted connectors from
            // flickering while rows scroll or are rebuilt.
            InitializeComponent();
            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // The edit menu's size is recorded once so vertNode_MouseDown can restore it before
            // each display.
            _editContextMenu = new GoEditContextMenu();
            _editContextMenuSize = _editContextMenu.Size;

            _editContextMenu.Delete += new EventHandler(_editContextMenu_Delete);
            _editContextMenu.MakeMain += new EventHandler(_editContextMenu_MakeMain);
            _editContextMenu.Add += new EventHandler<GoEditContextMenuEventArgs>(_editContextMenu_Add);
        }
        #endregion // Constructor

        /// <summary>
        /// Adds a marker to the current row's annotation: the leaf itself when it is an annotation,
        /// or the move's annotation at index, with an empty annotation created first when the move
        /// has none, so only index 0 is valid in that case. Setup and info rows are left unchanged.
        /// </summary>
        public void AddMarker(GoTreeMarker marker, int index)
        {
            GoVertNode vertNode = GetVertNode();
            if (vertNode == null) return;
            GoTreeLeaf leaf = GoTreeBranch.GetLeaf(vertNode.LeafPath);
            GoTreeAnnotation annotation;
            if (leaf is GoTreeAnnotation)
                annotation = (GoTreeAnnotation)leaf;
            else if (leaf is GoTreeMove)
            {
                GoTreeMove gtMove = (GoTreeMove)leaf;
                if (gtMove.Annotations == null || gtMove.Annotations.Count == 0)
                    gtMove.AddAnnotation(new GoTreeAnnotation(null, SgfAnnotation.None,
                        SgfEmphasize.Normal, ""));
                annotation = gtMove.Annotations[index];
            }
            else
                return;
            annotation.AddMarker(marker);
            // Re-selecting the row raises the selection events through node_Enter; when it is
            // already selected, SelectedVertNodeChanged is raised directly so listeners still see
            // the changed position.
            if (ActiveControl != vertNode)
                ActiveControl = vertNode;
            else
                OnSelectedVertNodeChanged(new GoNodeEventArgs(vertNode));
            // Marks the tree as modified, raising TreeChangedState the first time.
            TreeChanged = true;
        }
        /// <summary>
        /// Removes the first marker found at position from the current row's annotation and returns
        /// whether one was removed; the selection refresh and TreeChanged happen even when nothing
        /// matched.
        /// </summary>
        public bool DeleteMarker(Point position, int index)
        {
            GoVertNode vertNode = GetVertNode();
            if (vertNode == null) return false;
            GoTreeLeaf leaf = GoTreeBranch.GetLeaf(vertNode.LeafPath);
            GoTreeAnnotation annotation;
            if (leaf is GoTreeAnnotation)
                annotation = (GoTreeAnnotation)leaf;
            else if (leaf is GoTreeMove)
            {
                // A move without an annotation list has nothing to remove; index is not
                // range-checked here.
                if (((GoTreeMove)leaf).Annotations == null)
                    return false;
                annotation = ((GoTreeMove)leaf).Annotations[index];
            }
            else
                return false;
            GoTreeMarker marker = null;
            if(annotation.Markers != null)
            foreach (GoTreeMarker m in annotation.Markers)
            {
                if (m.Position == position)
                {
                    marker = m;
                    break;
                }
            }
            if (marker != null)
                annotation.Markers.Remove(marker);
            if (ActiveControl != vertNode)
                ActiveControl = vertNode;
            else
                OnSelectedVertNodeChanged(new GoNodeEventArgs(vertNode));
            TreeChanged = true;
            return (marker != null);
        }
        /// <summary>
        /// Removes the move annotation at index; out-of-range indexes, a missing list and non-move
        /// rows are ignored without touching TreeChanged.
        /// </summary>
        public void DeleteAnnotation(int index)
        {
            GoVertNode vertNode = GetVertNode();
            if (vertNode == null) return;
            GoTreeLeaf leaf = GoTreeBranch.GetLeaf(vertNode.LeafPath);
            if (!(leaf is GoTreeMove)) return;
            GoTreeMove gtMove = (GoTreeMove)leaf;
            if (gtMove.Annotations == null || index < 0 ||
                index > gtMove.Annotations.Count - 1)
                return;
            gtMove.RemoveAnnotation(gtMove.Annotations[index]);
            if (ActiveControl != vertNode)
                ActiveControl = vertNode;
            else
                OnSelectedVertNodeChanged(new GoNodeEventArgs(vertNode));
            TreeChanged = true;
        }
        /// <summary>
        /// Appends an annotation to the current row's move and returns its index, the last position
        /// in the list; returns -1 when there is no current row or the row is not a move.
        /// </summary>
        public int AddAnnotation(GoTreeAnnotation annotation)
        {
            GoVertNode vertNode = GetVertNode();
            if (vertNode == null) return -1;
            GoTreeLeaf leaf = GoTreeBranch.GetLeaf(vertNode.LeafPath);
            if (!(leaf is GoTreeMove)) return -1;
            GoTreeMove gtMove = (GoTreeMove)leaf;
            gtMove.AddAnnotation(annotation);
            if (ActiveControl != vertNode)
                ActiveControl = vertNode;
            else
                OnSelectedVertNodeChanged(new GoNodeEventArgs(vertNode));
            TreeChanged = true;
            return gtMove.Annotations.Count - 1;
        }
        /// <summary>
        /// Maps the remembered node to its row: a side node gives its owning row, a row gives
        /// itself. Returns null for an empty column, and the cast also yields null when there are
        /// rows but no remembered node.
        /// </summary>
        public GoVertNode GetVertNode()
        {
            if (_nodes.Count == 0) return null;
            GoVertNode vertNode;
            if (_activeControl is GoMainVariationNode)
                vertNode = ((GoMainVariationNode)_activeControl).Vert;
            else if (_activeControl is GoVariationsNode)
                vertNode = ((GoVariationsNode)_activeControl).Vert;
            else
                vertNode = (GoVertNode)_activeControl;
            return vertNode;
        }
        /// <summary>
        /// Refreshes listeners after the current row's position was changed elsewhere: if a side
        /// node is active its row is selected, which raises the events; otherwise the event is
        /// raised directly.
        /// </summary>
        public void VertNodeChanged()
        {
            GoVertNode vertNode = GetVertNode();
            if (vertNode == null) return;
            if (!(ActiveControl is GoVertNode))
                ActiveControl = vertNode;
            else
                OnSelectedVertNodeChanged(new GoNodeEventArgs(vertNode));
            TreeChanged = true;
        }
        /// <summary>
        /// Sets the tooltip of the focused node, shortening long text: a tip of 60 or more
        /// characters keeps its first 55 and gains an ellipsis, so an 80-character comment becomes
        /// 58 characters.
        /// </summary>
        public void SetNodeToolTip(string tip)
        {
            GoTreeViewNode tNode = (GoTreeViewNode)ActiveControl;
            if (tNode == null) return;
            if (tip.Length < 60)
                tNode.Tip = tip;
            else
                tNode.Tip = tip.Substring(0,55) + "...";
            nodeTip.SetToolTip(tNode, tNode.Tip);
        }
        /// <summary>
        /// Edits one board point of a setup row: White or Black places a stone of that side, None
        /// clears the point. The point is wrapped in a one-by-one rectangle because AddStones and
        /// AddEmpties take a RectList.
        /// </summary>
        public void EditSetup(GoItemSide side, Point position)
        {
            GoVertNode vertNode = GetVertNode();
            if (vertNode == null) return;
            GoTreeLeaf leaf = GoTreeBranch.GetLeaf(vertNode.LeafPath);
            if (!(leaf is GoTreeSetup)) return;
            GoTreeSetup setup = (GoTreeSetup)leaf;
            RectList list = new RectList();
            list.Add(new Rectangle(position, new Size(1,1)));
            switch (side)
            {
                case GoItemSide.White:
                case GoItemSide.Black:
                    setup.AddStones(side, list);
                    break;
                case GoItemSide.None:
                    setup.AddEmpties(list);
                    break;
            }
            if (ActiveControl != vertNode)
                ActiveControl = vertNode;
            else
                OnSelectedVertNodeChanged(new GoNodeEventArgs(vertNode));
            TreeChanged = true;
        }
        /// <summary>
        /// Sets which side moves next after the current setup row; rows that are not setups are
        /// ignored.
        /// </summary>
        public void EditNextMoveSide(GoItemSide side)
        {
            GoVertNode vertNode = GetVertNode();
            if (vertNode == null) return;
            GoTreeLeaf leaf = GoTreeBranch.GetLeaf(vertNode.LeafPath);
            if (!(leaf is GoTreeSetup)) return;
            GoTreeSetup setup = (GoTreeSetup)leaf;
            setup.NextSide = side;
            if (ActiveControl != vertNode)
                ActiveControl = vertNode;
            else
                OnSelectedVertNodeChanged(new GoNodeEventArgs(vertNode));
            TreeChanged = true;
        }
        #region Add move
        /// <summary>
        /// Adds a leaf to the active node.
        /// </summary>
        /// <param name="move">The new move.</param>
        public void AddMove(GoTreeMove move)
        {
            // Nothing can be added to an empty column.
            if (_nodes.Count == 0)
                return;

            // A focused side node is replaced by its row, so the insert point is always a row.
            if (ActiveControl is GoMainVariationNode)
                ActiveControl = ((GoMainVariationNode)ActiveControl).Vert;
            else if (ActiveControl is GoVariationsNode)
                ActiveControl = ((GoVariationsNode)ActiveControl).Vert;
            // On the last row the move simply extends the line. Otherwise it becomes a new
            // variation of the next row, an alternative to the move already played there, and the
            // column switches to it.
            if (_nodes[_nodes.Count - 1] == ActiveControl)
                AddLeafAfter(move);
            else
            {
                int i = _nodes.IndexOf((GoVertNode)ActiveControl) + 1;
                ActiveControl = _nodes[i];
                AddLeafVariation(move);
            }
            TreeChanged = true;
        }
        #endregion // Add move
        #region Private stuff

        #region Edit menu
        /// <summary>
        /// Handles the edit menu's Add request: builds an empty leaf of the chosen kind and inserts
        /// it after, before, or as a variation of the selected row.
        /// </summary>
        private void _editContextMenu_Add(object sender, GoEditContextMenuEventArgs e)
        {
            GoTreeLeaf leaf = null;
            switch (e.NodeType)
            {
                case NodeType.Comment:
                    leaf = new GoTreeAnnotation(null, SgfAnnotation.None, 
                        SgfEmphasize.Normal, "");
                    break;
                case NodeType.Info:
                    leaf = new GoTreeInfo(null);
                    break;
                case NodeType.Setup:
                    leaf = new GoTreeSetup(null);
                    break;
            }
            switch (e.WhereTo)
            {
                case WhereTo.After:
                    AddLeafAfter(leaf);
                    break;
                case WhereTo.Before:
                    AddLeafBefore(leaf);
                    break;
                case WhereTo.Variation:
                    AddLeafVariation(leaf);
                    break;
            }
            TreeChanged = true;
        }

        #region Add leaf after
        /// <summary>
        /// Inserts leaf after the selected row in the tree, then rebuilds the column below from
        /// that row's new successors. If rows follow, they are replaced from the next row down; if
        /// the selected row was last, new rows are appended and the first of them is selected.
        /// </summary>
        private void AddLeafAfter(GoTreeLeaf leaf)
        {
            GoVertNode vertNode = (GoVertNode)ActiveControl;
            _tree.AddLeafAfter(vertNode.LeafPath, leaf);
            // GetNext works from the tree's current position, so that position is moved to the
            // selected row first.
            _tree.CurrentLeafPath = vertNode.LeafPath;
            List<GoTreeLeafPath> next = _tree.GetNext();
            // Index -1 means no main-variation node is placed beside the rebuilt rows.
            GoTreeLeafPath mainPath = new GoTreeLeafPath(-1);
            int i = _nodes.IndexOf(vertNode) + 1;
            if (i < _nodes.Count)
                ReplaceNodes(_nodes[i], mainPath, next);
            else
                ActiveControl = AddNodes(mainPath, next);
            Invalidate();
        }
        #endregion // Add leaf after

        #region Add leaf before
        /// <summary>
        /// Inserts leaf before the selected row. For the first row there is no previous row to take
        /// successors from, so the whole column is rebuilt; otherwise the previous row's successors
        /// replace the rows from the selected one down.
        /// </summary>
        private void AddLeafBefore(GoTreeLeaf leaf)
        {
            GoVertNode vertNode = (GoVertNode)ActiveControl;
            _tree.AddLeafBefore(vertNode.LeafPath, leaf);
            int i = _nodes.IndexOf(vertNode) - 1;
            if (i < 0)
                InitNodes();
            else
            {
                _tree.CurrentLeafPath = _nodes[i].LeafPath;
                List<GoTreeLeafPath> next = _tree.GetNext();
                GoTreeLeafPath mainPath = new GoTreeLeafPath(-1);
                ReplaceNodes(vertNode, mainPath, next);
            }
            Invalidate();
        }
        #endregion // Add leaf before
        #region Add leaf variation
        /// <summary>
        /// Adds leaf as a variation at the selected row's leaf, rebuilds from that row as
        /// AddLeafBefore does, then switches the column to the last entry of the rebuilt row's
        /// variations list.
        /// </summary>
        private void AddLeafVariation(GoTreeLeaf leaf)
        {
            GoVertNode vertNode = (GoVertNode)ActiveControl;
            _tree.AddVariation(vertNode.LeafPath, leaf);
            int i = _nodes.IndexOf(vertNode) - 1;
            List<GoTreeLeafPath> next;
            GoTreeLeafPath mainPath;
            if(i < 0)
                InitNodes();
            else
            {
                _tree.CurrentLeafPath = _nodes[i].LeafPath;
                next = _tree.GetNext();
                mainPath = new GoTreeLeafPath(-1);
                ReplaceNodes(vertNode, mainPath, next);
            }
            // After either rebuild path the active control is the rebuilt row at the same
            // position, so its variations node is read from there.
            GoVariationsNode varNode = ((GoVertNode)ActiveControl).Variations;
            ToVariation(varNode, varNode.VariationPaths.Count - 1);
        }
        #endregion // Add leaf variation
        #region Make main variation event handler

        /// <summary>
        /// Promotes the selected row's branch to the main line and rebuilds from that row using the
        /// previous row's successors. When the previous row has no successors left, the rows from
        /// here down are removed and the previous row is selected; the first row forces a full
        /// rebuild.
        /// </summary>
        private void _editContextMenu_MakeMain(object sender, EventArgs e)
        {
            GoVertNode vertNode = (GoVertNode)ActiveControl;
            int i = _nodes.IndexOf(vertNode) - 1;
            _tree.MakeBranchMain(vertNode.LeafPath);
            if (i < 0)
                InitNodes();
            else
            {
                _tree.CurrentLeafPath = _nodes[i].LeafPath;
                List<GoTreeLeafPath> next = _tree.GetNext();
                if (next == null || next.Count == 0)
                {
                    SuspendLayout();
                    RemoveNodes(vertNode);
                    ResumeLayout();
                    ActiveControl = _nodes[i];
                    Invalidate();
                }
                else
                {
                    GoTreeLeafPath mainPath = new GoTreeLeafPath(-1);
                    ReplaceNodes(vertNode, mainPath, next);
                }
            }
            TreeChanged = true;
        }

        #endregion // Make main variation event handler
        #region Delete leaf event handler

        /// <summary>
        /// Deletes the selected row's leaf: for a move the branch from that leaf is removed, for
        /// any other leaf only the leaf itself. The column is then rebuilt the same way as in
        /// MakeMain.
        /// </summary>
        private void _editContextMenu_Delete(object sender, EventArgs e)
        {
            GoVertNode vertNode = (GoVertNode)ActiveControl;
            int i = _nodes.IndexOf(vertNode) - 1;
            if(GoTreeBranch.GetLeaf(vertNode.LeafPath) is GoTreeMove)
                _tree.DeleteBranchFromLeaf(vertNode.LeafPath);
            else
                _tree.DeleteLeaf(vertNode.LeafPath);
            if (i < 0)
            {
                // If deleting the first row empties the root, an info leaf is added so the tree
                // still has a position to show.
                if (_tree.Root.Count == 0)
                    _tree.Root.AddLeaf(new GoTreeInfo(_tree.Root));
                InitNodes();
            }
            else
            {
                _tree.CurrentLeafPath = _nodes[i].LeafPath;
                List<GoTreeLeafPath> next = _tree.GetNext();
                if (next == null || next.Count == 0)
                {
                    SuspendLayout();
                    RemoveNodes(vertNode);
                    ResumeLayout();
                    ActiveControl = _nodes[i];
                    Invalidate();
                }
                else
                {
                    GoTreeLeafPath mainPath = new GoTreeLeafPath(-1);
                    ReplaceNodes(vertNode, mainPath, next);
                }
            }
            TreeChanged = true;
        }

        #endregion // Delete leaf event handler
        #region Vertical node mouse down event handler
        /// <summary>
        /// Right-clicking a row in edit mode selects it and opens the edit menu vertically centred
        /// on the cursor; Show receives whether the row has a main-variation node and whether its
        /// leaf is something other than a move.
        /// </summary>
        private void vertNode_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && _editMode)
            {
                GoVertNode vertNode = (GoVertNode)sender;
                ActiveControl = vertNode;
                // Restores the size recorded in the constructor before the menu is placed.
                _editContextMenu.Size = _editContextMenuSize;
                Point point = vertNode.PointToScreen(e.Location);
                point.Y -= _editContextMenu.Height / 2;
                _editContextMenu.Location = point;
                _editContextMenu.Show(vertNode.MainVariation != null,
                    !(GoTreeBranch.GetLeaf(vertNode.LeafPath) is GoTreeMove));
                
                _editContextMenu.Activate();
            }
        }
        #endregion // Vertical node mouse event handler
        #endregion // Edit menu

        #region Mouse Wheel
        /// <summary>
        /// While the variations menu is open the wheel does nothing; otherwise each wheel event
        /// becomes one Down or Up key step through ProcessCmdKey with an empty message, so the
        /// wheel moves the selection and is not passed to the base handler.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (variationsMenu.Visible) return;
            Keys key;
            if(e.Delta < 0)
                key = Keys.Down;
            else
                key = Keys.Up;
            Message msg = new Message();
            ProcessCmdKey(ref msg, key);
        }
        #endregion // Mouse Wheel

        #region Process key down
        /// <summary>
        /// Keyboard navigation of the column. On a row, Down/S and Up/W step to the next or
        /// previous enabled row, Right/D and Left/A go to the variations or main-variation node,
        /// End jumps to the last row outside problem mode and Home returns to the first row. On a
        /// side node, the key pointing back toward the row returns to it and the other arrows are
        /// swallowed. Handled keys return true even when the step is blocked, so they go no
        /// further.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (_nodes != null && _nodes.Count > 0 && 
                ActiveControl != null)
            {
                if (ActiveControl is GoVertNode)
                {
                    GoVertNode vertNode = (GoVertNode)ActiveControl;
                    int i = _nodes.IndexOf(vertNode);
                    switch (keyData)
                    {
                        case Keys.Down:
                        case Keys.S:
                            i++;
                            // The target row must exist and be enabled, which in problem mode
                            // confines stepping to the enabled window.
                            if (i < _nodes.Count && _nodes[i].Enabled)
                            {
                                // Set before focusing so node_Enter can report the step forward.
                                _isNextStep = true;
                                ActiveControl = _nodes[i];
                            }
                            return true;
                        case Keys.Up:
                        case Keys.W:
                            i--;
                            if (i >= 0 && i < _nodes.Count && _nodes[i].Enabled)
                            {
                                _isPrevStep = true;
                                ActiveControl = _nodes[i];
                            }
                            return true;
                        case Keys.Right:
                        case Keys.D:
                            if (vertNode.Variations != null &&
                                vertNode.Variations.Enabled)
                            {
                                ActiveControl = vertNode.Variations;
                            }
                            return true;
                        case Keys.Left:
                        case Keys.A:
                            if (vertNode.MainVariation != null && vertNode.MainVariation.Enabled)
                            {
                                ActiveControl = vertNode.MainVariation;
                            }
                            return true;
                        case Keys.End:
                            if (_problemSide == GoItemSide.None)
                                ActiveControl = _nodes[_nodes.Count - 1];
                            return true;
                        case Keys.Home:
                            // In problem mode the first row may be disabled and a disabled control
                            // cannot take focus, so all rows are enabled before focusing it and
                            // the window is recomputed around it afterwards.
                            if(_problemSide != GoItemSide.None)
                                ChangeAllNodesEnabled(true);
                            ActiveControl = _nodes[0];
                            if (_problemSide != GoItemSide.None)
                                ChangeNodesEnabled();
                            return true;
                    }
                }
                else if (ActiveControl is GoVariationsNode)
                {
                    // Right, Up and Down are consumed without effect on a variations node; Left or
                    // A returns to its row, and other keys fall through to the base.
                    if (keyData == Keys.Right || keyData == Keys.Up ||
                        keyData == Keys.Down)
                        return true;
                    else if (keyData == Keys.Left || keyData == Keys.A)
                    {
                        ActiveControl = ((GoVariationsNode)ActiveControl).Vert;
                        return true;
                    }
                }
                else if (ActiveControl is GoMainVariationNode)
                {
                    if (keyData == Keys.Left || keyData == Keys.Up ||
                        keyData == Keys.Down)
                        return true;
                    else if (keyData == Keys.Right || keyData == Keys.D)
                    {
                        ActiveControl = ((GoMainVariationNode)ActiveControl).Vert;
                        return true;
                    }
                }
            }
            // Keys not handled above, and every key when there are no rows or no active control,
            // go to the base processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion // Process key down

        #region Remove nodes
        /// <summary>
        /// Removes the given row and every row below it, together with their side nodes, from the
        /// controls collection and from the list; the row must be in the list, and rows above it
        /// are untouched.
        /// </summary>
        private void RemoveNodes(GoVertNode from)
        {
            int i = _nodes.IndexOf(from);
            for (int j = i; j < _nodes.Count; j++)
            {
                GoVertNode vertNode = _nodes[j];
                // Removed nodes are disposed, so their window handles are released.
                if (vertNode.MainVariation != null)
                {
                    Controls.Remove(vertNode.MainVariation);
                    vertNode.MainVariation.Dispose();
                }
                if (vertNode.Variations != null)
                {
                    Controls.Remove(vertNode.Variations);
                    vertNode.Variations.Dispose();
                }
                Controls.Remove(vertNode);
                vertNode.Dispose();
            }
            _nodes.RemoveRange(i, _nodes.Count - i);
        }
        /// <summary>
        /// Same as RemoveNodes for the whole column, leaving the list empty.
        /// </summary>
        private void RemoveAllNodes()
        {
            foreach(GoVertNode vertNode in _nodes)
            {
                // Removed nodes are disposed, so their window handles are released.
                if (vertNode.MainVariation != null)
                {
                    Controls.Remove(vertNode.MainVariation);
                    vertNode.MainVariation.Dispose();
                }
                if (vertNode.Variations != null)
                {
                    Controls.Remove(vertNode.Variations);
                    vertNode.Variations.Dispose();
                }
                Controls.Remove(vertNode);
                vertNode.Dispose();
            }
            _nodes.Clear();
        }
        #endregion // Remove nodes
        #region GetVertNodeX
        /// <summary>
        /// Gets the x of a new vertical node.
        /// </summary>
        /// <returns>The x coordinate of a new vertical node.</returns>
        private int GetVertNodeX()
        {
            // With the default sizes this is 0 + 5 + 75 + 30 = 110, leaving room for a
            // main-variation node at x 5 and placing a variations node at 110 + 75 + 30 = 215.
            return ClientRectangle.Left + _margin + 
                _sideNodeSize.Width + _horIndent;
        }
        #endregion // GetVertNodeX
        #region Init nodes
        /// <summary>
        /// Initializes all the nodes.
        /// </summary>
        private void InitNodes()
        {
            // Events are suppressed and auto-scroll switched off while every row is removed and
            // the scroll position reset, so new rows are laid out from the top margin.
            _callEventHandlers = false;
            SuspendLayout();
            AutoScroll = false;

            RemoveAllNodes();
            VerticalScroll.Value = 0;
            // Events are re-enabled before rows are added, so selecting the first row raises the
            // selection events.
            _callEventHandlers = true;
            if (_tree != null)
            {
                // ToFirst supplies the starting path list; a null list is treated as empty.
                List<GoTreeLeafPath> leafPaths = _tree.ToFirst();
                if (leafPaths == null)
                    leafPaths = new List<GoTreeLeafPath>();
                // Rows are only built when the tree reports a current position; an index of -1
                // leaves the column empty.
                if (_tree.CurrentLeafPath.Index != -1)
                {
                    GoTreeLeafPath mainPath = new GoTreeLeafPath(-1);
                    ActiveControl = AddNodes(mainPath, leafPaths);
                    // Problem mode, if on, is derived again from the new tree.
                    InitProblemMode();
                }
            }
            AutoScroll = true;
            ResumeLayout();
            Invalidate();
        }
        #endregion // Init nodes
        #region Init problem mode
        /// <summary>
        /// Initializes the problem mode for the nodes.
        /// </summary>
        private void InitProblemMode()
        {
            // Takes the problem side from the first move in the column, applies the enabled window
            // and moves the selection to its end; with no move in the column, problem mode is
            // switched off.
            if (!ProblemMode) return;
            GoTreeLeaf leaf;
            foreach (GoVertNode node in _nodes)
            {
                leaf = GoTreeBranch.GetLeaf(node.LeafPath);
                if(leaf is GoTreeMove)
                {
                    _problemSide = ((GoTreeMove)leaf).MoveSide;
                    ChangeNodesEnabled();
                    ToEndOfEnabledWindow();
                    return;
                }
            }
            _problemSide = GoItemSide.None;
            ChangeNodesEnabled();
        }
        #endregion // Init problem mode
        #region TurnOnProblemMode
        /// <summary>
        /// Turns on problem mode.
        /// </summary>
        public void TurnOnProblemMode()
        {
            // Black is the default problem side; a move found below the first row replaces it with
            // that move's side.
            _problemSide = GoItemSide.Black;
            GoVertNode vertNode = null;
            if (_activeControl != null)
            {
                ActiveControl = _nodes[0];
                if (_activeControl is GoVertNode)
                    vertNode = (GoVertNode)_activeControl;
                else if (_activeControl is GoMainVariationNode)
                    vertNode = ((GoMainVariationNode)_activeControl).Vert;
                else if (_activeControl is GoVariationsNode)
                    vertNode = ((GoVariationsNode)_activeControl).Vert;
                // The search starts just below the selected row and stops before the last row, so
                // a move found only in the last row leaves Black as the side.
                int start = _nodes.IndexOf(vertNode) + 1;
                for (int i = start; i < _nodes.Count - 1; i++)
                {
                    GoTreeLeaf gtLeaf = GoTreeBranch.GetLeaf(_nodes[i].LeafPath);
                    if (gtLeaf is GoTreeMove)
                    {
                        _problemSide = ((GoTreeMove)gtLeaf).MoveSide;
                        break;
                    }
                }
            }
            ChangeNodesEnabled();
            ToEndOfEnabledWindow();
        }
        /// <summary>
        /// Moves the current node to the last enabled node.
        /// </summary>
        private void ToEndOfEnabledWindow()
        {
            // Selects the row just before the first disabled row, so rows 4 onward being disabled
            // selects row 3. Nothing changes when every row is enabled or when the first disabled
            // row is row 0 or 1.
            for (int i = 0; i < _nodes.Count; i++)
                if (!_nodes[i].Enabled)
                {
                    if (i > 1)
                        ActiveControl = _nodes[i - 1];
                    return;
                }
        }
        #endregion // TurnOnProblemMode

        #region Variation node
        #region Variation KeyDown
        void varNode_KeyDown(object sender, KeyEventArgs e)
        {
            // The context-menu key refills the variations menu with this node's variations.
            if (e.KeyCode == Keys.Apps)
                InitVariationsMenu(sender as GoVariationsNode);
        }
        #endregion // Variation KeyDown
        #region Variation MouseDown
        private void varNode_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click refills the menu and reports the row owning the variations node as
            // selected.
            if (e.Button == MouseButtons.Right)
            {
                InitVariationsMenu(sender as GoVariationsNode);
                OnSelectedVertNodeChanged(new GoNodeEventArgs(((GoVariationsNode)sender).Vert));
            }
        }
        #endregion // Variation MouseDown

        /// <summary>
        /// Refills the variations menu with one item per variation of the node, in VariationPaths
        /// order: the board coordinate for a stone move, Pass or Resign for those moves, otherwise
        /// the leaf kind. A path whose leaf is missing gets no item, and each item is tagged with
        /// the node so the click handler can find it.
        /// </summary>
        private void InitVariationsMenu(GoVariationsNode node)
        {
            variationsMenu.Items.Clear();
            node.Focus();
            foreach (GoTreeLeafPath path in node.VariationPaths)
            {
                string name = "";
                GoTreeLeaf leaf = GoTreeBranch.GetLeaf(path);
                if (leaf != null)
                {
                    if (leaf is GoTreeMove)
                    {
                        GoTreeMove gtMove = (GoTreeMove)leaf;
                        if (gtMove.MoveType == GoMoveType.Stone)
                        {
                            StringPoint sp = GoBoard.GetCoordinates
                                (gtMove.Position, _tree.BoardSize);
                            // The coordinate parts are joined into one label.
                            name = sp.X + sp.Y;
                        }
                        else if (gtMove.MoveType == GoMoveType.Pass)
                            name = "Pass";
                        else if (gtMove.MoveType == GoMoveType.Resign)
                            name = "Resign";

                    }
                    if (leaf is GoTreeAnnotation)
                        name = "Comment";
                    if (leaf is GoTreeSetup)
                        name = "Setup";
                    if (leaf is GoTreeInfo)
                        name = "Info";
                    ToolStripItem item = variationsMenu.Items.Add(name);
                    item.Tag = node;
                }
            }
        }
        #region Variation Click

        /// <summary>
        /// A plain click on the variations node brings its first listed variation into the column.
        /// </summary>
        void varNode_Click(object sender, EventArgs e)
        {
            ToNextVariation((GoVariationsNode)sender);
        }

        #endregion //Variation Click
        #region Variation Menu ItemClicked
        void variationsMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            GoVariationsNode varNode = (GoVariationsNode)e.ClickedItem.Tag;
            // The clicked item's position in the menu is used as the variation index.
            int index = variationsMenu.Items.IndexOf(e.ClickedItem);
            ToVariation(varNode, index);
        }

        /// <summary>
        /// Brings variation index of the row into the column. If the row already has a
        /// main-variation node, that node stays on the left and the current row's path joins the
        /// variations; otherwise the current row becomes the left-hand main line. The list is then
        /// rotated left by index: [A, B, C] with index 1 becomes [A, B, C, A] and then [B, C, A],
        /// so the rebuilt row is B with C and A as its variations.
        /// </summary>
        private void ToVariation(GoVariationsNode varNode, int index)
        {
            GoVertNode vertNode = varNode.Vert;
            GoMainVariationNode mainVarNode = vertNode.MainVariation;
            // This is the node's own list, so the addition and rotation change it in place before
            // it is handed to ReplaceNodes.
            List<GoTreeLeafPath> varPaths = varNode.VariationPaths;

            GoTreeLeafPath mainPath;
            if (mainVarNode != null)
            {
                mainPath = mainVarNode.LeafPath;
                varPaths.Add(vertNode.LeafPath);
            }
            else
                mainPath = vertNode.LeafPath;

            varPaths.AddRange(varPaths.GetRange(0, index));
            varPaths.RemoveRange(0, index);

            ReplaceNodes(vertNode, mainPath, varPaths);
        }
        /// <summary>
        /// Moves to a certain variation.
        /// </summary>
        /// <param name="position">The position of the first stone
        /// of the variation.</param>
        /// <returns>Whether the position is found in one of the 
        /// variations.</returns>
        public bool ToVariation(Point position)
        {
            if (ActiveControl == null)
                return false;

            #region Search paths
            // Collects the main-variation and variations nodes of the row behind the active
            // control, whichever of the three node kinds is focused.
            GoVariationsNode varNode = null;
            GoMainVariationNode mainVarNode = null;

            if (ActiveControl is GoVariationsNode)
            {
                varNode = (GoVariationsNode)ActiveControl;
                mainVarNode = varNode.Vert.MainVariation;
            }
            else if (ActiveControl is GoVertNode)
            {
                varNode = ((GoVertNode)ActiveControl).Variations;
                mainVarNode = ((GoVertNode)ActiveControl).MainVariation;
            }
            else if (ActiveControl is GoMainVariationNode)
            {
                mainVarNode = (GoMainVariationNode)ActiveControl;
                varNode = mainVarNode.Vert.Variations;
            }
            // The main line is checked first: a stone at position there switches the column back
            // to it.
            if (mainVarNode != null)
            {
                GoTreeLeaf leaf = GoTreeBranch.GetLeaf(mainVarNode.LeafPath);
                if (leaf is GoTreeMove &&
                    ((GoTreeMove)leaf).MoveType == GoMoveType.Stone &&
                    ((GoTreeMove)leaf).Position == position)
                {
                    ToMainVariation(mainVarNode);
                    return true;
                }
            }
            // Without a variations node only the main line could have matched.
            if (varNode == null) return false;
            // i tracks the index in VariationPaths so the match can be passed to ToVariation.
            int i = 0;
            GoTreeLeaf varLeaf;
            foreach (GoTreeLeafPath path in varNode.VariationPaths)
            {
                varLeaf = GoTreeBranch.GetLeaf(path);
                if (varLeaf is GoTreeMove &&
                    ((GoTreeMove)varLeaf).MoveType == GoMoveType.Stone &&
                    ((GoTreeMove)varLeaf).Position == position)
                {
                    ToVariation(varNode, i);
                    return true;
                }
                i++;
            }
            return false;
            #endregion // Search paths
        }
        #endregion // Variation Menu ItemClicked
        #endregion // Variation node

        #region Main variation node
        #region MainVariation Click

        /// <summary>
        /// Clicking the main-variation node swaps the main line back into the column.
        /// </summary>
        void mainVarNode_Click(object sender, EventArgs e)
        {
            ToMainVariation((GoMainVariationNode)sender);
        }

        /// <summary>
        /// Puts the main line back into the column: the list becomes [main, current row, other
        /// variations...], and with no main path for the rebuilt rows the main line becomes the row
        /// while the former row and the rest become its variations.
        /// </summary>
        private void ToMainVariation(GoMainVariationNode mainVarNode)
        {
            GoVertNode vertNode = mainVarNode.Vert;
            GoVariationsNode varNode = vertNode.Variations;
            List<GoTreeLeafPath> leafPaths;
            // Uses the variations node's own list, so the inserts change it in place.
            if (varNode != null)
                leafPaths = varNode.VariationPaths;
            else
                leafPaths = new List<GoTreeLeafPath>();
            leafPaths.Insert(0, vertNode.LeafPath);
            leafPaths.Insert(0, mainVarNode.LeafPath);
            GoTreeLeafPath mainPath = new GoTreeLeafPath(-1);
            ReplaceNodes(vertNode, mainPath, leafPaths);
        }
        #endregion //MainVariation Click
        #endregion // Main variation node
        #region Variation Clicked
        /// <summary>
        /// Replaces the current variation 
        /// with the next variation.
        /// </summary>
        /// <param name="varNode">The variation node.</param>
        public void ToNextVariation(GoVariationsNode varNode)
        {
            // Same as ToVariation with index 0: the first listed variation becomes the row, and
            // the main line either stays on the left or is taken from the current row.
            GoVertNode vertNode = varNode.Vert;
            GoMainVariationNode mainVarNode = vertNode.MainVariation;
            List<GoTreeLeafPath> varPaths = varNode.VariationPaths;

            GoTreeLeafPath mainPath;
            if (mainVarNode != null)
            {
                mainPath = mainVarNode.LeafPath;
                varPaths.Add(vertNode.LeafPath);
            }
            else
                mainPath = vertNode.LeafPath;

            ReplaceNodes(vertNode, mainPath, varPaths);
        }
        #endregion // Variation Clicked
        #region Replace nodes
        /// <summary>
        /// Rebuilds the column from vertNode down: removes that row and all below, appends new rows
        /// from varPaths with mainPath beside the first, selects and focuses the first new row, and
        /// reapplies problem mode. Events are off only during removal, so the selection of the new
        /// row is reported.
        /// </summary>
        private void ReplaceNodes(GoVertNode vertNode, GoTreeLeafPath mainPath,
            List<GoTreeLeafPath> varPaths)
        {
            _callEventHandlers = false;
            SuspendLayout();
            AutoScroll = false;

            RemoveNodes(vertNode);

            _callEventHandlers = true;
            ActiveControl = AddNodes(mainPath, varPaths);
            ActiveControl.Focus();
            // In problem mode the selection advances to just before the next move of the problem
            // side, and the enabled window is then recomputed around it.
            if (ProblemMode)
                ToNextProblemMove();
            ChangeNodesEnabled();
            AutoScroll = true;
            ResumeLayout();
            Invalidate();
        }
        #endregion // Replace node
        #region Add nodes
        /// <summary>
        /// Walks the tree forward from varPaths, appending one row per step below the existing
        /// column. At each step the first path becomes the row and any further paths go to its
        /// variations node; mainPath, when its index is not -1, becomes the main-variation node of
        /// the first new row only. The walk stops when GetNext returns no paths, and the first new
        /// row is returned.
        /// </summary>
        private GoVertNode AddNodes(GoTreeLeafPath mainPath, 
            List<GoTreeLeafPath> varPaths)
        {
            int x;
            int y;
            // The first row sits after the left gap kept for a main-variation node; later rows
            // continue under the last existing one.
            if (_nodes.Count == 0)
            {
                x = GetVertNodeX();
                y = _margin;
            }
            else
            {
                x = _nodes[_nodes.Count - 1].Left;
                y = _nodes[_nodes.Count - 1].Bottom + _vertIndent;
            }
            GoVertNode firstNode = null;
            // Positions the tree on the first path so GetNext at the end of the loop yields its
            // successors; varPaths must hold at least one path here.
            _tree.CurrentLeafPath = varPaths[0];
            while (varPaths != null && varPaths.Count != 0)
            {
                GoVertNode vertNode = new GoVertNode(
                    new Point(x, y), _vertNodeSize, _tree.BoardSize, varPaths[0]);

                // Only rows with a non-empty tip get a tooltip.
                if (vertNode.Tip != "")
                    nodeTip.SetToolTip(vertNode, vertNode.Tip);
                vertNode.HideTitle = _hideMoveCoords;
                vertNode.Enter += new EventHandler(node_Enter);
                vertNode.MouseDown += new MouseEventHandler(vertNode_MouseDown);

                _nodes.Add(vertNode);
                Controls.Add(vertNode);

                if (firstNode == null)
                    firstNode = vertNode;

                if (mainPath.Index != -1)
                {
                    // Side nodes are vertically centred on the row, an offset of 0 when both
                    // heights are equal; the left node sits one gap and one side-node width left
                    // of the row.
                    GoMainVariationNode mainVarNode = new GoMainVariationNode(
                        new Point(
                            vertNode.Left - _horIndent - _sideNodeSize.Width,
                            y + (_vertNodeSize.Height - _sideNodeSize.Height) / 2), _sideNodeSize,
                            _tree.BoardSize, mainPath, vertNode);
                    mainVarNode.HideTitle = _hideMoveCoords;
                    mainVarNode.Click += new EventHandler(mainVarNode_Click);
                    mainVarNode.Enter += new EventHandler(node_Enter);
                    vertNode.MainVariation = mainVarNode;
                    Controls.Add(mainVarNode);
                    // Clearing the index keeps later rows from getting a main-variation node.
                    mainPath.Index = -1;
                }

                // Extra paths are alternatives at this step: the row's own path is dropped and the
                // rest go to the variations node.
                if (varPaths.Count > 1)
                {
                    varPaths.RemoveAt(0);
                    GoVariationsNode varNode = new GoVariationsNode(
                        new Point(vertNode.Right + _horIndent,
                            y + (_vertNodeSize.Height - _sideNodeSize.Height) / 2), _sideNodeSize,
                            _tree.BoardSize, varPaths, vertNode);
                    varNode.HideTitle = _hideMoveCoords;
                    varNode.ContextMenuStrip = variationsMenu;
                    varNode.MouseDown += new MouseEventHandler(varNode_MouseDown);
                    varNode.KeyDown += new KeyEventHandler(varNode_KeyDown);
                    varNode.Click += new EventHandler(varNode_Click);
                    varNode.Enter += new EventHandler(node_Enter);

                    vertNode.Variations = varNode;
                    Controls.Add(varNode);
                }
                // Takes the successors of the current tree position for the next step, then moves
                // the tree along for the step after.
                varPaths = _tree.GetNext();
                _tree.ToNext();
                y += _vertNodeSize.Height + _vertIndent;
            }
            return firstNode;
        }
        #endregion // Add nodes
        #region Node enter
        /// <summary>
        /// Runs on every node's Enter. When events are enabled, any node raises SelectedNodeChanged
        /// and a row also raises SelectedVertNodeChanged with the pending step flags, which are
        /// then cleared; the remembered node is updated either way.
        /// </summary>
        private void node_Enter(object sender, EventArgs e)
        {
            if (_callEventHandlers)
            {
                OnSelectedNodeChanged(new GoNodeEventArgs((GoTreeViewNode)sender));
                if (sender is GoVertNode)
                {
                    OnSelectedVertNodeChanged(new GoNodeEventArgs((GoTreeViewNode)sender,
                        _isPrevStep, _isNextStep));
                    _isPrevStep = false;
                    _isNextStep = false;
                }
            }

            _activeControl = ActiveControl;
        }
        #endregion // Node enter
        #region GoTreeView Paint
        /// <summary>
        /// Draws dotted connectors, vertical lines between consecutive rows and horizontal lines
        /// from each row to its side nodes, only for the rows in view plus one below. Stub lines
        /// run to the top or bottom edge when the neighbouring row lies off screen.
        /// </summary>
        private void GoTreeView_Paint(object sender, PaintEventArgs e)
        {
            using (Pen gPen = new Pen(ForeColor))
            {
                Graphics g = e.Graphics;
                gPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                int from = -1;
                int end = -1;
                int i;
                for (i = 0; i < _nodes.Count; i++)
                {
                    // Finds the first row reaching into view; if it is not row 0 and starts below
                    // the top edge, a line runs from the edge down to it for the link to the row
                    // above.
                    if (_nodes[i].Bottom > ClientRectangle.Top)
                    {
                        from = i;
                        if (_nodes[i].Top > ClientRectangle.Top && i != 0)
                        {
                            int x = _nodes[i].Left + _nodes[i].Width / 2;
                            g.DrawLine(gPen, x, 0, x, _nodes[i].Top);
                        }
                        break;
                    }
                }

                // No row reaches into view, so nothing is drawn.
                if (from < 0) return;

                for (i = from; i < _nodes.Count; i++)
                {
                    // Finds the first row starting below the bottom edge; the row before it is the
                    // last visible one, and if that row ends above the edge a line runs from it
                    // down to the edge.
                    if (_nodes[i].Top > ClientRectangle.Bottom)
                    {
                        end = i - 1;
                        if (end < 0) break;

                        if (_nodes[end].Bottom < ClientRectangle.Bottom)
                        {
                            int x = _nodes[end].Left + _nodes[end].Width / 2;
                            g.DrawLine(gPen, x, _nodes[end].Bottom, x, ClientRectangle.Bottom);
                        }
                        break;
                    }
                }
                if (end < 0)
                    end = _nodes.Count - 1;

                // Extends the range by one row below the last visible one when such a row exists.
                if (end < _nodes.Count - 1)
                    end++;

                for (i = from; i <= end; i++)
                {
                    int x = _nodes[i].Left + _nodes[i].Width / 2;
                    if (i + 1 < _nodes.Count)
                        g.DrawLine(gPen, x, _nodes[i].Bottom, x, _nodes[i + 1].Top);
                    // Side connectors are drawn at the row's vertical centre.
                    int y = _nodes[i].Top + _nodes[i].Height / 2;
                    if (_nodes[i].MainVariation != null)
                        g.DrawLine(gPen, _nodes[i].Left, y,
                            _nodes[i].MainVariation.Right, y);
                    if (_nodes[i].Variations != null)
                        g.DrawLine(gPen, _nodes[i].Right, y,
                            _nodes[i].Variations.Left, y);

                }
            }
        }
        #endregion // GoTreeView Paint

        #region Node selected event
        /// <summary>
        /// Occurs when the node is selected.
        /// </summary>
        public event GoNodeEventHandler SelectedNodeChanged;

        /// <summary>
        /// Raises the <see cref="SelectedNodeChanged"/> event.
        /// </summary>
        private void OnSelectedNodeChanged(GoNodeEventArgs e)
        {
            // Raised only when a handler is attached.
            if (SelectedNodeChanged != null)
                SelectedNodeChanged(this, e);
        }
        #endregion // Node selected event

        #region The VertNode selected event
        /// <summary>
        /// Occurs when the VertNode is selected.
        /// </summary>
        public event GoNodeEventHandler SelectedVertNodeChanged;

        /// <summary>
        /// Raises the <see cref="SelectedVertNodeChanged"/> event.
        /// </summary>
        private void OnSelectedVertNodeChanged(GoNodeEventArgs e)
        {
            if (SelectedVertNodeChanged != null)
                SelectedVertNodeChanged(this, e);
        }
        #endregion // The VertNode selected event

        #region GoTreeView MouseClick
        /// <summary>
        /// A click on the empty background gives focus back to the last node entered, so the
        /// selection is kept.
        /// </summary>
        private void GoTreeView_MouseClick(object sender, MouseEventArgs e)
        {
            ActiveControl = _activeControl;
        }
        #endregion // GoTreeView MouseClick

        #endregion // Private stuff
        /// <summary>
        /// Edit menu shown on right-clicking a row in edit mode, and its size when first created,
        /// restored before each display.
        /// </summary>
        private GoEditContextMenu _editContextMenu;
        private Size _editContextMenuSize;
        #region Variations
        /// <summary>
        /// Gets list of variation(for the current node)'s leaf paths
        /// </summary>
        /// <returns>The leaf paths of the variations.</returns>
        public List<GoTreeLeafPath> Variations()
        {
            // Lists the alternatives at the current row: the main-variation path first, then the
            // variations node's paths, without the row's own path. The list is empty when nothing
            // is selected.
            List<GoTreeLeafPath> varList = new List<GoTreeLeafPath>();
            
            GoVertNode node = null;
            if (ActiveControl is GoVertNode)
                node = (GoVertNode)ActiveControl;
            else if (ActiveControl is GoMainVariationNode)
                node = ((GoMainVariationNode)ActiveControl).Vert;
            else if (ActiveControl is GoVariationsNode)
                node = ((GoVariationsNode)ActiveControl).Vert;

            if (node != null)
            {
                if (node.MainVariation != null)
                    varList.Add(node.MainVariation.LeafPath);
                if (node.Variations != null)
                    varList.AddRange(node.Variations.VariationPaths);
            }
            return varList;
        }
        #endregion // Variations
        #region Try move
        /// <summary>
        /// Tries to make a move.
        /// </summary>
        /// <param name="position">The position of the move.</param>
        /// <returns>Whether the position is the next move.</returns>
        public TryMoveResult TryMove(Point position)
        {
            // Checks a played stone against the next row's alternatives in problem mode. Returns
            // No outside problem mode, with no selection, or when nothing matches, and Last when
            // the selection is already on the last row.
            if (_activeControl == null || !ProblemMode) return TryMoveResult.No;

            GoVertNode node = null;
            if (_activeControl is GoVertNode)
                node = (GoVertNode)_activeControl;
            else if (_activeControl is GoMainVariationNode)
                node = ((GoMainVariationNode)_activeControl).Vert;
            else if (_activeControl is GoVariationsNode)
                node = ((GoVariationsNode)_activeControl).Vert;
            int i = _nodes.IndexOf(node) + 1;
            if (i >= _nodes.Count) return TryMoveResult.Last;

            node = _nodes[i];
            
            // Builds [main line or placeholder, row, variations...] so the index j says which node
            // to switch to: 0 the main line, 1 the row itself, 2 and up variation j - 2. The -1
            // placeholder keeps those indexes fixed when there is no main-variation node.
            List<GoTreeLeafPath> varList = new List<GoTreeLeafPath>();
            if (node.MainVariation != null)
                varList.Add(node.MainVariation.LeafPath);
            else
                varList.Add(new GoTreeLeafPath(-1));
            varList.Add(node.LeafPath);
            if (node.Variations != null)
                varList.AddRange(node.Variations.VariationPaths);

            bool updated = false;
            for(int j = 0; j < varList.Count && !updated; j++)
            {
                GoTreeLeaf leaf = GoTreeBranch.GetLeaf(varList[j]);
                // A match must be a stone move by the problem side at position.
                if (leaf != null && 
                    leaf is GoTreeMove && 
                    ((GoTreeMove)leaf).MoveType == GoMoveType.Stone && 
                    ((GoTreeMove)leaf).MoveSide == _problemSide && 
                    ((GoTreeMove)leaf).Position == position)
                {
                    // All rows are enabled first so the chosen row can be focused.
                    ChangeAllNodesEnabled(true);
                    switch (j)
                    {
                        case 0:
                            ToMainVariation(node.MainVariation);
                            break;
                        case 1:
                            ActiveControl = node;
                            break;
                        default:
                            ToVariation(node.Variations, j - 2);
                            break;
                    }
                    updated = true;
                }
            }

            if (!updated)
                return TryMoveResult.No;
            
            // After the user's move the selection advances to just before the next move of the
            // problem side.
            i = ToNextProblemMove();
            
            ChangeNodesEnabled();

            // If no further problem-side move follows, the selection ends on the last row: an
            // annotation there whose comment begins with RIGHT gives Right, anything else gives
            // Error. Otherwise the result is Yes.
            if (i == _nodes.Count - 1)
            {
                GoTreeLeaf leaf = GoTreeBranch.GetLeaf(_nodes[i].LeafPath);
                if (leaf is GoTreeAnnotation &&
                    ((GoTreeAnnotation)leaf).Comment.IndexOf("RIGHT") == 0)
                    return TryMoveResult.Right;
                return TryMoveResult.Error;
            }
            return TryMoveResult.Yes;
        }
        /// <summary>
        /// Moves to the next problem move.
        /// </summary>
        /// <returns>Index of the new activeControl(node.)</returns>
        private int ToNextProblemMove()
        {
            // Scans the rows below the selected one, which must be a row, for the next move by the
            // problem side and stops one row above it; with none found the last row is used. For
            // example, selection at row 2 with the next problem-side move at row 5 gives row 4.
            // The row is selected only if it is not already, and its index is returned.
            int i = _nodes.IndexOf((GoVertNode)_activeControl) + 1;
            for (; i < _nodes.Count; i++)
            {
                GoTreeLeaf leaf = GoTreeBranch.GetLeaf(_nodes[i].LeafPath);
                if (leaf is GoTreeMove &&
                    ((GoTreeMove)leaf).MoveSide == _problemSide)
                {
                    i--;
                    break;
                }
            }
            if (i >= _nodes.Count)
                i = _nodes.Count - 1;
            if (_nodes[i] != ActiveControl)
                ActiveControl = _nodes[i];
            return i;
        }
        #endregion // Try move
        #region Try problem again
        /// <summary>
        /// Try the problem again.
        /// </summary>
        public void TryProblemAgain()
        {
            // Restarts the problem from the top: every row is enabled so row 0 can be focused, the
            // enabled window is recomputed there, and the selection moves to the end of that
            // window. Does nothing on an empty column.
            if (_nodes.Count == 0)
                return;
            if (_problemSide != GoItemSide.None)
                ChangeAllNodesEnabled(true);
            ActiveControl = _nodes[0];
            if (_problemSide != GoItemSide.None)
                ChangeNodesEnabled();
            ToEndOfEnabledWindow();
        }
        #endregion // Try problem again
    }
}
