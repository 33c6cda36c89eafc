/*
 * Data contract for one playable source: an integer type that decides how url is read, the url
 * string itself and a display name. All three are serialized as data members.
 */
using System.Runtime.Serialization;

namespace peldetra
{
    [DataContract]
    public class VideoUrlInfo
    {
        /// <summary>
        /// 1: 视频（映射url） 2: 画面（监测Ip或监控设备url）
        /// </summary>
        [DataMember]
        public int type { get; set; }
        /// <summary>
        /// type为1 视频（映射url）时，表示视频映射url type为2 画面（监测Ip）或(IP或监控设备url)监控url
        /// </summary>
        [DataMember]
        public string url { get; set; }
        /// <summary>
        /// 视频名称或者画面名称
        /// </summary>
        [DataMember]
        public string name { get; set; }

    }
}
