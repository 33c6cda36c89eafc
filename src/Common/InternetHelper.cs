/*
 * Sends HTTP POST requests: PostInfo posts form-encoded text and returns the reply, and
 * Upload_Request wraps one file in a single-part multipart body. Both go through send, which
 * writes the body with an exact Content-Length and reads the whole response as UTF-8. Their
 * failure results differ. PostInfo logs the exception with the url and data and returns "".
 * Upload_Request returns 0 without logging.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Common
{
    public static class InternetHelper
    {
        /// <summary>
        /// 以UTF-8发送data，返回服务器的应答；失败时记录原因并返回""
        /// </summary>
        public static string PostInfo(string url, string data)
        {
            try
            {
                return send(url, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(data));
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex, url, data);
                return "";
            }
        }

        /// <summary>
        /// 以multipart/form-data上传文件，服务器接收后返回1
        /// </summary>
        public static int Upload_Request(string url, string filePath, string fileName)
        {
            try
            {
                // The boundary is "----" followed by the current tick count in hex, so it changes
                // from call to call.
                string boundary = "----" + DateTime.Now.Ticks.ToString("x");
                using (MemoryStream body = new MemoryStream())
                {
                    // The body is laid out as --boundary, the part headers, a blank line, the raw
                    // file bytes, then CRLF and --boundary-- to close it.
                    byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                    byte[] file = File.ReadAllBytes(filePath);
                    byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                    body.Write(head, 0, head.Length);
                    body.Write(file, 0, file.Length);
                    body.Write(tail, 0, tail.Length);
                    // The reply text is discarded. Any exception up to here, including a missing
                    // file, gives 0, and reaching this point gives 1.
                    send(url, "multipart/form-data; boundary=" + boundary, body.ToArray());
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private static string send(string url, string contentType, byte[] data)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = contentType;
            // ContentLength is set before GetRequestStream, so the request declares exactly
            // data.Length bytes.
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            // GetResponse throws a WebException for error status codes as well as for connection
            // failures, and both callers turn that into their failure result.
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
