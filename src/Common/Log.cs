/*
 * Appends timestamped entries to ErrLog.txt in the program folder. The overloads format an
 * exception's type, message, stack trace and optional data into the text written.
 */
using System;
using System.IO;

namespace Common
{
    public static class Log
    {
        /// <summary>
        /// Serialises appends to the one file when different threads log at once.
        /// </summary>
        private static object locker = new object();

        public static void WriteLog(Exception ex)
        {
            WriteLog(ex, "", null);
        }

        public static void WriteLog(Exception ex, string title, string data)
        {
            WriteLog(title, ex.GetType().Name + ": " + ex.Message + "\r\n" + ex.StackTrace + (data == null ? "" : "\r\n数据：" + data));
        }

        public static void WriteLog(string title, string message)
        {
            // Any failure to write is swallowed, so logging never throws back into the caller's
            // error handling.
            try
            {
                lock (locker)
                {
                    File.AppendAllText(GlobalVar.AppPath + "\\ErrLog.txt", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + title + "\r\n" + message + "\r\n\r\n");
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
