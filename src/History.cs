/*
 * Keeps a per-video viewing history in memory, keyed by video id, and stores it as XML in
 * history.xml in the working directory. The constructor loads the file once, Add and Remove change
 * only the dictionary, and nothing reaches disk until Save is called. Save and ToTable both order
 * entries newest first by CreateTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Data;

namespace peldetra
{
    class HistoryManager
    {
        /// <summary>
        /// Holds one entry per VideoId, so adding an entry with an existing id replaces the earlier
        /// one.
        /// </summary>
        Dictionary<int, HistoryInfo> list = new Dictionary<int, HistoryInfo>();
        public HistoryManager()
        {
            if (File.Exists("history.xml"))
            {
                // If reading or parsing fails, the error is ignored and the history starts empty.
                try
                {
                    // The XML reader refuses DTDs and has no resolver, so the file cannot pull in
                    // external entities.
                    using (StreamReader sr = new StreamReader("history.xml"))
                    using (XmlReader reader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        var his = new List<HistoryInfo>();
                        XmlSerializer serializer = new XmlSerializer(his.GetType());
                        foreach (HistoryInfo info in (List<HistoryInfo>)serializer.Deserialize(reader))
                        {
                            list[info.VideoId] = info;
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        public void Add(HistoryInfo info)
        {
            list[info.VideoId] = info;
        }

        public void Remove(int id)
        {
            if (list.ContainsKey(id))
            {
                list.Remove(id);
            }
        }


        public void Save()
        {
            try
            {
                var his = list.OrderByDescending(a => a.Value.CreateTime).Select(a => a.Value).ToList<HistoryInfo>();
                // Replaces the whole file with the current list.
                using (StreamWriter sw = new StreamWriter("history.xml"))
                {
                    XmlSerializer serializer = new XmlSerializer(his.GetType());
                    serializer.Serialize(sw, his);
                }
            }
            catch (Exception ex)
            {
                // The error is only logged, so the entries in memory are kept.
                Common.Log.WriteLog(ex);
            }
        }
        /// <summary>
        /// Columns have no set type, so VideoId is stored as a string.
        /// </summary>
        public DataTable ToTable()
        {
            var table = new DataTable();
            table.Columns.Add("VideoId");
            table.Columns.Add("videoname");
            var his = list.OrderByDescending(a => a.Value.CreateTime).Select(a => a.Value).ToList<HistoryInfo>();
            foreach (var info in his)
            {
                table.Rows.Add(new object[] { info.VideoId, info.VideoName });
            }
            return table;
        }
    }

    [DataContract]
    public class HistoryInfo
    {
        [DataMember]
        public int VideoId { get; set; }
        [DataMember]
        public string VideoName { get; set; }
        [DataMember]
        public DateTime CreateTime { get; set; }
    }

}
