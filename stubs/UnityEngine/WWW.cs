// Stand-in for the game engine's WWW and WWWForm: real HTTP. A setting maps the server addresses
// that the code names onto this machine, like a hosts file: GAME_HOSTS="a.b.c.d=127.0.0.1:8080;...",
// or Host-side WWW.MapAddress. An AssetBundle here is a view file sent by the server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
        public byte[] data
        {
            get
            {
                var b = new StringBuilder();
                foreach (var f in fields)
                    b.Append(b.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                return Encoding.UTF8.GetBytes(b.ToString());
            }
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly Dictionary<string, string> hosts = new Dictionary<string, string>();

        static WWW()
        {
            // As the engine's own HTTP: no cap of two connections a host.
            ServicePointManager.DefaultConnectionLimit = 64;
            foreach (string entry in (Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "").Split(';'))
            {
                string[] p = entry.Split('=');
                if (p.Length == 2) hosts[p[0].Trim()] = p[1].Trim();
            }
        }

        /// <summary>The host's: requests to "from" (host or host:port) go to "to" (host:port) instead.</summary>
        public static void MapAddress(string from, string to) { lock (hosts) hosts[from] = to; }

        internal static string Mapped(string url)
        {
            Uri u;
            if (!Uri.TryCreate(url, UriKind.Absolute, out u)) return url;
            string to;
            lock (hosts)
                if (!hosts.TryGetValue(u.Host + ":" + u.Port, out to) && !hosts.TryGetValue(u.Host, out to)) return url;
            return new UriBuilder(u) { Host = to.Split(':')[0], Port = to.Contains(":") ? int.Parse(to.Split(':')[1]) : u.Port }.Uri.ToString();
        }

        readonly Task task;
        byte[] body;
        string failure;
        public string url { get; private set; }

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            string target = Mapped(url);
            task = Task.Factory.StartNew(() =>
            {
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(target);
                    request.KeepAlive = false;
                    request.Timeout = 30000;
                    if (postData != null)
                    {
                        request.Method = "POST";
                        request.ContentType = "application/x-www-form-urlencoded";
                        using (Stream s = request.GetRequestStream()) s.Write(postData, 0, postData.Length);
                    }
                    using (var response = (HttpWebResponse)request.GetResponse())
                    using (var stream = response.GetResponseStream())
                    using (var copy = new MemoryStream())
                    {
                        stream.CopyTo(copy);
                        body = copy.ToArray();
                    }
                }
                catch (Exception e) { failure = e.Message; }
            }, TaskCreationOptions.LongRunning);
        }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Only 0 or 1, while Unity reports fractional progress during the download.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone && body != null ? body : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public AssetBundle assetBundle { get { return isDone && body != null ? new AssetBundle(text) : null; } }
        /// <summary>
        /// The version is ignored and nothing is cached: each call makes a new request, unlike
        /// Unity, which keeps the bundle and reuses it for the same version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        /// <summary>
        /// Empty body: a request that is still running goes on, where Unity's Dispose aborts it.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class AssetBundle : Object
    {
        readonly string content;
        internal AssetBundle(string content) { this.content = content; }
        public Object mainAsset
        {
            get
            {
                string file = Path.GetTempFileName();
                File.WriteAllText(file, content);
                // Each read writes the text to a temporary file and builds a new object, so two
                // reads give two distinct objects, while Unity gives the same loaded asset.
                try { return View.Read(file, "bundle").Build(); }
                finally { File.Delete(file); }
            }
        }
        /// <summary>
        /// Does nothing and ignores its argument, where Unity frees the bundle and, given true, the
        /// objects loaded from it.
        /// </summary>
        public void Unload(bool all) { }
    }
}
