/*
 * Runs the game's UI and its per-frame bookkeeping from one scene object. Screens are prefabs
 * loaded by name through ResourcesManager, and each GAME_* constant is an index into
 * GUICreateNames. SetGUIEnable swaps the tracked main screen held in listGUIs, while
 * CreateGUIPrefab stacks popups that the caller keeps. InitObj re-runs a controller's InitStart
 * when a cached screen is shown again. Awake loads configuration once per process and starts
 * registration or login; Update counts down the online, rank, reward and regeneration timers,
 * applies the server's day and match refresh, and saves on intervals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Threading;

public class GameGUIControler : MonoBehaviour
{
    /// <summary>
    /// Each GAME_* and TEACH_LOGIC_* value is the position of its prefab name in GUICreateNames, so
    /// a constant and its array slot must change together. For example GAME_SYSTEM_DIALOG is 23,
    /// and slot 23 of GUICreateNames holds "GameExit", which is therefore the prefab
    /// UI_GameSureDialog loads.
    /// </summary>
    public const int GAME_RUN = 0;
    public const int GAME_MAP = 1;
    public const int GAME_READY_START = 2;
    public const int GAME_WIN = 3;
    public const int GAME_FAIL = 4;
    public const int GAME_PAUSE = 5;
    public const int GAME_SHOP = 6;
    public const int GAME_SHOP_BUY = 7;
    public const int GAME_BUY_ENERGY = 8;
    public const int GAME_TASK = 9;
    public const int GAME_BUY_GOLD = 10;
    public const int GAME_SETTING = 11;
    public const int GAME_TITLE = 12;
    public const int GAME_SEETTING_HEAND = 13;
    public const int GAME_SIGN_IN = 14;
    /// <summary>
    /// GAME_TITLE_SIGN_0 to GAME_TITLE_SIGN_4 are consecutive, 15 to 19, because ShowGameTileSignIn
    /// adds its index to GAME_TITLE_SIGN_0. The later sign screens at 57 and 59 to 63 sit outside
    /// that run.
    /// </summary>
    public const int GAME_TITLE_SIGN_0 = 15;
    public const int GAME_TITLE_SIGN_1 = 16;
    public const int GAME_TITLE_SIGN_2 = 17;
    public const int GAME_TITLE_SIGN_3 = 18;
    public const int GAME_TITLE_SIGN_4 = 19;
    public const int GAME_TITLE_MAIL = 20;
    public const int GAME_TITLE_FRIEND = 21;
    public const int GAME_ADD_FRIEND = 22;
    public const int GAME_SYSTEM_DIALOG = 23;
    public const int GAME_RANK = 24;
    public const int GAME_RANK_INPUT = 25;
    public const int GAME_TITLE_RUN = 26;
    public const int GAME_TITLE_RUN1 = 27;
    public const int GAME_SHOW_TITLE = 28;
    public const int GAME_READY_BUY = 29;
    public const int GAME_GET_FRIEND_HELP = 30;
    public const int GAME_CHALLENGE_PASS = 31;
    public const int GAME_TEACH_1 = 32;
    public const int GAME_TEACH_2 = 33;
    public const int GAME_TEACH_3 = 34;
    public const int GAME_TEACH_4 = 35;
    public const int GAME_TEACH_5 = 36;
    public const int GAME_TEACH_6 = 37;
    public const int GAME_TEACH_7 = 38;
    public const int GAME_TEACH_8 = 39;
    public const int GAME_TEACH_9 = 40;
    public const int GAME_TEACH_10 = 41;
    public const int GAME_TEACH_11 = 42;
    public const int GAME_TEACH_12 = 43;
    public const int GAME_TEACH_13 = 44;
    public const int GAME_LEVEL_LOCK = 45;
    public const int GAME_GET_FRIEND_HELP_LEVEL_LOCK = 46;
    public const int GAME_GOODS_LOCK = 47;
    public const int GAME_GET_STARS_LEVEL_LOCK = 48;
    public const int GAME_BIG_LEVEL_LOCK = 49;
    public const int GAME_SHOW_SURE_TITLE = 50;
    public const int GAME_GOODS_LOCK_OK = 51;
    public const int GAME_PETS_LOCK = 52;
    public const int GAME_LOTTERY = 53;
    public const int GAME_JEWEL = 54;
    public const int GAME_JEWELWIN = 55;
    public const int GAME_TEACH_14 = 56;
    public const int GAME_TITLE_SIGN_5 = 57;
    public const int GAME_SHOP_GIFT_BUY = 58;
    public const int GAME_TITLE_SIGN_6 = 59;
    public const int GAME_TITLE_SIGN_7 = 60;
    public const int GAME_TITLE_SIGN_8 = 61;
    public const int GAME_TITLE_SIGN_9 = 62;
    public const int GAME_TITLE_SIGN_10 = 63;
    public const int GAME_NEXT_LEVEL_LOCK = 64;
    public const int GAME_PAUSE_SURE = 65;
    public const int GAME_CURGOODBAR_LOCK = 66;
    public const int GAME_READY_GOODNOTENOUGH = 67;

    public const int GAME_LOAD = 68;
    public const int GAME_GOODS_JEWELOK = 69;
    public const int GAME_DATE = 70;
    public const int GAME_UPLEVEL = 71;
    public const int GAME_CHALLENGE_WIN = 72;
    public const int GAME_TEACH_15 = 73;
    public const int GAME_DAY_TASK = 74;
    public const int GAME_CHALLENGE_MATCHING = 75;
    public const int GAME_CHALLENGE_PLAYING = 76;
    public const int GAME_SHOW_NAME = 77;
    public const int GAME_NEW_PLAYER_REWARD = 78;
    public const int GAME_TITLE_NEW = 79;
    public const int GAME_TEACH_LEVEL_1 = 80;
    public const int GAME_TEACH_LEVEL_DIE = 81;

    public const int GAME_TEACH_LEVEL_2 = 82;
    public const int GAME_TEACH_LEVEL_3 = 83;
    public const int GAME_TEACH_LEVEL_5 = 84;
    public const int GAME_TEACH_LEVEL_FLASH = 85;
    public const int GAME_TEACH_FRIEND = 86;
    public const int GAME_TEACH_LEVEL_8 = 87;
    public const int GAME_TEACH_LEVEL_10 = 88;
    public const int GAME_TEACH_LEVEL_11 = 89;
    public const int GAME_TEACH_LEVEL_17 = 90;
    public const int GAME_TEACH_LEVEL_21 = 91;
    public const int GAME_TEACH_LEVEL_29 = 92;
    public const int GAME_TEACH_LEVEL_36 = 93;
    public const int GAME_TEACH_EQUIPGOODS = 94;
    public const int GAME_TEACH_LEVEL_9 = 95;
    public const int GAME_TEACH_LEVEL_1_1 = 96;
    public const int GAME_TEACH_LEVEL_2_1 = 97;
    public const int GAME_TEACH_PAUSE = 98;
    public const int GAME_TEACH_LEVEL_3_1 = 99;
    public const int GAME_TEACH_LEVEL_14 = 100;
    public const int GAME_TEACH_LEVEL_18 = 101;
    public const int GAME_TEACH_LEVEL_24 = 102;
    public const int GAME_TEACH_LEVEL_28 = 103;
    public const int GAME_TEACH_LEVEL_36_1 = 104;
    public const int GAME_TEACH_LEVEL_16 = 105;
    public const int GAME_TEACH_LEVEL_21_1 = 106;
    public const int GAME_TEACH_LEVEL_26 = 107;
    public const int GAME_TITLE_FAIL = 108;
    public const int GAME_REWARD = 109;
    public const int GAME_DAY_REWARD = 110;
    public const int GAME_SET_TOUCH_PANEL = 111;
    public const int GAME_FIRST_FLUSH = 112;
    public const int GAME_GOLD_SHOP = 113;
    public const int GAME_PAY_SURE = 114;
    public const int GAME_MAIN_MEUN = 115;
    public const int GAME_FLASH_RANK = 116;
    public const int GAME_GLOD_SLIVER_SHOP = 117;
    public const int GAME_FLASH_RANK_TITLE = 118;
    public const int GAME_FLASH_RANK_REWARD = 119;
    public const int GAME_SHOW_NET_WORK_LINK = 120;
    public const int GAME_FLASH_LEVEL_GET = 121;
    public const int GAME_PETS = 122;
    public const int GAME_PETS_UP_LEVEL = 123;
    public const int TEACH_LOGIC_LEVEL_1_1 = 124;
    public const int TEACH_LOGIC_LEVEL_1_2 = 125;
    public const int TEACH_LOGIC_LEVEL_1_3 = 126;
    public const int TEACH_LOGIC_LEVEL_1_4 = 127;
    public const int TEACH_LOGIC_LEVEL_1_5 = 128;
    public const int TEACH_LOGIC_LEVEL_1_6 = 129;
    public const int TEACH_LOGIC_LEVEL_1_7 = 130;
    public const int TEACH_LOGIC_LEVEL_2_1 = 131;

    public const int GAME_GOODS_LOCK_OK_SHOW = 132;

    /// <summary> 单品解锁表现 </summary>
    public const int GAME_GOODS_LOCK_OK_SHOW_FLASH = 133;

    public const int GAME_FLASH_RANK_TITLE_SCORE = 134;

    public const int GAME_FLASH_RANK_SHOW_WORLD = 135;

    public const int GAME_FLASH_RANK_SHOW_WORLD_RANK = 136;
    public const int TEACH_LOGIC_LEVEL_3_1 = 137;
     public const int GAME_BUY_GIFT = 138;
     public const int GAME_FRIEND_DEL = 139;
    private GameObject gameRun;
    public GameObject loadGameMap;
    public GameObject[] GUIPrefabs;
    /// <summary>
    /// Every screen and popup is parented here at local position 0, 0, 1100 with unit scale, except
    /// the one-frame map copy in LoadGameMap.
    /// </summary>
    public Transform GUIParent;
    public Camera mCamera;

    public GameMusicAudioContronler mGameMusicAudioContronler;
    /// <summary>
    /// Must be assigned in the scene: Update calls CheckNoAd on it during a daily refresh, and
    /// payResult forwards to it.
    /// </summary>
    public MiPayControler mMiPayControler;
    /// <summary>
    /// Must be assigned in the scene: several Show methods set top-bar visibility or button state
    /// on it before switching screens.
    /// </summary>
    public GameShowTopData gameShowTopData;

    /// <summary>
    /// When true, ShowGameMap retries registration or login whenever Server_Player.session is
    /// negative.
    /// </summary>
    public static bool logUpdateNetWork = false;

    /// <summary>
    /// Set in the scene rather than here. Start shows the run screen for 1 and the main menu for 0;
    /// any other value shows nothing.
    /// </summary>
    public int gameCurGUIState;
    /// <summary>
    /// Index of the screen most recently shown through SetGUIEnable; CreateGUIPrefab popups and
    /// SetGUIEnableAsync leave it unchanged.
    /// </summary>
    public int gameCurGUI;
    /// <summary>
    /// Previous gameCurGUI, updated only when SetGUIEnable switches to a different index, so
    /// showing the same screen twice keeps the older value.
    /// </summary>
    public int gameCurGUIUser = 0;
    /// <summary>
    /// Prefab name of the last screen placed by SetGUIEnable or SetGUIEnableAsync; callStackStrUser
    /// takes the old name just before it changes.
    /// </summary>
    string callStackStr;
    string callStackStrUser;
    /// <summary>
    /// Static, so the one-time loading in Awake happens once per process even if this component is
    /// created again in a later scene.
    /// </summary>
    private static bool isInitGuiManager = false;
    private System.Threading.Thread m_CountThread;
    /// <summary>
    /// Counts consecutive one-second sleeps in Cal whose measured length fell outside 900 to 1100
    /// milliseconds; any in-range sleep sets it back to zero.
    /// </summary>
    private int cntTickError;
    /// <summary>
    /// isPlay and isQuit together decide when the pause and focus callbacks end and restart the
    /// analytics session; see OnApplicationPause.
    /// </summary>
    private bool isPlay;
    private bool isQuit;
    /// <summary>
    /// Seconds since the last periodic save in Update, reset once it reaches 10.
    /// </summary>
    private float timeCurForSaveGame;
    /// <summary>
    /// Seconds accumulated while ExitComfirm is set; at 5 the game saves and quits.
    /// </summary>
    private float timeCurForGreatPass;
    /// <summary>
    /// Screens placed by SetGUIEnable or SetGUIEnableAsync, found again by GameObject name and
    /// destroyed by DestroyAllGUIs.
    /// </summary>
    private List<GameObject> listGUIs = new List<GameObject>();
    /// <summary>
    /// Destroyed and cleared together with listGUIs; CloseAllCreateGUIs only deactivates its
    /// entries.
    /// </summary>
    private List<GameObject> listCreateGUIs = new List<GameObject>();
    /// <summary>
    /// Holds at most one popup of the types chosen in setspecialtGUIListHandle, which
    /// CreateGUIPrefab returns instead of instantiating a second copy.
    /// </summary>
    private List<GameObject> listSingleCreateGUIs = new List<GameObject>();
    /// <summary>
    /// A separate name list that does not follow the GAME_* numbering: its first entry is
    /// "GameReadyStart", while index 0 of GUICreateNames is "GameRun".
    /// </summary>
    public static string[] GUINames = { "GameReadyStart", "GameShopBuy", "GameBuyEnergy", "GameBuyGold", "GameTitle", "GameShowTitle", "GameReadyBuy", "GameTeach1", "GameTeach2", "GameTeach3", "GameTeach4", "GameTeach5", "GameTeach6", "GameTeach7", "GameTeach8", "GameTeach9", "GameTeach10", "GameTeach11", "GameTeach12", "GameTeach13", "GameGoodsLock", "GameShowSureTitle", "GameGoodsLockOK", "GamePetsLock" ,"GameTeach14","GameShopGiftBuy","GameCurGoodBarLock","GameReadyGoodNotEnough"};

    /// <summary>
    /// Set to true only inside the first Awake's one-time block.
    /// </summary>
    public static bool IsNeedShowTime = false;
    /// <summary> 控制界面名字 </summary>
    public static string[] GUICreateNames = { "GameRun", "GameMap", "GameReadyStart", "GameWin", "GameFail", "GamePause", "GameShop", "GameShopBuy", "GameBuyEnergy", "GameTask", "GameBuyGold", "GameSetting", "GameTitle" 
                                                  ,"GameSettingHead","GameSignInNew","GameTitle_Sign0","GameTitle_Sign1","GameTitle_Sign2","GameTitle_Sign3","GameTitle_Sign4","GameMail","GameFriend","GameAddFriend"
                                                  ,"GameExit","GameRank","GameRankInput","GameTitleRun1","GameTitleRun2","GameShowTitle","GameReadyBuy","GameGetFriendHelp","GameChallengePass"
                                                  ,"GameTeach1","GameTeach2","GameTeach3","GameTeach4","GameTeach5","GameTeach6","GameTeach7","GameTeach8","GameTeach9","GameTeach10","GameTeach11","GameTeach12","GameTeach13"
                                                  ,"GameLevelLock","GameGetFriendHelpLevelLock","GameGoodsLock"
                                                  ,"GameGetStarsLevelLock","GameBigLevelLock","GameShowSureTitle","GameGoodsLockOK","GamePetsLock","GameLottery","GameJewel","GameJewelWin","GameTeach14"
                                                  ,"GameTitle_Sign5","GameShopGiftBuy","GameTitle_Sign6","GameTitle_Sign7","GameTitle_Sign8","GameTitle_Sign9","GameTitle_Sign10","GameNextLevelLock","GamePauseSure"
                                                  ,"GameCurGoodBarLock","GameReadyGoodNotEnough"
                                                  ,"GameLoad","GameGoodsJewelOK","GameDate","GameUpLevel","GameChallengeWin","GameTeach15","GameDayTask","GameChallengeMatching","GameChallengePlay","GameShowName","GameNewPlayerReward"
                                                  ,"GameTitleNew","GameTeachLevel1","GameTeachLevelDie","GameTeachLevel2","GameTeachLevel3","GameTeachLevel5","GameTeachLevelFlash","GameTeachFriend","GameTeachLevel8","GameTeachLevel10","GameTeachLevel11","GameTeachLevel17","GameTeachLevel21","GameTeachLevel29","GameTeachLevel36","GameTeachEquipGood"
                                                  ,"GameTeachLevel9","GameTeachLevel1_1" ,"GameTeachLevel2_1","GameTeachLevelPause","GameTeachLevel3_1","GameTeachLevel14","GameTeachLevel18","GameTeachLevel24","GameTeachLevel28","GameTeachLevel36_1","GameTeachLevel16"
                                                  ,"GameTeachLevel21_1","GameTeachLevel26","GameTitleFail","GameReward","GameDayReward","GameSetTouchPanel","GameFirstFlush","GameGoldShop","GamePaySure","GameMainMeun","GameFlashRank","GameGlodSliverShop","GameFlashRankTitle"
                                                  ,"GameFlashRankReward","GameShowNetWorkLink","GameFlashLevelGet","GamePets","GamePetsUpLevel","TeachLogic_Level1_1","TeachLogic_Level1_2","TeachLogic_Level1_3","TeachLogic_Level1_4","TeachLogic_Level1_5","TeachLogic_Level1_6","TeachLogic_Level1_7","TeachLogic_Level2_1"
                                                  ,"GameGoodsLockOKShow","GameGoodsLockOKShowFlash","GameFlashRankTitleScore","GameFlashRankShowWorld","GameFlashRankShowWorldRank","TeachLogic_Level3_1","GameBuyGift","GameFriendDel"};

    public static bool isCheaterSpeedAndStop = false;
    public static string tempStr = "检测到外挂程序，游戏将退出！";
    public static string cheaterSpeedStr = "你作弊啦！使用变速器";
    public static string cheaterTypeStr = "你作弊啦！代码包植入";
    public static string cheaterStopStr = "你作弊啦！模糊类型";
    /// <summary>
    /// Fonts whose dynamic textures FixBrokenWord fills with the full character set at startup;
    /// null slots are skipped.
    /// </summary>
    public UIFont[] m_fonts;

    /// <summary>
    /// While true, Update adds frame time to timeCurForGreatPass and saves and quits after 5
    /// seconds. Both UI_SureDialog_Result handlers clear it before quitting at once.
    /// </summary>
    public static bool ExitComfirm = false;
    /// <summary> Set by the title before it loads the UI scene </summary>
    public static bool isShowUI;
    /// <summary> Set by a screen that ends the run and goes through the load screen (GameLoadGameRun) </summary>
    public static bool bIsLoad;
    /// <summary>
    /// Frame counter, incremented once per Update call.
    /// </summary>
    private int time = 0;

    /// <summary>
    /// Zero means no server-address lookup has started. Awake and Update set it to NetWorkCheckIng
    /// just before starting Server_Player.Get_MyIP, so while it is non-zero neither starts another
    /// lookup.
    /// </summary>
    public static int cntCheaterError = 0;
    /// <summary> cntCheaterError while Server_Player.Get_MyIP is still looking for the server address </summary>
    public const int NetWorkCheckIng = 1;
    /// <summary>
    /// Static cache of the character text loaded by FixBrokenWord, so the resource is read once per
    /// process and shared by later instances.
    /// </summary>
    static string m_allCharactors = null;

    /// <summary>
    /// Awake runs before Start. The address lookup, tick thread and font prefill run for every
    /// instance, while the configuration and save-data loads below run only once because of
    /// isInitGuiManager.
    /// </summary>
    void Awake()
    {
        //屏幕常亮
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The lookup starts only when some network is reachable and no URL is known. Update
        // repeats the same test every frame, so it still starts if the network appears after
        // launch.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (string.IsNullOrEmpty(Server_Player.URL) && (cntCheaterError == 0))
            {
                cntCheaterError = 1;
                StartCoroutine(Server_Player.Get_MyIP());
            }
        }
        //开启监听
        NewCheckTicks();

        // Puts every character of the cached set into the font textures before any screen text is
        // drawn.
        FixBrokenWord();

        if (!isInitGuiManager)
        {
            // Set before the loads so an instance created later skips them even though its Awake
            // also runs.
            isInitGuiManager = true;

            IsNeedShowTime = true;

            // Reads the filter, shop display, skin name, tutorial and player data, then global
            // variables before local ones; the local init runs after the global read.
            GlobalGameDate.GetFilterSpecialConfig("armour");
            //加载商城显示文件
            GlobalGameDate.GetGoodTitleConfig("goodshow");
            //读取皮肤配置文件
            GlobalGameDate.GetNameConfig();
            //新用户引导
            GameTeachData.ReadData();
            //人物数据
            GlobalGameDate.ReadDate();
            //加载全局系统变量
            ScriptGlobleDate.ReadGlobalSystemVariates(string.Empty);
            //初始化本地系统变量
            ScriptGlobleDate.InitLocalSystemVariates();

            Debug.Log("签到Awake" + Server_Player.session + "  " + (string)GlobalGameDate.PlayerID);
            // Starts registration or login coroutines whose results arrive in later frames; see
            // UpdateNetWork.
            UpdateNetWork();

            // These three values are assigned after GlobalGameDate.ReadDate, so they replace
            // whatever it loaded for the same fields.
            GlobalGameDate.JingliHuifu = 125;
            GlobalGameDate.TimeForDecressEnergy = 3;
            GlobalGameDate.MaxEnegy = 160;

            Debug.Log("当前处理器的数量:" + SystemInfo.processorCount);
            Debug.Log("当前系统内存数:" + SystemInfo.systemMemorySize);
        }
    }

    /// <summary>
    /// A player with no stored ID is registered; one with an ID logs in and requests eight named
    /// server properties. Friends are fetched in both cases, and the gift check runs only if the
    /// payment controller reports a successful init. Everything here is a coroutine, so nothing
    /// waits for a reply. It is called from Awake, from OnApplicationFocus and from ShowGameMap
    /// when the session is negative.
    /// </summary>
    void UpdateNetWork()
    {
        if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
        {
            StartCoroutine(Server_Player.Player_Regist(this));
        }
        else
        {
            Debug.Log("签到UpdateNetWork" + GlobalGameDate.MonthRankTime + "  " + (string)GlobalGameDate.PlayerID);
            StartCoroutine(Server_Player.Player_Login());

            // The eight property keys are sent together in one GetPro request.
            List<string> mStrList = new List<string>();
            mStrList.Add("MatchDemond");
            mStrList.Add("MatchType");
            mStrList.Add("MatchTimes");
            mStrList.Add("MatchRefresh");
            mStrList.Add("WeekTopThree");
            mStrList.Add("MonthTopThree");
            mStrList.Add("MonthFirst");
            mStrList.Add("DayRefresh");

            StartCoroutine(Server_Player.GetPro(mStrList));
        }
        StartCoroutine(Server_Player.GetFriends());

        if (MiPayControler.isSucessInit)
            StartCoroutine(Server_Player.CheckGameGift());
    }

    /// <summary>
    /// The scene's gameCurGUIState picks the first screen. The main-menu path also starts
    /// LoadGameMap so the map prefab gets instantiated once in the background.
    /// </summary>
    void Start()
    {
        if (gameCurGUIState == 1)
        {
            GameObject go = ShowGameRun();
        }
        else if (gameCurGUIState == 0)//主界面
        {
            ShowGameMainMeun();
            StartCoroutine(LoadGameMap());
        }
    }

    /// <summary>
    /// Instantiates the map prefab out of view, keeps it alive for one frame, then destroys it.
    /// Anchors are disabled first so they cannot pull the object back into view. Position 5000,
    /// 5000 puts it far from the 0, 0 spot where screens normally sit.
    /// </summary>
    IEnumerator LoadGameMap()
    {
        GameObject gomap = (GameObject)GameObject.Instantiate(ResourcesManager.instance.GetObj(GameGUIControler.GUICreateNames[GameGUIControler.GAME_MAP]));

        UIAnchor[] la = gomap.GetComponentsInChildren<UIAnchor>();

        for (int i = 0; i < la.Length; i++)
        {
            la[i].enabled = false;
        }

        gomap.transform.parent = GUIParent;
        gomap.transform.localPosition = CTools.getVector3(5000f, 5000f, 1100f);
        gomap.transform.localScale = Vector3.one;

        // yield return 0 resumes on the next frame, so the map copy exists for exactly one frame
        // before Destroy.
        yield return 0;

        Destroy(gomap);
    }

    /// <summary>
    /// Each call creates and starts a new background thread running Cal, after resetting
    /// cntTickError so the loop begins from zero.
    /// </summary>
    void NewCheckTicks()
    {
        m_CountThread = new System.Threading.Thread(new System.Threading.ThreadStart(Cal));
        m_CountThread.Name = "MyCountThread";
        cntTickError = 0;
        m_CountThread.Start();
    }

    /// <summary>
    /// Runs on the background thread. Each pass sleeps 1000 ms and measures the real elapsed time
    /// with Environment.TickCount. Under 900 or over 1100 ms adds one error; an in-range pass
    /// clears the count. The loop ends after 11 consecutive bad passes, when the count of 11 fails
    /// the &lt;= 10 test. For example, passes of 1000, 1300 and 1000 ms leave the count at 0, then
    /// 1, then 0.
    /// </summary>
    void Cal()
    {
        while (cntTickError <= 10)
        {

            //暂停1秒
            int Ticks1 = Environment.TickCount;
            System.Threading.Thread.Sleep(1000);
            int Ticks2 = Environment.TickCount;

            // Subtracting two int tick readings still gives the right interval when
            // Environment.TickCount wraps past int.MaxValue in between, because unchecked int
            // arithmetic wraps the same way.
            if (Ticks2 - Ticks1 > 1100 || Ticks2 - Ticks1 < 900)
            {
                cntTickError++;
            }
            else
            {
                cntTickError = 0;
            }
        }
        m_CountThread.Abort();
        m_CountThread = null;
    }

    /// <summary>
    /// Clears both flags so the next pause call is treated as the first.
    /// </summary>
    void OnEnable()
    {
        isPlay = false;
        isQuit = false;
    }

    /// <summary>
    /// From isPlay and isQuit both false, a pause call ends the analytics session and sets isPlay.
    /// A later pause call, with isPlay already set, sets isQuit instead. Trace: pause runs OnEnd; a
    /// focus call then sets isQuit; the next focus call restarts the session. So each OnEnd from
    /// here is followed by at most one OnStart.
    /// </summary>
    void OnApplicationPause()
    {
        Debug.Log("OnApplicationPause  "+isPlay+"  "+isQuit);
        if (!isPlay)
        {
            GameTalkingData.getInstance().OnEnd();           
        }
        else
        {
            isQuit = true;
        }
        isPlay = true;
    }

    /// <summary>
    /// Acts only when isQuit is set. It clears both flags, restarts analytics and re-runs
    /// UpdateNetWork if the session is negative. Otherwise, once isPlay is set, it sets isQuit so
    /// that the next focus call takes the restart path.
    /// </summary>
    void OnApplicationFocus()
    {
        Debug.Log("OnApplicationFocus  " + isPlay + "  " + isQuit);
        if (isQuit)
        {
            isPlay = false;
            isQuit = false;

            GameTalkingData.getInstance().OnStart();

            // A negative Server_Player.session is what triggers registration or login again after
            // returning to the app.
            if (Server_Player.session < 0)
            {
                Debug.Log("签到UpdateNetWorkServer_Player.Player_LoginOK" + Server_Player.session + "  " + (string)GlobalGameDate.PlayerID);
                UpdateNetWork();
            }
            
        }

        if (isPlay)
        {
            isQuit = true;
        }
    }

    /// <summary>
    /// Opens the system dialog through UI_GameSureDialog and fills its DialogText with the text,
    /// the yes and no strings, the owning object and the status kind. It always returns true; the
    /// dialog object itself is not returned.
    /// </summary>
    public bool UI_SureBuy(GameObject value, string content, int kind, string str, string str1)
    {
        GameObject temp = UI_GameSureDialog();
        DialogText tempDate = temp.GetComponent<DialogText>();
        tempDate.content.text = content;
        tempDate.onClickYesStr = str;
        tempDate.onClickNoStr = str1;
        tempDate.m_parentGameObject = value;
        tempDate.status = kind;

        return true;
    }

    /// <summary>
    /// Fills the same DialogText fields as the first overload, using grade as the status, and
    /// always returns true.
    /// </summary>
    public bool UI_SureBuy(GameObject value, string content, int grade, string type, string type1, bool isbuy)
    {
        GameObject temp = UI_GameSureDialog();
        DialogText tempDate = temp.GetComponent<DialogText>();
        tempDate.content.text = content;
        tempDate.onClickYesStr = type;
        tempDate.onClickNoStr = type1;
        tempDate.m_parentGameObject = value;
        tempDate.status = grade;

        return true;
    }

    /// <summary>
    /// The static isShowSureBuy gate makes this return null while the flag is set; otherwise it
    /// sets the flag before creating anything. It disables the BoxCollider on value so the screen
    /// behind cannot be clicked again, then creates the ItemIndex prefab. Content is written only
    /// when DialogText has a content label. Callers must handle the null result.
    /// </summary>
    public GameObject UI_SureBuy(GameObject value, int ItemIndex, string content, int grade, string type, string type1)
    {
        Debug.Log("111111111" + isShowSureBuy);
        if (isShowSureBuy)
            return null;

        isShowSureBuy = true;

        CTools.SetBoxCollider(value, false);

        GameObject go = CreateGUIPrefab(ItemIndex);
        DialogText tempDate = go.GetComponent<DialogText>();
        if (tempDate.content != null)
        {
            tempDate.content.text = content;
        }
        tempDate.onClickYesStr = type;
        tempDate.onClickNoStr = type1;
        tempDate.m_parentGameObject = value;
        tempDate.status = grade;

        return go;
    }

    /// <summary>
    /// Has no isShowSureBuy gate, so it always creates the ItemIndex prefab. It requires
    /// DialogText.content to be present, since it writes the text unchecked.
    /// </summary>
    public GameObject UI_SureBuy(GameObject value, int ItemIndex, string content, int grade, string type, string type1, bool isbuy)
    {
        Debug.Log("22222222222");
        CTools.SetBoxCollider(value, false);

        GameObject temp = CreateGUIPrefab(ItemIndex);
        DialogText tempDate = temp.GetComponent<DialogText>();
        tempDate.content.text = content;
        tempDate.onClickYesStr = type;
        tempDate.onClickNoStr = type1;
        tempDate.m_parentGameObject = value;
        tempDate.status = grade;

        return temp;
    }

    #region 系统回调

    /// <summary>
    /// Clears ExitComfirm so Update's 5-second countdown stops, saves the online value, then quits;
    /// the cancel handler below does the same steps.
    /// </summary>
    private void UI_SureDialog_ResultOK()
    {
        ExitComfirm = false;
        //保存金币，星级，宝石等信息
        GlobalGameDate.SaveOnlineValue(GlobalGameDate.OnlineTime);

        Application.Quit();

    }

    private void UI_SureDialog_ResultCancel()
    {
        ExitComfirm = false;

        //保存金币，星级，宝石等信息
        GlobalGameDate.SaveOnlineValue(GlobalGameDate.OnlineTime);

        Application.Quit();

    }

    #endregion

    /// <summary>
    /// Doubles each apostrophe so the value stays inside a single-quoted SQL literal; for example
    /// a'b becomes a''b. A null input is returned as null.
    /// </summary>
    static string EscapeSql(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Runs every frame on the main thread. Its order is: retry the address lookup, run the exit
    /// countdown, advance the run time and online countdown, handle the rank timers, apply a
    /// pending server refresh, count down the super-light time, then advance regeneration and the
    /// 10-second saves.
    /// </summary>
    void Update()
    {
        // Same test as Awake, repeated each frame so the lookup starts as soon as a network is
        // present and cntCheaterError is still 0.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (string.IsNullOrEmpty(Server_Player.URL) && (cntCheaterError == 0))
            {
                cntCheaterError = 1;
                StartCoroutine(Server_Player.Get_MyIP());
            }
        }

        // The exit countdown keeps running across frames, so an exit confirm that nobody answers
        // still quits after 5 seconds with a save.
        if (ExitComfirm)
        {
            timeCurForGreatPass += Time.deltaTime;

            if (timeCurForGreatPass >= 5f)
            {
                //保存金币，星级，宝石等信息
                GlobalGameDate.SaveOnlineValue(GlobalGameDate.OnlineTime);

                Application.Quit();
            }
        }

        //游戏的累计时间 
        GlobalGameDate._GameRunTime += Time.deltaTime;

        time++;

        //每天Refresh
        if (GlobalGameDate.OnlineTime > 0)
        {
            // OnlineTime counts down by frame time. While no gift is flagged, any unclaimed slot
            // (state 0) whose threshold in GameDayRewardControler.gettimeList has been reached
            // sets Existgift. For example, OnlineTime falling from 601 to 599 with a threshold of
            // 600 flags it. gettimeList must be at least as long as OnlineTimeGetState, because
            // both use index i.
            GlobalGameDate.OnlineTime -= Time.deltaTime;
            if (!GlobalGameDate.Existgift)
            {
                for (int i = 0; i < GlobalGameDate.OnlineTimeGetState.Length; i++)
                {
                    if ((int)GlobalGameDate.OnlineTimeGetState[i] == 0)
                    {
                        if (GlobalGameDate.OnlineTime <= GameDayRewardControler.gettimeList[i])
                        {
                            GlobalGameDate.Existgift = true;
                        }
                    }
                }
            }
        }
        else
        {
            //跨天了
            GlobalGameDate.OnlineTime -= Time.deltaTime;
        }

        // Rank timers run only while the session is positive. On reaching zero they restart at
        // 604800 seconds (7 × 86400) and 2592000 seconds (30 × 86400).
        if (Server_Player.session > 0)
        {
            GlobalGameDate.WeekRankTime -= Time.deltaTime;
            GlobalGameDate.MonthRankTime -= Time.deltaTime;
            if (GlobalGameDate.WeekRankTime <= 0)
            {
                GlobalGameDate.WeekRankTime = 604800;
            }

            if (GlobalGameDate.MonthRankTime <= 0)
            {
                GlobalGameDate.MonthRankTime = 2592000;
            }
        }

        // Applies a server refresh once per fetch. An IsrefreshFlame of 1 with at least eight
        // entries starts it, and setting the flag to 2 stops it repeating next frame. The block is
        // skipped while IsNewDay is set. Entry 3 holds the match-refresh flag and entry 7 the
        // day-refresh flag. If any entry fails int.Parse, the exception comes before the flag
        // changes, so the block is tried again next frame.
        if (Server_Player.IsrefreshFlame == 1 && !GlobalGameDate.IsNewDay && Server_Player.mRefreshDayStrList.Count >= 8)
        {
            GlobalGameDate.FightNum = int.Parse(Server_Player.mRefreshDayStrList[0]);
            GlobalGameDate.WeekRank = int.Parse(Server_Player.mRefreshDayStrList[1]);
            GlobalGameDate.MonthRank = int.Parse(Server_Player.mRefreshDayStrList[2]);
            int newMatchRefresh = int.Parse(Server_Player.mRefreshDayStrList[3]);
            GlobalGameDate.matchDemondUpdate = int.Parse(Server_Player.mRefreshDayStrList[4]);
            GlobalGameDate.matchType = int.Parse(Server_Player.mRefreshDayStrList[1]);
            GlobalGameDate.matchTimesNum = int.Parse(Server_Player.mRefreshDayStrList[6]);
            int newRefresh = int.Parse(Server_Player.mRefreshDayStrList[7]);
            Server_Player.IsrefreshFlame = 2;
            GameMapControler.isClickFight = 1;
            // Daily reset: clears the three buff counters and sets the no-ad state, rolls new
            // tasks, rebuilds the day rewards and bargains for today's local date, then saves and
            // refreshes the rank. Afterwards it writes DayRefresh back to the server.
            if (newRefresh == 1)
            {
                newRefresh = 0;
                #region 重新加载工具栏使用属性的数量及判断是否是明天赠送的

                //单品栏
                GlobalGameDate.UseSpeedGoodbuff = 0;
                GlobalGameDate.UseMaxSpeedGoodbuff = 0;
                GlobalGameDate.UseUnDestroyGoodbuff = 0;

                // A positive IsNoAd marks the free day directly; otherwise the pay controller is
                // asked to check the no-ad state.
                if ((int)GlobalGameDate.IsNoAd > 0)
                {
                    GlobalGameDate.isNoAdFreeDay = 1;
                }
                else
                {
                    mMiPayControler.CheckNoAd();
                }

                GlobalGameDate.RandomTaskList(true);

                GlobalGameDate.InitDayReward();
                GlobalGameDate.InitDayBargain(System.DateTime.Now);

                GlobalGameDate.SaveGold();
                GlobalGameDate.SaveGoods();
                GlobalGameDate.RefrashFlashRank();
                #endregion

                // newRefresh has already been set to 0, so this stores DayRefresh = 0 for the
                // player's ID, the same field whose value 1 started this branch.
                string sql = "update pro set DayRefresh = " + newRefresh + " where UserID ='" + EscapeSql((string)GlobalGameDate.PlayerID) + "'";
                StartCoroutine(Server_Player.UpdateGameDate(sql));
            }
            // Match reset: zeroes every PetU slot, the payment kind, the ad counter and the gift
            // and match-times flags. It then writes MatchRefresh = 0 and saves diamonds and level.
            if (newMatchRefresh == 1)
            {
                for (int i = 0; i < GlobalGameDate.PetU.Length; i++)
                {
                    GlobalGameDate.PetU[i] = 0;
                }

                GlobalGameDate.paymentKind = 0;

                newMatchRefresh = 0;
                GlobalGameDate.GuanggaoCishu = 0;
                GlobalGameDate.IsGift = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
                GlobalGameDate.isMatchTimesOpen = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
                string sql = "update pro set MatchRefresh = " + newMatchRefresh + " where UserID ='" + EscapeSql((string)GlobalGameDate.PlayerID) + "'";
                StartCoroutine(Server_Player.UpdateGameDate(sql));
                GlobalGameDate.SaveDiamond();
                GlobalGameDate.SaveLevel();
            }


        }

        // Counts down the super-light time; when it reaches zero the flag is cleared and saved, so
        // this block stops running.
        if ((int)GlobalGameDate.isSuperLight == 1)
        {
            GlobalGameDate.timeOfSuperLight = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)((float)GlobalGameDate.timeOfSuperLight - Time.deltaTime);
            if ((float)GlobalGameDate.timeOfSuperLight <= 0)
            {
                GlobalGameDate.isSuperLight = 0;
                GlobalGameDate.SaveUnlimitedEnergy();
            }
        }

        // While GlobalGameDate.ࡢ is below 40, TimeEnegyHuifu counts down; each time it reaches
        // zero ࡢ rises by one. For example, with 0.01 left and a 0.02-second frame, the timer
        // resets to 240 and ࡢ goes from 39 to 40. From then on the else branch runs.
        if ((int)GlobalGameDate.ࡢ < 40)
        {
            GlobalGameDate.TimeEnegyHuifu = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)((float)GlobalGameDate.TimeEnegyHuifu - Time.deltaTime);
            timeCurForSaveGame += Time.deltaTime;
            if ((float)GlobalGameDate.TimeEnegyHuifu <= 0)
            {
                // The timer resets to a full 240 and any overshoot is dropped, so each step needs
                // at least 240 seconds of frame time.
                GlobalGameDate.TimeEnegyHuifu = 240;
                GlobalGameDate.ࡢ++;
                //刷新界面精力显示
                GameObject go = GameObject.Find("GameMap");
                if (go != null)
                {
                    GameMapControler gmc = go.GetComponent<GameMapControler>();
                    if (gmc != null)
                    {
                        gmc.UpdateJingli((int)GlobalGameDate.ࡢ - 1, (int)GlobalGameDate.ࡢ);
                    }
                }

                // Saves only with a non-zero session; the counter still goes up without one.
                if (Server_Player.session != 0)
                {
                    GlobalGameDate.SaveGold();
                    GlobalGameDate.SaveEnergyTime();
                }
            }

            // Every 10 seconds, energy time is saved when a session exists and game counters are
            // saved in any case.
            if (timeCurForSaveGame >= 10f)
            {
                timeCurForSaveGame = 0;
                if (Server_Player.session != 0)
                {
                    GlobalGameDate.SaveEnergyTime();
                }
                GlobalGameDate.SaveGameCountDate();
            }
        }
        else
        {
            // At or above 40 only the 10-second counter save runs; energy time is not saved here.
            timeCurForSaveGame += Time.deltaTime;
            if (timeCurForSaveGame >= 10f)
            {
                timeCurForSaveGame = 0;
                GlobalGameDate.SaveGameCountDate();
            }
        }
    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Ends the analytics session and stops the tick thread if it is still referenced.
    /// </summary>
    void OnDestroy()
    {
        GameTalkingData.getInstance().OnEnd();

        if (m_CountThread != null)
        {
            m_CountThread.Abort();
            m_CountThread = null;
        }

    }

    /// <summary>
    /// Goes through SetGUIEnable, which keeps run and map screens instead of destroying them, so a
    /// cached run screen is reused and re-initialised by InitObj.
    /// </summary>
    public GameObject ShowGameRun()
    {
        return SetGUIEnable(GAME_RUN);
    }

    /// <summary>
    /// These wrappers return a new popup from CreateGUIPrefab. It is not added to listGUIs, so the
    /// caller or the popup must remove it; DestroyAllGUIs does not.
    /// </summary>
    public GameObject ShowGameLoad()
    {
        return CreateGUIPrefab(GAME_LOAD);
    }

    public GameObject ShowGameWin()
    {
        return CreateGUIPrefab(GAME_WIN);
    }

    public GameObject ShowGameFail()
    {
        return CreateGUIPrefab(GAME_FAIL);
    }

    public GameObject ShowGamePause()
    {
        return CreateGUIPrefab(GAME_PAUSE);
    }

    public GameObject ShowGameShop()
    {
        return CreateGUIPrefab(GAME_SHOP);
    }

    /// <summary>
    /// The first-flush and gold-shop popups go into listSingleCreateGUIs, so a repeat call can
    /// return the live copy instead of a new one.
    /// </summary>
    public GameObject FirstFlushGame()
    {
        return CreateGUIPrefab(GameGUIControler.GAME_FIRST_FLUSH);
    }

    public GameObject GoldShophGame()
    {
        return CreateGUIPrefab(GAME_GOLD_SHOP);
    }

    public GameObject ShowGameSignIn()
    {
        return CreateGUIPrefab(GAME_SIGN_IN);
    }

    public GameObject ShowGameTouchSet()
    {
        return CreateGUIPrefab(GAME_SET_TOUCH_PANEL);
    }

    public GameObject ShowGameShopBuy()
    {
        return CreateGUIPrefab(GAME_SHOP_BUY);
    }

    public GameObject ShowGameEnergyBuy()
    {
        return CreateGUIPrefab(GAME_BUY_ENERGY);
    }

    private GameObject m_GO_Task;
    private GameObject m_GO_Ready;
    /// <summary>
    /// Static gate for the third UI_SureBuy overload; while it is true, that overload returns null.
    /// </summary>
    public static bool isShowSureBuy;

    /// <summary>
    /// The task popup is cached. A second call reactivates the same object and calls InitStart,
    /// because reactivation alone does not re-run its setup.
    /// </summary>
    public GameObject ShowGameTask()
    {
        if (m_GO_Task == null)
        {
            m_GO_Task = CreateGUIPrefab(GAME_TASK);
        }
        else
        {
            m_GO_Task.SetActive(true);
            GameTaskControler taskCon = m_GO_Task.GetComponent<GameTaskControler>();
            taskCon.InitStart();
        }

        return m_GO_Task;
    }

    /// <summary>
    /// Only drops the cached reference; the object is neither destroyed nor hidden here, so the
    /// next ShowGameTask creates a new one.
    /// </summary>
    public void CloseGameTask()
    {
        if (m_GO_Task != null)
        {
            m_GO_Task = null;
        }
    }

    public GameObject ShowGameSetting()
    {
        return CreateGUIPrefab(GAME_SETTING);
    }

    public GameObject ShowGameSettingHead()
    {
        return CreateGUIPrefab(GAME_SEETTING_HEAND);
    }

    /// <summary>
    /// Each call creates a new title popup, then sets its label text and moves its floating part to
    /// pos in local coordinates.
    /// </summary>
    public GameObject ShowGameTile(string v, Vector3 pos)
    {
        GameObject go = CreateGUIPrefab(GAME_TITLE);
        GameTileControler tile = go.GetComponent<GameTileControler>();
        tile.fotLabel.text = v;
        tile.floatObj.transform.localPosition = pos;

        return go;
    }

    /// <summary>
    /// The index is added to GAME_TITLE_SIGN_0. For example, index 3 gives 18, which loads
    /// "GameTitle_Sign3". Only indexes 0 to 4 land on the first sign screens.
    /// </summary>
    public GameObject ShowGameTileSignIn(int index)
    {
        return CreateGUIPrefab(GAME_TITLE_SIGN_0 + index);
    }

    /// <summary>
    /// The top bar is set before switching, because SetGUIEnable destroys every other tracked
    /// screen for this type.
    /// </summary>
    public void ShowGameFriend()
    {
        gameShowTopData.SetTopDataVisible(2, true);
        this.SetGUIEnable(GAME_TITLE_FRIEND);
    }

    public GameObject ShowGameAddFriend()
    {
        return CreateGUIPrefab(GAME_ADD_FRIEND);
    }

    public GameObject ShowGameRank()
    {
        return CreateGUIPrefab(GAME_RANK);
    }
    public GameObject ShowGameRankInput()
    {
        return CreateGUIPrefab(GAME_RANK_INPUT);
    }

    public GameObject ShowDialogSystem() //系统对话框
    {
        return CreateGUIPrefab(GAME_FAIL);
    }

    public GameObject ShowDialogTask()
    {
        return CreateGUIPrefab(GAME_RANK);
    }

    public GameObject ShowDialogNormal() //系统对话框
    {
        return CreateGUIPrefab(GAME_PAUSE);
    }

    public void ShowDialogTeach(int type)//普通对话框
    {
        CreateGUIPrefab(type);
    }

    public GameObject GameSureDialog() //对话框
    {
        return CreateGUIPrefab(GAME_TITLE_SIGN_4);
    }

    /// <summary>
    /// Index 2 is GAME_READY_START. Like every type other than run and map, it destroys the other
    /// tracked screens first.
    /// </summary>
    public GameObject UI_GameReady()
    {
        m_GO_Ready = SetGUIEnable(2);

        return m_GO_Ready;
    }

    public void CloseGameReady()
    {
    }

    public void ShowGameMail()
    {
        SetGUIEnable(GAME_TITLE_MAIL);
    }

    /// <summary>
    /// curShowPage is set before the screen exists so the new screen can read the page to show.
    /// </summary>
    public GameObject ShowGameGlodSliverShop(int payKind)
    {
        GameGoldSliverShopControler.curShowPage = payKind;
        gameShowTopData.SetTopDataVisible(2, true);
        return SetGUIEnable(GAME_GLOD_SLIVER_SHOP);
    }

    /// <summary>
    /// A negative session with logUpdateNetWork set re-runs login first. fromOther destroys
    /// everything, including an existing map, so a fresh one is built. Otherwise an existing map is
    /// reused and InitObj re-runs its InitStart and InitSize.
    /// </summary>
    public GameObject ShowGameMap(bool fromOther, bool isShowSureTitle)
    {
        if (logUpdateNetWork && Server_Player.session < 0)
        {
            Debug.Log("签到ShowGameMap" + Server_Player.session + "  " + (string)GlobalGameDate.PlayerID);
            UpdateNetWork();
        }

        if (fromOther)
        {
            DestroyAllGUIs();
        }

        GameMapControler.isShowLevelTitle = isShowSureTitle;
        gameShowTopData.SetTopDataVisible(0, true);
        return SetGUIEnable(GAME_MAP);
    }

    public void ShowGameMainMeun()
    {
        this.SetGUIEnable(GAME_MAIN_MEUN);
    }

    /// <summary>
    /// GameFlashRankControler.ࡁ is set before the screen is shown, so the screen can read it on
    /// creation.
    /// </summary>
    public void ShowGameFlashRank(int addGoldOrThroish)
    {
        GameFlashRankControler.ࡁ = addGoldOrThroish;
        gameShowTopData.SetTopDataVisible(0, true);
        this.SetGUIEnable(GAME_FLASH_RANK);
    }

    /// <summary>
    /// int.Parse throws FormatException on non-numeric text before anything on screen changes.
    /// </summary>
    public void ShowGameFlashRank(string addGoldOrThroishStr)
    {
        GameFlashRankControler.ࡁ = int.Parse(addGoldOrThroishStr);
        gameShowTopData.SetTopDataVisible(0, true);
        this.SetGUIEnable(GAME_FLASH_RANK);
    }

    /// <summary>
    /// Unless IsGoldNotEnoughOpenMarket is set, it disables clicks on the top bar and on go and
    /// opens the buy-gold popup. go is handed to that popup as m_ButtonExit. With the flag set, it
    /// opens the gold and silver shop on page 3 instead.
    /// </summary>
    public void ShowGameGoldNotEnough(GameObject go)
    {
        if (!(bool)GlobalGameDate.IsGoldNotEnoughOpenMarket)
        {
            gameShowTopData.SetButtonCanOnClick(false);
            CTools.SetButtonCanOnClick(go, false);
            CTools.SetBoxCollider(go, false);
            GameObject goGold = CreateGUIPrefab(GAME_BUY_GOLD);
            GameBuyGoldControler helpSc = goGold.GetComponent<GameBuyGoldControler>();
            helpSc.m_ButtonExit = go;
        }
        else
        {
            ShowGameGlodSliverShop(3);
        }
    }

    public void ShowGamePets()
    {
        gameShowTopData.SetTopDataVisible(2, true);
        this.SetGUIEnable(GAME_PETS);
    }

    public void ShowGameFlashLevelGet(int level)
    {
        GameFlashLevelGetControler.mLevelKind = level;
        gameShowTopData.SetTopDataVisible(2, true);
        this.SetGUIEnable(GAME_FLASH_LEVEL_GET);
    }

    /// <summary>
    /// Loads slot 23 of GUICreateNames, "GameExit".
    /// </summary>
    public GameObject UI_GameSureDialog() //对话框
    {
        return CreateGUIPrefab(GAME_SYSTEM_DIALOG);
    }

    /// <summary>
    /// Only GAME_RUN and GAME_MAP keep the other tracked screens alive; any other type destroys
    /// them first, so its search below never finds a match and always instantiates.
    /// </summary>
    public GameObject SetGUIEnable(int guiType)
    {
        // The crypt key is reset before every screen change; CreateGUIPrefab and the async and
        // no-list paths do the same.
        GlobalGameDate.ResetObscuredCrypKey();

        if (guiType != GAME_RUN && guiType != GAME_MAP)
        {
            DestroyAllGUIs();
        }

        callStackStrUser = callStackStr;

        // The previous index is kept only when the type actually changes.
        if (gameCurGUI != guiType)
        {
            gameCurGUIUser = gameCurGUI;
        }

        //搜索
        foreach (var g in listGUIs)
        {
            // Screens are matched by GameObject name, which is always set from GUICreateNames when
            // they are created.
            if (g.name == GUICreateNames[guiType])
            {
                callStackStr = g.name = GUICreateNames[guiType];
                gameCurGUI = guiType;

                g.transform.parent = GUIParent;
                g.transform.localPosition = CTools.getVector3(0, 0, 1100);
                g.transform.localScale = Vector3.one;

                g.SetActive(true);

                // A reused object goes through InitObj so its controller runs InitStart again; a
                // freshly instantiated one below does not.
                InitObj(g, guiType);

                return g;
            }
        }

        // New screens are added to listGUIs so later calls can find them, and so DestroyAllGUIs
        // can remove them.
        GameObject tempGo = (GameObject)GameObject.Instantiate(ResourcesManager.instance.GetObj(GUICreateNames[guiType]));

        callStackStr = tempGo.name = GUICreateNames[guiType];
        gameCurGUI = guiType;

        tempGo.transform.parent = GUIParent;
        tempGo.transform.localPosition = CTools.getVector3(0, 0, 1100);
        tempGo.transform.localScale = Vector3.one;

        listGUIs.Add(tempGo);

        return tempGo;
    }

    /// <summary>
    /// Returns the first active screen in listGUIs, or null if none is active. Popups from
    /// CreateGUIPrefab are never considered.
    /// </summary>
    public GameObject GetVisibleGUIObj()
    {
        foreach(var g in listGUIs)
        {
            if (g.activeSelf)
            {
                return g;
            }
        }

        return null;
    }

    /// <summary>
    /// 异步创建界面
    /// </summary>
    /// <param name="guiType"></param>
    /// <returns></returns>
    public GameObject SetGUIEnableAsync(int guiType)
    {
        // Unlike SetGUIEnable, this destroys nothing, leaves gameCurGUI and gameCurGUIUser
        // unchanged and skips InitObj. It returns the object inactive, even one found already
        // active, so the caller must activate it.
        GlobalGameDate.ResetObscuredCrypKey();
        callStackStrUser = callStackStr;
        //搜索
        foreach (var g in listGUIs)
        {
            if (g.name == GUICreateNames[guiType])
            {
                callStackStr = g.name = GUICreateNames[guiType];

                g.transform.parent = GUIParent;
                g.transform.localPosition = CTools.getVector3(0, 0, 1100);
                g.transform.localScale = Vector3.one;

                g.SetActive(false);
                return g;
            }
        }

        GameObject tempGo = (GameObject)GameObject.Instantiate(ResourcesManager.instance.GetObj(GUICreateNames[guiType]));

        callStackStr = tempGo.name = GUICreateNames[guiType];

        tempGo.transform.parent = GUIParent;
        tempGo.transform.localPosition = CTools.getVector3(0, 0, 1100);
        tempGo.transform.localScale = Vector3.one;
        
        listGUIs.Add(tempGo);

        tempGo.SetActive(false);
        return tempGo;
    }

    /// <summary>
    /// Hides every tracked screen but keeps it in listGUIs, so a later run or map request can find
    /// it again.
    /// </summary>
    public void CloseAllGUIs()
    {
        foreach (var g in listGUIs)
        {
            g.SetActive(false);
        }
    }

    public void MyDontDestroyOnLoad()
    {

    }

    public void CloseAllCreateGUIs()
    {
        foreach (var g in listCreateGUIs)
        {
            g.SetActive(false);
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, but both lists are cleared at once. The static
    /// init flags are set so the friend, add-friend, mail and map controllers run their first-time
    /// setup on the next instance. Unused assets are then unloaded and a full garbage collection is
    /// forced, which can cost a frame hitch.
    /// </summary>
    public void DestroyAllGUIs()
    {
        foreach (var g in listGUIs)
        {
            Destroy(g);
        }
        listGUIs.Clear();
        foreach (var g in listCreateGUIs)
        {
            Destroy(g);
        }
        listCreateGUIs.Clear();
        GameAddFriendControler.bAwakeInit = true;
        GameFriendControler.bOnEnableInit = true;
        GameMailControler.bAwakeInit = true;
        GameMapControler.bAwakeInit = true;
        GameMapControler.bStartInit = true;

        Resources.UnloadUnusedAssets();

        GC.Collect();
    }

    /// <summary>
    /// Returns the live copy from listSingleCreateGUIs when one matches type; otherwise it
    /// instantiates a new popup. The popup is never added to listGUIs, and the online value is
    /// saved on each new creation.
    /// </summary>
    public GameObject CreateGUIPrefab(int type)
    {
        GlobalGameDate.ResetObscuredCrypKey();
        foreach (var g in listSingleCreateGUIs)
        {
            // The null test skips entries destroyed elsewhere, because Unity compares destroyed
            // objects equal to null.
            if (g != null && g.name == GUICreateNames[type])
            {
                return g;
            }
        }

        GameObject go = (GameObject)GameObject.Instantiate(ResourcesManager.instance.GetObj(GUICreateNames[type]));
        go.name = GUICreateNames[type];
        go.transform.parent = GUIParent;
        go.transform.localPosition = CTools.getVector3(0, 0, 1100);
        go.transform.localScale = Vector3.one;

        setspecialtGUIListHandle(type, go);

        GlobalGameDate.SaveOnlineValue(GlobalGameDate.OnlineTime);

        return go;
    }

    /// <summary>
    /// Clears the list before adding, so it holds only the latest popup of these types. Opening a
    /// day reward after a first flush, for example, drops the first-flush entry, and a later
    /// first-flush call instantiates a new copy.
    /// </summary>
    void setspecialtGUIListHandle(int type, GameObject go)
    {
        if (type == GAME_FIRST_FLUSH || type == GAME_GOLD_SHOP || type == GAME_GOLD_SHOP || type == GAME_DAY_REWARD)
        {
            listSingleCreateGUIs.Clear();
            listSingleCreateGUIs.Add(go);
        }
    }

    /// <summary>
    /// Same placement as CreateGUIPrefab, but it never checks or updates listSingleCreateGUIs and
    /// does not save the online value.
    /// </summary>
    public GameObject CreateGUIPrefabNoInList(int type)
    {
        GlobalGameDate.ResetObscuredCrypKey();
        GameObject go = (GameObject)GameObject.Instantiate(ResourcesManager.instance.GetObj(GUICreateNames[type]));
        go.name = GUICreateNames[type];
        go.transform.parent = GUIParent;
        go.transform.localPosition = CTools.getVector3(0, 0, 1100);
        go.transform.localScale = Vector3.one;
        return go;
    }

    //如果没有调用该 界面 OnEnable  就调用这去初始化
    void InitObj(GameObject go, int type)
    {
        // Maps a screen type to its controller and calls its setup. Types without a case get no
        // re-initialisation. If a prefab lacks the expected component, GetComponent returns null
        // and the call throws NullReferenceException.
        switch (type)
        {
            case GAME_RUN:
                {
                    GameRunControler Script = go.GetComponent<GameRunControler>();
                    Script.InitStart();
                    Script.InitSize();
                    break;
                }
            case GAME_MAP:
                {
                    GameMapControler Script = go.GetComponent<GameMapControler>();
                    Script.InitStart();
                    Script.InitSize();
                    break;
                }
            case GAME_READY_START:
                {
                    GameReadyControler Script = go.GetComponent<GameReadyControler>();
                    Script.InitStart();
                    break;
                }

            // Win, jewel win and fail screens all use GameWinControler.
            case GAME_WIN:
            case GAME_JEWELWIN:
                {
                    GameWinControler Script = go.GetComponent<GameWinControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_FAIL:
                {
                    GameWinControler Script = go.GetComponent<GameWinControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_CHALLENGE_PASS:
                {
                    GameChallengePass Script = go.GetComponent<GameChallengePass>();
                    Script.InitStart();
                    break;
                }
            case GAME_PAUSE:
                {
                    GamePauseControler Script = go.GetComponent<GamePauseControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_SHOP:
                {
                    GameShopControler Script = go.GetComponent<GameShopControler>();
                    Script.InitStart();
                    break;
                }
            // The three purchase popups share GameShopBuyControler.
            case GAME_SHOP_BUY:
            case GAME_READY_BUY:
            case GAME_SHOP_GIFT_BUY:
                {
                    GameShopBuyControler Script = go.GetComponent<GameShopBuyControler>();
                    Script.InitStart();
                    break;
                }

            case GAME_TASK:
                {
                    GameTaskControler Script = go.GetComponent<GameTaskControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_SETTING:
                {
                    GameSettingControler Script = go.GetComponent<GameSettingControler>();
                    Script.InitStart();
                    break;
                }
            // All title, sign and title-run variants share GameTileControler.
            case GAME_TITLE:
            case GAME_TITLE_SIGN_0:
            case GAME_TITLE_SIGN_1:
            case GAME_TITLE_SIGN_2:
            case GAME_TITLE_SIGN_3:
            case GAME_TITLE_SIGN_4:
            case GAME_TITLE_SIGN_5:
            case GAME_TITLE_SIGN_6:
            case GAME_TITLE_SIGN_7:
            case GAME_TITLE_SIGN_8:
            case GAME_TITLE_SIGN_9:
            case GAME_TITLE_SIGN_10:
            case GAME_TITLE_RUN:
            case GAME_TITLE_RUN1:
            case GAME_TITLE_NEW:
                {
                    GameTileControler Script = go.GetComponent<GameTileControler>();
                    Script.InitStart();
                    break;
                }
            // Only teach screens 1 to 4 have a case here.
            case GAME_TEACH_1:
            case GAME_TEACH_2:
            case GAME_TEACH_3:
            case GAME_TEACH_4:
                {
                    GameTileTeachControler Script = go.GetComponent<GameTileTeachControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_SEETTING_HEAND:
                {
                    GameSettingHead Script = go.GetComponent<GameSettingHead>();
                    Script.InitStart();
                    break;
                }
            case GAME_SIGN_IN:
                {
                    GameSignInControler Script = go.GetComponent<GameSignInControler>();
                    Script.InitStart();
                    break;
                }

            case GAME_TITLE_MAIL:
                {
                    GameMailControler Script = go.GetComponent<GameMailControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_TITLE_FRIEND:
                {
                    GameFriendControler Script = go.GetComponent<GameFriendControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_ADD_FRIEND:
                {
                    GameAddFriendControler Script = go.GetComponent<GameAddFriendControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_SYSTEM_DIALOG:
            case GAME_SHOW_TITLE:
            case GAME_PAUSE_SURE:
            case GAME_SHOW_SURE_TITLE:
                {
                    DialogText Script = go.GetComponent<DialogText>();
                    Script.InitStart();
                    break;
                }
            case GAME_RANK:
                {
                    GameRankControler Script = go.GetComponent<GameRankControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_GET_FRIEND_HELP:
            case GAME_GET_FRIEND_HELP_LEVEL_LOCK:
            case GAME_GET_STARS_LEVEL_LOCK:
                {
                    GameGetFriendHelpControler Script = go.GetComponent<GameGetFriendHelpControler>();
                    Script.InitStart();
                    break;
                }

            case GAME_LEVEL_LOCK:
                {
                    GameLevelLockControler Script = go.GetComponent<GameLevelLockControler>();
                    Script.InitStart();
                    break;
                }

            case GAME_GOODS_LOCK:
                {
                    GameGoodsLockControler Script = go.GetComponent<GameGoodsLockControler>();
                    Script.InitStart();
                    break;
                }

            case GAME_BIG_LEVEL_LOCK:
                {
                    GameBigLevelLockControler Script = go.GetComponent<GameBigLevelLockControler>();
                    Script.InitStart();
                    break;
                }

            //宠物解锁框
            case GAME_PETS_LOCK:
                {
                    GamePetsLockControler Script = go.GetComponent<GamePetsLockControler>();
                    Script.InitStart();
                    break;
                }

            case GAME_LOTTERY:
                {
                    GameLotteryControler Script = go.GetComponent<GameLotteryControler>();
                    Script.InitStart();
                    break;
                }

            case GAME_JEWEL:
                {
                    GameJewelControler Script = go.GetComponent<GameJewelControler>();
                    Script.InitStart();
                    break;
                }

            case GAME_NEXT_LEVEL_LOCK:
            case GAME_CURGOODBAR_LOCK:
                {
                    GameNextLevelLockControler Script = go.GetComponent<GameNextLevelLockControler>();
                    Script.InitStart();
                    break;
                }

            case GAME_READY_GOODNOTENOUGH:
                {
                    GameReadyGoodNotEnoughControler Script = go.GetComponent<GameReadyGoodNotEnoughControler>();
                    Script.InitStart();
                    break;
                }

            case GAME_BUY_GOLD:
                {

                    GameBuyGoldControler Script = go.GetComponent<GameBuyGoldControler>();
                    Script.InitStart();
                    break;
                }

            case GAME_LOAD:
                {

                    GameLoadGameRun Script = go.GetComponent<GameLoadGameRun>();
                    Script.InitStart();
                    break;
                }
            case GAME_GOODS_JEWELOK:
                {

                    GameGoodsJewelOKControler Script = go.GetComponent<GameGoodsJewelOKControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_DATE:
                {
                    GameDateControler Script = go.GetComponent<GameDateControler>();
                    Script.InitStart();
                    break;
                }
            // The level-up controller is the only one here whose InitStart takes an argument;
            // false is passed on every re-initialisation.
            case GAME_UPLEVEL:
                {
                    GameUpLevelControler Script = go.GetComponent<GameUpLevelControler>();
                    Script.InitStart(false);
                    break;
                }
            case GAME_CHALLENGE_WIN:
                {
                    GameChallangeWinControler Script = go.GetComponent<GameChallangeWinControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_DAY_TASK:
                {
                    GameDayTaskControler Script = go.GetComponent<GameDayTaskControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_CHALLENGE_MATCHING:

                {
                    GameChallengeMatchControler Script = go.GetComponent<GameChallengeMatchControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_CHALLENGE_PLAYING:
                {
                    GameChallengePlayControler Script = go.GetComponent<GameChallengePlayControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_SHOW_NAME:
                {
                    GameInitNameControler Script = go.GetComponent<GameInitNameControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_NEW_PLAYER_REWARD:
                {
                    GameNewPlayerRewardControler Script = go.GetComponent<GameNewPlayerRewardControler>();
                    Script.InitStart();
                    break;
                }
            case GAME_REWARD:
                {
                    GameRewardControler Script = go.GetComponent<GameRewardControler>();
                    Script.InitStart();
                    break;
                }
        }
    }

    void FixBrokenWord()
    {
        // The character set is loaded from config/chinese once and kept in the static field. If
        // the asset is missing, the field stays null.
        if (m_allCharactors == null)
        {
            TextAsset gotText = (TextAsset)Resources.Load("config/chinese");
            if (gotText != null)
            {
                m_allCharactors = gotText.text;
                Debug.Log(string.Format("chinese font size: {0}", m_allCharactors.Length));
            }
        }

        // Each font's dynamic texture is filled with the whole character set at size 33, and the
        // resulting texture size is logged.
        for (int i = 0; i < m_fonts.Length; ++i)
        {
            if (m_fonts[i] != null)
            {
                m_fonts[i].dynamicFont.RequestCharactersInTexture(m_allCharactors, 33);
                Texture sprite = m_fonts[i].dynamicFont.material.mainTexture;
                Debug.Log(string.Format("Texture size: {0}, {1}", sprite.width, sprite.height));
            }
        }

    }

    /// <summary>
    /// Passes the payment result string unchanged to the pay controller's finishPayProcess.
    /// </summary>
    public void payResult(string str)
    {
        Debug.Log("SASSSSSSSSSSSSSSSSSS  " + str);
        mMiPayControler.finishPayProcess(str);
    }
}
