/*
 * A button in the game tree view that shows one leaf of the tree at a path, colored and labeled by
 * the leaf's kind. Black and white moves are colored by side, and annotation, setup and info
 * leaves use their own pairs from GoTreeViewColors. MainVariation links the node to the main
 * variation node on its right, and Variations to the variations node above it. Setting HideTitle
 * calls SetHideTitle, which blanks only a normal move's coordinate label and restores it from
 * _title.
 */
using System.Drawing;


namespace Velrelin.GoGame
{
	/// <summary>
    /// Go vertical node.
	/// </summary>
    public class GoVertNode : GoTreeViewNode
    {
        private GoTreeLeafPath _leafPath;
        private GoMainVariationNode _mainVariation;
        private GoVariationsNode _variations;
        /// <summary>
        /// Set only for normal moves; the other labels are never hidden.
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
        /// Reference to the MainVariation node to the right of this node.
        /// </summary>
        public GoMainVariationNode MainVariation
        {
            get
            {
                return _mainVariation;
            }
            set
            {
                _mainVariation = value;
            }
        }

        /// <summary>
        /// Reference to the Variations node above this node.
        /// </summary>
        public GoVariationsNode Variations
        {
            get
            {
                return _variations;
            }
            set
            {
                _variations = value;
            }
        }

        public GoVertNode()
		{
		}

        /// <summary>
        /// Vertical node constructor.
        /// </summary>
        public GoVertNode(Point location, Size size, int boardSize, GoTreeLeafPath leafPath) : base(location, size, boardSize)
        {
            _leafPath = leafPath;
            // When no leaf is found, none of the branches below run, so the node keeps its default
            // colors and text.
            GoTreeLeaf leaf = GoTreeBranch.GetLeaf(leafPath);
            if (leaf != null)
            {
                if (leaf is GoTreeMove)
                {
                    GoTreeMove move = (GoTreeMove)leaf;
                    // Any side other than Black gets the white pair.
                    if (move.MoveSide == GoItemSide.Black)
                    {
                        BackColor = GoTreeViewColors.BlackMoveBackColor;
                        ForeColor = GoTreeViewColors.BlackMoveForeColor;
                        // Only black moves set a border color here: it matches the white text so
                        // that the border stands out against the black fill.
                        this.FlatAppearance.BorderColor = ForeColor;
                    }
                    else
                    {
                        BackColor = GoTreeViewColors.WhiteMoveBackColor;
                        ForeColor = GoTreeViewColors.WhiteMoveForeColor;
                    }
                    // Pass and resign are not normal moves, so they leave _changeTitle false and
                    // are relabeled by the two checks below.
                    if (move.MoveType == GoMoveType.Normal)
                    {
                        Text = GoBoard.GetCoordinates(move.Position, boardSize).X +
                            GoBoard.GetCoordinates(move.Position, boardSize).Y;
                        _changeTitle = true;
                    }
                    else
                    {
                        _changeTitle = false;
                    }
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
                    GoTreeAnnotation annotation = (GoTreeAnnotation)leaf;
                    // A comment under 60 characters is shown whole in the tip. A longer one keeps
                    // its first 55 characters plus an ellipsis, so a 100-character comment becomes
                    // a 58-character tip.
                    if (annotation.Comment.Length < 60)
                    {
                        this.Tip = annotation.Comment;
                    }
                    else
                    {
                        this.Tip = annotation.Comment.Substring(0, 55) + "...";
                    }
                    BackColor = GoTreeViewColors.AnnotationBackColor;
                    ForeColor = GoTreeViewColors.AnnotationForeColor;
                    Text = "Comment";
                }
                if (leaf is GoTreeSetup)
                {
                    BackColor = GoTreeViewColors.SetupBackColor;
                    ForeColor = GoTreeViewColors.SetupForeColor;
                    Text = "Setup";
                }
                if (leaf is GoTreeInfo)
                {
                    BackColor = GoTreeViewColors.InfoBackColor;
                    ForeColor = GoTreeViewColors.InfoForeColor;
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
                    // construction survives a hide and unhide.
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
