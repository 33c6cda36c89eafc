/*
 * Process-wide state: the program folder used for ErrLog.txt, and the logged-in user's id and
 * name, empty until a login sets them.
 */
namespace Common
{
    public static class GlobalVar
    {
        /// <summary>
        /// 程序所在目录（上传日志的线程在Main设置之前就会读取）
        /// </summary>
        public static string AppPath = System.Windows.Forms.Application.StartupPath;

        public static string CurrentUserId = "";

        public static string CurrentUserName = "";
    }
}
