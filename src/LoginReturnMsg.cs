/*
 * Data contract for the JSON reply to the login, password-change and reset requests; all three
 * fields are strings.
 */
using System.Runtime.Serialization;

namespace peldetra
{
    [DataContract]
    class LoginReturnMsg
    {
        /// <summary>
        /// 0: 失败
        /// </summary>
        [DataMember]
        public string type { get; set; }

        [DataMember]
        public string message { get; set; }

        [DataMember]
        public string id { get; set; }
    }
}
