/*
 * Manages a tree's annotators through a private copy, _names, which the list box shows. FillList
 * rebuilds the list, and _keys runs parallel to it. Add, Rename, Delete and Delete Unused change
 * only the copy and then call FillList. On OK, the tree is brought into line with the copy: it
 * drops the keys missing from the copy and then takes every name from the copy. Key 0 is protected
 * only by the enabled state of the buttons.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Velrelin.GoGame
{
    /// <summary>
    /// Adds, renames and deletes the annotators of a tree. The edits are made on a copy of the
    /// list and reach the tree only when OK is pressed. Key 0, "Unknown", can't be renamed or
    /// deleted.
    /// </summary>
    public partial class EditAnnotatorsForm : Form
    {
        /// <summary>
        /// Read when choosing new keys and when finding used annotators; written only in
        /// btnOK_Click.
        /// </summary>
        private GoTree _tree;
        /// <summary>
        /// The working copy, keyed by annotator id; every edit in the dialog changes this and not
        /// the tree.
        /// </summary>
        private StringDictionary _names = new StringDictionary();
        /// <summary>
        /// Index i holds the key of list item i; FillList keeps the two in step.
        /// </summary>
        private List<int> _keys = new List<int>();
        /// <summary>
        /// Set by Delete Unused, so that OK also asks the tree to drop every unused annotator.
        /// </summary>
        private bool _deleteUnused;

        public EditAnnotatorsForm(GoTree tree)
        {
            InitializeComponent();
            _tree = tree;
            foreach (KeyValuePair<int, string> annotator in tree.Annotators)
            {
                _names.Add(annotator.Key, annotator.Value);
            }
            FillList();
        }

        /// <summary>
        /// Clearing the items leaves nothing selected. The direct call to the handler then disables
        /// Rename and Delete and keeps txtName as it is.
        /// </summary>
        private void FillList()
        {
            _keys.Clear();
            lstAnnotators.Items.Clear();
            foreach (KeyValuePair<int, string> annotator in _names)
            {
                _keys.Add(annotator.Key);
                lstAnnotators.Items.Add(annotator.Value);
            }
            lstAnnotators_SelectedIndexChanged(null, EventArgs.Empty);
        }

        private int SelectedKey
        {
            // Gives -1 when nothing is selected, so callers test a key instead of an index.
            get { return lstAnnotators.SelectedIndex < 0 ? -1 : _keys[lstAnnotators.SelectedIndex]; }
        }

        private void lstAnnotators_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection, txtName keeps its text, so a name typed for Add isn't wiped by
            // FillList.
            if (SelectedKey >= 0)
            {
                txtName.Text = _names[SelectedKey];
            }
            // A test of > 0 rules out both no selection (-1) and the fixed key 0.
            btnRename.Enabled = SelectedKey > 0;
            btnDelete.Enabled = SelectedKey > 0;
        }

        /// <summary>
        /// A new key is one above every key in the copy and in the tree, so it never takes the key
        /// of an annotator deleted in this dialog.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Starting at 0 makes the first new key at least 1. For example, if the copy holds 0,
            // 1, 3 and the tree holds 0, 1, 3, 4 (key 4 was deleted here), the new key is 5.
            int key = 0;
            foreach (int k in _names.Keys)
            {
                key = Math.Max(key, k);
            }
            foreach (int k in _tree.Annotators.Keys)
            {
                key = Math.Max(key, k);
            }
            _names.Add(key + 1, txtName.Text);
            FillList();
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            _names[SelectedKey] = txtName.Text;
            FillList();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            _names.Remove(SelectedKey);
            FillList();
        }

        private void btnDeleteUnused_Click(object sender, EventArgs e)
        {
            _deleteUnused = true;
            List<int> usedKeys = _tree.Root.GetAllAnnotators();
            // The keys are copied into a list first, because entries are removed from _names
            // inside the loop.
            foreach (int key in new List<int>(_names.Keys))
            {
                // Key 0 is always kept; any other key stays only if some annotation in the tree
                // uses it.
                if (key > 0 && usedKeys.IndexOf(key) < 0)
                {
                    _names.Remove(key);
                }
            }
            FillList();
        }

        /// <summary>
        /// Deleted annotators go through the tree, which moves their annotations to key 0; then the
        /// names in the copy are written over the tree's.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (_deleteUnused)
            {
                _tree.DeleteAllUnusedAnnotators();
            }
            // The keys are copied into a list first, so the loop doesn't enumerate Annotators
            // while calling DeleteAnnotator on the tree.
            foreach (int key in new List<int>(_tree.Annotators.Keys))
            {
                if (!_names.ContainsKey(key))
                {
                    _tree.DeleteAnnotator(key);
                }
            }
            foreach (KeyValuePair<int, string> annotator in _names)
            {
                // Assigning through the indexer both adds the keys created in this dialog and
                // overwrites the renamed ones.
                _tree.Annotators[annotator.Key] = annotator.Value;
            }
        }
    }

    #region EditAnnotatorsForm.Designer

    partial class EditAnnotatorsForm
    {
        private void InitializeComponent()
        {
            this.lstAnnotators = new System.Windows.Forms.ListBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRename = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnDeleteUnused = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstAnnotators
            // 
            this.lstAnnotators.Location = new System.Drawing.Point(12, 12);
            this.lstAnnotators.Name = "lstAnnotators";
            this.lstAnnotators.Size = new System.Drawing.Size(180, 160);
            this.lstAnnotators.TabIndex = 0;
            this.lstAnnotators.SelectedIndexChanged += new System.EventHandler(this.lstAnnotators_SelectedIndexChanged);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(12, 178);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(180, 20);
            this.txtName.TabIndex = 1;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(198, 12);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRename
            // 
            this.btnRename.Location = new System.Drawing.Point(198, 41);
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(90, 23);
            this.btnRename.TabIndex = 3;
            this.btnRename.Text = "Rename";
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(198, 70);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 23);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDeleteUnused
            // 
            this.btnDeleteUnused.Location = new System.Drawing.Point(198, 99);
            this.btnDeleteUnused.Name = "btnDeleteUnused";
            this.btnDeleteUnused.Size = new System.Drawing.Size(90, 23);
            this.btnDeleteUnused.TabIndex = 5;
            this.btnDeleteUnused.Text = "Delete Unused";
            this.btnDeleteUnused.Click += new System.EventHandler(this.btnDeleteUnused_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(132, 208);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(213, 208);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // EditAnnotatorsForm
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 243);
            this.Controls.Add(this.lstAnnotators);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRename);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnDeleteUnused);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditAnnotatorsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Annotators";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox lstAnnotators;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRename;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnDeleteUnused;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }

    #endregion
}
