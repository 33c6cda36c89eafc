// Stand-in for the platform's server (api.example:8002, media.example:8002, exam.example:9089): a small
// HttpListener program that answers every endpoint the client calls from its own data file
// (data.xml), and keeps password changes, favourites and uploaded logs while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

namespace Server
{
    public class User
    {
        [XmlAttribute("id")] public string Id;
        [XmlAttribute("email")] public string Email;
        [XmlAttribute("pwd")] public string Pwd;
        [XmlAttribute("group")] public string Group;
    }

    public class Node
    {
        [XmlAttribute("id")] public int Id;
        [XmlAttribute("parent")] public int Parent;
        [XmlAttribute("type")] public int Type;
        [XmlAttribute("play")] public int Play;
        [XmlAttribute("name")] public string Name;
    }

    public class Version
    {
        [XmlAttribute("number")] public string Number;
        [XmlAttribute("notes")] public string Notes;
        [XmlElement("File")] public List<string> Files;
    }

    public class Favorite
    {
        public int Id;
        public string User;
        public Node Video;
    }

    public class Data
    {
        [XmlElement("User")] public List<User> Users;
        [XmlElement("Node")] public List<Node> Nodes;
        public Version Version;
    }

    public static class Program
    {
        // The login protocol's key and IV, as the client's LoginManager holds them.
        static readonly byte[] key = Convert.FromBase64String("PLACEHOLDERKEYPLACEHOLDERKEYPLAC");
        static readonly byte[] iv = Convert.FromBase64String("PLACEHOLDER=");

        static Data data;
        static List<Favorite> favorites = new List<Favorite>();
        static int lastFavorite;
        static HttpListener listener;

        /// <summary>The uploaded error logs, oldest first.</summary>
        public static List<string> Logs = new List<string>();

        static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml"));
            Console.WriteLine("server stand-in: listening on ports 8002 and 9089");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Reads the data file anew, forgets all changes and answers on ports 8002 and 9089.</summary>
        public static void Start(string dataFile)
        {
            Stop();
            using (StreamReader reader = new StreamReader(dataFile))
            {
                data = (Data)new XmlSerializer(typeof(Data)).Deserialize(reader);
            }
            favorites.Clear();
            Logs.Clear();
            listener = new HttpListener();
            listener.Prefixes.Add("http://*:8002/");
            listener.Prefixes.Add("http://*:9089/");
            listener.Start();
            HttpListener current = listener;
            new Thread(() => serve(current)) { IsBackground = true }.Start();
        }

        public static void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
        }

        static void serve(HttpListener current)
        {
            while (current.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = current.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                string reply;
                lock (favorites)
                {
                    reply = answer(context.Request.Url.AbsolutePath, body, context.Response);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentEncoding = Encoding.UTF8;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static string answer(string path, string body, HttpListenerResponse response)
        {
            Dictionary<string, string> form = parse(body);
            switch (path)
            {
                case "/api/user/login.ashx":
                    return login(parse(decrypt(body)));
                case "/api/user/forget.ashx":
                    User known = data.Users.FirstOrDefault(u => u.Email == value(form, "email"));
                    return known == null ? loginReply("0", "该邮箱未注册", "0") : loginReply("1", "", known.Id);
                case "/api/log/upload.ashx":
                    Logs.Add(body);
                    Console.WriteLine("server stand-in: error log uploaded, " + body.Length + " characters");
                    return "1";
                case "/api/video/list.ashx":
                    return nodeArray(data.Nodes.Where(n => n.Parent.ToString() == value(form, "id")).ToList());
                case "/api/video/search.ashx":
                    List<Node> found = data.Nodes.Where(n => n.Type == 2 && value(form, "key") != "" && n.Name.IndexOf(value(form, "key"), StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                    return found.Count == 0 ? "[{\"id\":0}]" : nodeArray(found);
                case "/api/user/authority.ashx":
                    return Convert.ToBase64String(Encoding.UTF8.GetBytes(authority(value(form, "videoid"))));
                case "/api/collect/list.ashx":
                    return "{\"list\":[" + string.Join(",", favorites.Where(f => f.User == value(form, "user")).Select(f => "{\"id\":" + f.Id + ",\"name\":" + quote(f.Video.Name) + ",\"video\":\"" + f.Video.Id + "\"}")) + "]}";
                case "/api/collect/add.ashx":
                    Node video = findVideo(value(form, "id"));
                    if (video == null || !data.Users.Any(u => u.Id == value(form, "user")))
                    {
                        return fail(response);
                    }
                    if (!favorites.Any(f => f.User == value(form, "user") && f.Video == video))
                    {
                        favorites.Add(new Favorite { Id = ++lastFavorite, User = value(form, "user"), Video = video });
                    }
                    return "{\"type\":\"1\"}";
                case "/api/collect/del.ashx":
                    return favorites.RemoveAll(f => f.Id.ToString() == value(form, "id")) == 0 ? fail(response) : "{\"type\":\"1\"}";
                case "/api/user/group.ashx":
                    User user = data.Users.FirstOrDefault(u => u.Id == value(form, "user"));
                    return (user == null ? "{\"type\":0,\"message\":\"用户不存在\"}" : "{\"type\":1,\"message\":\"" + user.Group + "\"}") + "\r\n";
                case "/api/soft/upgrade.ashx":
                    System.Version current;
                    bool newer = !System.Version.TryParse(value(form, "version"), out current) || System.Version.Parse(data.Version.Number) > current;
                    return "{\"type\":\"" + (newer ? "1" : "0") + "\",\"message\":" + quote(newer ? data.Version.Notes : "") + ",\"list\":[" + (newer ? string.Join(",", data.Version.Files.Select(quote)) : "") + "]}";
                case "/page/news.html":
                    return page("资讯", data.Nodes.Where(n => n.Type == 2));
                case "/page/course.html":
                    return page("课程", data.Nodes.Where(n => n.Type == 1));
                case "/page/library.html":
                    return page("文库", data.Nodes.Where(n => n.Play == 3));
                case "/page/video.html":
                    return page("网页视频", new Node[0]);
                case "/":
                    return page("组卷", new Node[0]);
            }
            return fail(response);
        }

        static string login(Dictionary<string, string> form)
        {
            User user = data.Users.FirstOrDefault(u => u.Email == value(form, "email"));
            if (user == null)
            {
                return loginReply("0", "用户不存在", "0");
            }
            if (user.Pwd != value(form, "pwd"))
            {
                return loginReply("0", "密码错误", "0");
            }
            if (form.ContainsKey("newpwd"))
            {
                user.Pwd = form["newpwd"];
            }
            return loginReply("1", "", user.Id);
        }

        static string authority(string videoId)
        {
            Node video = findVideo(videoId);
            if (video == null)
            {
                return "{\"type\":0,\"url\":\"\",\"name\":\"\"}";
            }
            string url = video.Play == 3 ? "http://media.example:8002/page/video.html?id=" + video.Id : video.Play == 2 ? "http://media.example:8002/video/" + video.Id + ".wmv" : "";
            return "{\"type\":" + video.Play + ",\"url\":" + quote(url) + ",\"name\":" + quote(video.Name) + "}";
        }

        static Node findVideo(string id)
        {
            return data.Nodes.FirstOrDefault(n => n.Type == 2 && n.Id.ToString() == id);
        }

        static string page(string title, IEnumerable<Node> nodes)
        {
            return "<html><head><meta charset=\"utf-8\"><title>" + title + "</title></head><body><h1>" + title + "</h1>"
                + string.Concat(nodes.Select(n => n.Type == 2 ? "<p><a href=\"javascript:window.external.Play('" + n.Id + "')\">" + n.Name + "</a></p>" : "<p>" + n.Name + "</p>"))
                + "<p id=\"user\"></p><script>document.getElementById('user').innerHTML = window.external.GetUserID();</script></body></html>";
        }

        static string nodeArray(List<Node> nodes)
        {
            return "[" + string.Join(",", nodes.Select(n => "{\"id\":" + n.Id + ",\"name\":" + quote(n.Name) + ",\"type\":" + n.Type + ",\"video\":\"\"}")) + "]";
        }

        static string loginReply(string type, string message, string id)
        {
            return "{\"type\":\"" + type + "\",\"message\":" + quote(message) + ",\"id\":\"" + id + "\"}";
        }

        static string fail(HttpListenerResponse response)
        {
            response.StatusCode = 404;
            return "";
        }

        static string quote(string text)
        {
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        static string value(Dictionary<string, string> form, string name)
        {
            string found;
            return form.TryGetValue(name, out found) ? found : "";
        }

        static Dictionary<string, string> parse(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                {
                    form[pair.Substring(0, equals)] = pair.Substring(equals + 1);
                }
            }
            return form;
        }

        static string decrypt(string body)
        {
            try
            {
                byte[] cipher = Convert.FromBase64String(body);
                using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
                using (ICryptoTransform decryptor = des.CreateDecryptor(key, iv))
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
