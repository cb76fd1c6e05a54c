// Stands in for Unity (UnityEngine): WWW and WWWForm over real HTTP (System.Net.Http) for http URLs, and local
// files for file:// or plain paths (a folder is read as the zip of its files, the form of a res pack here). An HTTP
// request is done from the second frame after it started (a round trip takes more than a frame, so a popup opened
// with the request has started when the reply comes): the engine waits for it there, so a run is repeatable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); }
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string m_Url;
        Task<HttpResponseMessage> m_Task;
        int m_StartFrame;
        bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        AssetBundle m_Bundle;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data) { }
        public WWW(string url, byte[] postData)
        {
            m_Url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                HttpContent content = null;
                if (postData != null)
                {
                    content = new ByteArrayContent(postData);
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                try
                {
                    m_Task = postData == null ? s_Client.GetAsync(url) : s_Client.PostAsync(url, content);
                    m_StartFrame = Engine.FrameCount;
                    Engine.s_Requests.Add(this);
                }
                catch (Exception e) { Finish(null, e.Message); }
                return;
            }
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (path.StartsWith("//")) path = path.Substring(1);
            if (Directory.Exists(path)) Finish(AssetBundle.ZipFolder(path), null);
            else if (File.Exists(path)) Finish(File.ReadAllBytes(path), null);
            else Finish(null, "Couldn't open file " + path);
        }

        void Finish(byte[] bytes, string error)
        {
            m_Bytes = bytes ?? new byte[0];
            m_Error = error;
            m_Done = true;
        }

        // At the start of each frame, the requests started two frames before it or earlier are waited for.
        internal static void CompletePending()
        {
            foreach (WWW w in Engine.s_Requests.Where(w => w.m_StartFrame < Engine.FrameCount - 1).ToList())
            {
                Engine.s_Requests.Remove(w);
                w.Complete();
            }
        }

        void Complete()
        {
            if (m_Done) return;
            try
            {
                HttpResponseMessage r = m_Task.GetAwaiter().GetResult();
                byte[] body = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                Finish(body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
            }
            catch (Exception e) { Finish(null, (e.InnerException ?? e).Message); }
        }

        public string url { get { return m_Url; } }
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Done ? 1 : 0; } }
        public string error { get { return m_Error; } }
        public byte[] bytes { get { return m_Bytes; } }
        public int bytesDownloaded { get { return m_Bytes.Length; } }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }
        public Texture2D texture
        {
            get { Texture2D t = new Texture2D(0, 0); t.LoadImage(m_Bytes); return t; }
        }
        public AudioClip GetAudioClip() { return new AudioClip { name = Path.GetFileNameWithoutExtension(m_Url) }; }
        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bundle == null && m_Done && m_Error == null) m_Bundle = AssetBundle.FromZip(m_Bytes);
                return m_Bundle;
            }
        }
        public void Dispose() { }
    }
}
