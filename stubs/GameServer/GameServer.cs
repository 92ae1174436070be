// Stand-in for the game's server (the MyTetris pages that Server_Player, TetrisServer, MyHttpsHelper and MyLoadAssetBundle call): a small HTTP server on 127.0.0.1 that answers in the forms the game's parsing reads, from a store that the requests fill, kept in a file (GameServer.StoreFile) and read back when the server starts. It is not the real server rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using LitJson;

namespace GameServerStandIn
{
    /// <summary>A player as the server keeps one.</summary>
    [Serializable]
    public sealed class Player
    {
        public string Id;
        public string Password;
        public string NickName = "";
        public int Head = 1;
        public int Sex;
        public int HeroLevel = 1;
        public int Level = 1;
        public int Star;
        public int Honors;
        public int Flash;
        public int Classics;
        public int Quick;
        public int Combo;
        public int Line;
        public int Speed;
        public string Signature = "";
        public DateTime SignedIn = DateTime.MinValue;
        /// <summary>When the player last logged in (registering is a login); the first login of a
        /// calendar day sets the player's DayRefresh to 1, which the game reads and sets back to 0.</summary>
        public DateTime LastLogin = DateTime.MinValue;
        /// <summary>The player's row of the "pro" table that UpdateDate.php's statements change.</summary>
        public readonly Dictionary<string, string> Pro = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly HashSet<string> Friends = new HashSet<string>();

        /// <summary>Best score of a mode: 0 flash, 1 classics, 2 quick.</summary>
        public int Score(int type) { return type == 1 ? Classics : type == 2 ? Quick : Flash; }
    }

    /// <summary>A mail as the server keeps one; the field names are MyMail's.</summary>
    [Serializable]
    public sealed class Mail
    {
        public int id;
        public string playerid;
        public string title = "";
        public string content = "";
        public int mailtype;
        public int itemid = -1;
        public int value;
        public int state;
        public string senddate;
        public int sendertype;
        public string sendername = "";
        public string from = "";
    }

    /// <summary>Everything the server knows; lock it (GameServer.Store) to read or change it.</summary>
    [Serializable]
    public sealed class Store
    {
        public const int MailBoxSize = 30;
        public const int FriendMax = 50;
        public const int MailFriendRequest = 1;

        public readonly Dictionary<string, Player> Players = new Dictionary<string, Player>();
        public readonly List<Mail> Mails = new List<Mail>();
        /// <summary>Friend requests not answered yet, as (from, to).</summary>
        public readonly HashSet<Tuple<string, string>> Requests = new HashSet<Tuple<string, string>>();
        /// <summary>The version that version.jsp reports for downloadable resources.</summary>
        public int ResourceVersion = 1;
        /// <summary>The newest game version; CheckUpdate.php offers UpdateUrl to older ones.</summary>
        public int LatestVersion;
        public string UpdateUrl = "";
        long nextId = 100000000000;
        int nextMail = 1;
        [NonSerialized] System.Random random; // not kept in the file: a store read back seeds a new one from its count of players

        public Player AddPlayer(string nickName, int head = 1)
        {
            Player p = new Player { Id = (nextId++).ToString(), NickName = nickName ?? "", Head = head, LastLogin = DateTime.Now };
            const string chars = "abcdefghijkmnpqrstuvwxyz23456789";
            if (random == null) random = new System.Random(7 + Players.Count);
            p.Password = new string(Enumerable.Range(0, 8).Select(i => chars[random.Next(chars.Length)]).ToArray());
            Players[p.Id] = p;
            return p;
        }

        public Player Find(string id)
        {
            Player p;
            return id != null && Players.TryGetValue(id, out p) ? p : null;
        }

        public Mail AddMail(string to, string from, string senderName, int senderType, string title, string content, int type, int itemId, int count)
        {
            Mail m = new Mail
            {
                id = nextMail++, playerid = to, from = from ?? "", sendername = senderName ?? "", sendertype = senderType,
                title = title ?? "", content = content ?? "", mailtype = type, itemid = itemId, value = count,
                senddate = DateTime.Now.ToString("yyyy-MM-dd HH:mm")
            };
            Mails.Add(m);
            return m;
        }

        /// <summary>Players ordered by the best score of a mode, highest first (1-based place = index + 1).</summary>
        public List<Player> Ranked(int type)
        {
            return Players.Values.OrderByDescending(p => p.Score(type)).ThenBy(p => p.Id, StringComparer.Ordinal).ToList();
        }

        /// <summary>A player's login: the first of a calendar day marks the day's refresh.</summary>
        public void LogIn(Player p)
        {
            if (p == null || p.LastLogin.Date == DateTime.Today) return;
            p.LastLogin = DateTime.Now;
            p.Pro["DayRefresh"] = "1";
        }

        /// <summary>The file the store is kept in.</summary>
        [NonSerialized] public string FileName;

        /// <summary>The store kept in the file, or an empty one when there is no file.</summary>
        public static Store Load(string file)
        {
            Store s = new Store();
            if (File.Exists(file))
                using (FileStream f = File.OpenRead(file)) s = (Store)new BinaryFormatter().Deserialize(f);
            s.FileName = file;
            return s;
        }

        /// <summary>Writes the store to its file (through a new file, so that a process ended while
        /// writing leaves the last whole one).</summary>
        public void Save()
        {
            string written = FileName + ".new";
            using (FileStream f = File.Create(written)) new BinaryFormatter().Serialize(f, this);
            if (File.Exists(FileName)) File.Replace(written, FileName, null);
            else File.Move(written, FileName);
        }
    }

    public static class GameServer
    {
        static HttpListener listener;
        static Thread thread;
        static readonly object gate = new object();
        static Store store;

        /// <summary>The file the store is kept in: the setting GAME_SERVER_STORE, else a file under
        /// the data path (GAME_DATA_PATH), so each data folder has its own players.</summary>
        public static string StoreFile
        {
            get
            {
                string set = Environment.GetEnvironmentVariable("GAME_SERVER_STORE");
                return string.IsNullOrEmpty(set) ? Path.Combine(UnityEngine.Application.persistentDataPath, "gameserver.store") : set;
            }
        }

        /// <summary>The store of StoreFile, read from it when that file was not the one in use.</summary>
        public static Store Store
        {
            get
            {
                lock (gate)
                {
                    string file = StoreFile;
                    if (store == null || store.FileName != file) store = Store.Load(file);
                    return store;
                }
            }
        }

        /// <summary>host:port of the running server, e.g. for WWW.MapAddress.</summary>
        public static string Address { get; private set; }

        /// <summary>Starts the server on a free port of 127.0.0.1 (once) and returns its base address.</summary>
        public static string Start()
        {
            lock (gate)
            {
                if (listener != null) return "http://" + Address + "/";
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Address = "127.0.0.1:" + port;
                listener = new HttpListener();
                listener.Prefixes.Add("http://" + Address + "/");
                listener.Start();
                thread = new Thread(Serve) { IsBackground = true, Name = "GameServerStandIn" };
                thread.Start();
                return "http://" + Address + "/";
            }
        }

        /// <summary>Stops the server, as its process ends: the store stays in its file for the next Start.</summary>
        public static void Stop()
        {
            Store kept;
            lock (gate)
            {
                if (listener == null) return;
                listener.Close();
                listener = null;
                Address = null;
                kept = store;
                store = null;
            }
            if (kept != null) lock (kept) kept.Save();
        }

        static void Serve()
        {
            HttpListener l = listener;
            while (l != null && l.IsListening)
            {
                HttpListenerContext context;
                try { context = l.GetContext(); }
                catch (Exception) { return; }
                // Each answer on its own thread: the game's requests wait on pool threads, so an
                // answer queued on the same pool could wait behind them.
                new Thread(() => Answer(context)) { IsBackground = true, Name = "GameServerStandIn answer" }.Start();
            }
        }

        static void Answer(HttpListenerContext context)
        {
            int status = 200;
            byte[] body;
            try
            {
                Dictionary<string, string> form = Form(context.Request);
                string path = context.Request.Url.AbsolutePath;
                string text;
                Store s = Store;
                lock (s)
                {
                    text = Route(path, form, context.Request.RemoteEndPoint);
                    s.Save();
                }
                if (text == null) { status = 404; text = "not found"; }
                body = Encoding.UTF8.GetBytes(text);
            }
            catch (Exception e)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(e.Message);
            }
            try
            {
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception) { }
        }

        static Dictionary<string, string> Form(HttpListenerRequest request)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            string query = request.Url.Query.TrimStart('?');
            string posted = "";
            if (request.HasEntityBody)
                using (StreamReader r = new StreamReader(request.InputStream, Encoding.UTF8)) posted = r.ReadToEnd();
            foreach (string part in (query + "&" + posted).Split('&'))
            {
                if (part.Length == 0) continue;
                int eq = part.IndexOf('=');
                string k = Uri.UnescapeDataString((eq < 0 ? part : part.Substring(0, eq)).Replace('+', ' '));
                string v = eq < 0 ? "" : Uri.UnescapeDataString(part.Substring(eq + 1).Replace('+', ' '));
                form[k] = v;
            }
            return form;
        }

        static string F(Dictionary<string, string> form, string key)
        {
            string v;
            return form.TryGetValue(key, out v) ? v : "";
        }

        static int I(Dictionary<string, string> form, string key)
        {
            int v;
            return int.TryParse(F(form, key), out v) ? v : 0;
        }

        /// <summary>The answer of a page, or null when there is no such page.</summary>
        static string Route(string path, Dictionary<string, string> form, IPEndPoint remote)
        {
            int res = path.IndexOf("/Resources/", StringComparison.OrdinalIgnoreCase);
            if (res >= 0) return ResourceFile(path.Substring(res + "/Resources/".Length));
            string page = path.Substring(path.LastIndexOf('/') + 1);
            Player me = Store.Find(F(form, "UserID"));
            switch (page.ToLowerInvariant())
            {
                case "getip.php": return remote.Address.ToString();
                case "regist.php": return Regist(form);
                case "login.php":
                    if (me == null) return "-1";
                    if (me.Password != F(form, "UserPassWord")) return "0";
                    Store.LogIn(me);
                    return "1";
                // The hub asks for the player's values along with its login; whichever comes first marks the day.
                case "getpro.php": Store.LogIn(me); return GetPro(me, form);
                case "updatedate.php": return UpdateDate(F(form, "sql"));
                case "updateplayer.php": return UpdatePlayer(me, form);
                case "getfriends.php": return me == null ? "[]" : Json(me.Friends.Select(Store.Find).Where(p => p != null).Concat(new[] { me }).Select(p => Friend(p, 0)));
                case "recommendfriend.php": return Recommend(me);
                case "requestfriend.php": return RequestFriend(me, Store.Find(F(form, "FriendName"))).ToString();
                case "deletefriend.php": return DeleteFriend(me, Store.Find(F(form, "FriendID")));
                case "sendmail.php": return SendMail(form);
                case "getmails.php": return me == null ? "[]" : Json(Store.Mails.Where(m => m.playerid == me.Id).Select(MailJson));
                case "readmail.php": return ReadMail(me, I(form, "MailID"));
                case "signin.php": return SignIn(Store.Find(F(form, "UserID")), form);
                case "getworldrank.php": return WorldRank(me, I(form, "Type"), I(form, "Index"));
                case "getchallengefriend.php": return ChallengeFriend(me, I(form, "Type"), I(form, "Score"));
                case "getrankinfo.php": return RankInfo(me, Store.Find(F(form, "UserName")), I(form, "Type"));
                case "getfriendbeforeweekrank.php": return FriendBefore(me, I(form, "Type"));
                case "checkgift.php": return me != null && F(me.Pro, "Gift") == "1" ? "1" : "0";
                case "checkupdate.php": return Store.LatestVersion > I(form, "Version") && Store.UpdateUrl.Length > 0 ? Store.UpdateUrl : "0";
                case "createsystemmail.jsp":
                    foreach (Player p in Store.Players.Values)
                        Store.AddMail(p.Id, "", "系统", 0, F(form, "Title"), F(form, "Content"), 0, ParseOr(F(form, "ItemId"), -1), ParseOr(F(form, "ItemCount"), 0));
                    return "1";
                case "createusermail.jsp":
                    if (Store.Find(F(form, "UserID")) == null) return "0";
                    Store.AddMail(F(form, "UserID"), "", "系统", 0, F(form, "Title"), F(form, "Content"), 0, ParseOr(F(form, "ItemId"), -1), ParseOr(F(form, "ItemCount"), 0));
                    return "1";
                case "version.jsp": return Store.ResourceVersion.ToString();
            }
            return null;
        }

        static int ParseOr(string s, int fallback)
        {
            int v;
            return int.TryParse(s, out v) ? v : fallback;
        }

        static string F(Dictionary<string, string> d, string key, string fallback)
        {
            string v;
            return d.TryGetValue(key, out v) ? v : fallback;
        }

        static string ResourceFile(string relative)
        {
            string root = UnityEngine.Resources.Root;
            string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(relative).Replace('/', Path.DirectorySeparatorChar)));
            if (!file.StartsWith(Path.GetFullPath(root), StringComparison.Ordinal)) return null;
            if (File.Exists(file)) return File.ReadAllText(file);
            if (File.Exists(file + ".json")) return File.ReadAllText(file + ".json");
            return null;
        }

        static string Regist(Dictionary<string, string> form)
        {
            Player p = Store.AddPlayer(F(form, "NickName"), Math.Max(1, I(form, "UserHead")));
            p.Sex = I(form, "Sex");
            return p.Id + "," + p.Password;
        }

        static string GetPro(Player me, Dictionary<string, string> form)
        {
            JsonData values = new JsonData();
            values.SetJsonType(JsonType.Array);
            foreach (string key in F(form, "Keys").Split(',').Where(k => k.Length > 0))
                values.Add(me == null ? "0" : F(me.Pro, key, "0"));
            JsonData top = new JsonData();
            top.SetJsonType(JsonType.Array);
            foreach (Player p in Store.Ranked(0).Take(3)) top.Add(Friend(p, 0));
            JsonData answer = new JsonData();
            answer["values"] = values;
            answer["top"] = top;
            return answer.ToJson();
        }

        static readonly Regex update = new Regex(@"^\s*update\s+(\w+)\s+set\s+(.+?)\s+where\s+UserID\s*=\s*'((?:[^']|'')*)'\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex assignment = new Regex(@"\s*(\w+)\s*=\s*('(?:[^']|'')*'|[^,]*)\s*(,|$)", RegexOptions.Singleline);

        /// <summary>Runs "update pro set a = 1, b = 'x' where UserID ='id'" on the player's row; "1" when a row changed.</summary>
        static string UpdateDate(string sql)
        {
            Match m = update.Match(sql ?? "");
            if (!m.Success || !m.Groups[1].Value.Equals("pro", StringComparison.OrdinalIgnoreCase)) return "0";
            Player p = Store.Find(m.Groups[3].Value.Replace("''", "'"));
            if (p == null) return "0";
            foreach (Match a in assignment.Matches(m.Groups[2].Value))
            {
                if (a.Groups[1].Value.Length == 0) continue;
                string v = a.Groups[2].Value.Trim();
                if (v.StartsWith("'") && v.EndsWith("'") && v.Length >= 2) v = v.Substring(1, v.Length - 2).Replace("''", "'");
                p.Pro[a.Groups[1].Value] = v;
            }
            return "1";
        }

        static string UpdatePlayer(Player me, Dictionary<string, string> form)
        {
            if (me == null) return "0";
            if (F(form, "NickName").Length > 0) me.NickName = F(form, "NickName");
            me.Head = Math.Max(1, I(form, "UserHead"));
            me.Sex = I(form, "Sex");
            me.HeroLevel = Math.Max(1, I(form, "HeroLevel"));
            me.Flash = Math.Max(me.Flash, I(form, "Flash"));
            me.Classics = Math.Max(me.Classics, I(form, "Classics"));
            me.Quick = Math.Max(me.Quick, I(form, "Quick"));
            return "1";
        }

        static JsonData Friend(Player p, int type)
        {
            JsonData j = new JsonData();
            j["UserID"] = p.Id;
            j["NickName"] = p.NickName;
            j["UserHead"] = p.Head;
            j["HeroLevel"] = p.HeroLevel;
            j["Level"] = p.Level;
            j["Star"] = p.Star;
            j["Honors"] = p.Honors;
            j["Flash"] = p.Flash;
            j["Classics"] = p.Classics;
            j["Quick"] = p.Quick;
            j["Score"] = p.Score(type);
            j["signature"] = p.Signature;
            j["Combo"] = p.Combo;
            j["Line"] = p.Line;
            j["Speed"] = p.Speed;
            return j;
        }

        static JsonData MailJson(Mail m)
        {
            JsonData j = new JsonData();
            j["id"] = m.id;
            j["playerid"] = m.from;
            j["title"] = m.title;
            j["mailtype"] = m.mailtype;
            j["itemid"] = m.itemid;
            j["state"] = m.state;
            j["senddate"] = m.senddate;
            j["content"] = m.content;
            j["value"] = m.value;
            j["sendertype"] = m.sendertype;
            j["sendername"] = m.sendername;
            return j;
        }

        static string Json(IEnumerable<JsonData> items)
        {
            JsonData a = new JsonData();
            a.SetJsonType(JsonType.Array);
            foreach (JsonData j in items) a.Add(j);
            return a.ToJson();
        }

        /// <summary>Records "ID,Name,Photo,Score,RankScore,Level,RankLevel,Metal,RankMetal,DistanceKM,RankSeasonData" joined by '&'.</summary>
        static string Recommend(Player me)
        {
            if (me == null) return "";
            IEnumerable<Player> others = Store.Players.Values.Where(p => p != me && !me.Friends.Contains(p.Id)).Take(12);
            return string.Join("&", others.Select(p => string.Join(",", new[]
            {
                p.Id, p.NickName.Replace(",", " ").Replace("&", " "), p.Head.ToString(), p.Flash.ToString(), p.Honors.ToString(),
                p.HeroLevel.ToString(), "0", ParseOr(F(p.Pro, "coins", "0"), 0).ToString(), "0",
                (Math.Abs(p.Id.GetHashCode()) % 50).ToString(), "S1"
            })).ToArray());
        }

        /// <summary>1 sent, -1 already asked, -2 no such player, -3 already friends, -100/-101 a list is full, 0 refused.</summary>
        static int RequestFriend(Player me, Player other)
        {
            if (other == null) return -2;
            if (me == null || other == me) return 0;
            if (me.Friends.Contains(other.Id)) return -3;
            if (Store.Requests.Contains(Tuple.Create(me.Id, other.Id))) return -1;
            if (me.Friends.Count >= Store.FriendMax) return -100;
            if (other.Friends.Count >= Store.FriendMax) return -101;
            Store.Requests.Add(Tuple.Create(me.Id, other.Id));
            Store.AddMail(other.Id, me.Id, me.NickName, 1, "好友申请", me.NickName + "想加你为好友", Store.MailFriendRequest, -1, 0);
            return 1;
        }

        static string DeleteFriend(Player me, Player other)
        {
            if (me == null || other == null) return "0";
            me.Friends.Remove(other.Id);
            other.Friends.Remove(me.Id);
            return "1";
        }

        static string SendMail(Dictionary<string, string> form)
        {
            Player from = Store.Find(F(form, "From"));
            Player to = Store.Find(F(form, "To"));
            if (from == null || to == null) return "0";
            if (Store.Mails.Count(m => m.playerid == to.Id && m.state == 0) >= Store.MailBoxSize) return "0";
            Store.AddMail(to.Id, from.Id, from.NickName, 1, F(form, "Title"), F(form, "Content"), ParseOr(F(form, "Type"), 0), ParseOr(F(form, "ItemId"), -1), ParseOr(F(form, "ItemCount"), 0));
            return "1";
        }

        /// <summary>Marks a mail read; reading a friend request accepts it.</summary>
        static string ReadMail(Player me, int mailId)
        {
            Mail mail = me == null ? null : Store.Mails.FirstOrDefault(m => m.id == mailId && m.playerid == me.Id);
            if (mail == null) return "0";
            mail.state = 1;
            Player from = Store.Find(mail.from);
            if (mail.mailtype == Store.MailFriendRequest && from != null && Store.Requests.Remove(Tuple.Create(from.Id, me.Id)))
            {
                me.Friends.Add(from.Id);
                from.Friends.Add(me.Id);
            }
            return "1";
        }

        /// <summary>1 when the player may sign in today (type 0 signs in), else 0.</summary>
        static string SignIn(Player me, Dictionary<string, string> form)
        {
            if (me == null || me.Password != F(form, "UserPassWord")) return "0";
            if (me.SignedIn.Date == DateTime.Now.Date) return "0";
            if (I(form, "Type") == 0) me.SignedIn = DateTime.Now;
            return "1";
        }

        /// <summary>A page of 20 players by the mode's best score, then {Rank, Score} of the caller.</summary>
        static string WorldRank(Player me, int type, int index)
        {
            List<Player> ranked = Store.Ranked(type);
            List<JsonData> items = ranked.Skip(Math.Max(0, index) * 20).Take(20).Select(p => Friend(p, type)).ToList();
            JsonData own = new JsonData();
            own["Rank"] = me == null ? 0 : ranked.IndexOf(me) + 1;
            own["Score"] = me == null ? 0 : me.Score(type);
            items.Add(own);
            return Json(items);
        }

        /// <summary>The other player whose score is nearest the given one, with its place; "-1" when there is none.</summary>
        static string ChallengeFriend(Player me, int type, int score)
        {
            List<Player> ranked = Store.Ranked(type);
            Player best = ranked.Where(p => p != me).OrderBy(p => Math.Abs((long)p.Score(type) - score)).FirstOrDefault();
            if (best == null) return "-1";
            JsonData j = Friend(best, type);
            j["Rank"] = ranked.IndexOf(best) + 1;
            return j.ToJson();
        }

        static string RankInfo(Player me, Player other, int type)
        {
            List<Player> ranked = Store.Ranked(type);
            JsonData a = new JsonData();
            a["Rank"] = me == null ? 0 : ranked.IndexOf(me) + 1;
            JsonData b = new JsonData();
            b["Rank"] = other == null ? 0 : ranked.IndexOf(other) + 1;
            return Json(new[] { a, b });
        }

        /// <summary>The friend placed just above the player by the mode's score, or an empty list.</summary>
        static string FriendBefore(Player me, int type)
        {
            if (me == null) return "[]";
            Player next = me.Friends.Select(Store.Find).Where(p => p != null && p.Score(type) > me.Score(type))
                .OrderBy(p => p.Score(type)).FirstOrDefault();
            return next == null ? "[]" : Json(new[] { Friend(next, type) });
        }
    }
}
