/*
 * Main window: a GoSheet fills the client area, and the File menu passes commands on to it. Every
 * load, save, import and export runs inside FileAction, which turns an exception into an error
 * box. The title follows the sheet through its FileNameChanged and TreeChangedState events. The
 * sheet's shortcuts are turned on and off as the window gains and loses activation.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Velrelin.GoGame
{
    /// <summary>
    /// The main window: a docked GoSheet and the File menu that calls its public actions.
    /// </summary>
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
            // Sets the first title here, before either sheet event has fired.
            UpdateTitle(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the file name, or "Untitled" when there is none, and a star while the record has
        /// unsaved changes.
        /// </summary>
        private void UpdateTitle(object sender, EventArgs e)
        {
            // For example, "games\a.ssr" with unsaved changes gives "a.ssr * - Go", and an empty
            // name gives "Untitled - Go".
            string name = goSheet.FileName == "" ? "Untitled" : Path.GetFileName(goSheet.FileName);
            Text = name + (goSheet.TreeChanged ? " *" : "") + " - Go";
        }

        private void miNew_Click(object sender, EventArgs e)
        {
            // The three New items share this handler and the sender picks the board size; any
            // sender other than miNew9 or miNew13 gives 19.
            goSheet.NewTree(sender == miNew9 ? 9 : sender == miNew13 ? 13 : 19);
        }

        private void miOpen_Click(object sender, EventArgs e)
        {
            if (ssrOpenDialog.ShowDialog() == DialogResult.OK)
            {
                // The call is wrapped in a lambda so that it runs inside FileAction's try block.
                FileAction(() => goSheet.LoadSSR(ssrOpenDialog.FileName));
            }
        }

        /// <summary>
        /// A record that has no file name yet is saved through Save As.
        /// </summary>
        private void miSave_Click(object sender, EventArgs e)
        {
            // saved stays false both when SaveSSR returns false and when it throws, so an error
            // box is followed by the Save As dialog.
            bool saved = false;
            FileAction(() => saved = goSheet.SaveSSR());
            if (!saved)
            {
                miSaveAs_Click(sender, e);
            }
        }

        private void miSaveAs_Click(object sender, EventArgs e)
        {
            if (ssrSaveDialog.ShowDialog() == DialogResult.OK)
            {
                FileAction(() => goSheet.SaveSSR(ssrSaveDialog.FileName));
            }
        }

        private void miImportSgf_Click(object sender, EventArgs e)
        {
            if (sgfOpenDialog.ShowDialog() == DialogResult.OK)
            {
                FileAction(() => goSheet.ImportSgf(sgfOpenDialog.FileName));
            }
        }

        private void miExportSgf_Click(object sender, EventArgs e)
        {
            if (sgfSaveDialog.ShowDialog() == DialogResult.OK)
            {
                FileAction(() => goSheet.ExportSgf(sgfSaveDialog.FileName));
            }
        }

        /// <summary>
        /// A file that can't be read or written, or a save with no record, is reported and the
        /// record shown stays as it was.
        /// </summary>
        private void FileAction(Action action)
        {
            try
            {
                // Exceptions of every type are caught, and only their Message is shown.
                action();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
            // Deactivate runs when another window, such as an opened dialog, takes focus, so the
            // sheet's shortcuts work only while this window is active.
            goSheet.ShortcutsOn();
        }

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
            goSheet.ShortcutsOff();
        }
    }

    #region MainForm.Designer

    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The container is disposed only when disposing is true; the base call runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three New items are wired to the same handler, and the separators are created inline
        /// without fields.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.miFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miNew9 = new System.Windows.Forms.ToolStripMenuItem();
            this.miNew13 = new System.Windows.Forms.ToolStripMenuItem();
            this.miNew19 = new System.Windows.Forms.ToolStripMenuItem();
            this.miOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.miSave = new System.Windows.Forms.ToolStripMenuItem();
            this.miSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.miImportSgf = new System.Windows.Forms.ToolStripMenuItem();
            this.miExportSgf = new System.Windows.Forms.ToolStripMenuItem();
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.goSheet = new GoSheet();
            this.ssrOpenDialog = new System.Windows.Forms.OpenFileDialog();
            this.ssrSaveDialog = new System.Windows.Forms.SaveFileDialog();
            this.sgfOpenDialog = new System.Windows.Forms.OpenFileDialog();
            this.sgfSaveDialog = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFile});
            this.menuStrip.Name = "menuStrip";
            // 
            // miFile
            // 
            this.miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNew9,
            this.miNew13,
            this.miNew19,
            new System.Windows.Forms.ToolStripSeparator(),
            this.miOpen,
            this.miSave,
            this.miSaveAs,
            new System.Windows.Forms.ToolStripSeparator(),
            this.miImportSgf,
            this.miExportSgf,
            new System.Windows.Forms.ToolStripSeparator(),
            this.miExit});
            this.miFile.Name = "miFile";
            this.miFile.Text = "&File";
            // 
            // miNew9, miNew13, miNew19
            // 
            this.miNew9.Name = "miNew9";
            this.miNew9.Text = "New 9x9";
            this.miNew9.Click += new System.EventHandler(this.miNew_Click);
            this.miNew13.Name = "miNew13";
            this.miNew13.Text = "New 13x13";
            this.miNew13.Click += new System.EventHandler(this.miNew_Click);
            this.miNew19.Name = "miNew19";
            this.miNew19.Text = "New 19x19";
            this.miNew19.Click += new System.EventHandler(this.miNew_Click);
            // 
            // miOpen
            // 
            this.miOpen.Name = "miOpen";
            this.miOpen.Text = "&Open...";
            this.miOpen.Click += new System.EventHandler(this.miOpen_Click);
            // 
            // miSave
            // 
            this.miSave.Name = "miSave";
            this.miSave.Text = "&Save";
            this.miSave.Click += new System.EventHandler(this.miSave_Click);
            // 
            // miSaveAs
            // 
            this.miSaveAs.Name = "miSaveAs";
            this.miSaveAs.Text = "Save &As...";
            this.miSaveAs.Click += new System.EventHandler(this.miSaveAs_Click);
            // 
            // miImportSgf
            // 
            this.miImportSgf.Name = "miImportSgf";
            this.miImportSgf.Text = "&Import SGF...";
            this.miImportSgf.Click += new System.EventHandler(this.miImportSgf_Click);
            // 
            // miExportSgf
            // 
            this.miExportSgf.Name = "miExportSgf";
            this.miExportSgf.Text = "&Export SGF...";
            this.miExportSgf.Click += new System.EventHandler(this.miExportSgf_Click);
            // 
            // miExit
            // 
            this.miExit.Name = "miExit";
            this.miExit.Text = "E&xit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // goSheet
            // 
            this.goSheet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.goSheet.Name = "goSheet";
            this.goSheet.FileNameChanged += new System.EventHandler(this.UpdateTitle);
            this.goSheet.TreeChangedState += new System.EventHandler(this.UpdateTitle);
            // 
            // file dialogs
            // 
            this.ssrOpenDialog.Filter = "Saved records (*.ssr)|*.ssr";
            this.ssrSaveDialog.Filter = "Saved records (*.ssr)|*.ssr";
            this.sgfOpenDialog.Filter = "SGF files (*.sgf)|*.sgf";
            this.sgfSaveDialog.Filter = "SGF files (*.sgf)|*.sgf";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(894, 713);
            this.Controls.Add(this.goSheet);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem miFile;
        private System.Windows.Forms.ToolStripMenuItem miNew9;
        private System.Windows.Forms.ToolStripMenuItem miNew13;
        private System.Windows.Forms.ToolStripMenuItem miNew19;
        private System.Windows.Forms.ToolStripMenuItem miOpen;
        private System.Windows.Forms.ToolStripMenuItem miSave;
        private System.Windows.Forms.ToolStripMenuItem miSaveAs;
        private System.Windows.Forms.ToolStripMenuItem miImportSgf;
        private System.Windows.Forms.ToolStripMenuItem miExportSgf;
        private System.Windows.Forms.ToolStripMenuItem miExit;
        private GoSheet goSheet;
        private System.Windows.Forms.OpenFileDialog ssrOpenDialog;
        private System.Windows.Forms.SaveFileDialog ssrSaveDialog;
        private System.Windows.Forms.OpenFileDialog sgfOpenDialog;
        private System.Windows.Forms.SaveFileDialog sgfSaveDialog;
    }

    #endregion
}
