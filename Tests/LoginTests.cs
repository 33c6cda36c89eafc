/*
 * Drives the login dialog, the password-change dialog and the log-out menu, then checks GlobalVar,
 * what a fresh LoginManager reads back, and the messages shown. The fill helper types into the
 * dialog's named controls and calls the login click handler by name. A test either registers fill
 * in Forms, keyed by form name, so it answers a modal dialog when that dialog appears, or calls
 * fill on a dialog the test shows itself. Messages collects every message box in order, and the
 * Assert.Equal calls compare that order.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Common;
using peldetra;
using Xunit;

namespace Tests
{
    public class LoginTests : UiTest
    {
        /// <summary>
        /// Sets both check boxes as well as the text fields, so options loaded from an earlier save
        /// in the constructor are overwritten before the click handler runs.
        /// </summary>
        static void fill(frmLogin login, string email, string pwd, bool savePwd, bool autoLogin)
        {
            Get<TextBox>(login, "txtUser").Text = email;
            Get<TextBox>(login, "txtPwd").Text = pwd;
            Get<CheckBox>(login, "chkSavePwd").Checked = savePwd;
            Get<CheckBox>(login, "chkAutoLogin").Checked = autoLogin;
            Click(login, "btnLogin_Click");
        }

        [Fact]
        public void Good_login_sets_the_user_and_closes_the_dialog()
        {
            // ShowDialog blocks, so the form is filled by the callback registered for frmLogin
            // rather than after the call returns.
            Forms["frmLogin"] = form => fill((frmLogin)form, "zhang@school.example", "123456", false, false);
            Run(() => new frmLogin().ShowDialog());
            Assert.Equal("1001", GlobalVar.CurrentUserId);
            Assert.Equal("zhang@school.example", GlobalVar.CurrentUserName);
            // A new LoginManager rereads the saved settings. The name is kept, but with savePwd
            // false btnLogin_Click blanked the password before saving.
            Assert.Equal("zhang@school.example", new LoginManager().UserName);
            Assert.Equal("", new LoginManager().PassWord);
        }

        [Fact]
        public void Wrong_password_or_unknown_user_shows_the_servers_message_and_stays()
        {
            // The dialog is shown non-modally, so both attempts run on the same open form and its
            // visibility can be checked afterwards.
            frmLogin login = null;
            Run(() =>
            {
                login = new frmLogin();
                login.Show();
                fill(login, "zhang@school.example", "wrong", false, false);
                fill(login, "nobody@school.example", "123456", false, false);
            });
            // Each refused Login adds one message in order, and no user id is set.
            Assert.Equal(new[] { "密码错误", "用户不存在" }, Messages);
            Assert.Equal("", GlobalVar.CurrentUserId);
            Run(() => Assert.True(login.Visible));
        }

        [Fact]
        public void Saved_password_is_encrypted_and_auto_login_uses_it_at_the_next_start()
        {
            // With both boxes ticked the settings are saved, and the plain password must not
            // appear anywhere in the config text.
            Run(() => fill(new frmLogin(), "zhang@school.example", "123456", true, true));
            string config = File.ReadAllText(ConfigFile);
            Assert.DoesNotContain("123456", config);
            // Clearing the id proves that the following Login sets it again from the stored
            // credentials.
            GlobalVar.CurrentUserId = "";
            LoginManager next = new LoginManager();
            Assert.True(next.AutoLogin);
            Assert.True(next.IsSavePwd);
            Assert.Equal("123456", next.PassWord);
            Assert.True(next.Login());
            Assert.Equal("1001", GlobalVar.CurrentUserId);
        }

        [Fact]
        public void Forgotten_password_asks_the_server_for_the_typed_email()
        {
            Run(() =>
            {
                frmLogin login = new frmLogin();
                Get<TextBox>(login, "txtUser").Text = "li@school.example";
                // The link handler ignores its arguments and reads only txtUser, so null is enough
                // and the second call asks about a different address.
                Call(login, "lnkForget_LinkClicked", null, null);
                Get<TextBox>(login, "txtUser").Text = "nobody@school.example";
                Call(login, "lnkForget_LinkClicked", null, null);
            });
            // The handler itself shows only the success text, and only when ResetPwd returns true.
            Assert.Equal(new[] { "重置密码的邮件已发送，请查收邮箱。", "该邮箱未注册" }, Messages);
        }

        [Fact]
        public void Changed_password_is_the_only_one_that_logs_in()
        {
            Login("zhang@school.example", "123456");
            Run(() =>
            {
                frmUpdatePwd update = new frmUpdatePwd();
                // A wrong old password is tried first, so the refusal is seen before the real
                // change.
                Get<TextBox>(update, "txtOldPwd").Text = "wrong";
                Get<TextBox>(update, "txtNewPwd").Text = "abcdef";
                Click(update, "btnOK_Click");
                Get<TextBox>(update, "txtOldPwd").Text = "123456";
                Click(update, "btnOK_Click");
            });
            Assert.Equal(new[] { "密码错误", "密码修改成功" }, Messages);
            // After the change the old password must fail, and Login with the new one must
            // succeed.
            Assert.False(new LoginManager { UserName = "zhang@school.example", PassWord = "123456" }.Login());
            Login("zhang@school.example", "abcdef");
        }

        [Fact]
        public void Log_out_shows_the_login_dialog_for_another_user()
        {
            Login("zhang@school.example", "123456");
            frmMain main = ShowMain();
            // Log-out opens a fresh login dialog, answered here as a second user. The main window
            // then carries that user's id and title label.
            Forms["frmLogin"] = form => fill((frmLogin)form, "li@school.example", "654321", false, false);
            Run(() => Click(main, "退出登录ToolStripMenuItem_Click"));
            Assert.Equal("1002", GlobalVar.CurrentUserId);
            Run(() => Assert.Equal("第一小学   ", Get<Label>(main, "labTileName").Text));
        }
    }
}
