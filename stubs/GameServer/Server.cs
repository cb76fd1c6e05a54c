// Stands in for the game's server: each action is answered with the text of a reply file, and res packs are served as zips.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// An HttpListener on 127.0.0.1. A request whose path ends in an action name ("/slot/spin", "/slot/loading2")
    /// gets the text of replies/&lt;action&gt;.xml, or "&lt;root&gt;&lt;/root&gt;" where there is none; "{server}" in the
    /// text becomes this server's own address. GET /packs/&lt;name&gt;.assetbundle gets a zip of the files in
    /// packs/&lt;name&gt;/; any other file path is served from the folder beside the replies folder, or 404.
    /// It keeps no game rules: the replies folder is its whole answer.
    /// </summary>
    public class Server
    {
        public const int DefaultPort = 18080;

        HttpListener m_Listener;
        Thread m_Thread;
        readonly object m_LogLock = new object();

        /// <summary>Where the log lines go (one line a request).</summary>
        public TextWriter Log { get; set; } = Console.Out;

        public int Port { get; private set; }

        /// <summary>"127.0.0.1:port", the text that replaces {server} in the replies.</summary>
        public string Address { get { return "127.0.0.1:" + Port; } }

        public string RepliesDir { get; private set; }

        public string PacksDir { get; private set; }

        /// <summary>Starts listening on 127.0.0.1:port (0 picks a free port). repliesDir null: the shipped replies.</summary>
        public void Start(int port = DefaultPort, string repliesDir = null)
        {
            RepliesDir = Path.GetFullPath(repliesDir ?? ShippedDir("replies")).TrimEnd(Path.DirectorySeparatorChar);
            string parent = Path.GetDirectoryName(RepliesDir);
            PacksDir = Directory.Exists(Path.Combine(parent, "packs")) ? Path.Combine(parent, "packs") : ShippedDir("packs");
            Port = port != 0 ? port : FreePort();
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            m_Listener.Start();
            m_Thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
            m_Thread.Start();
        }

        public void Stop()
        {
            if (m_Listener == null) return;
            m_Listener.Close();
            m_Thread.Join(2000);
            m_Listener = null;
        }

        /// <summary>The shipped folder (replies or packs): stubs/GameServer/&lt;name&gt; found above the program, else its copy beside it.</summary>
        public static string ShippedDir(string name)
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "GameServer.csproj")))
                    return Path.Combine(dir.FullName, name);
                if (File.Exists(Path.Combine(dir.FullName, "stubs", "GameServer", "GameServer.csproj")))
                    return Path.Combine(dir.FullName, "stubs", "GameServer", name);
            }
            return Path.Combine(AppContext.BaseDirectory, name);
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = m_Listener.GetContext(); }
                catch (Exception) { return; } // closed by Stop
                try { Answer(context); }
                catch (Exception e) { WriteLog("error " + context.Request.Url.AbsolutePath + ": " + e.Message); }
                finally { context.Response.Close(); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            string last = path.Substring(path.LastIndexOf('/') + 1);
            if (path.StartsWith("/packs/") && last.EndsWith(".assetbundle"))
            {
                string name = last.Substring(0, last.Length - ".assetbundle".Length);
                string folder = Path.Combine(PacksDir, name);
                if (!Directory.Exists(folder))
                {
                    NotFound(context, "GET " + path);
                    return;
                }
                byte[] zip = Zip(folder);
                WriteLog("GET " + path + " -> packs/" + name + "/ (" + zip.Length + " bytes)");
                Send(context, zip, "application/octet-stream");
            }
            else if (last.Contains("."))
            {
                // plain files (icons) from the folder beside the replies folder
                string file = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(RepliesDir), path.TrimStart('/')));
                if (!file.StartsWith(Path.GetDirectoryName(RepliesDir)) || !File.Exists(file))
                {
                    NotFound(context, "GET " + path);
                    return;
                }
                WriteLog("GET " + path + " -> " + path.TrimStart('/'));
                Send(context, File.ReadAllBytes(file), "application/octet-stream");
            }
            else
            {
                string fields = Fields(context.Request);
                string file = Path.Combine(RepliesDir, last + ".xml");
                string reply = "<root></root>";
                string source = reply;
                if (last != string.Empty && File.Exists(file))
                {
                    reply = File.ReadAllText(file, Encoding.UTF8).Trim().Replace("{server}", Address);
                    source = "replies/" + last + ".xml";
                }
                WriteLog(last + (fields == string.Empty ? string.Empty : " " + fields) + " -> " + source);
                Send(context, Encoding.UTF8.GetBytes(reply), "text/xml; charset=utf-8");
            }
        }

        /// <summary>The form fields (query string and url-encoded body) as "name=value name=value".</summary>
        static string Fields(HttpListenerRequest request)
        {
            string text = request.Url.Query.TrimStart('?');
            if (request.HasEntityBody)
            {
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                if (request.ContentType != null && !request.ContentType.Contains("urlencoded"))
                    body = "(" + request.ContentType + ", " + body.Length + " chars)";
                text = text == string.Empty ? body : text + "&" + body;
            }
            var fields = new StringBuilder();
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                if (fields.Length > 0) fields.Append(' ');
                fields.Append(WebUtility.UrlDecode(pair));
            }
            return fields.ToString();
        }

        /// <summary>A zip of the plain files of a pack folder, each entry named after its file.</summary>
        static byte[] Zip(string folder)
        {
            var memory = new MemoryStream();
            using (var zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
            {
                foreach (string file in Directory.GetFiles(folder))
                    zip.CreateEntryFromFile(file, Path.GetFileName(file));
            }
            return memory.ToArray();
        }

        void NotFound(HttpListenerContext context, string what)
        {
            WriteLog(what + " -> 404");
            context.Response.StatusCode = 404;
        }

        static void Send(HttpListenerContext context, byte[] data, string type)
        {
            context.Response.ContentType = type;
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
        }

        void WriteLog(string line)
        {
            lock (m_LogLock)
            {
                Log.WriteLine(line);
                Log.Flush();
            }
        }
    }
}
