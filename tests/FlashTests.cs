using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The flash (闪电战) from the main menu's flash button: its lock, its teaching round, its rank
/// screen, a round and its end; and the map's fight button through a match to the challenge's
/// end screens.
/// </summary>
public class FlashTests
{
    /// <summary>The main menu of a named player who signed in today, once the hub has registered
    /// the player and read the friends.</summary>
    static GameMainMeun Menu()
    {
        Game.Boot();
        GlobalGameDate.PlayerName = "勇士";        // named and signed in today: no popup takes the menu
        GlobalGameDate.SavePlayer();
        GlobalGameDate.bIsSignInToday = false;
        GlobalGameDate.SaveSignDataHandle();
        Assert.True(Net.Until(() => Server_Player.session == 1 && Server_Player.GetMyFriends((string)GlobalGameDate.PlayerID) != null));
        return GameObject.Find("GameMainMeun").GetComponent<GameMainMeun>();
    }

    static void PassLevels(int count)
    {
        for (int i = 0; i < count; i++) GlobalGameDate.array_LevelStarCount[i] = 3;
    }

    static T Find<T>(string name) where T : Component
    {
        GameObject g = GameObject.Find(name);
        return g == null ? null : g.GetComponent<T>();
    }

    /// <summary>Waits for the round to start, plays it to its last half second of time and on
    /// to its pass screen; returns the pass screen once its opening clip has played.</summary>
    static GameChallengePass PlayToTheEnd(System.Action<GameRunControler> play = null)
    {
        GameRunControler run = null;
        Assert.True(Game.Until(() => (run = Object.FindObjectOfType<GameRunControler>()) != null && run.gameManager != null && run.gameManager.showSpeed > 1f, 10f), Errors());
        if (play != null) play(run);
        run.gameManager.showSpeed = run.gameManager.showType - 0.5f;
        Assert.True(Game.Until(() => Find<GameChallengePass>("GameChallengePass") != null, 20f), Errors());
        GameChallengePass pass = Find<GameChallengePass>("GameChallengePass");
        Assert.Same(run, pass.GameRun);
        Host.Run(1.2f);
        return pass;
    }

    static string Errors() { return string.Join("\n", Host.Errors.Select(e => e.ToString())); }

    [Fact]
    public void TheFlashOpensAfterLevelTenAndItsTeachingRoundPlaysOnceBackToTheRank()
    {
        GameMainMeun menu = Menu();
        PassLevels(9);
        Host.Click(menu.FlashButton);
        DialogText notice = Find<DialogText>("GameShowTitle");
        Assert.Equal("闪电战将在闯关模式第10关之后开启，加油哦~~", notice.content.text);
        Host.Step();
        Host.Click(notice.btnYes);
        Host.Step();

        PassLevels(10);
        GlobalGameDate.eny = 160;        // as the ready screen's first start leaves it
        Host.Click(menu.FlashButton);
        // The first visit starts the teaching round at once, on the flash-teach level. Its
        // teaching opens once the first piece is down; a tap once its text is up ends it.
        Assert.True(Game.Until(() => GameObject.Find("InitLevelFlashTeach(Clone)") != null, 5f), Errors());
        Assert.Equal(1, GlobalGameDate.eos);
        int energy = GlobalGameDate.ࡢ = 30;
        Host.Click(PlayToTheEnd(run =>
        {
            GameTileTeachControler dialog = null;
            Assert.True(Game.Until(() => (dialog = Object.FindObjectOfType<GameTileTeachControler>()) != null && dialog.showLabel.gameObject.activeSelf, 30f), Errors());
            Assert.Equal("GameTeachLevelFlash", dialog.name);
            TeachTests.Tap();
            Assert.True(Game.Until(() => GlobalGameDate.ࡔ == 125, 5f));
            Assert.Equal(1, GlobalGameDate.ࢴ);
            Host.Step();
            Assert.Null(Object.FindObjectOfType<GameTileTeachControler>());
        }).Listener_Once);

        Assert.True(Game.Until(() => Find<GameFlashRankControler>("GameFlashRank") != null, 5f), Errors());
        Host.Step();
        Assert.Null(Object.FindObjectOfType<GameRunControler>());
        Assert.Equal(1, GameFlashRankControler.ࡁ);       // back on the goods view, energy given back
        Assert.Equal(energy + 2, (int)GlobalGameDate.ࡢ);
        GameChallangeWinControler ranking = Find<GameChallangeWinControler>("GameChallengeWin(Clone)");
        Host.Click(ranking.ExitButton);
        Host.Step();
        Assert.Null(GameObject.Find("GameChallengeWin(Clone)"));

        // The next visit, after a restart too, has no teaching round.
        GameGUIControler hub = Net.Restart();
        Assert.Equal(125, GlobalGameDate.ࡔ);
        Host.Step();
        Host.Click(Find<GameMainMeun>("GameMainMeun").FlashButton);
        Game.Until(() => false, 2f);
        Assert.Equal(GameGUIControler.GAME_FLASH_RANK, hub.gameCurGUI);
        Assert.Null(GameObject.Find("GameLoad"));
        Assert.Equal(0, GameFlashRankControler.ࡁ);
        Assert.Empty(Host.Errors);
    }

    /// <summary>The flash rank's start, the teaching round behind, in the given control mode.</summary>
    static void StartAtTheRank(int control)
    {
        GameMainMeun menu = Menu();
        PassLevels(10);
        GlobalGameDate.eou = 2;          // the teaching round was played, its teaching run
        GlobalGameDate.ࡔ = 125;
        GlobalGameDate.ࢴ = 1;
        GlobalGameDate.ࢪ = control;
        GlobalGameDate.SelectMyFriendList[0] = "100000000999";   // a rival chosen before, at 1 point
        GlobalGameDate.SelectMyFriendNameList[0] = "对手";
        GlobalGameDate.SelectMyFriendScoreList[0] = 1;
        Host.Click(menu.FlashButton);
        Host.Step(); Host.Step();
        GameFlashRankControler rank = Find<GameFlashRankControler>("GameFlashRank");
        Host.Click(rank.bza);
        Host.Click(rank.bzb);           // no goods taken: the tip first, then the start
        Net.Answer();
        Assert.True(Host.Click(rank.bzb));
        Assert.Single(Object.FindObjectsOfType(typeof(MoveObject)));
    }

    [Fact]
    public void AFlashRoundStartedFromTheGoodsViewCountsItsScoreBackAtTheRank()
    {
        StartAtTheRank(1);               // the keys' control mode
        GameChallengePass pass = PlayToTheEnd(run =>
        {
            PlayTests.ClearARow(run);
            Assert.True(Game.Until(() => run.gameManager.showScore > 0, 10f));
        });
        int score = pass.GameRun.gameManager.showScore;
        Assert.Equal(38, (int)GlobalGameDate.ࡢ);   // the round cost 2 energy
        Assert.Equal(score, pass._NumberShow[0].GetNum());
        Host.Click(pass.Listener_Once);

        Assert.True(Game.Until(() => Find<GameFlashRankControler>("GameFlashRank") != null, 5f), Errors());
        Host.Step(); Host.Step();
        Assert.Equal(score, (int)GlobalGameDate.era[0]);
        Assert.Equal(score.ToString(), Find<GameFlashRankControler>("GameFlashRank").bestScoreLabel.text);
        Assert.Equal(1, (int)GlobalGameDate.FlashSelectMyFriendState[0]);   // the rival's reward is due
        Assert.True(Net.Until(() => { lock (GameServer.Store) return Net.Me().Flash == score; }), Errors());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void InATouchFlashRoundTheMenuButtonLeavesTheRoundRunningToItsEnd()
    {
        StartAtTheRank(0);
        PlayToTheEnd(run =>
        {
            float time = run.gameManager.showSpeed;
            uint pieces = run.gameManager.usedSteps;
            Assert.True(Host.Click(run.Button_Menu));
            Host.Run(1f);
            Assert.Null(Object.FindObjectOfType<GameTaskControler>());
            Assert.True(run.gameManager.showSpeed > time);   // its time goes on
            TeachTests.Tap(GameRunControler.dud.First(p => p != null && p.CheckTileVisible()).mBlocks[0]);
            Assert.True(Game.Until(() => run.gameManager.usedSteps > pieces, 5f));   // and it takes a piece
        });
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheRanksRuleRewardAndTierButtonsOpenTheirScreensAndGiveItBack()
    {
        GameMainMeun menu = Menu();
        PassLevels(10);
        GlobalGameDate.eou = 2;
        Host.Click(menu.FlashButton);
        Host.Step(); Host.Step();
        GameFlashRankControler rank = Find<GameFlashRankControler>("GameFlashRank");
        // The rules of the rank view, then of the goods view; the screen takes taps again after each.
        foreach (string rules in new[] { "GameFlashRankTitle", "GameFlashRankTitleScore" })
        {
            Host.Click(rank.rulesButton);
            Host.Step();
            Host.Click(Find<DialogText>(rules).btnYes);
            Host.Step();
            Assert.Null(GameObject.Find(rules));
            Assert.True(Host.Click(rules == "GameFlashRankTitle" ? rank.bza : rank.exitButton));
        }
        foreach (int i in new[] { 0, 1 })
        {
            rank = Find<GameFlashRankControler>("GameFlashRank");
            Host.Click(rank.ࡕ[i]);
            Host.Step();
            GameFlashLevelGetControler tiers = Find<GameFlashLevelGetControler>("GameFlashLevelGet");
            Assert.True(tiers.listView.activeSelf);
            Host.Click(tiers.exitButton);
            Host.Step(); Host.Step();
        }
        Assert.NotNull(GameObject.Find("GameFlashRank"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATiersConditionIsTheRoleLevelTheLevelsPassedOrTheSignIns()
    {
        Fresh.Start();
        GlobalGameDate._MyRank = 5;
        Assert.Equal(1, GameFlashRankControler.CheckLevelNum(60000));   // tier 2 needs level 6
        GlobalGameDate._MyRank = 6;
        Assert.Equal(2, GameFlashRankControler.CheckLevelNum(60000));
        PassLevels(14);
        Assert.Equal(1, GameFlashRankControler.CheckLevelUseNum(3));    // tier 3 needs level 15 passed
        GlobalGameDate.array_LevelStarCount[14] = 7;
        Assert.Equal(3, GameFlashRankControler.CheckLevelNum(200000));
        GlobalGameDate.iSigninCount = 2;
        Assert.Equal(1, GameFlashRankControler.CheckLevelUseNum(5));    // tier 5 needs 3 sign-ins
        GlobalGameDate.iSigninCount = 3;
        Assert.Equal(0, GameFlashRankControler.CheckLevelUseNum(5));
    }

    [Fact]
    public void TheMapsFightButtonPlaysTheWeeksMatchTypeToTheChallengesEndScreens()
    {
        Menu();
        Player me = Net.Me(), rival = Net.AddPlayer("对手");
        lock (GameServer.Store) { me.Pro["MatchType"] = "2"; rival.Quick = 777; }   // this week: the speed game
        Net.Restart();
        Assert.True(Net.Until(() => GlobalGameDate.matchType == 2), Errors());
        GlobalGameDate.currentLevel = 1;   // past the first level: the level button opens the map
        GlobalGameDate.PlayerScoreQuick = 770;
        Host.Click(Find<GameMainMeun>("GameMainMeun").LevelButton);
        Host.Step();
        Host.Click(Find<GameMapControler>("GameMap").fightButton);
        Host.Step();
        GameChallengeMatchControler match = Find<GameChallengeMatchControler>("GameChallengeMatching");
        Assert.True(Net.Until(() => match.StartButton.gameObject.activeSelf, 20f), Errors());
        Assert.Equal("对手", match.FriendName.text);
        Assert.Equal("777秒", match.FriendScore.text);
        Host.Click(match.ReStartButton);   // another search, then the start
        Assert.True(Net.Until(() => match.StartButton.gameObject.activeSelf, 20f), Errors());
        Host.Click(match.StartButton);
        Assert.True(Game.Until(() => GameObject.Find("GameReadyStart") != null, 3f), Errors());
        Host.Step();
        Host.Click(Find<GameReadyControler>("GameReadyStart").btn_Start);

        Assert.True(Game.Until(() => GameObject.Find("InitLevelDeath(Clone)") != null, 10f), Errors());
        Host.Click(PlayToTheEnd().Listener_Once);
        Assert.True(Game.Until(() => GameObject.Find("GameFlashRank") != null, 5f), Errors());
        GameChallangeWinControler ranking = Find<GameChallangeWinControler>("GameChallengeWin(Clone)");
        Host.Step();
        Assert.Equal("对手", ranking.FriendName.text);
        Host.Click(ranking.ExitButton);
        Host.Step();
        Assert.Null(GameObject.Find("GameChallengeWin(Clone)"));
        Assert.Empty(Host.Errors);
    }
}
