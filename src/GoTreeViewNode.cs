using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


namespace Velrelin.GoGame
{
    /// <summary>
    /// Go tree view node.
    /// </summary>
    [ToolboxItem(false)]
	public abstract class GoTreeViewNode : Button
    {
        private int _boardSize;
        private string _tip = "";
        private bool _hideTitle;
        private Font _ownFont;

        /// <summary>
        /// Tip.
        /// </summary>
        public string Tip
        {
            get
            {
                return _tip;
            }
            protected internal set
            {
                _tip = value;
            }
        }

        /// <summary>
        /// HideTitle property is true when the title is not visible.
        /// </summary>
        public bool HideTitle
        {
            get
            {
                return _hideTitle;
            }
            set
            {
                // The flag is stored before the subclass acts, so HideTitle reads back the
                // requested value even when the subclass ignores it.
                _hideTitle = value;
                SetHideTitle(value);
            }
        }

        /// <summary>
        /// This function decides if the title is to be visible or not.
        /// </summary>
        protected abstract void SetHideTitle(bool hideTitle);

        /// <summary>
        /// Node constructor.
        /// </summary>
        public GoTreeViewNode()
        {
            // Flat style lets FlatAppearance.BorderColor, set by subclasses, take effect.
            FlatStyle = FlatStyle.Flat;
            // Nodes are left out of tab order, so focus reaches them only by clicking or from
            // code.
            TabStop = false;
        }

        /// <summary>
        /// Node constructor.
        /// </summary>
        public GoTreeViewNode(Point location, Size size, int boardSize) : this()
        {
            AutoSize = false;
            Location = location;
            Size = size;
            // The board size is stored here, but the subclasses shown use the constructor argument
            // when building coordinate labels.
            _boardSize = boardSize;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // The focused node is shown in bold; OnLeave switches back to regular, so exactly one
            // node in focus looks bold. Only a font this node made is disposed when replaced; the
            // first one comes from the parent.
            Font oldFont = _ownFont;
            Font = _ownFont = new Font(Font, FontStyle.Bold);
            if (oldFont != null) oldFont.Dispose();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Font oldFont = _ownFont;
            Font = _ownFont = new Font(Font, FontStyle.Regular);
            if (oldFont != null) oldFont.Dispose();
        }
    }
}
