/*
 * Shows a borderless, topmost pop-up of node edit actions as a cross of five buttons on a light
 * blue disc: make main to the left, delete in the center, and insert before, add variation and
 * insert after above, right and below. The background color equals the transparency key, so only
 * the buttons and the disc painted in the Paint handler can be seen. Clicking an arrow moves focus
 * onto it, and its Enter handler reveals that arrow's three sub-buttons while hiding the others.
 * Clicking a sub-button hides the form and raises Add with a node type and a position, while
 * delete and make main hide the form and raise their own events at once. The caller sets both
 * modes through Show(bool, bool) and places the form itself, since StartPosition is manual.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Velrelin.GoGame
{
    public partial class GoEditContextMenu : Form
    {
        /// <summary>
        /// InitializeComponent creates all nine sub-buttons hidden, so a new menu shows only the
        /// five central buttons until an arrow receives focus.
        /// </summary>
        public GoEditContextMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the inherited parameterless Show. Both flags are applied before the form becomes
        /// visible, so the first paint already shows the right delete image and the correct
        /// make-main state.
        /// </summary>
        public void Show(bool makeMenuEnabled, bool deleteNodeMode)
        {
            MakeMainEnabled = makeMenuEnabled;
            DeleteNodeMode = deleteNodeMode;
            base.Show();
        }

        /// <summary>
        /// Passes straight through to btnMakeMain.Enabled with no backing field; while it is false
        /// the button cannot get focus or be clicked, so neither its Enter nor its Click handler
        /// runs and MakeMain is not raised.
        /// </summary>
        public bool MakeMainEnabled
        {
            get
            {
                return btnMakeMain.Enabled;
            }
            set
            {
                btnMakeMain.Enabled = value;
            }
        }

        private bool _deleteNodeMode;
        /// <summary>
        /// Switches btnDelete between two looks: true shows the delete image, false the red cut
        /// image for removing the whole branch. Either way a click raises the same Delete event
        /// with empty EventArgs, so a subscriber that must tell the two apart reads DeleteNodeMode
        /// from the sender.
        /// </summary>
        public bool DeleteNodeMode
        {
            get
            {
                // Each read of a resource image gives a new bitmap, so the mode is kept in a field
                // rather than read back from the button's image.
                return _deleteNodeMode;
            }
            set
            {
                _deleteNodeMode = value;
                if (value)
                {
                    btnDelete.Image = global::GoTreeView.Properties.Resources.delete;
                    // This tooltip text differs from the designer's "Delete Node" for the same
                    // button, so which wording appears depends on whether this setter has run.
                    toolTip1.SetToolTip(btnDelete, "DeleteNode");
                }
                else
                {
                    btnDelete.Image = global::GoTreeView.Properties.Resources.cut_red;
                    toolTip1.SetToolTip(btnDelete, "Cut Branch from this Node");
                }
            }
        }

        private void GoEditContextMenu_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The ellipse runs from two thirds into btnMakeMain and btnInsertBefore to one third
            // into btnAddVariation and btnInsertAfter. With the designer layout (buttons 23 wide),
            // p0 = (2+15, 40+15) = (17, 55) and p1 = (60+7, 98+7) = (67, 105), giving a 50 by 50
            // circle behind the central button cross.
            Point p0 = new Point(btnMakeMain.Left + btnMakeMain.Width / 3 * 2, btnInsertBefore.Top + btnInsertBefore.Height / 3 * 2);
            // Integer arithmetic here gives 23 * 1 / 3 = 7, so with the designer layout p1 = (60 +
            // 7, 98 + 7) = (67, 105).
            Point p1 = new Point(btnAddVariation.Left + btnAddVariation.Width * 1 / 3, btnInsertAfter.Top + btnInsertAfter.Height * 1 / 3);
            // The width and height come out negative if the buttons are moved so that
            // btnAddVariation sits left of btnMakeMain or btnInsertAfter sits above
            // btnInsertBefore. Keep that ordering when editing the layout.
            Size s = new Size(p1.X - p0.X, p1.Y - p0.Y);

            // LightBlue differs from the form's BackColor and TransparencyKey, so the disc stays
            // visible while the background around it is see-through; the brush is created and
            // disposed on each paint.
            using (Brush brush = new SolidBrush(Color.LightBlue))
            {
                g.FillEllipse(brush, new Rectangle(p0, s));
            }
        }

        private void GoEditContextMenu_Deactivate(object sender, EventArgs e)
        {
            // When the form loses activation it shrinks to zero size. Show does not restore the
            // size, so the caller has to set Size again before the next Show.
            base.Size = new Size(0, 0);
        }

        /// <summary>
        /// Each arrow button shows only its own three sub-buttons and hides the other two groups,
        /// so at most one group of comment, info and setup buttons is ever visible. The buttons
        /// have TabStop off, so Enter is raised by focus arriving through a click.
        /// </summary>
        private void btnInsertBefore_Enter(object sender, EventArgs e)
        {
            // Arrow buttons have no Click handler, so revealing their group is all a click on them
            // does. Sub-buttons have no Enter handler, so focus moving onto one keeps its group
            // shown until its Click hides the form. Clicking the arrow that already has focus
            // raises no new Enter and leaves the groups as they are.
            btnInsertBefore_Comment.Visible = true;
            btnInsertBefore_Info.Visible = true;
            btnInsertBefore_Setup.Visible = true;
            btnAddVariation_Comment.Visible = false;
            btnAddVariation_Info.Visible = false;
            btnAddVariation_Setup.Visible = false;
            btnInsertAfter_Comment.Visible = false;
            btnInsertAfter_Info.Visible = false;
            btnInsertAfter_Setup.Visible = false;
        }
        private void btnInsertBefore_Leave(object sender, EventArgs e)
        {
        }

        private void btnAddVariation_Enter(object sender, EventArgs e)
        {
            // Shows the right-hand group, placed at (79, 40), (94, 69) and (79, 98) around the
            // right arrow at (60, 69).
            btnInsertBefore_Comment.Visible = false;
            btnInsertBefore_Info.Visible = false;
            btnInsertBefore_Setup.Visible = false;
            btnAddVariation_Comment.Visible = true;
            btnAddVariation_Info.Visible = true;
            btnAddVariation_Setup.Visible = true;
            btnInsertAfter_Comment.Visible = false;
            btnInsertAfter_Info.Visible = false;
            btnInsertAfter_Setup.Visible = false;
        }
        private void btnAddVariation_Leave(object sender, EventArgs e)
        {
        }

        private void btnInsertAfter_Enter(object sender, EventArgs e)
        {
            // Shows the group under the down arrow: comment at (2, 117), setup at (31, 137) and
            // info at (60, 117); the setup button ends at y 160, inside the 164-high client area.
            btnInsertBefore_Comment.Visible = false;
            btnInsertBefore_Info.Visible = false;
            btnInsertBefore_Setup.Visible = false;
            btnAddVariation_Comment.Visible = false;
            btnAddVariation_Info.Visible = false;
            btnAddVariation_Setup.Visible = false;
            btnInsertAfter_Comment.Visible = true;
            btnInsertAfter_Info.Visible = true;
            btnInsertAfter_Setup.Visible = true;
        }
        private void btnInsertAfter_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised by btnDelete_Click after the form is hidden, in both delete-node and cut-branch
        /// modes.
        /// </summary>
        public event EventHandler Delete;
        private void OnDelete(EventArgs e)
        {
            // The event is raised on the UI thread only, so no handler snapshot is taken before
            // the null check. The same pattern is used in OnMakeMain and OnAdd.
            if (Delete != null)
                Delete(this, e);
        }

        /// <summary>
        /// Raised only from btnMakeMain_Click, which cannot fire while MakeMainEnabled is false.
        /// </summary>
        public event EventHandler MakeMain;
        private void OnMakeMain(EventArgs e)
        {
            if (MakeMain != null)
                MakeMain(this, e);
        }

        /// <summary>
        /// Raised with the node type and position taken from the sub-button that was clicked. There
        /// are nine combinations: Comment, Setup or Info, each Before, After or as a Variation.
        /// </summary>
        public event EventHandler<GoEditContextMenuEventArgs> Add;
        /// <summary>
        /// Passes the args on unchanged; each of the nine sub-button Click handlers builds a new
        /// GoEditContextMenuEventArgs with its own fixed type and position.
        /// </summary>
        private void OnAdd(GoEditContextMenuEventArgs e)
        {
            if (Add != null)
                Add(this, e);
        }

        /// <summary>
        /// Every click handler hides the menu before raising its event, so a subscriber that
        /// reopens or repositions the menu sees it already closed.
        /// </summary>
        private void btnMakeMain_Click(object sender, EventArgs e)
        {
            Hide();
            OnMakeMain(new EventArgs());
        }

        private void btnInsertBefore_Comment_Click(object sender, EventArgs e)
        {
            Hide();
            OnAdd(new GoEditContextMenuEventArgs(NodeType.Comment, WhereTo.Before));
        }

        private void btnInsertBefore_Setup_Click(object sender, EventArgs e)
        {
            Hide();
            OnAdd(new GoEditContextMenuEventArgs(NodeType.Setup, WhereTo.Before));
        }

        private void btnInsertBefore_Info_Click(object sender, EventArgs e)
        {
            Hide();
            OnAdd(new GoEditContextMenuEventArgs(NodeType.Info, WhereTo.Before));
        }

        /// <summary>
        /// The right arrow's group passes WhereTo.Variation, the up arrow's WhereTo.Before and the
        /// down arrow's WhereTo.After.
        /// </summary>
        private void btnAddVariation_Comment_Click(object sender, EventArgs e)
        {
            Hide();
            OnAdd(new GoEditContextMenuEventArgs(NodeType.Comment, WhereTo.Variation));
        }

        private void btnAddVariation_Setup_Click(object sender, EventArgs e)
        {
            Hide();
            OnAdd(new GoEditContextMenuEventArgs(NodeType.Setup, WhereTo.Variation));
        }

        private void btnAddVariation_Info_Click(object sender, EventArgs e)
        {
            Hide();
            OnAdd(new GoEditContextMenuEventArgs(NodeType.Info, WhereTo.Variation));
        }

        private void btnInsertAfter_Info_Click(object sender, EventArgs e)
        {
            Hide();
            OnAdd(new GoEditContextMenuEventArgs(NodeType.Info, WhereTo.After));
        }

        private void btnInsertAfter_Setup_Click(object sender, EventArgs e)
        {
            Hide();
            OnAdd(new GoEditContextMenuEventArgs(NodeType.Setup, WhereTo.After));
        }

        private void btnInsertAfter_Comment_Click(object sender, EventArgs e)
        {
            Hide();
            OnAdd(new GoEditContextMenuEventArgs(NodeType.Comment, WhereTo.After));
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            Hide();
            OnDelete(new EventArgs());
        }

        /// <summary>
        /// Delete and make-main collapse every sub-button group, because they act immediately and
        /// have no sub-choices.
        /// </summary>
        private void btnDelete_Enter(object sender, EventArgs e)
        {
            btnInsertBefore_Comment.Visible = false;
            btnInsertBefore_Info.Visible = false;
            btnInsertBefore_Setup.Visible = false;
            btnAddVariation_Comment.Visible = false;
            btnAddVariation_Info.Visible = false;
            btnAddVariation_Setup.Visible = false;
            btnInsertAfter_Comment.Visible = false;
            btnInsertAfter_Info.Visible = false;
            btnInsertAfter_Setup.Visible = false;
        }

        private void btnMakeMain_Enter(object sender, EventArgs e)
        {
            // Enter runs before Click, so clicking make main after an arrow collapses that arrow's
            // group before the form hides.
            btnInsertBefore_Comment.Visible = false;
            btnInsertBefore_Info.Visible = false;
            btnInsertBefore_Setup.Visible = false;
            btnAddVariation_Comment.Visible = false;
            btnAddVariation_Info.Visible = false;
            btnAddVariation_Setup.Visible = false;
            btnInsertAfter_Comment.Visible = false;
            btnInsertAfter_Info.Visible = false;
            btnInsertAfter_Setup.Visible = false;
        }
    }

    #region GoEditContextMenu.Designer

    partial class GoEditContextMenu
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, which InitializeComponent creates with it; the buttons
            // belong to Controls and are disposed through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnAddVariation_Info = new System.Windows.Forms.Button();
            this.btnAddVariation_Setup = new System.Windows.Forms.Button();
            this.btnAddVariation_Comment = new System.Windows.Forms.Button();
            this.btnInsertAfter_Info = new System.Windows.Forms.Button();
            this.btnInsertAfter_Setup = new System.Windows.Forms.Button();
            this.btnInsertAfter_Comment = new System.Windows.Forms.Button();
            this.btnInsertBefore_Info = new System.Windows.Forms.Button();
            this.btnInsertBefore_Setup = new System.Windows.Forms.Button();
            this.btnInsertBefore_Comment = new System.Windows.Forms.Button();
            this.btnInsertBefore = new System.Windows.Forms.Button();
            this.btnAddVariation = new System.Windows.Forms.Button();
            this.btnMakeMain = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnInsertAfter = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnAddVariation_Info
            // 
            this.btnAddVariation_Info.BackColor = System.Drawing.Color.White;
            this.btnAddVariation_Info.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddVariation_Info.Image = global::GoTreeView.Properties.Resources.information;
            this.btnAddVariation_Info.Location = new System.Drawing.Point(79, 98);
            this.btnAddVariation_Info.Name = "btnAddVariation_Info";
            this.btnAddVariation_Info.Size = new System.Drawing.Size(23, 23);
            this.btnAddVariation_Info.TabIndex = 13;
            this.btnAddVariation_Info.TabStop = false;
            this.toolTip1.SetToolTip(this.btnAddVariation_Info, "Info");
            this.btnAddVariation_Info.UseVisualStyleBackColor = false;
            this.btnAddVariation_Info.Visible = false;
            this.btnAddVariation_Info.Click += new System.EventHandler(this.btnAddVariation_Info_Click);
            // 
            // btnAddVariation_Setup
            // 
            this.btnAddVariation_Setup.BackColor = System.Drawing.Color.White;
            this.btnAddVariation_Setup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddVariation_Setup.Image = global::GoTreeView.Properties.Resources.control_equalizer;
            this.btnAddVariation_Setup.Location = new System.Drawing.Point(94, 69);
            this.btnAddVariation_Setup.Name = "btnAddVariation_Setup";
            this.btnAddVariation_Setup.Size = new System.Drawing.Size(23, 23);
            this.btnAddVariation_Setup.TabIndex = 12;
            this.btnAddVariation_Setup.TabStop = false;
            this.toolTip1.SetToolTip(this.btnAddVariation_Setup, "Setup");
            this.btnAddVariation_Setup.UseVisualStyleBackColor = false;
            this.btnAddVariation_Setup.Visible = false;
            this.btnAddVariation_Setup.Click += new System.EventHandler(this.btnAddVariation_Setup_Click);
            // 
            // btnAddVariation_Comment
            // 
            this.btnAddVariation_Comment.BackColor = System.Drawing.Color.White;
            this.btnAddVariation_Comment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddVariation_Comment.Image = global::GoTreeView.Properties.Resources.comment;
            this.btnAddVariation_Comment.Location = new System.Drawing.Point(79, 40);
            this.btnAddVariation_Comment.Name = "btnAddVariation_Comment";
            this.btnAddVariation_Comment.Size = new System.Drawing.Size(23, 23);
            this.btnAddVariation_Comment.TabIndex = 11;
            this.btnAddVariation_Comment.TabStop = false;
            this.toolTip1.SetToolTip(this.btnAddVariation_Comment, "Comment");
            this.btnAddVariation_Comment.UseVisualStyleBackColor = false;
            this.btnAddVariation_Comment.Visible = false;
            this.btnAddVariation_Comment.Click += new System.EventHandler(this.btnAddVariation_Comment_Click);
            // 
            // btnInsertAfter_Info
            // 
            this.btnInsertAfter_Info.BackColor = System.Drawing.Color.White;
            this.btnInsertAfter_Info.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertAfter_Info.Image = global::GoTreeView.Properties.Resources.information;
            this.btnInsertAfter_Info.Location = new System.Drawing.Point(60, 117);
            this.btnInsertAfter_Info.Name = "btnInsertAfter_Info";
            this.btnInsertAfter_Info.Size = new System.Drawing.Size(23, 23);
            this.btnInsertAfter_Info.TabIndex = 10;
            this.btnInsertAfter_Info.TabStop = false;
            this.toolTip1.SetToolTip(this.btnInsertAfter_Info, "Info");
            this.btnInsertAfter_Info.UseVisualStyleBackColor = false;
            this.btnInsertAfter_Info.Visible = false;
            this.btnInsertAfter_Info.Click += new System.EventHandler(this.btnInsertAfter_Info_Click);
            // 
            // btnInsertAfter_Setup
            // 
            this.btnInsertAfter_Setup.BackColor = System.Drawing.Color.White;
            this.btnInsertAfter_Setup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertAfter_Setup.Image = global::GoTreeView.Properties.Resources.control_equalizer;
            this.btnInsertAfter_Setup.Location = new System.Drawing.Point(31, 137);
            this.btnInsertAfter_Setup.Name = "btnInsertAfter_Setup";
            this.btnInsertAfter_Setup.Size = new System.Drawing.Size(23, 23);
            this.btnInsertAfter_Setup.TabIndex = 9;
            this.btnInsertAfter_Setup.TabStop = false;
            this.toolTip1.SetToolTip(this.btnInsertAfter_Setup, "Setup");
            this.btnInsertAfter_Setup.UseVisualStyleBackColor = false;
            this.btnInsertAfter_Setup.Visible = false;
            this.btnInsertAfter_Setup.Click += new System.EventHandler(this.btnInsertAfter_Setup_Click);
            // 
            // btnInsertAfter_Comment
            // 
            this.btnInsertAfter_Comment.BackColor = System.Drawing.Color.White;
            this.btnInsertAfter_Comment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertAfter_Comment.Image = global::GoTreeView.Properties.Resources.comment;
            this.btnInsertAfter_Comment.Location = new System.Drawing.Point(2, 117);
            this.btnInsertAfter_Comment.Name = "btnInsertAfter_Comment";
            this.btnInsertAfter_Comment.Size = new System.Drawing.Size(23, 23);
            this.btnInsertAfter_Comment.TabIndex = 8;
            this.btnInsertAfter_Comment.TabStop = false;
            this.toolTip1.SetToolTip(this.btnInsertAfter_Comment, "Comment");
            this.btnInsertAfter_Comment.UseVisualStyleBackColor = false;
            this.btnInsertAfter_Comment.Visible = false;
            this.btnInsertAfter_Comment.Click += new System.EventHandler(this.btnInsertAfter_Comment_Click);
            // 
            // btnInsertBefore_Info
            // 
            this.btnInsertBefore_Info.BackColor = System.Drawing.Color.White;
            this.btnInsertBefore_Info.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertBefore_Info.Image = global::GoTreeView.Properties.Resources.information;
            this.btnInsertBefore_Info.Location = new System.Drawing.Point(60, 22);
            this.btnInsertBefore_Info.Name = "btnInsertBefore_Info";
            this.btnInsertBefore_Info.Size = new System.Drawing.Size(23, 23);
            this.btnInsertBefore_Info.TabIndex = 7;
            this.btnInsertBefore_Info.TabStop = false;
            this.toolTip1.SetToolTip(this.btnInsertBefore_Info, "Info");
            this.btnInsertBefore_Info.UseVisualStyleBackColor = false;
            this.btnInsertBefore_Info.Visible = false;
            this.btnInsertBefore_Info.Click += new System.EventHandler(this.btnInsertBefore_Info_Click);
            // 
            // btnInsertBefore_Setup
            // 
            this.btnInsertBefore_Setup.BackColor = System.Drawing.Color.White;
            this.btnInsertBefore_Setup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertBefore_Setup.Image = global::GoTreeView.Properties.Resources.control_equalizer;
            this.btnInsertBefore_Setup.Location = new System.Drawing.Point(31, 2);
            this.btnInsertBefore_Setup.Name = "btnInsertBefore_Setup";
            this.btnInsertBefore_Setup.Size = new System.Drawing.Size(23, 23);
            this.btnInsertBefore_Setup.TabIndex = 6;
            this.btnInsertBefore_Setup.TabStop = false;
            this.toolTip1.SetToolTip(this.btnInsertBefore_Setup, "Setup");
            this.btnInsertBefore_Setup.UseVisualStyleBackColor = false;
            this.btnInsertBefore_Setup.Visible = false;
            this.btnInsertBefore_Setup.Click += new System.EventHandler(this.btnInsertBefore_Setup_Click);
            // 
            // btnInsertBefore_Comment
            // 
            this.btnInsertBefore_Comment.BackColor = System.Drawing.Color.White;
            this.btnInsertBefore_Comment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertBefore_Comment.Image = global::GoTreeView.Properties.Resources.comment;
            this.btnInsertBefore_Comment.Location = new System.Drawing.Point(2, 22);
            this.btnInsertBefore_Comment.Name = "btnInsertBefore_Comment";
            this.btnInsertBefore_Comment.Size = new System.Drawing.Size(23, 23);
            this.btnInsertBefore_Comment.TabIndex = 5;
            this.btnInsertBefore_Comment.TabStop = false;
            this.toolTip1.SetToolTip(this.btnInsertBefore_Comment, "Comment");
            this.btnInsertBefore_Comment.UseVisualStyleBackColor = false;
            this.btnInsertBefore_Comment.Visible = false;
            this.btnInsertBefore_Comment.Click += new System.EventHandler(this.btnInsertBefore_Comment_Click);
            // 
            // btnInsertBefore
            // 
            this.btnInsertBefore.BackColor = System.Drawing.Color.White;
            this.btnInsertBefore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertBefore.Image = global::GoTreeView.Properties.Resources.arrow_up;
            this.btnInsertBefore.Location = new System.Drawing.Point(31, 40);
            this.btnInsertBefore.Name = "btnInsertBefore";
            this.btnInsertBefore.Size = new System.Drawing.Size(23, 23);
            this.btnInsertBefore.TabIndex = 4;
            this.btnInsertBefore.TabStop = false;
            this.toolTip1.SetToolTip(this.btnInsertBefore, "Insert Before");
            this.btnInsertBefore.UseVisualStyleBackColor = false;
            this.btnInsertBefore.Enter += new System.EventHandler(this.btnInsertBefore_Enter);
            // 
            // btnAddVariation
            // 
            this.btnAddVariation.BackColor = System.Drawing.Color.White;
            this.btnAddVariation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddVariation.Image = global::GoTreeView.Properties.Resources.arrow_right;
            this.btnAddVariation.Location = new System.Drawing.Point(60, 69);
            this.btnAddVariation.Name = "btnAddVariation";
            this.btnAddVariation.Size = new System.Drawing.Size(23, 23);
            this.btnAddVariation.TabIndex = 3;
            this.btnAddVariation.TabStop = false;
            this.toolTip1.SetToolTip(this.btnAddVariation, "Add Variation");
            this.btnAddVariation.UseVisualStyleBackColor = false;
            this.btnAddVariation.Enter += new System.EventHandler(this.btnAddVariation_Enter);
            // 
            // btnMakeMain
            // 
            this.btnMakeMain.BackColor = System.Drawing.Color.White;
            this.btnMakeMain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMakeMain.Image = global::GoTreeView.Properties.Resources.arrow_left;
            this.btnMakeMain.Location = new System.Drawing.Point(2, 69);
            this.btnMakeMain.Name = "btnMakeMain";
            this.btnMakeMain.Size = new System.Drawing.Size(23, 23);
            this.btnMakeMain.TabIndex = 2;
            this.btnMakeMain.TabStop = false;
            this.toolTip1.SetToolTip(this.btnMakeMain, "Make Main Variation");
            this.btnMakeMain.UseVisualStyleBackColor = false;
            this.btnMakeMain.Enter += new System.EventHandler(this.btnMakeMain_Enter);
            this.btnMakeMain.Click += new System.EventHandler(this.btnMakeMain_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.White;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Image = global::GoTreeView.Properties.Resources.delete;
            this.btnDelete.Location = new System.Drawing.Point(31, 69);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(23, 23);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.TabStop = false;
            this.toolTip1.SetToolTip(this.btnDelete, "Delete Node");
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Enter += new System.EventHandler(this.btnDelete_Enter);
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnInsertAfter
            // 
            this.btnInsertAfter.BackColor = System.Drawing.Color.White;
            this.btnInsertAfter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertAfter.Image = global::GoTreeView.Properties.Resources.arrow_down;
            this.btnInsertAfter.Location = new System.Drawing.Point(31, 98);
            this.btnInsertAfter.Name = "btnInsertAfter";
            this.btnInsertAfter.Size = new System.Drawing.Size(23, 23);
            this.btnInsertAfter.TabIndex = 0;
            this.btnInsertAfter.TabStop = false;
            this.toolTip1.SetToolTip(this.btnInsertAfter, "Insert After");
            this.btnInsertAfter.UseVisualStyleBackColor = false;
            this.btnInsertAfter.Enter += new System.EventHandler(this.btnInsertAfter_Enter);
            // 
            // GoEditContextMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(125, 164);
            this.Controls.Add(this.btnAddVariation_Info);
            this.Controls.Add(this.btnAddVariation_Setup);
            this.Controls.Add(this.btnAddVariation_Comment);
            this.Controls.Add(this.btnInsertAfter_Info);
            this.Controls.Add(this.btnInsertAfter_Setup);
            this.Controls.Add(this.btnInsertAfter_Comment);
            this.Controls.Add(this.btnInsertBefore_Info);
            this.Controls.Add(this.btnInsertBefore_Setup);
            this.Controls.Add(this.btnInsertBefore_Comment);
            this.Controls.Add(this.btnInsertBefore);
            this.Controls.Add(this.btnAddVariation);
            this.Controls.Add(this.btnMakeMain);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnInsertAfter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "GoEditContextMenu";
            this.Opacity = 0.9D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "GoEditContextMenu";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Deactivate += new System.EventHandler(this.GoEditContextMenu_Deactivate);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GoEditContextMenu_Paint);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The five buttons of the central cross: only btnMakeMain and btnDelete have Click
        /// handlers, and the three arrows have only Enter handlers.
        /// </summary>
        private Button btnInsertAfter;
        private Button btnDelete;
        private Button btnMakeMain;
        private Button btnAddVariation;
        private Button btnInsertBefore;
        /// <summary>
        /// The nine sub-buttons, three for each arrow, are all created hidden and are shown only by
        /// the arrows' Enter handlers.
        /// </summary>
        private Button btnInsertBefore_Comment;
        private Button btnInsertBefore_Setup;
        private Button btnInsertBefore_Info;
        private Button btnInsertAfter_Info;
        private Button btnInsertAfter_Setup;
        private Button btnInsertAfter_Comment;
        private Button btnAddVariation_Info;
        private Button btnAddVariation_Setup;
        private Button btnAddVariation_Comment;
        private ToolTip toolTip1;
    }

    #endregion
}
