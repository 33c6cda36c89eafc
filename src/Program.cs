/*
 * Runs the startup sequence: it checks a registry key, installs handlers for unhandled exceptions
 * and starts a thread that uploads the error log. It then ensures an updateinfo folder exists and
 * checks the network. Next it builds a LoginManager, tries automatic login if enabled, and shows
 * frmLogin only if no user id was set. The main window opens only when
 * Common.GlobalVar.CurrentUserId ends up non-empty and not "0". Both exception handlers log the
 * error and then show a restart message.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace peldetra
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Exits immediately if the key is missing, before any handler or thread starts.
            if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\MediaPlayer\PlayerUpgrade") == null)
            {
                MessageBox.Show("请打开Windows媒体功能");
                return;
            }

            // Sends UI-thread exceptions to Application_ThreadException instead of the default
            // dialog. It must be set before any form is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            //按钮点击事件的异常处理
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            //完全不可控制的异常处理
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);


            // Starts as a foreground thread by default, so the process stays alive until the
            // upload finishes, even after Main returns.
            Thread uploadlogthread = new Thread(uploadlog);
            uploadlogthread.Start();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Common.GlobalVar.AppPath = Application.StartupPath;
            if (!System.IO.Directory.Exists(Common.GlobalVar.AppPath + "\\updateinfo\\"))
            {
                System.IO.Directory.CreateDirectory(Common.GlobalVar.AppPath + "\\updateinfo\\");
            }

            // Without a network the program ends before any login attempt.
            if (!Ping.checknetwork())
            {
                MessageBox.Show("尊敬的用户您好：\r\n当前您没有连接网络，请先连接网络。", "校视通网络检测");
                return;
            }

            LoginManager lmanager = new LoginManager();
            //自动登录
            if (lmanager.AutoLogin)
            {
                lmanager.Login();
            }

             // Reached when auto login is off or failed. The test is repeated afterwards, so
             // closing the dialog without a valid id ends Main without a main window.
             if (string.IsNullOrEmpty( Common.GlobalVar.CurrentUserId) || Common.GlobalVar.CurrentUserId == "0")
              {
                frmLogin frmlogin = new frmLogin();
                frmlogin.ShowDialog();
                frmlogin.Dispose();
              }

            if (Common.GlobalVar.CurrentUserId != "0" && !string.IsNullOrEmpty(Common.GlobalVar.CurrentUserId))
            {
                Application.Run(new frmMain());
            }

        }

        /// <summary>
        /// Receives exceptions from any thread. It includes the stack trace when the object is an
        /// Exception and otherwise formats the event args.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string str = "";
            Exception error = e.ExceptionObject as Exception;
            string str2 = "出现应用程序未处理的异常：" + DateTime.Now.ToString() + "\r\n";
            if (error != null)
            {
                str = string.Format(str2 + "Application UnhandledException:{0};\n\r堆栈信息:{1}", error.Message, error.StackTrace);
            }
            else
            {
                str = string.Format("Application UnhandledError:{0}", e);
            }

            Common.Log.WriteLog("UnhandledException", str);

            MessageBox.Show("发生致命错误,请重新启动程序", "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }


        //处理应用程序线程错误异常
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            string str = "";
            string str2 = "出现应用程序未处理的异常：" + DateTime.Now.ToString() + "\r\n";
            Exception ex = e.Exception;
            if (ex != null)
            {
                str = string.Format(str2 + "异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n", ex.GetType().Name, ex.Message, ex.StackTrace);
            }
            else
            {
                str = string.Format("应用程序线程错误:{0}", e);
            }
            Common.Log.WriteLog("ThreadException", str);
            MessageBox.Show("发生致命错误,请重新启动程序", "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Deletes ErrLog.txt only when Upload_Request returns 1, so a failed upload keeps the log
        /// for the next start. Missing or empty files are skipped, and every error is ignored.
        /// </summary>
        static void uploadlog()
        {
            try
            {
                FileInfo fi = new FileInfo(Common.GlobalVar.AppPath + @"\ErrLog.txt");
                if (fi.Exists && fi.Length > 0)
                {
                    if (Common.InternetHelper.Upload_Request("http://api.example:8002/api/log/upload.ashx", fi.FullName, "ErrLog.txt") == 1)
                    {
                        fi.Delete();
                    }
                }
            }
            catch (Exception)
            { 
                
            }
        }
    }
}
