using System.Collections.Generic;
using System.Drawing;


namespace Velrelin.GoGame
{
    /// <summary>
    /// Go variations node.
    /// </summary>
    public class GoVariationsNode : GoTreeViewNode
    {
        private List<GoTreeLeafPath> _variationPaths;
        private GoVertNode _vert;

        /// <summary>
        /// Collection of the variation paths.
        /// </summary>
        public List<GoTreeLeafPath> VariationPaths
        {
            get
            {
                return _variationPaths;
            }
            set
            {
                _variationPaths = value;
            }
        }

        /// <summary>
        /// Reference to the vertical node below this node.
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

        public GoVariationsNode()
        {
        }

        /// <summary>
        /// Variations node constructor.
        /// </summary>
        public GoVariationsNode(Point location, Size size, int boardSize, List<GoTreeLeafPath> variationPaths, GoVertNode vert) : base(location, size, boardSize)
        {
            // The list is kept by reference, so changes the caller makes to it later show up here
            // too.
            _variationPaths = variationPaths;
            _vert = vert;
            BackColor = GoTreeViewColors.VariationsBackColor;
            ForeColor = GoTreeViewColors.VariationsForeColor;
            // The label is fixed and is not a board coordinate, so SetHideTitle below leaves it
            // alone.
            Text = "Variations";
        }

        //Overrides of the base class abstract method.
        protected override void SetHideTitle(bool hideTitle)
        {
            //does nothing
        }
    }
}
