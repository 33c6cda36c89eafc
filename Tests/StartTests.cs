/*
 * Covers start-up and the shared services: automatic login in Program.Main, the error-log upload,
 * the upgrade check, the local history file, and the failure paths of Json and InternetHelper.
 * Main runs on its own thread through RunAlone. The test finds the main window among the open
 * forms and touches it only through Invoke. Private static members of Program are reached by name
 * with Call. The test server is stopped and restarted so requests first fail and then succeed.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Common;
using peldetra;
using Xunit;

namespace Tests
{
    public class StartTests : UiTest
    {
        [Fact]
        public void Start_logs_in_automatically_and_shows_the_users_main_window()
        {
            // Credentials and both options are saved first, so Main can log in from them at start.
            LoginManager saved = new LoginManager { UserName = "zhang@school.example", PassWord = "123456", AutoLogin = true, IsSavePwd = true };
            saved.SaveUserPwd();
            Thread start = RunAlone(() => Call(typeof(Program), "Main"));
            frmMain main = null;
            // Polls for up to 200 × 50 ms, about 10 s, until a frmMain reports Loaded. Loaded is
            // read through Invoke on the form's own thread.
            for (int i = 0; i < 200 && main == null; i++)
            {
                Thread.Sleep(50);
                main = openForms().OfType<frmMain>().FirstOrDefault(form => (bool)form.Invoke((Func<bool>)(() => Loaded(form))));
            }
            Assert.NotNull(main);
            string title = null, user = null;
            main.Invoke((Action)(() =>
            {
                title = Get<Label>(main, "labTileName").Text;
                user = Get<Label>(main, "labUserName").Text;
                // The window is closed inside the same Invoke, and the test then waits for Main's
                // thread to end.
                main.Close();
            }));
            start.Join();
            Assert.Equal("实验中学   ", title);
            Assert.Equal("当前用户:zhang@school.example", user);
            Assert.Equal("1001", GlobalVar.CurrentUserId);
            Assert.True(Directory.Exists(Path.Combine(Bin, "updateinfo")));
        }

        [Fact]
        public void Error_log_is_uploaded_at_start_and_deleted_only_when_the_server_took_it()
        {
            string log = Path.Combine(Bin, "ErrLog.txt");
            Log.WriteLog(new InvalidOperationException("出错了"), "测试", "数据");
            // With the server stopped the upload fails and the log must stay. Once the server
            // takes it, the file is deleted and the server holds exactly one log containing the
            // message.
            Server.Program.Stop();
            Call(typeof(Program), "uploadlog");
            Assert.True(File.Exists(log));
            Server.Program.Start(Path.Combine(Bin, "data.xml"));
            Call(typeof(Program), "uploadlog");
            Assert.False(File.Exists(log));
            Assert.Contains("出错了", Server.Program.Logs.Single());
        }

        [Fact]
        public void Upgrade_answer_writes_the_update_files_and_hands_over_to_the_updater()
        {
            // The prompt is answered Yes, version.txt is set to 1.0 and the old note is removed,
            // so the files checked afterwards can only come from checkNewVer.
            Replies["发现新版本，请升级！"] = DialogResult.Yes;
            string folder = Path.Combine(Bin, "updateinfo");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(Bin, "version.txt"), "1.0");
            File.Delete(Path.Combine(folder, "updatenote.txt"));
            frmMain main = null;
            Run(() => main = new frmMain());
            RunAlone(() => Call(main, "checkNewVer")).Join();
            Assert.Equal("新版本修复了播放列表的问题", File.ReadAllText(Path.Combine(folder, "updatenote.txt")));
            Assert.Equal(new[] { "peldetra.exe", "update.exe" }, File.ReadAllLines(Path.Combine(folder, "updatefilelist.txt")));
            Assert.True(Exits());
        }

        [Fact]
        public void History_keeps_one_entry_a_video_newest_first_and_forgets_an_unreadable_file()
        {
            HistoryManager history = new HistoryManager();
            history.Add(new HistoryInfo { VideoId = 1, VideoName = "旧", CreateTime = DateTime.Now.AddMinutes(-2) });
            history.Add(new HistoryInfo { VideoId = 2, VideoName = "新", CreateTime = DateTime.Now.AddMinutes(-1) });
            // Adding video 1 again replaces its older entry, so the reread table has two rows,
            // newest first.
            history.Add(new HistoryInfo { VideoId = 1, VideoName = "最新", CreateTime = DateTime.Now });
            history.Save();
            Assert.Equal(new object[] { "最新", "新" }, new HistoryManager().ToTable().Rows.Cast<System.Data.DataRow>().Select(row => row["videoname"]));
            // A truncated XML file cannot be read, and the manager then starts with an empty
            // history.
            File.WriteAllText("history.xml", "<ArrayOfHistoryInfo><HistoryInfo>");
            Assert.Equal(0, new HistoryManager().ToTable().Rows.Count);
        }

        [Fact]
        public void Server_replies_that_cannot_be_read_give_null_and_failed_posts_are_logged()
        {
            // HTML is not JSON, so Parse returns null. A post to the stopped server returns "" and
            // logs the url.
            Assert.Null(Json.Parse<LoginReturnMsg>("<html>"));
            Server.Program.Stop();
            Assert.Equal("", InternetHelper.PostInfo("http://api.example:8002/api/user/forget.ashx", "email=x"));
            Assert.Contains("forget.ashx", File.ReadAllText(Path.Combine(Bin, "ErrLog.txt")));
        }
    }
}
