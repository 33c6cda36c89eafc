/*
 * Reads a server reply into a data-contract type with DataContractJsonSerializer. Any failure,
 * such as an HTML page, malformed JSON or a null text, returns null, so callers test for null
 * instead of catching.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Common
{
    public static class Json
    {
        /// <summary>
        /// 解析失败时返回null
        /// </summary>
        public static T Parse<T>(string text) where T : class
        {
            try
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
                {
                    return (T)serializer.ReadObject(stream);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
