/*
 * Loads each text field of a GoTreeInfo into its own text box, including the Black and White
 * player records, and writes every box back in btnOK_Click. The designer part creates the boxes
 * with AddField, which stacks them top to bottom in a shared running offset. The offset's final
 * value then places the buttons and sets the window height. Enter and Escape map to OK and Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrelin.GoGame
{
    /// <summary>
    /// Edits every field of a game info node. The fields are changed only when OK is pressed.
    /// </summary>
    public partial class EditInfoForm : Form
    {
        /// <summary>
        /// The object that btnOK_Click writes into.
        /// </summary>
        private GoTreeInfo _info;

        public EditInfoForm(GoTreeInfo info)
        {
            InitializeComponent();
            _info = info;
            // info.Black and info.White are read without a null test, so both must be set before
            // the form is built.
            txtBlackName.Text = info.Black.Name;
            txtBlackRank.Text = info.Black.Rank;
            txtBlackTeam.Text = info.Black.TeamName;
            txtWhiteName.Text = info.White.Name;
            txtWhiteRank.Text = info.White.Rank;
            txtWhiteTeam.Text = info.White.TeamName;
            txtResult.Text = info.Result;
            txtHandicap.Text = info.Handicap;
            txtKomi.Text = info.Komi;
            txtTimeLimit.Text = info.TimeLimit;
            txtOvertimeMethod.Text = info.OvertimeMethod;
            txtRules.Text = info.Rules;
            txtEvent.Text = info.Event;
            txtRound.Text = info.Round;
            txtDate.Text = info.Date;
            txtPlace.Text = info.Place;
            txtName.Text = info.Name;
            txtOpening.Text = info.Opening;
            txtSource.Text = info.Source;
            txtCopyright.Text = info.Copyright;
            txtUser.Text = info.User;
            txtComment.Text = info.Comment;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Every field is written, even unchanged ones. A field that was null comes back as an
            // empty string, because a TextBox returns "" after being given null.
            _info.Black.Name = txtBlackName.Text;
            _info.Black.Rank = txtBlackRank.Text;
            _info.Black.TeamName = txtBlackTeam.Text;
            _info.White.Name = txtWhiteName.Text;
            _info.White.Rank = txtWhiteRank.Text;
            _info.White.TeamName = txtWhiteTeam.Text;
            _info.Result = txtResult.Text;
            _info.Handicap = txtHandicap.Text;
            _info.Komi = txtKomi.Text;
            _info.TimeLimit = txtTimeLimit.Text;
            _info.OvertimeMethod = txtOvertimeMethod.Text;
            _info.Rules = txtRules.Text;
            _info.Event = txtEvent.Text;
            _info.Round = txtRound.Text;
            _info.Date = txtDate.Text;
            _info.Place = txtPlace.Text;
            _info.Name = txtName.Text;
            _info.Opening = txtOpening.Text;
            _info.Source = txtSource.Text;
            _info.Copyright = txtCopyright.Text;
            _info.User = txtUser.Text;
            _info.Comment = txtComment.Text;
        }
    }

    #region EditInfoForm.Designer

    partial class EditInfoForm
    {
        /// <summary>
        /// The y position of the next field; AddField advances it. Because this is a field
        /// initializer, it is already 12 when InitializeComponent runs.
        /// </summary>
        private int _fieldTop = 12;

        /// <summary>
        /// Lays out one caption and its text box below the previous field.
        /// </summary>
        private TextBox AddField(string caption, int height)
        {
            Label label = new Label();
            label.AutoSize = true;
            // The label sits 3 pixels lower than the box so that the two lines of text line up.
            label.Location = new Point(12, _fieldTop + 3);
            label.Text = caption;
            TextBox box = new TextBox();
            box.Location = new Point(120, _fieldTop);
            // Only a height above 20 makes a multiline box; here that is only Game Comment at 60.
            box.Multiline = height > 20;
            box.Size = new Size(260, height);
            // Read before the label and box are added, so boxes get tab indexes 0, 2, 4 and so on,
            // and tab order follows the order on screen.
            box.TabIndex = Controls.Count;
            Controls.Add(label);
            Controls.Add(box);
            // Each field takes its height plus a 6-pixel gap. The 21 single-line fields end at 12
            // + 21 × 26 = 558, and the comment box brings the offset to 624. The buttons therefore
            // sit at 628 and the client height is 663.
            _fieldTop += height + 6;
            return box;
        }

        /// <summary>
        /// The order of the AddField calls sets both the on-screen order and the tab order of the
        /// fields.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtBlackName = AddField("Black Player", 20);
            this.txtBlackRank = AddField("Black Rank", 20);
            this.txtBlackTeam = AddField("Black Team Name", 20);
            this.txtWhiteName = AddField("White Player", 20);
            this.txtWhiteRank = AddField("White Rank", 20);
            this.txtWhiteTeam = AddField("White Team Name", 20);
            this.txtResult = AddField("Result", 20);
            this.txtHandicap = AddField("Handicap", 20);
            this.txtKomi = AddField("Komi", 20);
            this.txtTimeLimit = AddField("Time Limit", 20);
            this.txtOvertimeMethod = AddField("Overtime Method", 20);
            this.txtRules = AddField("Rules", 20);
            this.txtEvent = AddField("Event", 20);
            this.txtRound = AddField("Round", 20);
            this.txtDate = AddField("Date", 20);
            this.txtPlace = AddField("Place", 20);
            this.txtName = AddField("Game Name", 20);
            this.txtOpening = AddField("Opening", 20);
            this.txtSource = AddField("Source", 20);
            this.txtCopyright = AddField("Copyright", 20);
            this.txtUser = AddField("User", 20);
            this.txtComment = AddField("Game Comment", 60);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(224, _fieldTop + 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(305, _fieldTop + 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // EditInfoForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(392, _fieldTop + 39);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditInfoForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Info";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtBlackName;
        private System.Windows.Forms.TextBox txtBlackRank;
        private System.Windows.Forms.TextBox txtBlackTeam;
        private System.Windows.Forms.TextBox txtWhiteName;
        private System.Windows.Forms.TextBox txtWhiteRank;
        private System.Windows.Forms.TextBox txtWhiteTeam;
        private System.Windows.Forms.TextBox txtResult;
        private System.Windows.Forms.TextBox txtHandicap;
        private System.Windows.Forms.TextBox txtKomi;
        private System.Windows.Forms.TextBox txtTimeLimit;
        private System.Windows.Forms.TextBox txtOvertimeMethod;
        private System.Windows.Forms.TextBox txtRules;
        private System.Windows.Forms.TextBox txtEvent;
        private System.Windows.Forms.TextBox txtRound;
        private System.Windows.Forms.TextBox txtDate;
        private System.Windows.Forms.TextBox txtPlace;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtOpening;
        private System.Windows.Forms.TextBox txtSource;
        private System.Windows.Forms.TextBox txtCopyright;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }

    #endregion
}
