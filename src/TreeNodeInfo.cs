/*
 * Data contract for one tree node: an integer id and type, a name and a video string, all
 * serialized as data members.
 */
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace peldetra
{
    [DataContract]
    public class TreeNodeInfo
    {
        [DataMember]
        public int id { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public int type { get; set; }
        [DataMember]
        public string video { get; set; }

    }
}
