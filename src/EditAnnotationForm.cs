/*
 * Shows an annotation's grade, emphasis, comment and annotator in controls, then copies the
 * control values back in btnOK_Click. Each combo box index is turned into a stored value through a
 * parallel lookup: _grades for the grade list and _annotatorKeys for the annotator list. Cancel
 * sets its dialog result without running any code here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Velrelin.GoGame
{
    /// <summary>
    /// Edits the grade, emphasis, comment and annotator of an annotation. The annotation is
    /// changed only when OK is pressed.
    /// </summary>
    public partial class EditAnnotationForm : Form
    {
        /// <summary>
        /// The grades in the order of the grade list.
        /// </summary>
        private static readonly SgfAnnotation[] _grades = { SgfAnnotation.None, SgfAnnotation.Even,
            SgfAnnotation.GoodForBlack, SgfAnnotation.GoodForWhite, SgfAnnotation.Hotspot,
            SgfAnnotation.Unclear, SgfAnnotation.Bad, SgfAnnotation.Good, SgfAnnotation.Doubtful,
            SgfAnnotation.Interesting };

        /// <summary>
        /// btnOK_Click writes every control value into this object.
        /// </summary>
        private GoTreeAnnotation _annotation;
        /// <summary>
        /// Index i holds the key of cbAnnotator item i, because both are filled in the same loop
        /// and in the same order.
        /// </summary>
        private List<int> _annotatorKeys = new List<int>();

        public EditAnnotationForm(GoTreeAnnotation annotation, GoTree tree)
        {
            InitializeComponent();
            _annotation = annotation;
            foreach (KeyValuePair<int, string> annotator in tree.Annotators)
            {
                _annotatorKeys.Add(annotator.Key);
                cbAnnotator.Items.Add(annotator.Value);
            }
            // A grade missing from _grades gives -1, which leaves the list with no selection.
            cbGrade.SelectedIndex = Array.IndexOf(_grades, annotation.Grade);
            chkEmphasized.Checked = annotation.Emphasize == SgfEmphasize.Emphasized;
            txtComment.Text = annotation.Comment;
            // An AnnotatorId that isn't among the tree's annotators gives -1, so no annotator is
            // selected.
            cbAnnotator.SelectedIndex = _annotatorKeys.IndexOf(annotation.AnnotatorId);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _annotation.Grade = _grades[cbGrade.SelectedIndex];
            // Only two states are written back, so any emphasis other than Emphasized becomes
            // Simple once OK is pressed.
            _annotation.Emphasize = chkEmphasized.Checked ? SgfEmphasize.Emphasized : SgfEmphasize.Simple;
            _annotation.Comment = txtComment.Text;
            // Turns the selected list position back into an annotator key; for example, the third
            // item gives _annotatorKeys[2].
            _annotation.AnnotatorId = _annotatorKeys[cbAnnotator.SelectedIndex];
        }
    }

    #region EditAnnotationForm.Designer

    partial class EditAnnotationForm
    {
        /// <summary>
        /// The cbGrade item texts must stay in the same order as _grades, because btnOK_Click maps
        /// the selected index straight into that array.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblGrade = new System.Windows.Forms.Label();
            this.cbGrade = new System.Windows.Forms.ComboBox();
            this.chkEmphasized = new System.Windows.Forms.CheckBox();
            this.lblAnnotator = new System.Windows.Forms.Label();
            this.cbAnnotator = new System.Windows.Forms.ComboBox();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblGrade
            // 
            this.lblGrade.AutoSize = true;
            this.lblGrade.Location = new System.Drawing.Point(12, 15);
            this.lblGrade.Name = "lblGrade";
            this.lblGrade.Text = "Grade";
            // 
            // cbGrade
            // 
            this.cbGrade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGrade.Items.AddRange(new object[] {
            "None",
            "Even",
            "Good for Black",
            "Good for White",
            "Hotspot",
            "Unclear position",
            "Bad",
            "Good",
            "Doubtful",
            "Interesting"});
            this.cbGrade.Location = new System.Drawing.Point(80, 12);
            this.cbGrade.Name = "cbGrade";
            this.cbGrade.Size = new System.Drawing.Size(150, 21);
            this.cbGrade.TabIndex = 0;
            // 
            // chkEmphasized
            // 
            this.chkEmphasized.AutoSize = true;
            this.chkEmphasized.Location = new System.Drawing.Point(240, 14);
            this.chkEmphasized.Name = "chkEmphasized";
            this.chkEmphasized.TabIndex = 1;
            this.chkEmphasized.Text = "Very";
            // 
            // lblAnnotator
            // 
            this.lblAnnotator.AutoSize = true;
            this.lblAnnotator.Location = new System.Drawing.Point(12, 42);
            this.lblAnnotator.Name = "lblAnnotator";
            this.lblAnnotator.Text = "Annotator";
            // 
            // cbAnnotator
            // 
            this.cbAnnotator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAnnotator.Location = new System.Drawing.Point(80, 39);
            this.cbAnnotator.Name = "cbAnnotator";
            this.cbAnnotator.Size = new System.Drawing.Size(220, 21);
            this.cbAnnotator.TabIndex = 2;
            // 
            // txtComment
            // 
            this.txtComment.Location = new System.Drawing.Point(12, 66);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComment.Size = new System.Drawing.Size(288, 100);
            this.txtComment.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(144, 176);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(225, 176);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // EditAnnotationForm
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(312, 211);
            this.Controls.Add(this.lblGrade);
            this.Controls.Add(this.cbGrade);
            this.Controls.Add(this.chkEmphasized);
            this.Controls.Add(this.lblAnnotator);
            this.Controls.Add(this.cbAnnotator);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditAnnotationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Annotation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblGrade;
        private System.Windows.Forms.ComboBox cbGrade;
        private System.Windows.Forms.CheckBox chkEmphasized;
        private System.Windows.Forms.Label lblAnnotator;
        private System.Windows.Forms.ComboBox cbAnnotator;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }

    #endregion
}
