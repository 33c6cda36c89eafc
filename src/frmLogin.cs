/*
 * Login dialog that copies the saved settings from its LoginManager into the fields when created.
 * After a successful Login it writes the ticked options back and saves them before closing. A
 * failed login leaves the dialog open with the input in place. The forgotten-password link sends
 * the trimmed email to LoginManager.ResetPwd.
 */
using Common;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace peldetra
{
	public class frmLogin : Form
	{
		private Label labUser;

		private TextBox txtUser;

		private Label labPwd;

		private TextBox txtPwd;

		private CheckBox chkSavePwd;

		private CheckBox chkAutoLogin;

		private LinkLabel lnkForget;

		private Button btnLogin;

		private Button btnCancel;

		private LoginManager loginManager = new LoginManager();

		public frmLogin()
		{
			this.InitializeComponent();
			this.txtUser.Text = this.loginManager.UserName;
			this.txtPwd.Text = this.loginManager.PassWord;
			this.chkSavePwd.Checked = this.loginManager.IsSavePwd;
			this.chkAutoLogin.Checked = this.loginManager.AutoLogin;
		}

		private void btnLogin_Click(object sender, EventArgs e)
		{
			// The email is trimmed, but the password is used exactly as typed.
			this.loginManager.UserName = this.txtUser.Text.Trim();
			this.loginManager.PassWord = this.txtPwd.Text;
			if (!this.loginManager.Login())
			{
				return;
			}
			// Options are stored only after Login succeeds, so a refused attempt leaves the saved
			// settings as they were.
			this.loginManager.AutoLogin = this.chkAutoLogin.Checked;
			this.loginManager.IsSavePwd = this.chkSavePwd.Checked;
			// Without the save box ticked, the password is blanked before SaveUserPwd, so only the
			// email and the options are kept.
			if (!this.chkSavePwd.Checked)
			{
				this.loginManager.PassWord = "";
			}
			this.loginManager.SaveUserPwd();
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The link handler ignores its arguments and reads only txtUser.
		/// </summary>
		private void lnkForget_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (LoginManager.ResetPwd(this.txtUser.Text.Trim()))
			{
				System.Windows.Forms.MessageBox.Show("重置密码的邮件已发送，请查收邮箱。");
			}
		}

		private void InitializeComponent()
		{
			this.labUser = new Label();
			this.txtUser = new TextBox();
			this.labPwd = new Label();
			this.txtPwd = new TextBox();
			this.chkSavePwd = new CheckBox();
			this.chkAutoLogin = new CheckBox();
			this.lnkForget = new LinkLabel();
			this.btnLogin = new Button();
			this.btnCancel = new Button();
			base.SuspendLayout();
			this.labUser.AutoSize = true;
			this.labUser.Location = new System.Drawing.Point(30, 28);
			this.labUser.Name = "labUser";
			this.labUser.Text = "邮箱：";
			this.txtUser.Location = new System.Drawing.Point(90, 25);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(200, 21);
			this.txtUser.TabIndex = 0;
			this.labPwd.AutoSize = true;
			this.labPwd.Location = new System.Drawing.Point(30, 63);
			this.labPwd.Name = "labPwd";
			this.labPwd.Text = "密码：";
			this.txtPwd.Location = new System.Drawing.Point(90, 60);
			this.txtPwd.Name = "txtPwd";
			this.txtPwd.PasswordChar = '*';
			this.txtPwd.Size = new System.Drawing.Size(200, 21);
			this.txtPwd.TabIndex = 1;
			this.chkSavePwd.AutoSize = true;
			this.chkSavePwd.Location = new System.Drawing.Point(90, 95);
			this.chkSavePwd.Name = "chkSavePwd";
			this.chkSavePwd.TabIndex = 2;
			this.chkSavePwd.Text = "记住密码";
			this.chkAutoLogin.AutoSize = true;
			this.chkAutoLogin.Location = new System.Drawing.Point(180, 95);
			this.chkAutoLogin.Name = "chkAutoLogin";
			this.chkAutoLogin.TabIndex = 3;
			this.chkAutoLogin.Text = "自动登录";
			this.lnkForget.AutoSize = true;
			this.lnkForget.Location = new System.Drawing.Point(30, 135);
			this.lnkForget.Name = "lnkForget";
			this.lnkForget.TabIndex = 6;
			this.lnkForget.Text = "忘记密码";
			this.lnkForget.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkForget_LinkClicked);
			this.btnLogin.Location = new System.Drawing.Point(130, 130);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(75, 25);
			this.btnLogin.TabIndex = 4;
			this.btnLogin.Text = "登录";
			this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
			this.btnCancel.Location = new System.Drawing.Point(215, 130);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			base.AcceptButton = this.btnLogin;
			base.CancelButton = this.btnCancel;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(320, 175);
			base.Controls.Add(this.labUser);
			base.Controls.Add(this.txtUser);
			base.Controls.Add(this.labPwd);
			base.Controls.Add(this.txtPwd);
			base.Controls.Add(this.chkSavePwd);
			base.Controls.Add(this.chkAutoLogin);
			base.Controls.Add(this.lnkForget);
			base.Controls.Add(this.btnLogin);
			base.Controls.Add(this.btnCancel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmLogin";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "校视通登录";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
