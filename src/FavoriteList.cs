using System.Collections.Generic;
using System.Runtime.Serialization;

namespace peldetra
{
    [DataContract]
    public class FavoriteList
    {
        /// <summary>
        /// id: 收藏编号 video: 视频编号
        /// </summary>
        [DataMember]
        public List<TreeNodeInfo> list { get; set; }
    }
}
