using System;


namespace Velrelin.GoGame
{
    /// <summary>
    /// Go edit context menu event arguments.
    /// </summary>
	public class GoEditContextMenuEventArgs : EventArgs
	{
        private NodeType _nodeType;
        private WhereTo _whereTo;

        /// <summary>
        /// The type of the Go tree leaf.
        /// </summary>
        public NodeType NodeType
        {
            get
            {
                return _nodeType;
            }
        }

        /// <summary>
        /// Indication where to put the added leaf.
        /// </summary>
        public WhereTo WhereTo
        {
            get
            {
                return _whereTo;
            }
        }

        /// <summary>
        /// Go edit context menu event arguments constructor.
        /// </summary>
        public GoEditContextMenuEventArgs(NodeType nodeType, WhereTo whereTo)
        {
            // Both values are stored as given and can only be read after this, so the host gets
            // exactly the type and place chosen in the menu.
            _nodeType = nodeType;
            _whereTo = whereTo;
        }
	}
}
