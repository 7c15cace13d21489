/*
 * Shows the FTP server path, user name and password from UserPreference when constructed. OK
 * writes the three text boxes back and saves the preferences, while Cancel writes nothing. Each
 * button's DialogResult closes the form when it is shown modally. AcceptButton and CancelButton
 * tie Enter to OK and Esc to Cancel.
 */
using System;
using System.Windows.Forms;

namespace QuameRo
{
    /// <summary>
    /// The FTP settings that the "FTP Error" question offers. OK stores them and saves the
    /// preferences; Cancel leaves them.
    /// </summary>
    public class frmFtpSettings : Form
    {
        private System.Windows.Forms.Label lblServerPath;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtServerPath;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public frmFtpSettings()
        {
            InitializeComponent();
            txtServerPath.Text = UserPreference.ServerPath;
            txtUserName.Text = UserPreference.UserName;
            // UseSystemPasswordChar masks the loaded password in this box.
            txtPassword.Text = UserPreference.Password;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            UserPreference.ServerPath = txtServerPath.Text;
            UserPreference.UserName = txtUserName.Text;
            UserPreference.Password = txtPassword.Text;
            // SaveToFile writes every preference, not just these three, and it runs before the
            // dialog closes.
            UserPreference.SaveToFile();
        }

        private void InitializeComponent()
        {
            this.lblServerPath = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtServerPath = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblServerPath
            // 
            this.lblServerPath.AutoSize = true;
            this.lblServerPath.Location = new System.Drawing.Point(12, 15);
            this.lblServerPath.Name = "lblServerPath";
            this.lblServerPath.Text = "Server path";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(12, 44);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Text = "User name";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 73);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password";
            // 
            // txtServerPath
            // 
            this.txtServerPath.Location = new System.Drawing.Point(90, 12);
            this.txtServerPath.Name = "txtServerPath";
            this.txtServerPath.Size = new System.Drawing.Size(200, 20);
            this.txtServerPath.TabIndex = 0;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(90, 41);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(200, 20);
            this.txtUserName.TabIndex = 1;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(90, 70);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(200, 20);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(90, 105);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(200, 105);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // frmFtpSettings
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(304, 140);
            this.Controls.Add(this.lblServerPath);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtServerPath);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFtpSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FTP Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
