/*
 * These tests run the hub against a local game server whose data sits in GameServer.Store:
 * registration and login, the day's refresh and sign-in, friends, help requests, mail, the admin
 * mail panel, flash ranks and challenges. The server is set up through Net, and every read or
 * write of the store from a test is made under lock(GameServer.Store), since requests are answered
 * while the test runs. Net.Until waits through Game.UntilAnswered so that real requests can
 * complete. Errors() builds the failure message from Host.Errors and the last twenty log lines.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using Debug = UnityEngine.Debug;

public class NetworkTests
{
    /// <summary>
    /// Skip keeps only the last 20 log lines: with 25 logged it skips 5, and with 5 logged Max
    /// gives 0 and nothing is skipped.
    /// </summary>
    static string Errors() { return string.Join("\n", Host.Errors.Select(e => e.ToString())) + "\n" + string.Join("\n", Debug.Logged.Skip(System.Math.Max(0, Debug.Logged.Count - 20))); }

    [Fact]
    public void ANewPlayerRegistersAndAKnownOneLogsIn()
    {
        // A fresh profile has no account: the hub registers one and keeps it.
        Net.Boot();
        // Net.Boot has already waited for registration, so the server holds a record for the hub's
        // PlayerID.
        Player me = Net.Me();
        // The password the server gave is the one the hub keeps for later logins.
        Assert.Equal(me.Password, (string)GlobalGameDate.loginPassWord);
        // The account id is saved in PlayerPrefs under "GlobalGameDate.PlayerID".
        Assert.Equal(me.Id, PlayerPrefs.GetString("GlobalGameDate.PlayerID", ""));

        // A saved account logs in at the next start, and its server values reach the hub.
        lock (GameServer.Store) me.Pro["MatchDemond"] = "3";
        Net.Restart();
        // session 1 is the logged-in state.
        Assert.True(Net.Until(() => Server_Player.session == 1 && GlobalGameDate.FightNum == 3), Errors());
        Assert.Equal(me.Id, (string)GlobalGameDate.PlayerID);

        // A password the server refuses leaves the player logged out, for the hub to try again.
        GlobalGameDate.loginPassWord = "wrong";
        // The wrong password is saved to the profile so that the next start uses it.
        GlobalGameDate.SavePlayer();
        Net.Restart();
        // session -1 is the state after the server refuses the login.
        Assert.True(Net.Until(() => Server_Player.session == -1), Errors());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ARestartedServerLogsThePlayerInAgainAndALaterDayBringsTheDaysRefreshAndSignIn()
    {
        GameGUIControler hub = Net.Boot();
        Player me = Net.Me();
        // The friend is made before the server stops, so its reload below must bring the
        // friendship back.
        Net.MakeFriends(hub, me, Net.AddPlayer("老朋友"));
        GlobalGameDate.PlayerName = "玩家"; // named, so the menu offers the sign-in rather than the new player's reward
        GlobalGameDate.SavePlayer();
        GlobalGameDate.TaskComplete[0] = 2; // a daily task already paid
        // TaskComplete[0] is saved as 2 so the test can tell whether a refresh redrew the tasks.
        GlobalGameDate.SaveTask();

        // The server's process ends and starts again: it reads its players back. The day of the
        // registration brings no refresh.
        GameServer.Stop();
        Scenes.StartServer();
        Net.Restart();
        // After reloading, the server logs the same account in, IsrefreshFlame is 2, and
        // FriendsList has 2 entries: the player and the one friend.
        Assert.True(Net.Until(() => Server_Player.session == 1 && Server_Player.IsrefreshFlame == 2 && Server_Player.FriendsList.Count == 2), Errors());
        Assert.Equal(me.Id, (string)GlobalGameDate.PlayerID);
        // Still 2: on the day of registration the daily tasks are not drawn anew.
        Assert.Equal(2, (int)GlobalGameDate.TaskComplete[0]);

        // The player last logged in and signed in yesterday: today's first login gets the day's
        // refresh (the daily tasks drawn anew, the online reward from its start), and the sign-in.
        lock (GameServer.Store) Net.Me().LastLogin = Net.Me().SignedIn = System.DateTime.Now.AddDays(-1);
        GlobalGameDate.iSigninCount = 1;
        GlobalGameDate.updateSignInDate = System.DateTime.Today.AddDays(-1).DayOfYear;
        GlobalGameDate.SaveSignIn();
        GlobalGameDate.OnlineTimeGetState[0] = 1;
        // The client side is made to match: one sign-in, dated the day of the year before today,
        // and the first online reward marked.
        GlobalGameDate.SaveOnlineTimeGetStateHandle(GlobalGameDate.OnlineTimeGetState);
        Net.Restart();
        // The server stores DayRefresh "0" once the day's refresh has been handled.
        Assert.True(Net.Until(() => Server_Player.IsrefreshFlame == 2 && Net.Me().Pro["DayRefresh"] == "0"), Errors());
        // The refresh sets both the paid task and the online reward state back to 0.
        Assert.Equal(new[] { 0, 0 }, new[] { (int)GlobalGameDate.TaskComplete[0], (int)GlobalGameDate.OnlineTimeGetState[0] });
        Assert.True(Game.Until(() => GameObject.Find("GameSignInNew") != null), Errors());
        Host.Step();
        Host.Click(GameObject.Find("GameSignInNew").GetComponent<GameSignInControler>().SignInButton);
        // Signing in raises the count from 1 to 2.
        Assert.True(Net.Until(() => GlobalGameDate.iSigninCount == 2), Errors());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheFriendListLoadsAFriendIsFoundAddedAndDeleted()
    {
        GameGUIControler hub = Net.Boot();
        Player me = Net.Me(), old = Net.AddPlayer("老朋友"), asker = Net.AddPlayer("新朋友");
        // Only the old friend is a friend; the asker sends a request later.
        Net.MakeFriends(hub, me, old);

        // The friend list shows every friend but the player.
        hub.ShowGameFriend();
        Host.Step();
        GameFriendControler friends = GameObject.Find("GameFriend").GetComponent<GameFriendControler>();
        // The player's own entry is in FriendsList but not among the rows, so only "老朋友" is
        // listed.
        Assert.Equal(new[] { "老朋友" }, Net.Rows<GameFriendItemControler>(friends.friendGrid).Select(r => r.nameLabel.text));

        // The add panel lists players the server recommends; one is asked.
        Host.Click(friends.addFriendButton);
        Host.Step();
        GameAddFriendControler add = GameObject.Find("GameAddFriend").GetComponent<GameAddFriendControler>();
        // The recommended players come from the server, so the test waits for at least one row.
        Assert.True(Net.Until(() => Net.Rows<GameAddFriendItem>(add.ItemTrans).Length > 0), Errors());
        Host.Step();
        GameAddFriendItem found = Net.Rows<GameAddFriendItem>(add.ItemTrans)[0];
        // The first recommended player is not already a friend.
        Assert.DoesNotContain(found.sHostID, me.Friends);
        Host.Click(found.AddListener);
        // The row's sprite changes to "tjhy-10a" once the request has gone out.
        Assert.True(Net.Until(() => found.AddSprite.spriteName == "tjhy-10a"), Errors());
        // The server stores the request as a pair of the asking id and the asked id.
        Assert.Contains(System.Tuple.Create(me.Id, found.sHostID), GameServer.Store.Requests);

        // A player who asked is added when the player reads the request in the mail box.
        Net.Post("RequestFriend.php", "UserID", asker.Id, "FriendName", me.Id);
        hub.ShowGameMail();
        Host.Step();
        Transform mails = GameObject.Find("GameMail").GetComponent<GameMailControler>().mailGrid;
        // The request arrives as the player's single mail row.
        Assert.True(Net.Until(() => Net.Rows<UILabel>(mails).Length == 1), Errors());
        Host.Click(Net.Rows<UILabel>(mails)[0]);
        // Reading it adds the asker: FriendsList then holds the player, the old friend and the
        // asker.
        Assert.True(Net.Until(() => Server_Player.FriendsList.Count == 3), Errors());

        // A friend is deleted on the delete panel, here and on the server.
        hub.ShowGameFriend();
        Host.Step();
        friends = GameObject.Find("GameFriend").GetComponent<GameFriendControler>();
        Host.Click(friends.delFriendButton);
        // Two frames pass before the delete panel is looked for.
        Host.Step(); Host.Step();
        GameFriendDeleteControler del = GameObject.Find("GameFriendDel").GetComponent<GameFriendDeleteControler>();
        Host.Click(Net.Rows<GameFriendItemControler>(del.friendGrid).First(r => r.nameLabel.text == "老朋友").itemButton);
        Host.Click(del.sureButton);
        // The deletion is checked on the server's side of the friendship.
        Assert.True(Net.Until(() => !me.Friends.Contains(old.Id)), Errors());
        Host.Click(del.exitButton);
        Host.Step(); Host.Step();
        // After the delete panel closes, the friend list shows only the asker.
        Assert.Equal(new[] { "新朋友" }, Net.Rows<GameFriendItemControler>(friends.friendGrid).Select(r => r.nameLabel.text));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFriendIsAskedForHelp()
    {
        GameGUIControler hub = Net.Boot();
        Player me = Net.Me(), friend = Net.AddPlayer("好朋友"), busy = Net.AddPlayer("忙人");
        // The busy player's mail box is filled to Store.MailBoxSize, so no further mail fits.
        lock (GameServer.Store) for (int i = 0; i < Store.MailBoxSize; i++) GameServer.Store.AddMail(busy.Id, "", "系统", 0, "信", "", 0, -1, 0);
        Net.MakeFriends(hub, me, friend, busy);
        GameObject panel = hub.CreateGUIPrefab(GameGUIControler.GAME_GET_FRIEND_HELP_LEVEL_LOCK);
        GameGetFriendHelpControler help = panel.GetComponent<GameGetFriendHelpControler>();
        help.gfhind = 1;
        // Two frames pass before the grid's rows are read.
        Host.Step(); Host.Step();
        GameGetFriendHelpItem[] items = Net.Rows<GameGetFriendHelpItem>(help.grid);
        GameGetFriendHelpItem item = items.Single(i => i.NickName.text == "好朋友"), full = items.Single(i => i.NickName.text == "忙人");
        Host.Click(item.AddFriendButton);
        // Both friends are chosen before Send: one can take mail and one cannot.
        Host.Click(full.AddFriendButton);
        Host.Click(help.SendButton);
        // The test waits until the reachable friend's icon changes to "GameEnergy_20" and a
        // message box is open.
        Assert.True(Net.Until(() => item.SelectIcon.spriteName == "GameEnergy_20" && Net.Dialog() != null), Errors());
        Mail asked = GameServer.Store.Mails.Single(m => m.playerid == friend.Id);
        // Exactly one mail reaches the friend, sent from the player with mail type 5.
        Assert.Equal(new object[] { me.Id, 5 }, new object[] { asked.from, asked.mailtype });
        // A friend whose mail box is full is not asked, and stays chosen for another try.
        Assert.Equal("对方邮箱已满，无法发送哦！", Net.Dialog().content.text);
        Assert.True(full.SelectIcon.gameObject.activeSelf);
        // The busy player's mail count stays exactly at the box size.
        Assert.Equal(Store.MailBoxSize, GameServer.Store.Mails.Count(m => m.playerid == busy.Id));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MailIsListedAndReadAndGivesWhatItCarries()
    {
        GameGUIControler hub = Net.Boot();
        Player me = Net.Me();
        lock (GameServer.Store)
        {
            // The first mail carries item 14 with 500 and a content text; the second carries
            // nothing.
            GameServer.Store.AddMail(me.Id, "", "系统", 0, "补偿", "银币500", 0, 14, 500);
            GameServer.Store.AddMail(me.Id, "", "系统", 0, "公告", "新版本", 0, -1, 0);
        }
        int silver = GlobalGameDate.Silver;
        hub.ShowGameMail();
        Host.Step();
        GameMailControler box = GameObject.Find("GameMail").GetComponent<GameMailControler>();
        // The list is read from the server, so the test waits until both rows are there.
        Assert.True(Net.Until(() => Net.Rows<UILabel>(box.mailGrid).Length == 2), Errors());
        // mailCount counts the mails not yet read.
        Assert.Equal(2, GlobalGameDate.mailCount);
        UILabel first = Net.Rows<UILabel>(box.mailGrid)[0];
        // An unread mail's row starts with "[新]".
        Assert.StartsWith("[新]补偿 - 系统", first.text);

        Host.Click(first);
        // The content label shows the mail's text in the same click.
        Assert.Equal("银币500", box.contentLabel.text);
        Assert.True(Net.Until(() => Net.Popup(box.gameObject) != null), Errors());
        // Reading sets the first mail's state on the server to 1; the other stays 0.
        Assert.Equal(new[] { 1, 0 }, GameServer.Store.Mails.Where(m => m.playerid == me.Id).Select(m => m.state));
        Assert.Equal(1, GlobalGameDate.mailCount);
        // The read mail's row has lost its "[新]" prefix.
        Assert.StartsWith("补偿", Net.Rows<UILabel>(box.mailGrid)[0].text);
        Host.Step();
        Host.Click(Net.Popup(box.gameObject).ExitButton);
        // The 500 is added only when the popup is left, and exactly once.
        Assert.Equal(silver + 500, (int)GlobalGameDate.Silver);
        // A mail already read only shows its text again.
        Host.Step();
        Host.Click(Net.Rows<UILabel>(box.mailGrid)[0]);
        // The condition never holds, so this waits 0.3 s in which a popup would have had time to
        // appear.
        Net.Until(() => false, 0.3f);
        Assert.Null(Net.Popup(box.gameObject));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheMailPanelSendsASystemMailAndAUserMailAndNothingWhileAFieldIsEmpty()
    {
        Net.Boot();
        Player one = Net.AddPlayer("甲"), two = Net.AddPlayer("乙");
        // The panel is created directly rather than through its scene.
        TetrisServer panel = Host.Create("TetrisServer", typeof(TetrisServer)).GetComponent<TetrisServer>();
        Host.Step();
        // Option "0" sends to every player, so the count below must equal the number of players on
        // the server.
        panel.SendOption.value = "0";
        panel.Title.value = "全服活动";
        panel.Content.value = "送银币";
        panel.ItemId.value = "14";
        panel.ItemCount.value = "100";
        Host.Click(panel.Sendok);
        Assert.True(Net.Until(() => Net.MailsTitled("全服活动").Count() == GameServer.Store.Players.Count), Errors());
        // The item count given on the panel becomes each mail's value.
        Assert.Equal(100, Net.MailsTitled("全服活动").First(m => m.playerid == one.Id).value);

        // Option "1" sends to one user; content and items are kept from the first send and only
        // the title changes.
        panel.SendOption.value = "1";
        panel.UserId.value = two.Id;
        panel.Title.value = "单人补偿";
        Host.Click(panel.Sendok);
        Assert.True(Net.Until(() => Net.MailsTitled("单人补偿").Any()), Errors());
        Assert.Equal(new[] { two.Id }, Net.MailsTitled("单人补偿").Select(m => m.playerid));

        int mails = GameServer.Store.Mails.Count;
        // With option 1 and no user id, Send does nothing.
        panel.UserId.value = "";
        Host.Click(panel.Sendok);
        panel.SendOption.value = "0";
        // With option 0 and empty content, Send does nothing either.
        panel.Content.value = "";
        Host.Click(panel.Sendok);
        Net.Until(() => false, 0.3f);
        // The mail count is the one from before the two empty sends.
        Assert.Equal(mails, GameServer.Store.Mails.Count);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheFlashRankAndTheWorldRankShowThePlayersPlaceAndARivalsRewardIsCollected()
    {
        GameGUIControler hub = Net.Boot();
        Player me = Net.Me(), ace = Net.AddPlayer("高手"), rookie = Net.AddPlayer("新手");
        // Three flash scores under the lock: 90000, 5000 for the player, 1000.
        lock (GameServer.Store) { ace.Flash = 90000; rookie.Flash = 1000; me.Flash = 5000; }
        Net.MakeFriends(hub, me, ace, rookie);
        GlobalGameDate.eou = 2; // the flash tutorial was played
        // era[0] is set to 5000, the same as the player's score on the server.
        GlobalGameDate.era[0] = 5000;
        hub.ShowGameFlashRank(0);
        Host.Step(); Host.Step();
        GameFlashRankControler rank = GameObject.Find("GameFlashRank").GetComponent<GameFlashRankControler>();

        // The rank of friends, then of the world: the player's row is marked at its place.
        Host.Click(rank.ࢴ);
        Host.Step(); Host.Step();
        GameFlashWorldRankControler world = GameObject.Find("GameFlashRankShowWorldRank").GetComponent<GameFlashWorldRankControler>();
        GameFlashWorldItem[] rows = Net.Rows<GameFlashWorldItem>(world.gridRoots[0].transform);
        // The friends' rank is ordered by score from the top: 90000, the player's 5000, then 1000.
        Assert.Equal(new[] { "高手", me.NickName, "新手" }, rows.Select(r => r.nameLabel.text));
        // Only the player's own row shows the self sprite.
        Assert.Equal(new[] { false, true, false }, rows.Select(r => r.selfSprite.gameObject.activeSelf));
        Host.Click(world.viewButtons[1]);
        Assert.True(Net.Until(() => Net.Rows<GameFlashWorldItem>(world.gridRoots[1].transform).Length > 0), Errors());
        // The player's place in the server's ranking for type 0, counted from 0.
        int place = GameServer.Store.Ranked(0).IndexOf(me);
        rows = Net.Rows<GameFlashWorldItem>(world.gridRoots[1].transform);
        Assert.True(rows[place].selfSprite.gameObject.activeSelf);
        // With scores ordered from the top, the rows scoring 5000 or more are the player's row and
        // those above it, so their number is place + 1.
        Assert.Equal(place + 1, rows.Count(r => r.friend.flash >= 5000));
        Host.Click(world.exitButton);
        Host.Step();

        // A friend chosen as a rival and beaten in a round gives its reward once.
        Host.Click(rank.addFriendButton);
        Host.Step(); Host.Step();
        GameFlashWorldRankSelectControler select = GameObject.Find("GameFlashRankShowWorld").GetComponent<GameFlashWorldRankSelectControler>();
        // The rival is chosen by name from the first list of the selection.
        GameFlashWorldRankSelectItem rival = Net.Rows<GameFlashWorldRankSelectItem>(select.UIParents[0].transform).First(r => r.UserName.text == "高手");
        Host.Click(rival.ButtonOnClickListener);
        Host.Click(select.SureBTOnClick);
        Host.Step(); Host.Step();
        GameFlashWorldRankSelectControler.CheckFlashRankGet(95000); // a round's score, as the round's end would report it
        // The friend rank is read again after the reported score.
        rank.UpdataFriendRank();
        Host.Step(); Host.Step();
        GameFlashRankItem row = Net.Rows<GameFlashRankItem>(rank.bzi.transform).First(r => r.nameLabel.text == "高手");
        // The reward shown on the beaten rival's row is 297.
        Assert.Equal("297", row.rewardLabel.text);
        int silver = GlobalGameDate.Silver;
        Host.Click(row.getButton);
        // A second click pays nothing more: the silver rises by 297 once.
        Host.Click(row.getButton);
        Assert.Equal(silver + 297, (int)GlobalGameDate.Silver);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AChallengeMatchesAnOpponentAndStartsTheRound()
    {
        GameGUIControler hub = Net.Boot();
        Player me = Net.Me(), near = Net.AddPlayer("对手"), far = Net.AddPlayer("大神");
        // near gets head 3 and scores 333300; far scores 900000.
        lock (GameServer.Store) { near.Flash = 333300; near.Head = 3; far.Flash = 900000; }
        // The player's 333333 is 33 from 333300 and 566667 from 900000, and the test expects the
        // near player as opponent.
        GlobalGameDate.era[0] = 333333;   // this week's match type is the flash (0, the server's default)
        GlobalGameDate.mapPage = 0;
        hub.ShowGameMap(true, false);
        Host.Step();
        GameMapControler map = GameObject.Find("GameMap").GetComponent<GameMapControler>();
        Host.Click(map.fightButton);
        Host.Step();
        GameChallengeMatchControler match = GameObject.Find("GameChallengeMatching").GetComponent<GameChallengeMatchControler>();
        // Matching can take long, so up to 20 s is allowed until Start shows and the player's own
        // place, counted from 1, is shown.
        Assert.True(Net.Until(() => match.StartButton.gameObject.activeSelf && match.MyRank.text.Contains(GameServer.Store.Ranked(0).IndexOf(me) + 1 + "位"), 20f), Errors());
        Assert.Equal("对手", match.FriendName.text);
        Assert.Equal("GameSet_Head3", match.FriendHeadIcon.spriteName);
        Assert.Equal("333300分", match.FriendScore.text);
        // The opponent's place is shown from 1 as well.
        Assert.Equal("对方排名" + (GameServer.Store.Ranked(0).IndexOf(near) + 1) + "位", match.FriendRank.text);

        Host.Click(match.StartButton);
        Assert.True(Net.Until(() => GameObject.Find("GameReadyStart") != null), Errors());
        // The ready screen keeps the map it was started from.
        Assert.Same(map, GameObject.Find("GameReadyStart").GetComponent<GameReadyControler>().gameMapControler);
        // The matched opponent is kept in GameRankControler.ChallengeWinFriend for the round.
        Assert.Equal(333300, GameRankControler.ChallengeWinFriend.flash);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AWonChallengesResultIsSentAndBothPlacesShown()
    {
        GameGUIControler hub = Net.Boot();
        Player me = Net.Me(), rival = Net.AddPlayer("对手");
        lock (GameServer.Store) { rival.Flash = 5200; me.Flash = 7000; }
        GlobalGameDate.ChallengeModeType = 1;
        GlobalGameDate._ScoreNum = 70000;
        GlobalGameDate._RemovalNum = 31;
        // The state a won challenge leaves behind: the rival with place 9, and both win flags set.
        GameRankControler.ChallengeWinFriend = new MyFriends { userid = rival.Id, playername = "对手", Rank = 9 };
        GameRankControler.IsChallengeWinFriend = true;
        GameRankControler.IsChallengeWin = true;
        hub.CreateGUIPrefab(GameGUIControler.GAME_CHALLENGE_PASS); // the round's end
        GameChallangeWinControler win = hub.CreateGUIPrefab(GameGUIControler.GAME_CHALLENGE_WIN).GetComponent<GameChallangeWinControler>();
        Host.Step();
        // The win screen sends the round's result; the test waits until the server stores
        // Count_Line.
        Assert.True(Net.Until(() => GameServer.Store.Find(me.Id).Pro.ContainsKey("Count_Line")), Errors());
        // The score is stored as "7" and the removed lines as "31".
        Assert.Equal(new[] { "7", "31" }, new[] { me.Pro["Count_Score"], me.Pro["Count_Line"] });
        // Sending clears the win flag, so the result is not sent twice.
        Assert.False(GameRankControler.IsChallengeWin);
        List<Player> ranked = GameServer.Store.Ranked(0);
        // The rival's new place is shown as text, counted from 1.
        Assert.True(Net.Until(() => win.FriendRank.text == (ranked.IndexOf(rival) + 1).ToString()), Errors());
        // The player's own place is shown as a number, counted from 1.
        Assert.Equal(ranked.IndexOf(me) + 1, win.MyRank.number);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheAddFriendPanelRefusesABadAccountThePlayersOwnAnUnknownOneAndASecondRequest()
    {
        GameGUIControler hub = Net.Boot();
        Player me = Net.Me(), other = Net.AddPlayer("路人");
        GameAddFriendControler add = hub.ShowGameAddFriend().GetComponent<GameAddFriendControler>();
        Host.Step();
        // Each attempt types an account, clicks send and answers the message box, returning its
        // text.
        System.Func<string, string> answer = account =>
        {
            add.name.value = account;
            Host.Click(add.SendListener);
            return Net.Answer();
        };
        // A five digit account is refused for its length.
        Assert.Equal("请输入12位游戏账号", answer("12345"));
        Assert.Equal("无法添加自己为好友哦！", answer(me.Id));
        Assert.Equal("该玩家不存在，请检查账号输入是否正确！", answer("999999999999"));
        Assert.Equal("已成功发送好友请求！", answer(other.Id));
        // Asking the same player again is refused while the first request waits.
        Assert.Equal("无法重新申请，请等待对方回复！", answer(other.Id));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AChallengeThatFindsNoServerSaysSoAndGoesBackToTheMap()
    {
        GameGUIControler hub = Net.Boot();
        GlobalGameDate.mapPage = 0;
        hub.ShowGameMap(true, false);
        Host.Step();
        GameMapControler map = GameObject.Find("GameMap").GetComponent<GameMapControler>();
        Host.Click(map.fightButton);
        Host.Step();
        GameChallengeMatchControler match = GameObject.Find("GameChallengeMatching").GetComponent<GameChallengeMatchControler>();
        // The match server's address is sent to a local port where nothing listens.
        WWW.MapAddress("203.0.113.10:8012", "127.0.0.1:9"); // nothing answers there
        try
        {
            Assert.True(Net.Until(() => Net.Dialog() != null), Errors());
        }
        finally { Scenes.StartServer(); }
        // Start never shows when no opponent could be matched.
        Assert.False(match.StartButton.gameObject.activeSelf);
        Assert.Equal("服务器异常，请稍后再试，哼哧哼哧~~", Net.Answer());
        Host.Step();
        // Answering the message box closes the matching screen as well.
        Assert.Null(GameObject.Find("GameChallengeMatching"));
        Assert.Empty(Host.Errors);
    }
}

/// <summary>Frames that leave the stand-in server time to answer: the requests are real HTTP.</summary>
static class Net
{
    public static GameGUIControler Boot()
    {
        // Game.Boot has returned, but the hub's network start may still be running.
        GameGUIControler hub = Game.Boot();
        // The hub's start registers the new player and reads the friends: let it end first.
        int workers, ports;
        // Booting is done once the player is logged in and the friends have been read for its id.
        bool started = Until(() => Server_Player.session == 1 && Server_Player.GetMyFriends((string)GlobalGameDate.PlayerID) != null);
        System.Threading.ThreadPool.GetAvailableThreads(out workers, out ports);
        // On failure the message gives the server URL, the session state and the free pool
        // threads.
        Assert.True(started, "URL '" + Server_Player.URL + "' session " + Server_Player.session + ", free pool threads " + workers);
        return hub;
    }

    /// <summary>The server's record of the player the hub registered.</summary>
    public static Player Me()
    {
        // The record is looked up under the lock by the id the hub keeps.
        lock (GameServer.Store) return GameServer.Store.Find((string)GlobalGameDate.PlayerID);
    }

    /// <summary>The program starts again on the data it saved, as far as the hub's menu.</summary>
    public static GameGUIControler Restart()
    {
        // The saved profile is kept and the scenes are registered again before Scenes.First loads.
        Fresh.Restart();
        Scenes.Register();
        Host.LoadScene(Scenes.First);
        // As in BootToHub, up to 30 s are allowed to reach "uiscene".
        Assert.True(Game.Until(() => Host.SceneName == "uiscene", 30f));
        Host.Step();
        return GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
    }

    /// <summary>Makes the two friends on the server and reads the player's friends again.</summary>
    public static void MakeFriends(GameGUIControler hub, Player me, params Player[] friends)
    {
        // Each friendship is added on both sides, the player's and the friend's.
        lock (GameServer.Store) foreach (Player f in friends) { me.Friends.Add(f.Id); f.Friends.Add(me.Id); }
        // The friends are read through a coroutine on the hub, as the game reads them.
        hub.StartCoroutine(Server_Player.GetFriends());
        // FriendsList holds the player as well, so it must have one entry more than the player's
        // friends.
        Assert.True(Until(() => Server_Player.FriendsList.Count == me.Friends.Count + 1));
    }

    public static Player AddPlayer(string name)
    {
        lock (GameServer.Store) return GameServer.Store.AddPlayer(name);
    }

    /// <summary>Another player's client: posts the fields to a page of the server.</summary>
    public static string Post(string page, params string[] fields)
    {
        var form = new System.Collections.Specialized.NameValueCollection();
        // Fields go in name and value pairs; with five fields, i takes 0 and 2 and the fifth field
        // is dropped.
        for (int i = 0; i + 1 < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
        using (var client = new System.Net.WebClient())
            return System.Text.Encoding.UTF8.GetString(client.UploadValues("http://" + GameServer.Address + "/MyTetris/" + page, form));
    }

    /// <summary>The message box open now (the hub shows one at a time).</summary>
    public static DialogText Dialog()
    {
        // Only an active box that has a content label counts; inactive or content-less DialogText
        // objects are skipped.
        return Object.FindObjectsOfType(typeof(DialogText)).Cast<DialogText>().FirstOrDefault(d => d.content != null && d.gameObject.activeInHierarchy);
    }

    /// <summary>Waits for a message box, answers yes and returns its text.</summary>
    public static string Answer()
    {
        Assert.True(Until(() => Dialog() != null));
        // A frame passes before the box is read and answered, and another after the click so it
        // can close.
        Host.Step();
        DialogText dialog = Dialog();
        string text = dialog.content.text;
        Host.Click(dialog.btnYes);
        Host.Step();
        return text;
    }

    /// <summary>The reward popup that gives its buttons back to the given screen.</summary>
    public static GameGoodsLockOKControler Popup(GameObject owner)
    {
        // Several popups may exist; the one whose LockOKObj is the given screen is chosen.
        return Object.FindObjectsOfType(typeof(GameGoodsLockOKControler)).Cast<GameGoodsLockOKControler>().FirstOrDefault(p => p.LockOKObj == owner);
    }

    public static Mail[] MailsTitled(string title)
    {
        lock (GameServer.Store) return GameServer.Store.Mails.Where(m => m.title == title).ToArray();
    }

    /// <summary>The rows a list made under its grid, in order.</summary>
    public static T[] Rows<T>(Transform grid) where T : Component
    {
        // GetComponentsInChildren returns the rows in the order they sit under the grid.
        return grid.GetComponentsInChildren<T>().ToArray();
    }

    /// <summary>
    /// The limit is in seconds of wall time, 10 unless given.
    /// </summary>
    public static bool Until(System.Func<bool> condition, float wallSeconds = 10f) { return Game.UntilAnswered(condition, wallSeconds); }
}
