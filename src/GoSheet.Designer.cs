namespace Velrelin.GoGame
{
    partial class GoSheet
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GoSheet));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.scBoard = new System.Windows.Forms.SplitContainer();
            this.pnlBoard = new System.Windows.Forms.Panel();
            this.goBoard = new GoBoard();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripSeparator();
            this.separator = new System.Windows.Forms.ToolStripSeparator();
            this.lblCaps = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.lblInfo = new System.Windows.Forms.ToolStripLabel();
            this.txtAnnotation = new System.Windows.Forms.RichTextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.scTree = new System.Windows.Forms.SplitContainer();
            this.goTreeView = new GoTreeView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.txtInfo = new System.Windows.Forms.RichTextBox();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.goGameState = new GoGameState();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.miShowVariations = new System.Windows.Forms.ToolStripMenuItem();
            this.miMarkLastStone = new System.Windows.Forms.ToolStripMenuItem();
            this.miShowCoordinates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.showNumbersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miShowNumbers = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.miLast2 = new System.Windows.Forms.ToolStripMenuItem();
            this.miLast5 = new System.Windows.Forms.ToolStripMenuItem();
            this.miLast10 = new System.Windows.Forms.ToolStripMenuItem();
            this.miLastAll = new System.Windows.Forms.ToolStripMenuItem();
            this.btnViewMode = new System.Windows.Forms.ToolStripButton();
            this.btnProblemMode = new System.Windows.Forms.ToolStripButton();
            this.btnEditMode = new System.Windows.Forms.ToolStripButton();
            this.btnTryAgain = new System.Windows.Forms.ToolStripButton();
            this.btnMove = new System.Windows.Forms.ToolStripButton();
            this.btnSetup = new System.Windows.Forms.ToolStripButton();
            this.btnMarkers = new System.Windows.Forms.ToolStripButton();
            this.btnPass = new System.Windows.Forms.ToolStripButton();
            this.btnResign = new System.Windows.Forms.ToolStripButton();
            this.btnMarkerChoice = new System.Windows.Forms.ToolStripDropDownButton();
            this.miCircle = new System.Windows.Forms.ToolStripMenuItem();
            this.miCross = new System.Windows.Forms.ToolStripMenuItem();
            this.miDiamond = new System.Windows.Forms.ToolStripMenuItem();
            this.miDim = new System.Windows.Forms.ToolStripMenuItem();
            this.miLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.miSquare = new System.Windows.Forms.ToolStripMenuItem();
            this.miBlackTerritory = new System.Windows.Forms.ToolStripMenuItem();
            this.miWhiteTerritory = new System.Windows.Forms.ToolStripMenuItem();
            this.miTriangle = new System.Windows.Forms.ToolStripMenuItem();
            this.addArrowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSetupOperations = new System.Windows.Forms.ToolStripDropDownButton();
            this.miBlackStone = new System.Windows.Forms.ToolStripMenuItem();
            this.miWhiteStone = new System.Windows.Forms.ToolStripMenuItem();
            this.miEmpty = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.miNextMoveSide = new System.Windows.Forms.ToolStripMenuItem();
            this.miNextMoveBlack = new System.Windows.Forms.ToolStripMenuItem();
            this.miNextMoveWhite = new System.Windows.Forms.ToolStripMenuItem();
            this.miNextMoveNone = new System.Windows.Forms.ToolStripMenuItem();
            this.btnEditAnnotators = new System.Windows.Forms.ToolStripButton();
            this.btnPrevAnnotation = new System.Windows.Forms.ToolStripButton();
            this.btnNextAnnotation = new System.Windows.Forms.ToolStripButton();
            this.btnEditAnnotation = new System.Windows.Forms.ToolStripButton();
            this.btnAddAnnotation = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteAnnotation = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.miHideMoveCoordinates = new System.Windows.Forms.ToolStripMenuItem();
            this.btnEditInfo = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.scBoard.Panel1.SuspendLayout();
            this.scBoard.Panel2.SuspendLayout();
            this.scBoard.SuspendLayout();
            this.pnlBoard.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.scTree.Panel1.SuspendLayout();
            this.scTree.Panel2.SuspendLayout();
            this.scTree.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.scBoard);
            this.splitContainer1.Panel2.Controls.Add(this.scTree);
            this.splitContainer1.Size = new System.Drawing.Size(894, 689);
            this.splitContainer1.SplitterDistance = 619;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.TabStop = false;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // scBoard
            // 
            this.scBoard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.scBoard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scBoard.Location = new System.Drawing.Point(0, 0);
            this.scBoard.Name = "scBoard";
            this.scBoard.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.scBoard.Panel1.BackColor = System.Drawing.Color.White;
            this.scBoard.Panel1.Controls.Add(this.pnlBoard);
            this.scBoard.Panel1.Controls.Add(this.toolStrip3);
            this.scBoard.Panel2.Controls.Add(this.txtAnnotation);
            this.scBoard.Panel2.Controls.Add(this.toolStrip1);
            this.scBoard.Size = new System.Drawing.Size(619, 689);
            this.scBoard.SplitterDistance = 585;
            this.scBoard.TabIndex = 0;
            this.scBoard.TabStop = false;
            // 
            // pnlBoard
            // 
            this.pnlBoard.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBoard.Controls.Add(this.goBoard);
            this.pnlBoard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBoard.Location = new System.Drawing.Point(0, 25);
            this.pnlBoard.Name = "pnlBoard";
            this.pnlBoard.Size = new System.Drawing.Size(617, 558);
            this.pnlBoard.TabIndex = 1;
            this.pnlBoard.SizeChanged += new System.EventHandler(this.pnlBoard_SizeChanged);
            // 
            // goBoard
            // 
            this.goBoard.BackColor = System.Drawing.Color.BurlyWood;
            this.goBoard.BoardSize = BoardSize.Size19;
            this.goBoard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.goBoard.ForeColor = System.Drawing.SystemColors.ControlText;
            this.goBoard.IndentFactor = 1.5F;
            this.goBoard.Location = new System.Drawing.Point(23, 32);
            this.goBoard.Name = "goBoard";
            this.goBoard.PositionValidator = null;
            this.goBoard.ShowCoordinates = true;
            this.goBoard.Size = new System.Drawing.Size(439, 439);
            this.goBoard.TabIndex = 0;
            this.goBoard.MouseLeave += new System.EventHandler(this.goBoard_MouseLeave);
            this.goBoard.MouseMove += new System.Windows.Forms.MouseEventHandler(this.goBoard_MouseMove);
            this.goBoard.MouseClick += new System.Windows.Forms.MouseEventHandler(this.goBoard_MouseClick);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButton1,
            this.toolStripButton1,
            this.btnViewMode,
            this.btnProblemMode,
            this.btnEditMode,
            this.toolStripButton3,
            this.btnTryAgain,
            this.btnMove,
            this.btnSetup,
            this.btnMarkers,
            this.separator,
            this.btnPass,
            this.btnResign,
            this.lblCaps,
            this.toolStripSeparator3,
            this.lblInfo,
            this.btnMarkerChoice,
            this.btnSetupOperations});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(617, 25);
            this.toolStrip3.TabIndex = 0;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(6, 25);
            // 
            // separator
            // 
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(6, 25);
            this.separator.Visible = false;
            // 
            // lblCaps
            // 
            this.lblCaps.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblCaps.Name = "lblCaps";
            this.lblCaps.Size = new System.Drawing.Size(53, 22);
            this.lblCaps.Text = "[ 0 - 0 ]";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // lblInfo
            // 
            this.lblInfo.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblInfo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(36, 22);
            this.lblInfo.Text = "? - ?";
            // 
            // txtAnnotation
            // 
            this.txtAnnotation.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtAnnotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtAnnotation.Location = new System.Drawing.Point(0, 25);
            this.txtAnnotation.Name = "txtAnnotation";
            this.txtAnnotation.ReadOnly = true;
            this.txtAnnotation.Size = new System.Drawing.Size(617, 73);
            this.txtAnnotation.TabIndex = 0;
            this.txtAnnotation.TabStop = false;
            this.txtAnnotation.Text = "";
            this.txtAnnotation.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.txt_LinkClicked);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.btnEditAnnotators,
            this.toolStripSeparator4,
            this.btnPrevAnnotation,
            this.btnNextAnnotation,
            this.toolStripSeparator1,
            this.btnEditAnnotation,
            this.btnAddAnnotation,
            this.btnDeleteAnnotation});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(617, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(88, 22);
            this.toolStripLabel2.Text = "Annotations";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // scTree
            // 
            this.scTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.scTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scTree.Location = new System.Drawing.Point(0, 0);
            this.scTree.Name = "scTree";
            this.scTree.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.scTree.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.scTree.Panel1.Controls.Add(this.goTreeView);
            this.scTree.Panel1.Controls.Add(this.toolStrip2);
            this.scTree.Panel2.Controls.Add(this.txtInfo);
            this.scTree.Panel2.Controls.Add(this.toolStrip4);
            this.scTree.Size = new System.Drawing.Size(271, 689);
            this.scTree.SplitterDistance = 494;
            this.scTree.TabIndex = 0;
            this.scTree.TabStop = false;
            // 
            // goTreeView
            // 
            this.goTreeView.AutoScroll = true;
            this.goTreeView.BackColor = System.Drawing.SystemColors.Control;
            this.goTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.goTreeView.EditMode = false;
            this.goTreeView.HideMoveCoords = false;
            this.goTreeView.Location = new System.Drawing.Point(0, 25);
            this.goTreeView.Name = "goTreeView";
            this.goTreeView.Size = new System.Drawing.Size(269, 467);
            this.goTreeView.TabIndex = 1;
            this.goTreeView.Tree = null;
            this.goTreeView.TreeChanged = false;
            this.goTreeView.TreeChangedState += new System.EventHandler(this.goTreeView_TreeChangedState);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripButton2,
            this.toolStripSeparator2});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(269, 25);
            this.toolStrip2.TabIndex = 0;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripLabel1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(76, 22);
            this.toolStripLabel1.Text = "Game Tree";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // txtInfo
            // 
            this.txtInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInfo.Location = new System.Drawing.Point(0, 25);
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ReadOnly = true;
            this.txtInfo.Size = new System.Drawing.Size(269, 164);
            this.txtInfo.TabIndex = 0;
            this.txtInfo.TabStop = false;
            this.txtInfo.Text = "";
            this.txtInfo.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.txt_LinkClicked);
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel3,
            this.btnEditInfo});
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(269, 25);
            this.toolStrip4.TabIndex = 0;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(34, 22);
            this.toolStripLabel3.Text = "Info";
            // 
            // goGameState
            // 
            this.goGameState.GoTreeView = null;
            this.goGameState.PositionChanged += new System.EventHandler(this.goGameState_PositionChanged);
            this.goGameState.CurrentChanged += new System.EventHandler(this.goGameState_CurrentChanged);
            this.goGameState.BlackCapsChanged += new System.EventHandler(this.goGameState_BlackCapsChanged);
            this.goGameState.WhiteCapsChanged += new System.EventHandler(this.goGameState_WhiteCapsChanged);
            this.goGameState.InfoChanged += new System.EventHandler(this.goGameState_InfoChanged);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miShowVariations,
            this.miMarkLastStone,
            this.miShowCoordinates,
            this.toolStripMenuItem1,
            this.showNumbersToolStripMenuItem});
            this.toolStripSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton1.Image")));
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(29, 22);
            this.toolStripSplitButton1.Text = "toolStripSplitButton1";
            this.toolStripSplitButton1.ToolTipText = "View Options";
            // 
            // miShowVariations
            // 
            this.miShowVariations.CheckOnClick = true;
            this.miShowVariations.Image = global::Velrelin.GoGame.Properties.Resources.chart_organisation;
            this.miShowVariations.Name = "miShowVariations";
            this.miShowVariations.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
            this.miShowVariations.Size = new System.Drawing.Size(224, 22);
            this.miShowVariations.Text = "Show Variations";
            this.miShowVariations.Click += new System.EventHandler(this.miShowVariations_Click);
            // 
            // miMarkLastStone
            // 
            this.miMarkLastStone.Checked = true;
            this.miMarkLastStone.CheckOnClick = true;
            this.miMarkLastStone.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miMarkLastStone.Image = global::Velrelin.GoGame.Properties.Resources.tick;
            this.miMarkLastStone.Name = "miMarkLastStone";
            this.miMarkLastStone.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L;
            this.miMarkLastStone.Size = new System.Drawing.Size(224, 22);
            this.miMarkLastStone.Text = "Mark Last Stone";
            this.miMarkLastStone.Click += new System.EventHandler(this.miMarkLastStone_Click);
            // 
            // miShowCoordinates
            // 
            this.miShowCoordinates.Checked = true;
            this.miShowCoordinates.CheckOnClick = true;
            this.miShowCoordinates.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miShowCoordinates.Name = "miShowCoordinates";
            this.miShowCoordinates.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this.miShowCoordinates.Size = new System.Drawing.Size(224, 22);
            this.miShowCoordinates.Text = "Show Coordinates";
            this.miShowCoordinates.Click += new System.EventHandler(this.miShowCoordinates_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(221, 6);
            // 
            // showNumbersToolStripMenuItem
            // 
            this.showNumbersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miShowNumbers,
            this.toolStripMenuItem2,
            this.miLast2,
            this.miLast5,
            this.miLast10,
            this.miLastAll});
            this.showNumbersToolStripMenuItem.Name = "showNumbersToolStripMenuItem";
            this.showNumbersToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.showNumbersToolStripMenuItem.Text = "Move Numbers";
            // 
            // miShowNumbers
            // 
            this.miShowNumbers.CheckOnClick = true;
            this.miShowNumbers.Name = "miShowNumbers";
            this.miShowNumbers.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M;
            this.miShowNumbers.Size = new System.Drawing.Size(209, 22);
            this.miShowNumbers.Text = "Show Numbers";
            this.miShowNumbers.Click += new System.EventHandler(this.miShowNumbers_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(206, 6);
            // 
            // miLast2
            // 
            this.miLast2.Name = "miLast2";
            this.miLast2.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D2;
            this.miLast2.Size = new System.Drawing.Size(209, 22);
            this.miLast2.Text = "Last 2 Moves";
            this.miLast2.Click += new System.EventHandler(this.miLast_Click);
            // 
            // miLast5
            // 
            this.miLast5.Checked = true;
            this.miLast5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miLast5.Name = "miLast5";
            this.miLast5.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D5;
            this.miLast5.Size = new System.Drawing.Size(209, 22);
            this.miLast5.Text = "Last 5 Moves";
            this.miLast5.Click += new System.EventHandler(this.miLast_Click);
            // 
            // miLast10
            // 
            this.miLast10.Name = "miLast10";
            this.miLast10.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D1;
            this.miLast10.Size = new System.Drawing.Size(209, 22);
            this.miLast10.Text = "Last 10 Moves";
            this.miLast10.Click += new System.EventHandler(this.miLast_Click);
            // 
            // miLastAll
            // 
            this.miLastAll.Name = "miLastAll";
            this.miLastAll.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D0;
            this.miLastAll.Size = new System.Drawing.Size(209, 22);
            this.miLastAll.Text = "All Moves";
            this.miLastAll.Click += new System.EventHandler(this.miLast_Click);
            // 
            // btnViewMode
            // 
            this.btnViewMode.Checked = true;
            this.btnViewMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnViewMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnViewMode.Image = ((System.Drawing.Image)(resources.GetObject("btnViewMode.Image")));
            this.btnViewMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnViewMode.Name = "btnViewMode";
            this.btnViewMode.Size = new System.Drawing.Size(23, 22);
            this.btnViewMode.Text = "View Mode";
            this.btnViewMode.Click += new System.EventHandler(this.btnMode_Click);
            // 
            // btnProblemMode
            // 
            this.btnProblemMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnProblemMode.Image = ((System.Drawing.Image)(resources.GetObject("btnProblemMode.Image")));
            this.btnProblemMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnProblemMode.Name = "btnProblemMode";
            this.btnProblemMode.Size = new System.Drawing.Size(23, 22);
            this.btnProblemMode.Text = "Problem Mode";
            this.btnProblemMode.Click += new System.EventHandler(this.btnMode_Click);
            // 
            // btnEditMode
            // 
            this.btnEditMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditMode.Image = ((System.Drawing.Image)(resources.GetObject("btnEditMode.Image")));
            this.btnEditMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditMode.Name = "btnEditMode";
            this.btnEditMode.Size = new System.Drawing.Size(23, 22);
            this.btnEditMode.Text = "Edit Mode";
            this.btnEditMode.Click += new System.EventHandler(this.btnMode_Click);
            // 
            // btnTryAgain
            // 
            this.btnTryAgain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTryAgain.Image = ((System.Drawing.Image)(resources.GetObject("btnTryAgain.Image")));
            this.btnTryAgain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTryAgain.Name = "btnTryAgain";
            this.btnTryAgain.Size = new System.Drawing.Size(23, 22);
            this.btnTryAgain.Text = "Try Again";
            this.btnTryAgain.Visible = false;
            this.btnTryAgain.Click += new System.EventHandler(this.btnTryAgain_Click);
            // 
            // btnMove
            // 
            this.btnMove.Checked = true;
            this.btnMove.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnMove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMove.Enabled = false;
            this.btnMove.Image = ((System.Drawing.Image)(resources.GetObject("btnMove.Image")));
            this.btnMove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMove.Name = "btnMove";
            this.btnMove.Size = new System.Drawing.Size(23, 22);
            this.btnMove.Text = "toolStripButton4";
            this.btnMove.ToolTipText = "Add Move";
            this.btnMove.Visible = false;
            this.btnMove.Click += new System.EventHandler(this.btnEditSubMode_Click);
            // 
            // btnSetup
            // 
            this.btnSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSetup.Enabled = false;
            this.btnSetup.Image = ((System.Drawing.Image)(resources.GetObject("btnSetup.Image")));
            this.btnSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.Size = new System.Drawing.Size(23, 22);
            this.btnSetup.Text = "toolStripSplitButton2";
            this.btnSetup.ToolTipText = "Edit Setup";
            this.btnSetup.Visible = false;
            this.btnSetup.Click += new System.EventHandler(this.btnEditSubMode_Click);
            // 
            // btnMarkers
            // 
            this.btnMarkers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMarkers.Enabled = false;
            this.btnMarkers.Image = ((System.Drawing.Image)(resources.GetObject("btnMarkers.Image")));
            this.btnMarkers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMarkers.Name = "btnMarkers";
            this.btnMarkers.Size = new System.Drawing.Size(23, 22);
            this.btnMarkers.Text = "toolStripSplitButton3";
            this.btnMarkers.ToolTipText = "Edit Markers";
            this.btnMarkers.Visible = false;
            this.btnMarkers.Click += new System.EventHandler(this.btnEditSubMode_Click);
            // 
            // btnPass
            // 
            this.btnPass.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPass.Enabled = false;
            this.btnPass.Image = ((System.Drawing.Image)(resources.GetObject("btnPass.Image")));
            this.btnPass.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPass.Name = "btnPass";
            this.btnPass.Size = new System.Drawing.Size(23, 22);
            this.btnPass.Text = "toolStripButton4";
            this.btnPass.ToolTipText = "Pass";
            this.btnPass.Visible = false;
            this.btnPass.Click += new System.EventHandler(this.btnPass_Click);
            // 
            // btnResign
            // 
            this.btnResign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnResign.Enabled = false;
            this.btnResign.Image = ((System.Drawing.Image)(resources.GetObject("btnResign.Image")));
            this.btnResign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnResign.Name = "btnResign";
            this.btnResign.Size = new System.Drawing.Size(23, 22);
            this.btnResign.Text = "toolStripButton4";
            this.btnResign.ToolTipText = "Resign";
            this.btnResign.Visible = false;
            this.btnResign.Click += new System.EventHandler(this.btnResign_Click);
            // 
            // btnMarkerChoice
            // 
            this.btnMarkerChoice.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMarkerChoice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addArrowToolStripMenuItem,
            this.miCircle,
            this.miCross,
            this.miDiamond,
            this.miDim,
            this.miLabel,
            this.addLineToolStripMenuItem,
            this.miSquare,
            this.miBlackTerritory,
            this.miWhiteTerritory,
            this.miTriangle});
            this.btnMarkerChoice.Enabled = false;
            this.btnMarkerChoice.Image = ((System.Drawing.Image)(resources.GetObject("btnMarkerChoice.Image")));
            this.btnMarkerChoice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMarkerChoice.Name = "btnMarkerChoice";
            this.btnMarkerChoice.Size = new System.Drawing.Size(29, 22);
            this.btnMarkerChoice.Text = "toolStripDropDownButton1";
            this.btnMarkerChoice.ToolTipText = "Markers";
            this.btnMarkerChoice.Visible = false;
            // 
            // miCircle
            // 
            this.miCircle.Checked = true;
            this.miCircle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miCircle.Image = global::Velrelin.GoGame.Properties.Resources.circle;
            this.miCircle.Name = "miCircle";
            this.miCircle.Size = new System.Drawing.Size(189, 22);
            this.miCircle.Text = "Add Circle";
            this.miCircle.Click += new System.EventHandler(this.miMarkers_Click);
            // 
            // miCross
            // 
            this.miCross.Image = global::Velrelin.GoGame.Properties.Resources.cross;
            this.miCross.Name = "miCross";
            this.miCross.Size = new System.Drawing.Size(189, 22);
            this.miCross.Text = "Add Cross";
            this.miCross.Click += new System.EventHandler(this.miMarkers_Click);
            // 
            // miDiamond
            // 
            this.miDiamond.Image = global::Velrelin.GoGame.Properties.Resources.diamond;
            this.miDiamond.Name = "miDiamond";
            this.miDiamond.Size = new System.Drawing.Size(189, 22);
            this.miDiamond.Text = "Add Diamond";
            this.miDiamond.Click += new System.EventHandler(this.miMarkers_Click);
            // 
            // miDim
            // 
            this.miDim.Enabled = false;
            this.miDim.Image = global::Velrelin.GoGame.Properties.Resources.shading;
            this.miDim.Name = "miDim";
            this.miDim.Size = new System.Drawing.Size(189, 22);
            this.miDim.Text = "Add Dim";
            this.miDim.Click += new System.EventHandler(this.miMarkers_Click);
            // 
            // miLabel
            // 
            this.miLabel.Image = global::Velrelin.GoGame.Properties.Resources.style;
            this.miLabel.Name = "miLabel";
            this.miLabel.Size = new System.Drawing.Size(189, 22);
            this.miLabel.Text = "Add Label";
            this.miLabel.Click += new System.EventHandler(this.miMarkers_Click);
            // 
            // miSquare
            // 
            this.miSquare.Image = global::Velrelin.GoGame.Properties.Resources.square;
            this.miSquare.Name = "miSquare";
            this.miSquare.Size = new System.Drawing.Size(189, 22);
            this.miSquare.Text = "Add Square";
            this.miSquare.Click += new System.EventHandler(this.miMarkers_Click);
            // 
            // miBlackTerritory
            // 
            this.miBlackTerritory.Image = global::Velrelin.GoGame.Properties.Resources.territory_black;
            this.miBlackTerritory.Name = "miBlackTerritory";
            this.miBlackTerritory.Size = new System.Drawing.Size(189, 22);
            this.miBlackTerritory.Text = "Add Black Territory ";
            this.miBlackTerritory.Click += new System.EventHandler(this.miMarkers_Click);
            // 
            // miWhiteTerritory
            // 
            this.miWhiteTerritory.Image = global::Velrelin.GoGame.Properties.Resources.territory_white;
            this.miWhiteTerritory.Name = "miWhiteTerritory";
            this.miWhiteTerritory.Size = new System.Drawing.Size(189, 22);
            this.miWhiteTerritory.Text = "Add White Territory";
            this.miWhiteTerritory.Click += new System.EventHandler(this.miMarkers_Click);
            // 
            // miTriangle
            // 
            this.miTriangle.Image = global::Velrelin.GoGame.Properties.Resources.triangle1;
            this.miTriangle.Name = "miTriangle";
            this.miTriangle.Size = new System.Drawing.Size(189, 22);
            this.miTriangle.Text = "Add Triangle";
            this.miTriangle.Click += new System.EventHandler(this.miMarkers_Click);
            // 
            // addArrowToolStripMenuItem
            // 
            this.addArrowToolStripMenuItem.Enabled = false;
            this.addArrowToolStripMenuItem.Image = global::Velrelin.GoGame.Properties.Resources.arrow;
            this.addArrowToolStripMenuItem.Name = "addArrowToolStripMenuItem";
            this.addArrowToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.addArrowToolStripMenuItem.Text = "Add Arrow";
            // 
            // addLineToolStripMenuItem
            // 
            this.addLineToolStripMenuItem.Enabled = false;
            this.addLineToolStripMenuItem.Image = global::Velrelin.GoGame.Properties.Resources.line;
            this.addLineToolStripMenuItem.Name = "addLineToolStripMenuItem";
            this.addLineToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.addLineToolStripMenuItem.Text = "Add Line";
            // 
            // btnSetupOperations
            // 
            this.btnSetupOperations.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSetupOperations.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miBlackStone,
            this.miWhiteStone,
            this.miEmpty,
            this.toolStripMenuItem3,
            this.miNextMoveSide});
            this.btnSetupOperations.Enabled = false;
            this.btnSetupOperations.Image = ((System.Drawing.Image)(resources.GetObject("btnSetupOperations.Image")));
            this.btnSetupOperations.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSetupOperations.Name = "btnSetupOperations";
            this.btnSetupOperations.Size = new System.Drawing.Size(29, 22);
            this.btnSetupOperations.Text = "toolStripButton4";
            this.btnSetupOperations.ToolTipText = "Setup Operations";
            this.btnSetupOperations.Visible = false;
            // 
            // miBlackStone
            // 
            this.miBlackStone.Checked = true;
            this.miBlackStone.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miBlackStone.Image = global::Velrelin.GoGame.Properties.Resources.black;
            this.miBlackStone.Name = "miBlackStone";
            this.miBlackStone.Size = new System.Drawing.Size(195, 22);
            this.miBlackStone.Text = "Add Black Stone";
            this.miBlackStone.Click += new System.EventHandler(this.miSetupOperations_Click);
            // 
            // miWhiteStone
            // 
            this.miWhiteStone.Image = global::Velrelin.GoGame.Properties.Resources.white1;
            this.miWhiteStone.Name = "miWhiteStone";
            this.miWhiteStone.Size = new System.Drawing.Size(195, 22);
            this.miWhiteStone.Text = "Add White Stone";
            this.miWhiteStone.Click += new System.EventHandler(this.miSetupOperations_Click);
            // 
            // miEmpty
            // 
            this.miEmpty.Image = global::Velrelin.GoGame.Properties.Resources.empty1;
            this.miEmpty.Name = "miEmpty";
            this.miEmpty.Size = new System.Drawing.Size(195, 22);
            this.miEmpty.Text = "Delete Stone";
            this.miEmpty.Click += new System.EventHandler(this.miSetupOperations_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(192, 6);
            // 
            // miNextMoveSide
            // 
            this.miNextMoveSide.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNextMoveBlack,
            this.miNextMoveWhite,
            this.miNextMoveNone});
            this.miNextMoveSide.Name = "miNextMoveSide";
            this.miNextMoveSide.Size = new System.Drawing.Size(195, 22);
            this.miNextMoveSide.Text = "Set Next Move Order";
            // 
            // miNextMoveBlack
            // 
            this.miNextMoveBlack.Name = "miNextMoveBlack";
            this.miNextMoveBlack.Size = new System.Drawing.Size(109, 22);
            this.miNextMoveBlack.Text = "Black";
            this.miNextMoveBlack.Click += new System.EventHandler(this.miNextMoveSide_Click);
            // 
            // miNextMoveWhite
            // 
            this.miNextMoveWhite.Name = "miNextMoveWhite";
            this.miNextMoveWhite.Size = new System.Drawing.Size(109, 22);
            this.miNextMoveWhite.Text = "White";
            this.miNextMoveWhite.Click += new System.EventHandler(this.miNextMoveSide_Click);
            // 
            // miNextMoveNone
            // 
            this.miNextMoveNone.Checked = true;
            this.miNextMoveNone.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miNextMoveNone.Name = "miNextMoveNone";
            this.miNextMoveNone.Size = new System.Drawing.Size(109, 22);
            this.miNextMoveNone.Text = "None";
            this.miNextMoveNone.Click += new System.EventHandler(this.miNextMoveSide_Click);
            // 
            // btnEditAnnotators
            // 
            this.btnEditAnnotators.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditAnnotators.Enabled = false;
            this.btnEditAnnotators.Image = ((System.Drawing.Image)(resources.GetObject("btnEditAnnotators.Image")));
            this.btnEditAnnotators.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditAnnotators.Name = "btnEditAnnotators";
            this.btnEditAnnotators.Size = new System.Drawing.Size(23, 22);
            this.btnEditAnnotators.Text = "Edit Annotators";
            this.btnEditAnnotators.Visible = false;
            this.btnEditAnnotators.Click += new System.EventHandler(this.btnEditAnnotators_Click);
            // 
            // btnPrevAnnotation
            // 
            this.btnPrevAnnotation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPrevAnnotation.Enabled = false;
            this.btnPrevAnnotation.Image = ((System.Drawing.Image)(resources.GetObject("btnPrevAnnotation.Image")));
            this.btnPrevAnnotation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrevAnnotation.Name = "btnPrevAnnotation";
            this.btnPrevAnnotation.Size = new System.Drawing.Size(23, 22);
            this.btnPrevAnnotation.Text = "Prev Annotation";
            this.btnPrevAnnotation.Click += new System.EventHandler(this.btnPrevAnnotation_Click);
            // 
            // btnNextAnnotation
            // 
            this.btnNextAnnotation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNextAnnotation.Enabled = false;
            this.btnNextAnnotation.Image = ((System.Drawing.Image)(resources.GetObject("btnNextAnnotation.Image")));
            this.btnNextAnnotation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNextAnnotation.Name = "btnNextAnnotation";
            this.btnNextAnnotation.Size = new System.Drawing.Size(23, 22);
            this.btnNextAnnotation.Text = "Next Annotation";
            this.btnNextAnnotation.Click += new System.EventHandler(this.btnNextAnnotation_Click);
            // 
            // btnEditAnnotation
            // 
            this.btnEditAnnotation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditAnnotation.Enabled = false;
            this.btnEditAnnotation.Image = ((System.Drawing.Image)(resources.GetObject("btnEditAnnotation.Image")));
            this.btnEditAnnotation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditAnnotation.Name = "btnEditAnnotation";
            this.btnEditAnnotation.Size = new System.Drawing.Size(23, 22);
            this.btnEditAnnotation.Text = "toolStripButton4";
            this.btnEditAnnotation.ToolTipText = "Edit Annotation";
            this.btnEditAnnotation.Visible = false;
            this.btnEditAnnotation.Click += new System.EventHandler(this.btnEditAnnotation_Click);
            // 
            // btnAddAnnotation
            // 
            this.btnAddAnnotation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddAnnotation.Enabled = false;
            this.btnAddAnnotation.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAnnotation.Image")));
            this.btnAddAnnotation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddAnnotation.Name = "btnAddAnnotation";
            this.btnAddAnnotation.Size = new System.Drawing.Size(23, 22);
            this.btnAddAnnotation.ToolTipText = "Add Annotation";
            this.btnAddAnnotation.Visible = false;
            this.btnAddAnnotation.Click += new System.EventHandler(this.btnAddAnnotation_Click);
            // 
            // btnDeleteAnnotation
            // 
            this.btnDeleteAnnotation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeleteAnnotation.Enabled = false;
            this.btnDeleteAnnotation.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteAnnotation.Image")));
            this.btnDeleteAnnotation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteAnnotation.Name = "btnDeleteAnnotation";
            this.btnDeleteAnnotation.Size = new System.Drawing.Size(23, 22);
            this.btnDeleteAnnotation.Text = "toolStripButton6";
            this.btnDeleteAnnotation.ToolTipText = "Delete Annotation";
            this.btnDeleteAnnotation.Visible = false;
            this.btnDeleteAnnotation.Click += new System.EventHandler(this.btnDeleteAnnotation_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHideMoveCoordinates});
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(29, 22);
            this.toolStripButton2.Text = "View Options";
            // 
            // miHideMoveCoordinates
            // 
            this.miHideMoveCoordinates.CheckOnClick = true;
            this.miHideMoveCoordinates.Name = "miHideMoveCoordinates";
            this.miHideMoveCoordinates.Size = new System.Drawing.Size(207, 22);
            this.miHideMoveCoordinates.Text = "Hide Move Coordinates";
            this.miHideMoveCoordinates.Click += new System.EventHandler(this.miHideMoveCoordinates_Click);
            // 
            // btnEditInfo
            // 
            this.btnEditInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditInfo.Enabled = false;
            this.btnEditInfo.Image = ((System.Drawing.Image)(resources.GetObject("btnEditInfo.Image")));
            this.btnEditInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditInfo.Name = "btnEditInfo";
            this.btnEditInfo.Size = new System.Drawing.Size(23, 22);
            this.btnEditInfo.Text = "toolStripButton4";
            this.btnEditInfo.ToolTipText = "Edit Info";
            this.btnEditInfo.Visible = false;
            this.btnEditInfo.Click += new System.EventHandler(this.btnEditInfo_Click);
            // 
            // GoSheet
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.splitContainer1);
            this.Name = "GoSheet";
            this.Size = new System.Drawing.Size(894, 689);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.scBoard.Panel1.ResumeLayout(false);
            this.scBoard.Panel1.PerformLayout();
            this.scBoard.Panel2.ResumeLayout(false);
            this.scBoard.Panel2.PerformLayout();
            this.scBoard.ResumeLayout(false);
            this.pnlBoard.ResumeLayout(false);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.scTree.Panel1.ResumeLayout(false);
            this.scTree.Panel1.PerformLayout();
            this.scTree.Panel2.ResumeLayout(false);
            this.scTree.Panel2.PerformLayout();
            this.scTree.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer scTree;
        private System.Windows.Forms.RichTextBox txtAnnotation;
        private GoGameState goGameState;
        private System.Windows.Forms.Panel pnlBoard;
        private GoBoard goBoard;
        private System.Windows.Forms.SplitContainer scBoard;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripDropDownButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripMenuItem miShowVariations;
        private System.Windows.Forms.ToolStripMenuItem miMarkLastStone;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem showNumbersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miShowNumbers;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem miLast2;
        private System.Windows.Forms.ToolStripMenuItem miLast5;
        private System.Windows.Forms.ToolStripMenuItem miLast10;
        private System.Windows.Forms.ToolStripMenuItem miLastAll;
        private System.Windows.Forms.ToolStripSeparator toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem miShowCoordinates;
        public GoTreeView goTreeView;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripLabel lblInfo;
        private System.Windows.Forms.RichTextBox txtInfo;
        private System.Windows.Forms.ToolStripButton btnPrevAnnotation;
        private System.Windows.Forms.ToolStripButton btnNextAnnotation;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnViewMode;
        private System.Windows.Forms.ToolStripButton btnProblemMode;
        private System.Windows.Forms.ToolStripButton btnEditMode;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton2;
        private System.Windows.Forms.ToolStripMenuItem miHideMoveCoordinates;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripButton3;
        private System.Windows.Forms.ToolStripButton btnTryAgain;
        private System.Windows.Forms.ToolStripButton btnMove;
        private System.Windows.Forms.ToolStripButton btnPass;
        private System.Windows.Forms.ToolStripButton btnResign;
        private System.Windows.Forms.ToolStripLabel lblCaps;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnEditInfo;
        private System.Windows.Forms.ToolStripButton btnEditAnnotation;
        private System.Windows.Forms.ToolStripButton btnAddAnnotation;
        private System.Windows.Forms.ToolStripButton btnDeleteAnnotation;
        private System.Windows.Forms.ToolStripButton btnSetup;
        private System.Windows.Forms.ToolStripButton btnMarkers;
        private System.Windows.Forms.ToolStripSeparator separator;
        private System.Windows.Forms.ToolStripDropDownButton btnMarkerChoice;
        private System.Windows.Forms.ToolStripMenuItem miCircle;
        private System.Windows.Forms.ToolStripMenuItem miCross;
        private System.Windows.Forms.ToolStripMenuItem miDiamond;
        private System.Windows.Forms.ToolStripMenuItem miDim;
        private System.Windows.Forms.ToolStripMenuItem miLabel;
        private System.Windows.Forms.ToolStripMenuItem miSquare;
        private System.Windows.Forms.ToolStripMenuItem miBlackTerritory;
        private System.Windows.Forms.ToolStripMenuItem miWhiteTerritory;
        private System.Windows.Forms.ToolStripMenuItem miTriangle;
        private System.Windows.Forms.ToolStripDropDownButton btnSetupOperations;
        private System.Windows.Forms.ToolStripMenuItem miBlackStone;
        private System.Windows.Forms.ToolStripMenuItem miWhiteStone;
        private System.Windows.Forms.ToolStripMenuItem miEmpty;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem miNextMoveSide;
        private System.Windows.Forms.ToolStripMenuItem miNextMoveBlack;
        private System.Windows.Forms.ToolStripMenuItem miNextMoveWhite;
        private System.Windows.Forms.ToolStripMenuItem miNextMoveNone;
        private System.Windows.Forms.ToolStripButton btnEditAnnotators;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem addArrowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addLineToolStripMenuItem;
    }
}
