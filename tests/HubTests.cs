/*
 * Drives the hub's screens as a player would: each test boots the game or a fresh profile, clicks
 * buttons and presses keys through Host, steps frames, then checks which screen objects exist by
 * name and what the hub reports in gameCurGUI. Hub and OpenMap are the usual way in: Hub boots and
 * gives the menu one frame, and OpenMap resets the map page, shows the map and looks it up. The
 * intro and settings tests rely on saved state outliving Fresh.Restart, so a second load behaves
 * differently from the first. Most tests end by asserting Host.Errors is empty, so any error
 * logged along the way fails them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HubTests
{
    [Fact]
    public void TheTitleLoadsTheUISceneWhoseHubShowsTheMainMenu()
    {
        GameGUIControler hub = Game.Boot();
        // The menu is found by its object name, and gameCurGUI is then checked to agree with what
        // is on screen.
        Assert.True(Game.Until(() => GameObject.Find("GameMainMeun") != null));
        Assert.Equal(GameGUIControler.GAME_MAIN_MEUN, hub.gameCurGUI);
    }

    [Fact]
    public void TheIntroPlaysOnTheFirstRunOnlyAndGoesOnToTheTitle()
    {
        Fresh.Start();
        Scenes.StartServer();
        Scenes.Register();
        // Events are cleared so the InitGameStep count below covers only this test's loads.
        AnalyticsEvents.Events.Clear();
        Host.LoadScene(Scenes.First);
        GameCGControler intro = GameObject.Find("GameCG").GetComponent<GameCGControler>();
        Host.Step();
        // One frame after loading, the intro's music has been played exactly once on a first run.
        Assert.Single(intro.itemAudioController.mBGMusic.played);
        Assert.True(Game.Until(() => Host.SceneName == "InitMainMeun", 5f));
        // The count is 2 here and still 2 after the restart, with the list not cleared in between,
        // so the second run adds no InitGameStep events.
        Assert.Equal(2, AnalyticsEvents.Events.Count(e => e == "OnEvent InitGameStep"));

        // The restart keeps the saved record of the intro, so the second load is already on the
        // title after one frame and the intro plays no music.
        Fresh.Restart();
        Host.LoadScene(Scenes.First);
        intro = GameObject.Find("GameCG").GetComponent<GameCGControler>();
        Host.Step();
        Assert.Equal("InitMainMeun", Host.SceneName);
        Assert.Empty(intro.itemAudioController.mBGMusic.played);
        Assert.Equal(2, AnalyticsEvents.Events.Count(e => e == "OnEvent InitGameStep"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheIntrosExitButtonEndsItAtOnceAndRecordsTheCancel()
    {
        Fresh.Start();
        Scenes.Register();
        AnalyticsEvents.Events.Clear();
        Host.LoadScene(Scenes.First);
        GameCGControler intro = GameObject.Find("GameCG").GetComponent<GameCGControler>();
        Host.Step();
        // The exit button is clicked after one frame, as in the test above, once the intro has had
        // a frame to run.
        Host.Click(intro.m_ExitButton);
        Host.Step();
        Assert.Equal("InitMainMeun", Host.SceneName);
        Assert.Contains("OnEvent CancelCG", AnalyticsEvents.Events);
        // The saved key is checked as well as the scene, so the skip holds for later runs too.
        Assert.Equal(1, PlayerPrefsX.GetInt(GameCGControler.CGDateSaveKey1));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheMainMenusLevelButtonOpensTheMapForAPlayerPastTheFirstLevel()
    {
        GameGUIControler hub = Hub();
        // A current level of 1 puts the player past the first level, the case in which the level
        // button opens the map.
        GlobalGameDate.currentLevel = 1;
        Host.Click(Screen<GameMainMeun>("GameMainMeun").LevelButton);
        Host.Step();
        Assert.Equal(GameGUIControler.GAME_MAP, hub.gameCurGUI);
        Assert.NotNull(GameObject.Find("GameMap"));
        Assert.Null(GameObject.Find("GameMainMeun"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheChallengeButtonTellsTheArenaIsNotOpenYetAndTheNoticeGivesTheMenuBack()
    {
        Hub();
        GameMainMeun menu = Screen<GameMainMeun>("GameMainMeun");
        Host.Click(menu.ChallengeButton);
        DialogText notice = Screen<DialogText>("GameShowTitle");
        Assert.Equal("竞技场将在近期开启，敬请期待~~", notice.content.text);
        // While the notice is up, the menu's other buttons take no click, so Host.Click reports
        // false.
        Assert.False(Host.Click(menu.LevelButton));
        Host.Step();
        Host.Click(notice.btnYes);
        Host.Step();
        Assert.Null(GameObject.Find("GameShowTitle"));
        // Closing the notice must give the menu's buttons back, or the menu would stay frozen.
        Assert.True(CTools.GetCanOnClick(menu.ChallengeButton));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ANoticeClosesOnEscapeButNotInItsFirstHalfSecond()
    {
        Hub();
        GameMainMeun menu = Screen<GameMainMeun>("GameMainMeun");
        Host.Click(menu.ChallengeButton);
        Host.Step();
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.NotNull(GameObject.Find("GameShowTitle"));
        // A condition that never holds makes Game.Until just let half a second of game time pass,
        // so the second Escape comes after the notice's guard.
        Game.Until(() => false, 0.5f);
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Host.Step();
        Assert.Null(GameObject.Find("GameShowTitle"));
        Assert.True(CTools.GetCanOnClick(menu.ChallengeButton));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheHubShowsOneNoticeAtATimeAndAWaitNoticeHoldsThroughItsButtons()
    {
        GameGUIControler hub = Hub();
        GameObject menu = GameObject.Find("GameMainMeun");
        GameObject first = hub.UI_SureBuy(menu, GameGUIControler.GAME_SHOW_TITLE, "需要联网的哦", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        // A second notice asked for while one is open is refused with null instead of being
        // stacked on the first.
        Assert.Null(hub.UI_SureBuy(menu, GameGUIControler.GAME_SHOW_TITLE, "签到失败", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel"));
        Host.Step();
        // btnNo closes the first notice, so the wait notice below is not refused by the
        // one-at-a-time rule.
        Host.Click(first.GetComponent<DialogText>().btnNo);
        Host.Step();

        // Made with -2 and empty button texts, this wait notice does not close on either of its
        // buttons, as the find after both clicks checks.
        GameObject wait = hub.UI_SureBuy(menu, GameGUIControler.GAME_SHOW_NET_WORK_LINK, "网络连接中，请稍后。。。", -2, string.Empty, string.Empty);
        Assert.NotNull(wait);
        Host.Step();
        Host.Click(wait.GetComponent<DialogText>().btnYes);
        Host.Click(wait.GetComponent<DialogText>().btnNo);
        Host.Step();
        Assert.NotNull(GameObject.Find("GameShowNetWorkLink"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AScreenShownAgainIsTheOneThereIsStartedAfresh()
    {
        GameGUIControler hub = Hub();
        GameMapControler map = OpenMap(hub);
        Assert.False(map.levelTitle.activeSelf);
        // Showing a map that is already shown returns the same object and starts it again, which
        // turns its level title on; the check below proves no second map was added under the hub.
        Assert.Same(map.gameObject, hub.ShowGameMap(false, true));
        Assert.True(map.levelTitle.activeSelf);
        Assert.Single(hub.GUIParent.Cast<Transform>(), t => t.name == "GameMap");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheMapsFightButtonOpensTheChallengeMatching()
    {
        GameGUIControler hub = Hub();
        GameMapControler map = OpenMap(hub);
        Host.Click(map.fightButton);
        GameChallengeMatchControler match = Screen<GameChallengeMatchControler>("GameChallengeMatching");
        // The match screen holds the map as MyEffectObj, and the map's back button stays disabled
        // while the match is open.
        Assert.Same(map.gameObject, match.MyEffectObj);
        Assert.False(CTools.GetButtonCanOnClick(map.backButton));
        Host.Step();
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheFlashButtonOpensTheFlashRank()
    {
        GameGUIControler hub = Hub();
        GlobalGameDate.eou = 2; // the flash tutorial was played
        for (int i = 0; i < 10; i++) GlobalGameDate.array_LevelStarCount[i] = 3;   // after level 10
        Host.Click(Screen<GameMainMeun>("GameMainMeun").FlashButton);
        // One second of game time passes so the switch from the menu to the rank screen can
        // finish.
        Game.Until(() => false, 1f);
        Assert.Equal(GameGUIControler.GAME_FLASH_RANK, hub.gameCurGUI);
        Assert.NotNull(GameObject.Find("GameFlashRank"));
        Assert.Null(GameObject.Find("GameMainMeun"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MusicAndSoundSwitchedOffInTheSettingsStayOffAfterARestart()
    {
        GameGUIControler hub = Hub();
        Host.Click(OpenMap(hub).settingButton);
        GameSettingControler setting = Screen<GameSettingControler>("GameSetting");
        Host.Step();
        // The theme must be playing before the switch, or the false below would prove nothing.
        Assert.True(hub.mGameMusicAudioContronler.mBGMusic.isPlaying);
        Host.Click(setting.buttonMusic);
        Host.Click(setting.buttonSound);
        Assert.False(hub.mGameMusicAudioContronler.mBGMusic.isPlaying);
        // The sound sprite name is the evidence that the sound switch took effect, as the music
        // has its own flag.
        Assert.Equal("uigameruneffect2", setting.soundSprite.spriteName);

        Fresh.Restart();
        Host.LoadScene(Scenes.First);
        // After the restart the title menu comes first; it must play no music, as the saved
        // setting is read before the hub is reached.
        Assert.True(Game.Until(() => GameObject.Find("GameMainMenu") != null));
        Host.Step();
        Assert.Empty(Screen<GameMainMenuControler>("GameMainMenu").myGameMusicAudioContronler.mBGMusic.played);
        // The restart keeps the saved profile, so both flags read back false and the hub's music
        // source has played nothing.
        hub = BootToHub();
        Assert.False(GlobalGameDate.eoa);
        Assert.False(GlobalGameDate.isEffectMusic);
        Assert.Empty(hub.mGameMusicAudioContronler.mBGMusic.played);
        Host.Click(OpenMap(hub).settingButton);
        Host.Step();
        Assert.Equal("uigamerunmusic2", Screen<GameSettingControler>("GameSetting").musicSprite.spriteName);
        // Every effect source of the hub stays silent, since sound was switched off before the
        // restart.
        Assert.All(hub.mGameMusicAudioContronler.mEffectAudioSource, source => Assert.Empty(source.played));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MusicSwitchedBackOnPlaysTheThemeAgain()
    {
        GameGUIControler hub = Hub();
        Host.Click(OpenMap(hub).settingButton);
        GameSettingControler setting = Screen<GameSettingControler>("GameSetting");
        Host.Step();
        // Two clicks turn music off and then on; switching on must start the theme clip again, not
        // just set the flag.
        Host.Click(setting.buttonMusic);
        Host.Click(setting.buttonMusic);
        AudioSource music = hub.mGameMusicAudioContronler.mBGMusic;
        Assert.True(GlobalGameDate.eoa);
        Assert.True(music.isPlaying);
        Assert.Same(hub.mGameMusicAudioContronler.mBGMusicArray[GameMusicAudioContronler.mBGThemeMusic], music.clip);
        Assert.Equal("uigamerunmusic1", setting.musicSprite.spriteName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheAboutScreenOpensFromTheSettingsAndCloses()
    {
        GameGUIControler hub = Hub();
        Host.Click(OpenMap(hub).settingButton);
        GameSettingControler setting = Screen<GameSettingControler>("GameSetting");
        Host.Step();
        Host.Click(setting.buttonAbout);
        GameAboutControler about = Screen<GameAboutControler>("GameAbout");
        // While the about screen is open the settings' close button is disabled, and it is given
        // back once about has gone.
        Assert.False(CTools.GetButtonCanOnClick(setting.buttonClose));
        Host.Step();
        Host.Click(about.buttonClose);
        // The about screen is not gone at once after its close button, so the test waits up to
        // three seconds for it.
        Assert.True(Game.Until(() => GameObject.Find("GameAbout") == null, 3f));
        Assert.True(CTools.GetButtonCanOnClick(setting.buttonClose));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheHeadPickerChangesTheHeadOfTheSettingsAndOfTheNameScreenAndGivesTheirButtonsBack()
    {
        GameGUIControler hub = Hub();
        Host.Click(OpenMap(hub).settingButton);
        GameSettingControler setting = Screen<GameSettingControler>("GameSetting");
        Host.Step();
        Host.Click(setting.buttonHead);
        GameSettingHead picker = Screen<GameSettingHead>("GameSettingHead");
        Host.Step();
        Assert.False(CTools.GetButtonCanOnClick(setting.buttonClose));
        Host.Click(picker.headButtons[3]);
        Host.Click(picker.buttonOK);
        Host.Step();
        Assert.Null(GameObject.Find("GameSettingHead"));
        // The chosen index sets both the saved head and the sprite name, which is built from it,
        // as index 3 here and 7 below show.
        Assert.Equal(3, (int)GlobalGameDate.PlayerHead);
        Assert.Equal("GameSet_Head3", setting.headSprite.spriteName);
        Assert.True(Host.Click(setting.buttonClose));

        // The name screen is made straight from the hub's prefab list, so the head picker can be
        // checked from a second caller.
        GameInitNameControler naming = hub.CreateGUIPrefab(GameGUIControler.GAME_SHOW_NAME).GetComponent<GameInitNameControler>();
        Host.Step();
        Host.Click(naming.btn_Hand);
        picker = Screen<GameSettingHead>("GameSettingHead");
        Host.Step();
        Host.PressKey(KeyCode.Escape);                      // closes the picker only
        Host.Step();
        Assert.Null(GameObject.Find("GameGoodsLockOK"));
        Host.Click(naming.btn_Hand);
        picker = Screen<GameSettingHead>("GameSettingHead");
        Host.Step();
        Host.Click(picker.headButtons[7]);
        Host.Click(picker.buttonOK);
        Assert.Equal("GameSet_Head7", naming.sprite_Head.spriteName);
        // After the picker's OK the name screen's own buttons must take clicks again.
        Assert.True(CTools.GetCanOnClick(naming.btn_Exit));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheAdminsMailPanelHasASceneOfItsOwnThatSendsMail()
    {
        Fresh.Start();
        Scenes.StartServer();
        Scenes.Register();
        // The admin panel is loaded as its own scene, with the server started and scenes
        // registered first.
        Host.LoadScene("TetrisServer");
        TetrisServer panel = Screen<TetrisServer>("TetrisServer");
        Host.Step();
        panel.SendOption.value = "1";
        panel.UserId.value = Net.AddPlayer("收件人").Id;
        // All the mail fields are filled with the same text so the mail can be found by its title.
        panel.Title.value = panel.Content.value = panel.ItemId.value = panel.ItemCount.value = "1";
        Host.Click(panel.Sendok);
        // The check passes once the server holds a mail titled 1 addressed to the new player's id.
        Assert.True(Game.UntilAnswered(() => Net.MailsTitled("1").Any(m => m.playerid == panel.UserId.value)));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EscapeOnTheMainMenuAsksThePhoneToQuit()
    {
        Hub();
        // a named player who signed in today: no popup holds the menu
        GlobalGameDate.PlayerName = "勇士";
        GlobalGameDate.bIsSignInToday = false;
        Game.Until(() => false, 1.2f);
        // Calls are cleared after the wait, so only calls made for this Escape are counted, and
        // exactly one must end in .exitGame.
        AndroidJavaObject.Calls.Clear();
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.Equal(1, AndroidJavaObject.Calls.Count(c => c.EndsWith(".exitGame")));
        Assert.Empty(Host.Errors);
    }

    /// <summary>The program's start, and one frame more for the main menu's Start.</summary>
    static GameGUIControler Hub()
    {
        GameGUIControler hub = Game.Boot();
        Host.Step();
        return hub;
    }

    static T Screen<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static GameMapControler OpenMap(GameGUIControler hub)
    {
        // The page is reset so the map opens on its first page whatever an earlier state left
        // saved.
        GlobalGameDate.mapPage = 0;
        hub.ShowGameMap(true, false);
        Host.Step();
        return Screen<GameMapControler>("GameMap");
    }

    /// <summary>On to the UI scene from the start, as Game.Boot but on the profile there is.</summary>
    static GameGUIControler BootToHub()
    {
        // Waits up to thirty seconds for the scene named uiscene, then one frame so the hub's
        // objects have started before it is looked up.
        Assert.True(Game.Until(() => Host.SceneName == "uiscene", 30f));
        Host.Step();
        return GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
    }
}
