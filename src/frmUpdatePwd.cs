/*
 * Dialog that sends the old and new password, together with the user name from
 * GlobalVar.CurrentUserName, to LoginManager.UpdatePwd, and shows a message and closes only when
 * that call returns true.
 */
using Common;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace peldetra
{
	public class frmUpdatePwd : Form
	{
		private Label labOldPwd;

		private TextBox txtOldPwd;

		private Label labNewPwd;

		private TextBox txtNewPwd;

		private Button btnOK;

		private Button btnCancel;

		public frmUpdatePwd()
		{
			this.InitializeComponent();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			LoginManager loginManager = new LoginManager();
			loginManager.UserName = GlobalVar.CurrentUserName;
			// A false result leaves both boxes filled and the dialog open, with no message from
			// this handler.
			if (loginManager.UpdatePwd(this.txtOldPwd.Text, this.txtNewPwd.Text))
			{
				System.Windows.Forms.MessageBox.Show("密码修改成功");
				this.Close();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void InitializeComponent()
		{
			this.labOldPwd = new Label();
			this.txtOldPwd = new TextBox();
			this.labNewPwd = new Label();
			this.txtNewPwd = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			base.SuspendLayout();
			this.labOldPwd.AutoSize = true;
			this.labOldPwd.Location = new System.Drawing.Point(30, 28);
			this.labOldPwd.Name = "labOldPwd";
			this.labOldPwd.Text = "原密码：";
			this.txtOldPwd.Location = new System.Drawing.Point(100, 25);
			this.txtOldPwd.Name = "txtOldPwd";
			this.txtOldPwd.PasswordChar = '*';
			this.txtOldPwd.Size = new System.Drawing.Size(180, 21);
			this.txtOldPwd.TabIndex = 0;
			this.labNewPwd.AutoSize = true;
			this.labNewPwd.Location = new System.Drawing.Point(30, 63);
			this.labNewPwd.Name = "labNewPwd";
			this.labNewPwd.Text = "新密码：";
			this.txtNewPwd.Location = new System.Drawing.Point(100, 60);
			this.txtNewPwd.Name = "txtNewPwd";
			this.txtNewPwd.PasswordChar = '*';
			this.txtNewPwd.Size = new System.Drawing.Size(180, 21);
			this.txtNewPwd.TabIndex = 1;
			this.btnOK.Location = new System.Drawing.Point(120, 100);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Location = new System.Drawing.Point(205, 100);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			base.AcceptButton = this.btnOK;
			base.CancelButton = this.btnCancel;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(310, 145);
			base.Controls.Add(this.labOldPwd);
			base.Controls.Add(this.txtOldPwd);
			base.Controls.Add(this.labNewPwd);
			base.Controls.Add(this.txtNewPwd);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.btnCancel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmUpdatePwd";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "修改密码";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
