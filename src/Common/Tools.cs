/*
 * Encrypts and decrypts strings with TripleDES using a key and IV supplied by the caller, as used
 * for the saved password. It also decodes the Base64 text of play-permission replies. Each
 * direction is a single TransformFinalBlock call over the UTF-8 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    public static class Tools
    {
        public static byte[] EncryptStringToBytes(string plainText, byte[] key, byte[] iv)
        {
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
            using (ICryptoTransform encryptor = des.CreateEncryptor(key, iv))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(plainText);
                // With the default CBC mode and PKCS7 padding the output is always whole 8-byte
                // blocks: 6 bytes of text give 8 bytes, and 8 bytes give 16.
                return encryptor.TransformFinalBlock(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// 空的密文是未保存的密码（见LoginManager.SaveUserPwd），解密为""
        /// </summary>
        public static string DecryptStringFromBytes(byte[] cipherText, byte[] key, byte[] iv)
        {
            if (cipherText.Length == 0)
            {
                return "";
            }
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
            using (ICryptoTransform decryptor = des.CreateDecryptor(key, iv))
            {
                // A wrong key or damaged cipher text makes TransformFinalBlock throw, and the
                // exception reaches the caller.
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipherText, 0, cipherText.Length));
            }
        }

        /// <summary>
        /// 播放权限的应答：UTF-8文本的Base64
        /// </summary>
        public static string DecryptStringFromBase64(string text)
        {
            // Text that is not valid Base64 throws FormatException to the caller.
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }
    }
}
