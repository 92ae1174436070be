/*
 * Drives the game's screens end to end through the test host. Each test boots the game or the
 * title scene, moves between screens by clicking the buttons a player would, and then checks the
 * values left in GlobalGameDate and other static state. The helpers at the bottom chain together:
 * OpenMap boots and clicks into the map, ReadyScreen opens a level from that map, PlayLevel loads
 * a play screen directly, and Opened waits for a named GameObject before returning one of its
 * components. Most waits pass Errors() as their failure message, and every test ends by asserting
 * that Host.Errors is empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    /// <summary>What went wrong, for a failed wait: the scripts' exceptions and the last lines logged.</summary>
    static string Errors() { return string.Join("\n", Host.Errors.Concat<object>(Debug.Logged.Skip(Debug.Logged.Count - 10))); }

    [Fact]
    public void TheMapOpensALevelsReadyScreenWhichTakesGoodsAndAPetAndStartsTheLevel()
    {
        GameMapControler map = OpenMap();
        // Index 5 is level 6, because the tests index levels from zero, as ReadyScreen does with
        // level - 1. A value of 2 is what these tests write to make a level reachable.
        GlobalGameDate.array_LevelStarCount[5] = 2;
        GlobalGameDate.array_GoodsCount[5] = 1;
        // This is the same setup that ReadyScreen writes before opening a level.
        GlobalGameDate.ࢂ[5] = 1;
        // Owning the second pet lets the equip button work later without a purchase.
        GlobalGameDate.havePetCount[1] = 1;
        map.OpenLevel(6, 0);
        GameReadyControler ready = Opened<GameReadyControler>("GameReadyStart");
        Assert.Equal(6, ready.mNumberUISprite_LevelCount.lenghtNum);

        Assert.True(Host.Click(ready.btn_Pets));
        GamePetsControler pets = Opened<GamePetsControler>("GamePets");
        Assert.True(Host.Click(pets.GetComponentsInChildren<GamePetsItem>().First(p => p.petType == 1).petListener));
        Assert.True(Host.Click(pets.equipButton));
        Assert.True(Host.Click(pets.exitButton));
        // The ready screen is looked up again after the pets screen exits, rather than reusing the
        // earlier reference.
        ready = Opened<GameReadyControler>("GameReadyStart");
        Assert.Equal("兔八哥", ready.mLabel_PetNames.text);

        GameReadyGoodsItem bomb = ready.GetComponentsInChildren<GameReadyGoodsItem>().First(g => g.InitId == 5);
        Assert.True(Host.Click(bomb.GoodsItemGoods));
        // Clicking the goods item whose InitId is 5 leaves 6, not 5, in epp[0]. The play screen
        // later copies that same 6 into dvn[0].
        Assert.Equal(6, (int)GlobalGameDate.epp[0]);
        // The value is taken before the start so that the cost can be checked as a difference.
        int energy = GlobalGameDate.ࡢ;
        Assert.True(Host.Click(ready.btn_Start));
        // Arguments are evaluated in order, so Errors() is built after the wait ends and reports
        // the state at timeout.
        Assert.True(Game.Until(() => GameObject.Find("GameRun") != null), Errors());
        GameRunControler run = GameObject.Find("GameRun").GetComponent<GameRunControler>();
        Assert.True(Game.Until(() => run.gameManager != null && run.gameManager.showType == 3000), Errors());   // level 6's goal
        // The start takes 5 here, and the later energy test traces the same cost: 40 becomes 35.
        Assert.Equal(energy - 5, (int)GlobalGameDate.ࡢ);
        // The one owned item of goods 5 is used up by taking it into the level.
        Assert.Equal(0, (int)GlobalGameDate.array_GoodsCount[5]);
        Assert.Equal(6, GameRunControler.dvn[0]);
        Assert.Equal(2, (int)GlobalGameDate.ࡼ);
        Assert.Equal(125, GlobalGameDate.mIsTeach1);   // the first start ends the first teaching
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PauseResumesRestartsOrQuits()
    {
        GameRunControler run = PlayLevel(1);
        GamePauseControler pause = Pause(run);
        Assert.True(Host.Click(pause.CloseButton));
        // Closing the pause screen resumes play, so only the pause screen disappears and the play
        // screen stays.
        Assert.True(Game.Until(() => GameObject.Find("GamePause") == null, 3), Errors());

        // The current manager is kept so the restart can be shown to replace it.
        GameManager level = run.gameManager;
        pause = Pause(run);
        Assert.True(Host.Click(pause.ContinueButton));
        // Continue asks for confirmation first, and only the dialog's yes button restarts the
        // level.
        Assert.True(Host.Click(Opened<DialogText>("GamePauseSure").btnYes));
        Assert.True(Game.Until(() => GameObject.Find("GamePause") == null, 3), Errors());
        Assert.NotNull(run.gameManager);
        // A restart creates a new GameManager but keeps the same GameRunControler on the same
        // GameRun object.
        Assert.NotSame(level, run.gameManager);
        Assert.Same(run, GameObject.Find("GameRun").GetComponent<GameRunControler>());

        pause = Pause(run);
        Assert.True(Host.Click(pause.ExitButton));
        // Exit returns to the map and removes the play screen, which the next line checks.
        Assert.True(Game.Until(() => GameObject.Find("GameMap") != null, 5), Errors());
        Assert.Null(GameObject.Find("GameRun"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheWinScreenCountsTheStarsAndRewardsAndGoesOnToTheNextLevel()
    {
        GameRunControler run = PlayLevel(6);
        // This waits for the same input-ready condition that Pause uses, so the level has finished
        // starting before its manager is captured.
        Assert.True(Game.Until(() => run.PauseButton.GetComponent<Collider>().enabled && run.PauseButton.transform.lossyScale.x != 0), Errors());
        GameManager level6 = run.gameManager;
        // Setting the shown score to the level's goal is what brings up the GameWin screen, which
        // the next line waits for.
        run.gameManager.showScore = run.gameManager.showType;
        GameWinControler win = Opened<GameWinControler>("GameWin");
        GameWinControler.silver_add = 300;   // the level's rewards, as the play screen hands them over
        GameWinControler.coin_add = 20;
        // Totals are taken before any click so that each reward can be checked as an increase.
        int silver = GlobalGameDate.Silver, coins = GlobalGameDate.GetCoins, stars = GlobalGameDate.jxsl;
        Assert.True(Host.Click(win.btn_Start));   // the stars are not counted yet
        // After half a second the win screen is still open, because the first press did not close
        // it.
        Host.Run(0.5f);
        Assert.NotNull(GameObject.Find("GameWin"));

        Host.Run(2f);
        // The cast truncates, so any fraction of the pet's share is dropped.
        int petSilver = (int)(300 * GamePetsControler.GetPetsCurLevelAddPro(0, 0, 0, 0));
        // Entries 2 and 3 split the 300 silver between the level and the pet. For example, a pet
        // factor of 0.1 gives a pet share of 30 and a display of 270 and 30.
        Assert.Equal(new[] { 300 - petSilver, petSilver }, win.NumberShow_Array.Skip(2).Take(2).Select(n => n.GetNum()));
        // Only the sum of the two coin entries is checked, not how the 20 is split.
        Assert.Equal(20, win.NumberShow_Array[4].GetNum() + win.NumberShow_Array[5].GetNum());
        Assert.True(Host.Click(win.btn_Start));
        // The wait ends only when a new, non-null manager has replaced level 6's, which shows the
        // next level has loaded.
        Assert.True(Game.Until(() => GameObject.Find("GameWin") == null && run.gameManager != level6 && run.gameManager != null, 5), Errors());
        // PlayLevel set eor to 6, and winning moves it on to 7.
        Assert.Equal(7, GlobalGameDate.eor);
        // The full 300 is added whatever the display split, and coins likewise rise by exactly 20.
        Assert.Equal(silver + 300, (int)GlobalGameDate.Silver);
        Assert.Equal(coins + 20, GlobalGameDate.GetCoins);
        Assert.Equal(4, (int)GlobalGameDate.array_LevelStarCount[5]);   // passed with one star, counted
        Assert.Equal(stars + 1, (int)GlobalGameDate.jxsl);
        // The next level's entry now holds 2, the same value the tests use to open a level.
        Assert.Equal(2, (int)GlobalGameDate.array_LevelStarCount[6]);   // the next level is reached
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheReadyScreenStartsOnlyWithEnoughEnergyAndSilverForTheMissingGoods()
    {
        GameReadyControler ready = ReadyScreen(6);
        // Writing 6 to epp[0] picks goods 5 without clicking, just as the click did in the first
        // test.
        GlobalGameDate.epp[0] = 6;
        // 4 is below the 5 that a start takes, so the start is refused with a dialog.
        GlobalGameDate.ࡢ = 4;
        Assert.True(Host.Click(ready.btn_Start));
        // The refusal dialog appears only on the next frame.
        Host.Step();
        Assert.Equal("精力不足！是否购买？", Object.FindObjectOfType<DialogText>().content.text);
        Assert.True(Host.Click(Object.FindObjectOfType<DialogText>().btnNo));

        GlobalGameDate.ࡢ = 40;
        // The tests never give goods 5 here, so the start has to buy it, and this leaves the
        // player exactly one silver short.
        GlobalGameDate.Silver = GameReadyControler.btnGoodsWorth[5] - 1;
        Host.Step();
        Assert.True(Host.Click(ready.btn_Start));
        Host.Step();
        Assert.Equal("银币不足！是否购买？", Object.FindObjectOfType<DialogText>().content.text);
        Assert.True(Host.Click(Object.FindObjectOfType<DialogText>().btnNo));

        // With exactly the price, the purchase leaves 0 silver.
        GlobalGameDate.Silver = GameReadyControler.btnGoodsWorth[5];
        Host.Step();
        Assert.True(Host.Click(ready.btn_Start));
        Assert.True(Game.Until(() => GameObject.Find("GameRun") != null), Errors());
        Assert.Equal(0, (int)GlobalGameDate.Silver);
        // 40 minus the start's 5 gives 35.
        Assert.Equal(35, (int)GlobalGameDate.ࡢ);
        // The bought item is taken into the level straight away, so the stock stays at 0.
        Assert.Equal(0, (int)GlobalGameDate.array_GoodsCount[5]);
        Assert.Equal(6, GameRunControler.dvn[0]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GoodsAreNotTakenIntoTheFirstThreeLevels()
    {
        // Level 3 is one of the first three levels, so the selection in epp[0] is ignored.
        GameReadyControler ready = ReadyScreen(3);
        GlobalGameDate.array_GoodsCount[5] = 1;
        GlobalGameDate.epp[0] = 6;
        Assert.True(Host.Click(ready.btn_Start));
        Assert.True(Game.Until(() => GameObject.Find("GameRun") != null), Errors());
        // The owned item is not used, and dvn[0] stays 0.
        Assert.Equal(1, (int)GlobalGameDate.array_GoodsCount[5]);
        Assert.Equal(0, GameRunControler.dvn[0]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ANewPlayerNamesThemselvesAndAFilteredNameIsRefused()
    {
        GameGUIControler hub = Game.Boot();
        GameInitNameControler naming = hub.CreateGUIPrefab(GameGUIControler.GAME_SHOW_NAME).GetComponent<GameInitNameControler>();
        Host.Step();
        // The name screen fills in a non-empty default name on its first frame.
        string offered = naming.input_Name.value;
        Assert.NotEqual("", offered);

        naming.input_Name.value = "小客服";
        naming.InputOK();
        Host.Step();
        // A refused name puts the offered default back in the field.
        Assert.Equal(offered, naming.input_Name.value);
        DialogText refused = Object.FindObjectOfType<DialogText>();
        Assert.Equal("该字符禁止输入！请重新输入其它昵称！", refused.content.text);
        Assert.True(Host.Click(refused.btnYes));

        naming.input_Name.value = "小明";
        naming.InputOK();
        // This change is made after the last submission, so it must not be saved.
        naming.input_Name.value = "小客服";                  // typed again, not submitted
        Assert.True(Host.Click(naming.btn_Exit));
        // Exiting the name screen leads on to the GameGoodsLockOK window, and the wait needs both
        // conditions.
        Assert.True(Game.Until(() => GameObject.Find("GameShowName") == null && GameObject.Find("GameGoodsLockOK") != null), Errors());
        // Reloading the prefs and clearing the name in memory forces ReadDate to return what was
        // stored, which is the last submitted name.
        PlayerPrefs.Reload();
        GlobalGameDate.PlayerName = "";
        GlobalGameDate.ReadDate();
        Assert.Equal("小明", (string)GlobalGameDate.PlayerName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheUpdatePopupOpensTheOfferedPageAndCloses()
    {
        GameMainMenuControler title = Title();
        GameUpdateControler.Updateurl = "http://example.org/game.apk";   // as the server's answer sets it
        GameUpdateControler update = title.CreateGUIPrefab("GameUpdate").GetComponent<GameUpdateControler>();
        // popBtn is given the title's object so that the update window has something to hand back
        // when it closes.
        update.popBtn = title.gameObject;
        Host.Step();
        Assert.True(Host.Click(update.okUpdate));
        Host.Step();
        // The button opens the offered address exactly once.
        Assert.Equal(new[] { "http://example.org/game.apk" }, Application.OpenedURLs);
        // The window also closes itself after opening the page.
        Assert.Null(GameObject.Find("GameUpdate"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheDateScreenShowsThePlayersCountsAndCloses()
    {
        GameGUIControler hub = Game.Boot();
        // The value is set before the screen is created, so the screen reads it when it starts.
        GlobalGameDate._RemovalNum = 42;
        GameDateControler date = hub.CreateGUIPrefab(GameGUIControler.GAME_DATE).GetComponent<GameDateControler>();
        Host.Step();
        Assert.Equal("42 行", date.GameDateText[0].text);
        Assert.True(Host.Click(date._UIEventListener));
        Host.Step();
        Assert.Null(GameObject.Find("GameDate"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheNoticeShowsTodayAndTheRankedPlayersAndCloses()
    {
        GameMainMenuControler title = Title();
        // The list is cleared first so that only the two entries added here are ranked.
        Server_Player.cesuiper.Clear();
        Server_Player.cesuiper.Add(new MyFriends { playername = "甲", level = 0 });
        Server_Player.cesuiper.Add(new MyFriends { playername = "乙", level = 1, UserHead = 3 });
        GameNoticeControler notice = title.CreateGUIPrefab("GameNotice").GetComponent<GameNoticeControler>();
        notice.obj = title.gameObject;
        Host.Step();
        System.DateTime now = System.DateTime.Now;
        // Month and day are joined with slashes and no zero padding. If the day changes between
        // the notice reading the time and this line, the check fails.
        Assert.Equal(now.Year + "/" + now.Month + "/" + now.Day, notice.YearMouthDayLabel.text);
        Assert.Equal("甲", notice.FristNameLabel.text);
        Assert.Equal("乙", notice.SecondNameLabel.text);
        Assert.Equal("GameSet_Head3", notice.FristHeadImage.spriteName);
        Assert.True(Host.Click(notice.ExitButton));
        Assert.True(Game.Until(() => GameObject.Find("GameNotice") == null, 2), Errors());
        Assert.Empty(Host.Errors);
    }

    /// <summary>A returning player's level, loaded as the ready screen loads it.</summary>
    static GameRunControler PlayLevel(int level)
    {
        GameGUIControler hub = Game.Boot();
        ReturningPlayer();
        // PlayLevel sets eos to 0 and eor to the level number before the load, so the load uses
        // these values.
        GlobalGameDate.eos = 0;
        GlobalGameDate.eor = level;
        GameLoadGameRun.LoadGuanKaType = 0;
        hub.ShowGameLoad();
        // The GameRun object is found after the load screen has finished.
        return Opened<GameRunControler>("GameRun");
    }

    [Fact]
    public void TheReadyScreenShowsItsOpenedCarrySlotAndItsUnlockNotices()
    {
        GameMapControler map = OpenMap();
        GlobalGameDate.ࡾ[1] = 1;   // the second carry slot was opened
        GlobalGameDate.mVipLevel = 10;
        GlobalGameDate.AllGoodsLockState[5] = -1;   // an unlock to announce (nothing in the scripts sets one)
        GlobalGameDate.PlayerName = "玩家";
        GlobalGameDate.array_LevelStarCount[5] = 2;
        map.OpenLevel(6, 0);
        GameReadyControler ready = Opened<GameReadyControler>("GameReadyStart");
        // The first and third bars are active and the second is not.
        Assert.Equal(new[] { true, false, true }, ready.mGoodsBarOK.Select(b => b.gameObject.activeSelf));

        // A tenth-level VIP is told once that every goods is open; closing it goes to the main menu.
        GameGoodsShowLockControler notice = Opened<GameGoodsShowLockControler>("GameGoodsLockOKShowFlash");
        Assert.True(Host.Click(notice.ExitButton));
        // The next time the waiting unlock is announced; closing it shows the goods.
        Assert.True(Host.Click(Opened<GameMainMeun>("GameMainMeun").LevelButton));
        Opened<GameMapControler>("GameMap").OpenLevel(6, 0);
        notice = Opened<GameGoodsShowLockControler>("GameGoodsLockOKShow");
        Assert.Equal(5, notice.GoodsIndex);
        Assert.True(Host.Click(notice.ExitButton));
        // The lock screen receives its index mapped through GetGoodsIndex, not the raw 5.
        Assert.Equal(GameReadyControler.GetGoodsIndex(5), Opened<GameGoodsLockControler>("GameGoodsLock").GoodsIndex);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheMapsWindowsOpenTheStarsHelpAndAChestsRewardTip()
    {
        GameMapControler map = OpenMap();
        // Eight is what these tests write for a passed level, and here the first ten levels are
        // passed.
        for (int i = 0; i < 10; i++) GlobalGameDate.array_LevelStarCount[i] = 8;
        GlobalGameDate.array_LevelLock[0] = 1;
        Assert.True(Host.Click(map.nextPageButton));
        Assert.True(Host.Click(map.levelButtons[0]));
        GameLevelLockControler levelLock = Opened<GameLevelLockControler>("GameLevelLock");
        Assert.True(Host.Click(levelLock.GetStars));
        // The stars help window opens with gfhind set to 2.
        Assert.Equal(2, Opened<GameGetFriendHelpControler>("GameGetStarsLevelLock").gfhind);

        OpenMap();
        // OpenMap boots again, so the new map is looked up by name.
        Assert.True(Host.Click(GameObject.Find("GameMap").GetComponent<GameMapControler>().jewelButton));
        GameJewelControler jewel = Opened<GameJewelControler>("GameJewel");
        Assert.True(Host.Click(jewel.btns_Box[1]));
        GameTileControler tip = Opened<GameTileControler>("GameTitle_Sign6");
        Assert.Equal("宝箱奖励", tip.fotLabel.text);
        // The tip shows "X" followed by chest 1's gold amount.
        Assert.Equal("X" + GameGoodsJewelOKControler.glodCount[1], tip.moveTL[2].text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BackOnTheMapALevelUpFromLevelOneFillsTheBarToTheNewLevel()
    {
        GameMapControler map = OpenMap();
        GlobalGameDate.bIsSignInToday = false;   // signed in today
        // Play since: level 1 to 2, with 10 experience over.
        GlobalGameDate._MyRank = 2;
        GlobalGameDate.curExPlayer = 10;
        Assert.True(Host.Click(map.backButton));
        Assert.True(Game.Until(() => GameObject.Find("GameMainMeun") != null), Errors());
        Host.Step();
        Assert.True(Host.Click(GameObject.Find("GameMainMeun").GetComponent<GameMainMeun>().LevelButton));
        GameUpLevelControler up = Opened<GameUpLevelControler>("GameUpLevel");
        // The level-up bar animates, so the test waits until both labels reach their final text.
        Assert.True(Game.Until(() => up.levelLable.text == "2" && up.experienceLb.text == "10/150", 5), Errors());
        Assert.Empty(Host.Errors);
    }

    /// <summary>Presses the play screen's pause button once the play screen takes input.</summary>
    static GamePauseControler Pause(GameRunControler run)
    {
        // A click does not land on a button whose collider is disabled or whose scale is zero, so
        // the test waits until both conditions are met.
        Assert.True(Game.Until(() => run.PauseButton.GetComponent<Collider>().enabled && run.PauseButton.transform.lossyScale.x != 0), Errors());
        Assert.True(Host.Click(run.PauseButton));
        return Opened<GamePauseControler>("GamePause");
    }

    /// <summary>The ready screen of an open level, opened from the map.</summary>
    static GameReadyControler ReadyScreen(int level)
    {
        GameMapControler map = OpenMap();
        // The level's star entry is set to 2, which opens it.
        GlobalGameDate.array_LevelStarCount[level - 1] = 2;
        GlobalGameDate.ࢂ[5] = 1;
        map.OpenLevel(level, 0);
        return Opened<GameReadyControler>("GameReadyStart");
    }

    /// <summary>A player who has played before (past the tutorial level), with the first pet.</summary>
    static void ReturningPlayer()
    {
        // Only currentLevel is set here.
        GlobalGameDate.currentLevel = 1;
    }

    /// <summary>The screen of that name once it has started.</summary>
    static T Opened<T>(string name) where T : Component
    {
        // Game.Until waits until an object with that name exists.
        Assert.True(Game.Until(() => GameObject.Find(name) != null), Errors());
        // Two frames then pass, so fields set during the screen's start-up are in place before the
        // component is read.
        Host.Step();
        Host.Step();
        // This returns null if the object has no T component.
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>The title scene, a frame after it starts.</summary>
    static GameMainMenuControler Title()
    {
        Fresh.Start();
        // The server is started and the scenes registered before the title scene loads.
        Scenes.StartServer();
        Scenes.Register();
        Host.LoadScene(Loading.UIMainMeun);
        // One frame lets the title scene start before its controller is read.
        Host.Step();
        return GameObject.Find("GameMainMenu").GetComponent<GameMainMenuControler>();
    }

    /// <summary>Boots a returning player's game and opens the map from the main menu.</summary>
    static GameMapControler OpenMap()
    {
        Game.Boot();
        // This wait has no Errors() message, unlike the other waits.
        Assert.True(Game.Until(() => GameObject.Find("GameMainMeun") != null));
        // The returning-player values are applied after the boot, so they are not overwritten by
        // it.
        ReturningPlayer();
        // One frame passes before the level button is clicked.
        Host.Step();
        Assert.True(Host.Click(GameObject.Find("GameMainMeun").GetComponent<GameMainMeun>().LevelButton));
        Assert.True(Game.Until(() => GameObject.Find("GameMap") != null), Errors());
        // One frame lets the map start before its controller is returned.
        Host.Step();
        return GameObject.Find("GameMap").GetComponent<GameMapControler>();
    }
}
