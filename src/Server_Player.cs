using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The game's side of its server: every request goes over WWW to the pages under URL, and the
/// answers are read into GlobalGameDate and the friend, mail and rank lists that the screens show.
/// The coroutines run on the script that starts them; each one waits while Get_MyIP is still
/// looking for the server (GameGUIControler.cntCheaterError == NetWorkCheckIng).
/// </summary>
public static class Server_Player
{
    /// <summary>The game server as the code names it; a host setting maps it onto this machine.</summary>
    private const string ServerHost = "http://203.0.113.10:8012/MyTetris/";

    /// <summary>The server's pages; empty until Get_MyIP has reached the server.</summary>
    public static string URL = string.Empty;

    // Pages under URL.
    public const string GetIP = "GetIP.php";
    public const string Regist = "Regist.php";
    public const string Login = "Login.php";
    public const string GetProPage = "GetPro.php";
    public const string UpdateDatePage = "UpdateDate.php";
    public const string UpdatePlayerPage = "UpdatePlayer.php";
    public const string GetFriendsPage = "GetFriends.php";
    public const string DeleteFriendPage = "DeleteFriend.php";
    public const string GetMailsPage = "GetMails.php";
    public const string ReadMailPage = "ReadMail.php";
    public const string CheckGiftPage = "CheckGift.php";
    public const string CheckUpdatePage = "CheckUpdate.php";
    public const string SIGNIN = "SignIn.php";
    public const string SendMail = "SendMail.php";
    public const string Server_requestFriend = "RequestFriend.php";
    public const string Server_requestRecommendFriend = "RecommendFriend.php";
    public const string B_RankGetworldRank = "GetWorldRank.php";
    public const string R_GetRankInfo = "GetRankInfo.php";
    public const string R_GetChallengeFriend = "GetChallengeFriend.php";
    public const string getFriendBeforeWeekRank = "GetFriendBeforeWeekRank.php";

    /// <summary>0 before the first answer, 1 once logged in, -1 when register or login failed
    /// (GameGUIControler then tries again).</summary>
    public static int session = 0;

    /// <summary>True once the sign-in page has answered.</summary>
    public static bool g_IsOffLine = false;

    /// <summary>Seconds a challenge search may take before it is given up.</summary>
    public static float FriendDataTimer = 10f;

    /// <summary>The player's friends, the player included, as GetFriends last read them.</summary>
    public static List<MyFriends> FriendsList = new List<MyFriends>();

    /// <summary>Players the server recommends as new friends (GameAddFriendControler fills it).</summary>
    public static List<MyFriends> friendlist = new List<MyFriends>();

    /// <summary>The top three of the world rank for the notice; level holds the place, 0 first.</summary>
    public static List<MyFriends> cesuiper = new List<MyFriends>();

    /// <summary>The player's mails as GetMails last read them.</summary>
    public static List<MyMail> MailList = new List<MyMail>();

    /// <summary>The values GetPro asked for, in the order of its keys.</summary>
    public static List<string> mRefreshDayStrList = new List<string>();

    /// <summary>1 when GetPro has read new values that GameGUIControler has not applied yet, 2 after.</summary>
    public static int IsrefreshFlame = 0;

    private static IEnumerator WaitServer()
    {
        while (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(URL) && GameGUIControler.cntCheaterError == GameGUIControler.NetWorkCheckIng)
        {
            yield return new WaitForSeconds(1f);
        }
    }

    private static IEnumerator WaitUser()
    {
        while (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID) && session >= 0)
        {
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>Asks the server for this machine's address; an answer means the server is there,
    /// so URL is set. Either way the check ends, and GameGUIControler starts another while URL is empty.</summary>
    public static IEnumerator Get_MyIP(MonoBehaviour owner = null)
    {
        WWW www = new WWW(ServerHost + GetIP);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("Get_MyIP " + www.error);
            // A pause before the check ends, so that the next one does not follow at once.
            yield return new WaitForSeconds(5f);
        }
        else
        {
            URL = ServerHost;
            Debug.Log("Get_MyIP " + CTools.GetStringNoLinefeed(www.text) + (owner != null ? " for " + owner.name : string.Empty));
        }
        GameGUIControler.cntCheaterError = 0;
    }

    /// <summary>Registers a new player for the script that runs it; the answer is "account,password".</summary>
    public static IEnumerator Player_Regist(MonoBehaviour owner)
    {
        yield return WaitServer();
        WWWForm form = new WWWForm();
        form.AddField("NickName", GlobalGameDate.PlayerName ?? string.Empty);
        form.AddField("UserHead", GlobalGameDate.PlayerHead.ToString());
        form.AddField("Sex", GlobalGameDate.SexNumberStr.ToString());
        WWW www = new WWW(URL + Regist, form);
        yield return www;
        string[] answer = www.error == null ? CTools.GetStringNoLinefeed(www.text).Split(',') : new string[0];
        if (answer.Length < 2 || string.IsNullOrEmpty(answer[0]))
        {
            Debug.Log("Player_Regist from " + owner.name + ": " + (www.error ?? www.text));
            session = -1;
            yield break;
        }
        GlobalGameDate.PlayerID = answer[0];
        GlobalGameDate.loginPassWord = answer[1];
        GlobalGameDate.SavePlayer();
        Player_LoginOK();
    }

    /// <summary>Logs the saved player in; the answer is 1 when account and password match.</summary>
    public static IEnumerator Player_Login()
    {
        yield return WaitServer();
        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        form.AddField("UserPassWord", (string)GlobalGameDate.loginPassWord ?? string.Empty);
        WWW www = new WWW(URL + Login, form);
        yield return www;
        if (www.error == null && CTools.GetStringNoLinefeed(www.text) == "1")
        {
            Player_LoginOK();
        }
        else
        {
            Debug.Log("Player_Login " + (www.error ?? www.text));
            session = -1;
        }
    }

    /// <summary>What follows a register or a login that the server accepted.</summary>
    public static void Player_LoginOK()
    {
        session = 1;
        Debug.Log("Player_LoginOK " + (string)GlobalGameDate.PlayerID);
        if (!string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
        {
            SetPlayerTDGAAccount();
            SetGenderTDGAAccount();
        }
    }

    /// <summary>Reads the player's server values named by keys into mRefreshDayStrList (same
    /// order), and the world's top three into cesuiper.</summary>
    public static IEnumerator GetPro(List<string> keys)
    {
        yield return WaitServer();
        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        form.AddField("Keys", string.Join(",", keys.ToArray()));
        WWW www = new WWW(URL + GetProPage, form);
        yield return www;
        if (www.error != null || string.IsNullOrEmpty(www.text))
        {
            Debug.Log("GetPro " + www.error);
            yield break;
        }
        JsonData json = JsonMapper.ToObject(www.text);
        mRefreshDayStrList.Clear();
        JsonData values = json["values"];
        for (int i = 0; i < values.Count; i++)
        {
            mRefreshDayStrList.Add(values[i].ToString());
        }
        cesuiper.Clear();
        JsonData top = json["top"];
        for (int i = 0; i < top.Count; i++)
        {
            MyFriends f = ReadFriend(top[i]);
            f.level = i;
            cesuiper.Add(f);
        }
        IsrefreshFlame = 1;
    }

    /// <summary>Sends an update that the caller built (the server runs it on the player's row).</summary>
    public static IEnumerator UpdateGameDate(string sql)
    {
        yield return WaitServer();
        WWWForm form = new WWWForm();
        form.AddField("sql", sql);
        WWW www = new WWW(URL + UpdateDatePage, form);
        yield return www;
        Debug.Log("UpdateGameDate " + (www.error ?? www.text));
    }

    /// <summary>Sends the player's name, head, level and best scores.</summary>
    public static IEnumerator UpdatePlayerDate()
    {
        yield return WaitServer();
        if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
        {
            yield break;
        }
        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        form.AddField("NickName", GlobalGameDate.PlayerName ?? string.Empty);
        form.AddField("UserHead", GlobalGameDate.PlayerHead.ToString());
        form.AddField("Sex", GlobalGameDate.SexNumberStr.ToString());
        form.AddField("HeroLevel", GlobalGameDate._MyRank.ToString());
        form.AddField("Flash", ((int)GlobalGameDate.era[0]).ToString());
        form.AddField("Classics", ((int)GlobalGameDate.PlayerScoreClassics).ToString());
        form.AddField("Quick", ((int)GlobalGameDate.PlayerScoreQuick).ToString());
        WWW www = new WWW(URL + UpdatePlayerPage, form);
        yield return www;
        Debug.Log("UpdatePlayerDate " + (www.error ?? www.text));
    }

    /// <summary>Reads the player's friends (the player among them) into FriendsList.</summary>
    public static IEnumerator GetFriends()
    {
        yield return WaitServer();
        // A new player has no account until Player_Regist is answered.
        yield return WaitUser();
        if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
        {
            yield break;
        }
        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        WWW www = new WWW(URL + GetFriendsPage, form);
        yield return www;
        if (www.error != null || string.IsNullOrEmpty(www.text))
        {
            Debug.Log("GetFriends " + www.error);
            yield break;
        }
        JsonData json = JsonMapper.ToObject(www.text);
        if (json.IsArray)
        {
            FriendsList.Clear();
            for (int i = 0; i < json.Count; i++)
            {
                FriendsList.Add(ReadFriend(json[i]));
            }
        }
    }

    /// <summary>Sends a friend request for the account typed in the add-friend panel and tells the
    /// panel how it went.</summary>
    public static IEnumerator requestFriend(GameAddFriendControler panel, string account)
    {
        yield return WaitServer();
        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        form.AddField("FriendName", account);
        WWW www = new WWW(URL + Server_requestFriend, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            panel.SendError("需要联网的哦,哼哧哼哧~~");
            yield break;
        }
        int code;
        if (!int.TryParse(CTools.GetStringNoLinefeed(www.text), out code))
        {
            code = 0;
        }
        switch (code)
        {
            case 1:
                panel.SendOK();
                break;
            case -1:
                panel.SendError("无法重新申请，请等待对方回复！");
                break;
            case -2:
                panel.SendError("该玩家不存在，请检查账号输入是否正确！");
                break;
            case -3:
                panel.SendError("该玩家已经是您的好友，不需要再次添加！");
                break;
            case -100:
                panel.SendError("您的好友已达上限，无法再添加了哦！");
                break;
            case -101:
                panel.SendError("对方好友已达上限，无法再添加了哦！");
                break;
            default:
                panel.SendError("发送失败，请稍后再试！");
                break;
        }
    }

    /// <summary>Ends the friendship with the given account on the server.</summary>
    public static IEnumerator deleteFriend(string friendId)
    {
        yield return WaitServer();
        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        form.AddField("FriendID", friendId);
        WWW www = new WWW(URL + DeleteFriendPage, form);
        yield return www;
        Debug.Log("deleteFriend " + (www.error ?? www.text));
    }

    /// <summary>Reads the player's mails into MailList and counts the unread ones.</summary>
    public static IEnumerator GetMails()
    {
        yield return WaitServer();
        if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
        {
            yield break;
        }
        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        WWW www = new WWW(URL + GetMailsPage, form);
        yield return www;
        if (www.error != null || string.IsNullOrEmpty(www.text))
        {
            Debug.Log("GetMails " + www.error);
            yield break;
        }
        JsonData json = JsonMapper.ToObject(www.text);
        if (!json.IsArray)
        {
            yield break;
        }
        MailList.Clear();
        int unread = 0;
        for (int i = 0; i < json.Count; i++)
        {
            JsonData m = json[i];
            MyMail mail = new MyMail();
            mail.id = Int(m, "id");
            mail.playerid = Text(m, "playerid");
            mail.title = Text(m, "title");
            mail.mailtype = Int(m, "mailtype");
            mail.itemid = Int(m, "itemid");
            mail.state = Int(m, "state");
            mail.senddate = Text(m, "senddate");
            mail.content = Text(m, "content");
            mail.value = Int(m, "value");
            mail.sendertype = Int(m, "sendertype");
            mail.sendername = Text(m, "sendername");
            MailList.Add(mail);
            if (mail.state == 0)
            {
                unread++;
            }
        }
        GlobalGameDate.mailCount = unread;
    }

    /// <summary>Marks a mail read on the server (a friend request mail is accepted by reading it).</summary>
    public static IEnumerator ReadMail(MyMail mail)
    {
        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        form.AddField("MailID", mail.id.ToString());
        WWW www = new WWW(URL + ReadMailPage, form);
        yield return www;
        if (www.error == null && CTools.GetStringNoLinefeed(www.text) == "1" && mail.state == 0)
        {
            mail.state = 1;
            if (GlobalGameDate.mailCount > 0)
            {
                GlobalGameDate.mailCount--;
            }
        }
        Debug.Log("ReadMail " + (www.error ?? www.text));
    }

    /// <summary>Asks whether the server holds a gift for the player (GlobalGameDate.Existgift).</summary>
    public static IEnumerator CheckGameGift()
    {
        yield return WaitServer();
        yield return WaitUser();
        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        WWW www = new WWW(URL + CheckGiftPage, form);
        yield return www;
        if (www.error == null)
        {
            GlobalGameDate.Existgift = CTools.GetStringNoLinefeed(www.text) == "1";
        }
    }

    /// <summary>Sends the game's version; an answer other than 0 is the page of a newer one, which
    /// the main menu then offers.</summary>
    public static IEnumerator CheckGameUpdate()
    {
        yield return WaitServer();
        WWWForm form = new WWWForm();
        form.AddField("Version", (MiPayControler.instence != null ? MiPayControler.instence.getVersionCode() : 0).ToString());
        WWW www = new WWW(URL + CheckUpdatePage, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("CheckGameUpdate " + www.error);
            yield break;
        }
        string answer = CTools.GetStringNoLinefeed(www.text);
        if (!string.IsNullOrEmpty(answer) && answer != "0")
        {
            GameUpdateControler.Updateurl = answer;
            GameMainMenuControler.isShowUpdate = true;
        }
    }

    /// <summary>The friend with the given account, or null.</summary>
    public static MyFriends GetMyFriends(string userId)
    {
        for (int i = 0; i < FriendsList.Count; i++)
        {
            if (FriendsList[i].userid.Equals(userId))
            {
                return FriendsList[i];
            }
        }
        return null;
    }

    /// <summary>The entry of list with the given account; a new entry of that account when the
    /// list has none (e.g. before the friends were read).</summary>
    public static MyFriends GetFriendsExist(List<MyFriends> list, string userId)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].userid.Equals(userId))
            {
                return list[i];
            }
        }
        MyFriends friend = new MyFriends();
        friend.userid = userId ?? string.Empty;
        return friend;
    }

    /// <summary>Index of the account in FriendsList as it is sorted now, or -1.</summary>
    public static int GetMyFriendsRankId(string userId)
    {
        for (int i = 0; i < FriendsList.Count; i++)
        {
            if (FriendsList[i].userid.Equals(userId))
            {
                return i;
            }
        }
        return -1;
    }

    public static void SetPlayerTDGAAccount()
    {
        GameTalkingData.getInstance().SetAccount((string)GlobalGameDate.PlayerID);
        GameTalkingData.getInstance().SetAccountName(GlobalGameDate.PlayerName);
        GameTalkingData.getInstance().SetAccountType(AccountType.REGISTERED);
        GameTalkingData.getInstance().SetLevel(GlobalGameDate._MyRank);
    }

    /// <summary>GameInitNameControler keeps 0 for a man and 1 for a woman.</summary>
    public static void SetGenderTDGAAccount()
    {
        GameTalkingData.getInstance().SetGender(GlobalGameDate.SexNumberStr == 1 ? Gender.FEMALE : Gender.MALE);
    }

    /// <summary>A player as the friend and rank pages send one.</summary>
    private static MyFriends ReadFriend(JsonData j)
    {
        MyFriends f = new MyFriends();
        f.userid = Text(j, "UserID");
        f.playername = Text(j, "NickName");
        f.UserHead = Int(j, "UserHead");
        f.herolevel = Int(j, "HeroLevel");
        f.level = Int(j, "Level");
        f.star = Int(j, "Star");
        f.honors = Int(j, "Honors");
        f.flash = Int(j, "Flash");
        f.classics = Int(j, "Classics");
        f.quick = Int(j, "Quick");
        f.signature = Text(j, "signature");
        for (int i = 0; i < f.PK_Combo.Length; i++)
        {
            f.PK_Combo[i] = Int(j, "Combo");
            f.PK_Line[i] = Int(j, "Line");
            f.PK_Speed[i] = Int(j, "Speed");
        }
        f.Rank = Int(j, "Rank");
        return f;
    }

    private static int Int(JsonData j, string key)
    {
        int v;
        return j.Keys.Contains(key) && j[key] != null && int.TryParse(j[key].ToString(), out v) ? v : 0;
    }

    private static string Text(JsonData j, string key)
    {
        return j.Keys.Contains(key) && j[key] != null ? j[key].ToString() : string.Empty;
    }
}
