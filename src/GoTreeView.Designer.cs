namespace Velrelin.GoGame
{
    partial class GoTreeView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.variationsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.nodeTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // variationsMenu
            // 
            this.variationsMenu.DropShadowEnabled = false;
            this.variationsMenu.Name = "variationsMenu";
            this.variationsMenu.ShowImageMargin = false;
            this.variationsMenu.Size = new System.Drawing.Size(36, 4);
            this.variationsMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.variationsMenu_ItemClicked);
            // 
            // nodeTip
            // 
            this.nodeTip.IsBalloon = true;
            this.nodeTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.nodeTip.ToolTipTitle = "Comment";
            // 
            // GoTreeView
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.GoTreeView_MouseClick);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GoTreeView_Paint);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
