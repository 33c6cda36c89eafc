/*
 * Keeps the user's login settings in the executable's appSettings and exchanges them with a remote
 * login service. The constructor reads the user name, the decrypted password and two flags from
 * the config. The flag setters write back at once, and SaveUserPwd writes the user and encrypted
 * password. Login and UpdatePwd encrypt a form-style body with the shared key and IV and post it
 * as Base64, then parse the JSON reply into LoginReturnMsg. Errors are logged or shown in a
 * message box and become a false result rather than being thrown.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace peldetra
{
    class LoginManager
    {
        #region 字段
        /// <summary>
        /// Backing fields that the constructor fills directly, so loading the config does not
        /// trigger the write-back in the setters.
        /// </summary>
        bool autoLogin;
        bool savePwd;
        #endregion
        #region 属性
        public bool AutoLogin
        {
            get
            {
                return autoLogin;
            }
            set
            {
                // Writes only when the value changes. The field is updated after config.Save, so
                // if the "autologin" key is missing or saving throws, the in-memory flag keeps its
                // old value.
                if (autoLogin != value)
                {
                    
                    try
                    {
                        Configuration config = ConfigurationManager.OpenExeConfiguration(System.Windows.Forms.Application.ExecutablePath);
                        config.AppSettings.Settings["autologin"].Value = value ? "1" : "0";
                        config.Save();

                        autoLogin = value;
                    }
                    catch (Exception err)
                    {
                        Common.Log.WriteLog(err);
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same write-through pattern as AutoLogin, stored under "savePassword" as "1" or
        /// "0".
        /// </summary>
        public bool IsSavePwd
        {
            get
            {
                return savePwd;
            }
            set
            {
                if (savePwd != value)
                {
                   
                    try
                    {
                        Configuration config = ConfigurationManager.OpenExeConfiguration(System.Windows.Forms.Application.ExecutablePath);
                        config.AppSettings.Settings["savePassword"].Value = value ? "1" : "0";
                        config.Save();

                        savePwd = value;
                    }
                    catch (Exception err)
                    {
                        Common.Log.WriteLog(err);
                    }
                }
            }
        }
        /// <summary>
        /// Kept as plain text in memory; Login reads both, and SaveUserPwd persists them.
        /// </summary>
        public string UserName { get; set; }
        public string PassWord { get; set; }
        #endregion
        #region 密钥
        /// <summary>
        /// Key and IV are shared by every encrypt and decrypt call here, so stored passwords and
        /// request bodies round-trip only with this same pair.
        /// </summary>
        byte[] key = Convert.FromBase64String("PLACEHOLDERKEYPLACEHOLDERKEYPLAC");
        byte[] iv = Convert.FromBase64String("PLACEHOLDER=");
        #endregion
        public LoginManager()
        {
            // Loads settings at construction, so AutoLogin, IsSavePwd, UserName and PassWord are
            // ready before Login is called.
            getInitInfo();
        }

        private void getInitInfo()
        {
            
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(System.Windows.Forms.Application.ExecutablePath);
                UserName = config.AppSettings.Settings["user"].Value;
                // Reverses SaveUserPwd: the "pwd" setting is Base64 text of encrypted bytes.
                PassWord = Common.Tools.DecryptStringFromBytes(Convert.FromBase64String(config.AppSettings.Settings["pwd"].Value), key, iv);
                // Any value other than "1", such as "0", reads as false.
                autoLogin = config.AppSettings.Settings["autologin"].Value == "1";
                savePwd = config.AppSettings.Settings["savePassword"].Value == "1";
            }
            catch (Exception ex)
            {
                // All reads share one try, so one failure leaves the later fields at their
                // defaults; for example, a bad "pwd" leaves both flags false.
                Common.Log.WriteLog(ex);
            }

        }

        /// <summary>
        /// Overwrites "user" and "pwd" with a single Save. UpdatePwd calls it only when savePwd is
        /// true.
        /// </summary>
        public void SaveUserPwd()
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(System.Windows.Forms.Application.ExecutablePath);
                config.AppSettings.Settings["user"].Value = UserName;
                // An empty password is stored as an empty string instead of being encrypted.
                if (PassWord != "")
                {
                    config.AppSettings.Settings["pwd"].Value = Convert.ToBase64String(Common.Tools.EncryptStringToBytes(PassWord, key, iv));
                }
                else
                {
                    config.AppSettings.Settings["pwd"].Value = "";
                }
                config.Save();
            }
            catch (Exception ex)
            {
                Common.Log.WriteLog(ex);
            }

        }

        public bool Login()
        {
            try
            {
                string DeStrTmp = "email=" + UserName + "&pwd=" + PassWord;
                string ReturnStr = Common.InternetHelper.PostInfo("http://api.example:8002/api/user/login.ashx", Convert.ToBase64String(Common.Tools.EncryptStringToBytes(DeStrTmp, key, iv)));

                // An empty reply skips to return false and shows no message.
                if (ReturnStr != "")
                {
                    LoginReturnMsg rv = Common.Json.Parse<LoginReturnMsg>(ReturnStr);
                    // Either a type of "0" or an id of "0" counts as failure, and the server's
                    // message is shown.
                    if (rv.type == "0" || rv.id == "0")
                    {
                        MessageBox.Show(rv.message);
                    }
                    else
                    {
                        // Program reads these globals to decide whether to open the main window.
                        Common.GlobalVar.CurrentUserId = rv.id;
                        Common.GlobalVar.CurrentUserName = UserName;

                        return true;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including a failed JSON parse, ends here and returns false.
                MessageBox.Show("访问服务器失败!");
            }
            return false;
        }

        public bool UpdatePwd(string oldPwd, string newPwd)
        {
            try
            {
                // Uses the same endpoint and encryption as Login, with an extra newpwd field.
                string DeStrTmp = "email=" + UserName + "&pwd=" + oldPwd + "&newpwd=" + newPwd;
                string ReturnStr = Common.InternetHelper.PostInfo("http://api.example:8002/api/user/login.ashx", Convert.ToBase64String(Common.Tools.EncryptStringToBytes(DeStrTmp, key, iv)));
                if (ReturnStr != "")
                {
                    LoginReturnMsg rv = Common.Json.Parse<LoginReturnMsg>(ReturnStr);
                    // Unlike Login, only type is checked here.
                    if (rv.type == "0")
                    {
                        MessageBox.Show(rv.message);
                    }
                    else
                    {
                        // On success the in-memory password follows the server, and it reaches the
                        // config only when the save-password flag is set.
                        PassWord = newPwd;
                        if (savePwd)
                        {
                            SaveUserPwd();
                        }
                        return true;
                    }
                }
                else
                {
                    MessageBox.Show("访问服务器失败!");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("访问服务器失败!");
            }
            return false;
        }

        /// <summary>
        /// Static, so it needs no loaded settings. The body is posted as plain text, not encrypted.
        /// </summary>
        public static bool ResetPwd(string email)
        {
            try
            {
                string DeStrTmp = "email=" + email ;
                string ReturnStr = Common.InternetHelper.PostInfo("http://api.example:8002/api/user/forget.ashx", DeStrTmp);
                if (ReturnStr != "")
                {
                    LoginReturnMsg rv = Common.Json.Parse<LoginReturnMsg>(ReturnStr);
                    if (rv.type == "0")
                    {
                        MessageBox.Show(rv.message);
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    MessageBox.Show("访问服务器失败!");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("访问服务器失败!");
            }
            return false;
        }
        
    }
}
