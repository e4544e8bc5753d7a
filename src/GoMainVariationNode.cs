/*
 * A button in the game tree view that labels the main variation leaf found at a path. The
 * constructor looks the leaf up through GoTreeBranch.GetLeaf and picks its text from the leaf's
 * kind and move type. Setting the base HideTitle property calls SetHideTitle, which blanks or
 * restores that text. Vert links the node to the vertical node on its left, and _title holds the
 * label while it is hidden.
 */
using System.Drawing;


namespace Velrelin.GoGame
{
    /// <summary>
    /// Go main variation node.
    /// </summary>
    public class GoMainVariationNode : GoTreeViewNode
    {
        private GoTreeLeafPath _leafPath;
        private GoVertNode _vert;
        /// <summary>
        /// True only for normal moves, so only a coordinate label can be hidden; pass, resign and
        /// non-move labels stay visible.
        /// </summary>
        private bool _changeTitle;
        public string _title;

        /// <summary>
        /// The path to this tree leaf.
        /// </summary>
        public GoTreeLeafPath LeafPath
        {
            get
            {
                return _leafPath;
            }
            set
            {
                _leafPath = value;
            }
        }

        /// <summary>
        /// Reference to the vertical node to the left of this node.
        /// </summary>
        public GoVertNode Vert
        {
            get
            {
                return _vert;
            }
            set
            {
                _vert = value;
            }
        }

		public GoMainVariationNode()
		{
		}

        /// <summary>
        /// Main variation node constructor.
        /// </summary>
        public GoMainVariationNode(Point location, Size size, int boardSize, GoTreeLeafPath leafPath, GoVertNode vert) : base(location, size, boardSize)
        {
            _leafPath = leafPath;
            _vert = vert;
            BackColor = GoTreeViewColors.MainVariationBackColor;
            ForeColor = GoTreeViewColors.MainVariationForeColor;
            // When no leaf is found, labeling is skipped and _changeTitle stays false, so hiding
            // never touches the text.
            GoTreeLeaf leaf = GoTreeBranch.GetLeaf(leafPath);
            if (leaf != null)
            {
                if (leaf is GoTreeMove)
                {
                    GoTreeMove move = (GoTreeMove)leaf;
                    StringPoint sp = GoBoard.GetCoordinates(move.Position, boardSize);
                    if (move.MoveType == GoMoveType.Normal)
                    {
                        // The label is the column string followed by the row string, both as
                        // GoBoard.GetCoordinates returns them.
                        Text = sp.X + sp.Y;
                        _changeTitle = true;
                    }
                    else
                    {
                        _changeTitle = false;
                    }
                    // Pass and resign are not normal moves, so the else branch has already left
                    // _changeTitle false before these checks relabel them.
                    if (move.MoveType == GoMoveType.Pass)
                    {
                        Text = "Pass";
                    }
                    if (move.MoveType == GoMoveType.Resign)
                    {
                        Text = "Resign";
                    }
                }
                if (leaf is GoTreeAnnotation)
                {
                    Text = "Comment";
                }
                if (leaf is GoTreeSetup)
                {
                    Text = "Setup";
                }
                if (leaf is GoTreeInfo)
                {
                    Text = "Info";
                }
            }
            // Saves the constructed label so that the first unhide can restore it.
            _title = this.Text;
        }

        protected override void SetHideTitle(bool hideTitle)
        {
            if (_changeTitle)
            {
                if (hideTitle)
                {
                    // The current text is captured before it is blanked, so a label changed after
                    // construction still comes back on unhide.
                    _title = this.Text;
                    this.Text = "";
                }
                else
                {
                    this.Text = _title;
                }
            }
        }
	}
}
