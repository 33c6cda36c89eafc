/*
 * Pairs an empty VerUpload class with ServerNotifyVerInfo, a data contract for a server reply that
 * carries a status string, a message and a list of strings.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using System.Runtime.Serialization;

namespace peldetra
{
    class VerUpload
    {
    }

    [DataContract]
    class ServerNotifyVerInfo
    {
        /// <summary>
        /// 1：成功 0: 失败
        /// </summary>
        [DataMember]
        public string type { get; set; }
        /// <summary>
        /// 失败时候的原因
        /// </summary>
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public List<string> list { get; set; }
    }
}
