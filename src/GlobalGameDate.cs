using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's data that every screen reads and writes: money, goods, pets, levels, teaching
/// state, tasks, sign-in, day rewards, energy, friends and ranks, settings. ReadDate loads it all
/// from PlayerPrefs; each Save method writes its own group back, so what is saved reads back
/// after a restart. The config readers fill the name parts, the name filter and the shop titles
/// from the text files under Resources/config.
/// </summary>
public static class GlobalGameDate
{
    // Goods ids: 0-5 items, 6-9 money goods, 10-12 energy goods, 13 gold, 14 silver, 15 on the pets.
    const int ItemCount = 6;
    const int MoneyGoodsCount = 4;
    const int EnergyGoodsCount = 3;
    const int PetCount = 10;
    const int LevelMax = 160;
    const int TaskNum = 3;
    const int UseGoodsSlots = 3;
    const int OnlineRewardSlots = 8;
    const int FlashFriendCount = 3;
    const int EnergyMax = 40;
    const int EnergyRecoverSeconds = 240;
    const int OnlineRewardSeconds = 3600;
    const int PlayerLevelMax = 99;
    const int NpcDayAllowance = 5;
    const string KeyPrefix = "GlobalGameDate.";

    #region 货币 money
    /// <summary>Gold (点券) balance: bought with real money, spent in the shops.</summary>
    public static ObscuredInt Gold;
    /// <summary>Silver (银币) balance.</summary>
    public static ObscuredInt Silver;
    /// <summary>All gold ever received, for the statistics and the server's "coins".</summary>
    public static ObscuredInt TempGold;
    /// <summary>All silver ever received, for the statistics and the server's "sliver".</summary>
    public static ObscuredInt mTotalUpgrADE;
    /// <summary>Number of completed payments; the analytics thresholds scale with it.</summary>
    public static ObscuredInt WeeklyType;
    /// <summary>Gold bought with money in the recharge screen; above 0 once the player has paid.</summary>
    public static ObscuredInt TotalGold;
    /// <summary>Energy (精力), 0 to 40; a game costs 5 and one point comes back every 240 s.</summary>
    public static ObscuredInt ࡢ;
    /// <summary>Seconds until the next energy point comes back.</summary>
    public static ObscuredFloat TimeEnegyHuifu = EnergyRecoverSeconds;
    public static int MaxEnegy;
    public static int JingliHuifu;
    public static int TimeForDecressEnergy;
    /// <summary>1 while unlimited energy runs; timeOfSuperLight is its remaining time.</summary>
    public static ObscuredInt isSuperLight;
    public static ObscuredFloat timeOfSuperLight;
    public static int daijinquan;
    public static int store_OpenLotteryCount;
    public static int CurrentLotteryValue;
    public static int triple_stars_main_bag;
    public static int AddMoney;
    public static int GetAddMoney;
    public static int GetCoins;
    public static ObscuredInt diamondCount;
    public static ObscuredInt goldShopOpen;
    public static ObscuredInt GameZhuangshiGift;
    public static ObscuredInt IsNoAd;
    public static int isNoAdFreeDay;
    public static bool IsGoldNotEnoughOpenMarket;
    #endregion

    #region 充值 payments and month card
    public static bool mFirstPayed;
    public static int mFirstPayAmount;
    public static int[] mPayGoods = new int[7];
    /// <summary>The bought month card (0-3).</summary>
    public static ObscuredInt MonthCardType;
    /// <summary>Month card days left.</summary>
    public static int MonthsCardUsedTimeCount;
    /// <summary>1 while today's month card reward waits to be claimed.</summary>
    public static ObscuredInt mSignDate;
    public static int MonthsCardUsed;
    public static int[] GetGoldFirstFalg = new int[8];
    public static int[] AllFirstBuyFlag = new int[8];
    public static ObscuredInt[] LifePackBuyCount = new ObscuredInt[5];
    #endregion

    #region 物品 goods
    /// <summary>Items, goods ids 0-5, and three more that the ready screen does not show as slots.</summary>
    public static ObscuredInt[] array_GoodsCount = new ObscuredInt[ItemCount + 3];
    /// <summary>Money goods (skills used in a game), goods ids 6-9.</summary>
    public static ObscuredInt[] miPlayerGoodNum = new ObscuredInt[MoneyGoodsCount];
    /// <summary>Items that may be bought or carried: above 0 once unlocked.</summary>
    public static ObscuredInt[] ࢂ = new ObscuredInt[ItemCount];
    public static int[] AllGoodsLockState = new int[ItemCount];
    /// <summary>The items carried into a game: goods id + 1 per slot, 0 for an empty slot.</summary>
    public static ObscuredInt[] epp = new ObscuredInt[UseGoodsSlots];
    /// <summary>The carried items as they were last confirmed.</summary>
    public static ObscuredInt[] epc = new ObscuredInt[UseGoodsSlots];
    /// <summary>Energy bottles (small, medium, large), goods ids 10-12; a paid pack also writes entries 3 and 4.</summary>
    public static ObscuredInt[] CrudeOilPacks = new ObscuredInt[5];
    public static ObscuredInt[] ReadyCopper = new ObscuredInt[ItemCount];
    /// <summary>What each shop npc still sells today (npc id 1 is entry 0).</summary>
    public static ObscuredInt[] bobBuy = new ObscuredInt[8];
    public static ObscuredInt[] GoodsNumber = new ObscuredInt[18];
    /// <summary>Above 0 for each carried-goods slot that is open.</summary>
    public static ObscuredInt[] ࡾ = new ObscuredInt[UseGoodsSlots];
    public static int UseSpeedGoodbuff;
    public static int UseMaxSpeedGoodbuff;
    public static int UseUnDestroyGoodbuff;
    public static int mUseGoodsCount;
    #endregion

    #region 宠物 pets
    /// <summary>The pet taken into games, 1-based; 0 for none.</summary>
    public static ObscuredInt ࡼ;
    /// <summary>Level of each pet (max 10).</summary>
    public static ObscuredInt[] PetsLevel = new ObscuredInt[PetCount];
    /// <summary>Above 0 for each pet the player owns (goods id 15 + pet index).</summary>
    public static ObscuredInt[] havePetCount = new ObscuredInt[PetCount];
    public static int[] PetU = new int[PetCount];
    public static int PetLevel;
    /// <summary>The pet bonuses of the running game.</summary>
    public static ObscuredFloat ࡃ;
    public static ObscuredFloat ࢱ;
    public static ObscuredFloat epm;
    public static ObscuredFloat scoreBonusPercent;
    #endregion

    #region 玩家 player
    public static ObscuredString PlayerID = "";
    public static ObscuredString loginPassWord = "";
    public static ObscuredString PlayerName = "";
    public static ObscuredInt PlayerHead;
    public static int SexNumberStr;
    /// <summary>Player level and the experience gained inside it.</summary>
    public static ObscuredInt _MyRank = 1;
    public static ObscuredInt curExPlayer;
    public static bool isGetNewPlayerReward;
    public static int niupdateCount;
    public static int mailCount;
    public static int mailFlag;
    public static ObscuredInt mVipLevel;
    public static ObscuredInt PlayerScoreClassics;
    public static ObscuredInt PlayerScoreQuick;
    /// <summary>Name parts for a random name (GetNameConfig).</summary>
    public static List<string> m_NameDate = new List<string>();
    public static List<string> m_NameEndMan = new List<string>();
    public static List<string> m_NameEndWoman = new List<string>();
    #endregion

    #region 统计 statistics (the server's "pro" row)
    public static int _ScoreNum;
    public static int _RemovalNum;
    public static int Count_Combo;
    /// <summary>Seconds played, over all games.</summary>
    public static ObscuredFloat _GameRunTime;
    public static ObscuredInt _DemindNum;
    public static int _VictoryCount;
    public static ObscuredInt _Cup;
    public static int _RemovalAddValueNum;
    public static int _RemovalComboNum;
    public static int _ThreePuzzlesNum;
    public static int _FreeMineCount;
    public static int _HinneyNum;
    public static int _BombNum;
    public static int _DiamondsToPickNum;
    public static int[] _GameAddRunTime = new int[3];
    public static ObscuredInt Combo;
    #endregion

    #region 关卡 levels
    /// <summary>State of each level: 0 locked, 2 open, 3/5/7 won with 1/2/3 stars, +1 once its stars are counted.</summary>
    public static ObscuredInt[] array_LevelStarCount = new ObscuredInt[LevelMax];
    /// <summary>Stars counted for each level (0-3).</summary>
    public static ObscuredInt[] levelDates = new ObscuredInt[LevelMax];
    /// <summary>All stars counted.</summary>
    public static int jxsl;
    /// <summary>Games lost on each level, and of those the ones lost while recording.</summary>
    public static ObscuredInt[] eoy = new ObscuredInt[LevelMax];
    public static ObscuredInt[] eoz = new ObscuredInt[LevelMax];
    /// <summary>1 for each level opened by paying.</summary>
    public static ObscuredInt[] eow = new ObscuredInt[LevelMax];
    public static ObscuredInt[] levelStarArray = new ObscuredInt[LevelMax];
    public static int[] array_LevelLock = new int[5];
    public static int[] mGoods = new int[3];
    public static int array_LevelGetGold;
    /// <summary>Negative while the flash (闪电战) is locked: it opens once level 10 is passed.</summary>
    public static int flashOpenLevel { get { return passedLevelCount >= 10 ? 10 : -1; } }
    public static int mGuanZhangNum;
    public static int currentLevel;
    public static int selectLevel;
    public static int levelStar;
    public static int levelCount;
    public static int gameMode;
    public static int gameSubMode;
    public static int mapPage;
    public static int Store_RunGuanKa;
    public static int Store_RunDataIndex;
    public static int Store_RunDataIndexMap;
    public static int Store_DengJi_Value;
    public static bool guankaFriend;
    public static int WantToEndLevel;
    public static int WantToNextLevel;
    public static int WantToGetStarsLevel;
    /// <summary>Friends who helped to open the locked level; "0" for an empty slot.</summary>
    public static string[] jExsCommonFriends = new string[] { "0", "0", "0" };
    #endregion

    #region 游戏与教学 the game being played and the teaching
    /// <summary>The level being played (1-based); -1 outside the levels.</summary>
    public static int eor = -1;
    /// <summary>Teaching section; -1 for the new player's first teaching.</summary>
    public static int eny = -1;
    /// <summary>Step inside the teaching section.</summary>
    public static int enx;
    /// <summary>True while a teaching runs.</summary>
    public static bool ࢇ;
    public static bool env;
    public static bool pauseGameRun;
    /// <summary>Game mode: 0 levels, 1 flash (闪电战), 2 classic, 3 speed.</summary>
    public static int eos;
    /// <summary>Weekly gem race (宝石周赛) type, 0 outside it.</summary>
    public static int eot;
    /// <summary>Control mode: 0 touch, 1 keys, 2 cross screen.</summary>
    public static int ࢪ;
    /// <summary>The flash teaching's section: 35 until its dialogs have run (in the first flash
    /// round), then 125.</summary>
    public static int ࡔ = 35;
    /// <summary>The flash's second teaching hint: 1 once the first teaching has run (it shows in a
    /// flash round in crazy mode), 2 once it has.</summary>
    public static int ࢴ;
    public static int refreshFrameCycle;
    public static int eof;
    public static bool epn;
    public static bool epo;
    public static int eqo;
    public static int ࡱ;
    public static int mCurGameType;
    public static int mGameTeachState;
    public static int mGameClassic;
    public static int mIsTeach1;
    public static ObscuredInt mTeachTag;
    public static int mIsInitUI;
    public static int mPlayMode;
    public static int mBoomEffectType;
    public static bool mFirstTeach;
    public static bool mIsTest;
    public static bool canRevive;
    public static bool isCanGoNext;
    public static bool isScore;
    public static int guideindex;
    public static int TestGame;
    public static bool OpenAction;
    public static int SingleRunStatus;
    public static int SingleRunType;
    public static int SingleRunFrom;
    public static int currenttask;
    public static int teachStep;
    public static int nexttask;
    public static bool isPlayTeach;
    public static int teachIndex;
    public static int teachStepIndex;
    public static bool newerTeaching;
    public static bool onTeach;
    public static bool isends;
    public static int TryActopType;
    public static bool root_load_scene;
    public static int LastBackgroundID;
    public static int currentAudioClose;
    public static int[] levelTodayCount = new int[ItemCount];
    public static int[] levelTaskTodayCount = new int[MoneyGoodsCount];
    public static int[] lvMouseTaskTodayCount = new int[EnergyGoodsCount];
    public static int music2MouseTodayCount;
    public static int music2PowerTodayCount;
    /// <summary>Free money goods given by the teaching so far.</summary>
    public static int miReaderGoodTime;
    public static int SceneLayer;
    public static int AutoSave;
    public static int ChallengeMode;
    public static int ChallengeModeType;
    public static int StoryChapter;
    public static int MyRankNumber;
    public static int GameModeNumber;
    public static int GameMapSize;
    public static int GameMapID;
    public static int myrewardindex;
    public static int MapNewer;
    #endregion

    #region 设置 settings
    /// <summary>Background music on.</summary>
    public static bool eoa = true;
    /// <summary>Sound effects on.</summary>
    public static bool isEffectMusic = true;
    public static int isMuteMusic;
    /// <summary>Where each touch key was moved to: key name to a default key position.</summary>
    public static Dictionary<string, int> touchKeyLayout = new Dictionary<string, int>();
    #endregion

    #region 任务 daily tasks
    /// <summary>The day's three tasks: type, target, condition, progress, state (0 running, 1 done, 2 paid), reward.</summary>
    public static ObscuredInt[] TasksIndexList = new ObscuredInt[TaskNum];
    public static ObscuredInt[] TasksIndexMaxTimes = new ObscuredInt[TaskNum];
    public static ObscuredInt[] TaskTypeCondition = new ObscuredInt[TaskNum];
    public static ObscuredInt[] TaskPerformance = new ObscuredInt[TaskNum];
    public static ObscuredInt[] TaskComplete = new ObscuredInt[TaskNum];
    public static ObscuredInt[] TaskGoodsList = new ObscuredInt[TaskNum];
    public static ObscuredInt[] TaskGoodsNum = new ObscuredInt[TaskNum];
    /// <summary>Rerolls of the task list today; the first one is free.</summary>
    public static ObscuredInt TaskReflash;
    #endregion

    #region 签到与在线奖励 sign-in and the online reward
    /// <summary>True while today's sign-in is still open.</summary>
    public static bool bIsSignInToday;
    public static ObscuredInt iSigninCount;
    public static int updateSignInDate;
    public static int loginDays;
    public static int signInDays;
    /// <summary>Seconds of today's online reward countdown, from 3600 down.</summary>
    public static ObscuredFloat OnlineTime = OnlineRewardSeconds;
    /// <summary>1 for each online reward slot claimed today.</summary>
    public static ObscuredInt[] OnlineTimeGetState = new ObscuredInt[OnlineRewardSlots];
    /// <summary>True while an online reward slot is ready and unclaimed.</summary>
    public static bool Existgift;
    public static int OnlineSaveTimeDayOfYear;
    public static int timeIndexofGold;
    public static ObscuredInt[] PlayGameTimeStamp = new ObscuredInt[6];
    public static int[] onlinetimeGift = new int[OnlineRewardSlots];
    public static bool IsNewDay;
    #endregion

    #region 排行与好友 ranks and friends
    public static float WeekRankTime = 604800;
    public static float MonthRankTime = 2592000;
    public static int FightNum;
    public static int WeekRank;
    public static int MonthRank;
    public static int matchDemondUpdate;
    public static int matchType;
    public static int matchTimesNum;
    public static int paymentKind;
    public static int GuanggaoCishu;
    public static ObscuredInt IsGift;
    public static ObscuredInt isMatchTimesOpen;
    /// <summary>Best flash score, the server's "Flash".</summary>
    public static ObscuredInt[] era = new ObscuredInt[1];
    /// <summary>Above 0 when the flash rank takes a new snapshot of the friends who beat the player.</summary>
    public static ObscuredInt eri = 1;
    public static ObscuredInt erh;
    public static ObscuredInt ࢽ;
    public static ObscuredInt erk;
    public static ObscuredInt[] erj = new ObscuredInt[7];
    /// <summary>The stage reached: the levels passed in a row from level 1.</summary>
    public static int passedLevelCount
    {
        get
        {
            int passed = 0;
            while (passed < LevelMax && (int)array_LevelStarCount[passed] >= 3) passed++;
            return passed;
        }
    }
    /// <summary>The flash's teaching round: 0 still to play, 1 just played (the flash rank then
    /// gives back its energy once), 2 done.</summary>
    public static int eou;
    public static int eqv;
    public static ObscuredInt epj;
    public static ObscuredInt[] epi = new ObscuredInt[6];
    public static float epk;
    public static int ࣀ;
    /// <summary>The friends chosen to beat in flash mode: id, name, head, score, state (0, 1 beaten, 2 paid).</summary>
    public static string[] SelectMyFriendList = new string[FlashFriendCount];
    public static string[] SelectMyFriendNameList = new string[FlashFriendCount];
    public static ObscuredInt[] SelectMyFriendHeadList = new ObscuredInt[FlashFriendCount];
    public static ObscuredInt[] SelectMyFriendScoreList = new ObscuredInt[FlashFriendCount];
    public static ObscuredInt[] FlashSelectMyFriendState = new ObscuredInt[FlashFriendCount];
    #endregion

    #region 宝石 gems (GameJewelControler)
    public static ObscuredInt[] GoodsJewelBuyGet = new ObscuredInt[6];
    public static ObscuredInt JewelNumber;
    public static ObscuredInt CoinGet;
    public static int CoinNumber;
    public static ObscuredInt CoinBuy;
    public static ObscuredInt remaining;
    public static int ZoneNumber;
    #endregion

    static List<string> filterWords;
    static List<string> goodTitles;

    static readonly string[] PlayerKeys = { nameof(PlayerID), nameof(loginPassWord), nameof(PlayerName), nameof(PlayerHead), nameof(SexNumberStr) };
    static readonly string[] GoldKeys = {
        nameof(Gold), nameof(Silver), nameof(TempGold), nameof(mTotalUpgrADE), nameof(WeeklyType), nameof(TotalGold), nameof(ࡢ),
        nameof(_MyRank), nameof(curExPlayer), nameof(daijinquan), nameof(store_OpenLotteryCount), nameof(CurrentLotteryValue),
        nameof(triple_stars_main_bag), nameof(AddMoney), nameof(GetAddMoney), nameof(GetCoins), nameof(diamondCount),
        nameof(goldShopOpen), nameof(GameZhuangshiGift), nameof(IsNoAd), nameof(mFirstPayed), nameof(mFirstPayAmount),
        nameof(MonthCardType), nameof(MonthsCardUsedTimeCount), nameof(mSignDate), nameof(MonthsCardUsed),
        nameof(isGetNewPlayerReward), nameof(niupdateCount), nameof(mVipLevel), nameof(myrewardindex), nameof(MapNewer),
        nameof(PlayerScoreClassics), nameof(PlayerScoreQuick),
        nameof(_ScoreNum), nameof(_RemovalNum), nameof(Count_Combo), nameof(_GameRunTime), nameof(_DemindNum),
        nameof(_VictoryCount), nameof(_Cup), nameof(_RemovalAddValueNum), nameof(_RemovalComboNum), nameof(_ThreePuzzlesNum),
        nameof(_FreeMineCount), nameof(_HinneyNum), nameof(_BombNum), nameof(_DiamondsToPickNum), nameof(_GameAddRunTime) };
    static readonly string[] GoodsKeys = {
        nameof(array_GoodsCount), nameof(miPlayerGoodNum), nameof(ࢂ), nameof(AllGoodsLockState),
        nameof(epp), nameof(epc), nameof(CrudeOilPacks), nameof(ReadyCopper), nameof(bobBuy),
        nameof(GoodsNumber), nameof(ࡾ), nameof(mPayGoods), nameof(GetGoldFirstFalg),
        nameof(AllFirstBuyFlag), nameof(LifePackBuyCount), nameof(UseSpeedGoodbuff), nameof(UseMaxSpeedGoodbuff),
        nameof(UseUnDestroyGoodbuff), nameof(mUseGoodsCount), nameof(isNoAdFreeDay),
        nameof(ࡼ), nameof(PetsLevel), nameof(havePetCount),
        nameof(levelTodayCount), nameof(levelTaskTodayCount), nameof(lvMouseTaskTodayCount),
        nameof(music2MouseTodayCount), nameof(music2PowerTodayCount) };
    static readonly string[] LevelKeys = {
        nameof(array_LevelStarCount), nameof(levelDates), nameof(jxsl), nameof(eoy), nameof(eoz), nameof(eow),
        nameof(levelStarArray), nameof(array_LevelLock), nameof(mGoods), nameof(array_LevelGetGold),
        nameof(mGuanZhangNum), nameof(Store_RunGuanKa), nameof(Store_RunDataIndex), nameof(Store_RunDataIndexMap),
        nameof(PetU), nameof(paymentKind), nameof(GuanggaoCishu), nameof(IsGift), nameof(isMatchTimesOpen) };
    static readonly string[] LevelFriendKeys = { nameof(jExsCommonFriends) };
    static readonly string[] TeachKeys = {
        nameof(eor), nameof(eny), nameof(enx), nameof(ࢇ), nameof(env), nameof(ࡔ), nameof(ࢴ), nameof(mGameTeachState),
        nameof(mIsTeach1), nameof(currentLevel), nameof(selectLevel), nameof(levelStar), nameof(levelCount), nameof(gameMode),
        nameof(gameSubMode), nameof(currenttask), nameof(teachStep), nameof(nexttask), nameof(isPlayTeach), nameof(teachIndex),
        nameof(teachStepIndex), nameof(newerTeaching), nameof(mFirstTeach), nameof(Store_DengJi_Value) };
    static readonly string[] FreeMoneyGoodKeys = { nameof(miReaderGoodTime) };
    static readonly string[] SettingKeys = { nameof(eoa), nameof(isEffectMusic), nameof(isMuteMusic), nameof(mGameClassic), nameof(ࢪ) };
    static readonly string[] DiamondKeys = {
        nameof(GoodsJewelBuyGet), nameof(JewelNumber), nameof(CoinGet), nameof(CoinNumber), nameof(CoinBuy), nameof(remaining),
        nameof(ZoneNumber), nameof(PetU), nameof(paymentKind), nameof(GuanggaoCishu), nameof(IsGift), nameof(isMatchTimesOpen),
        nameof(matchDemondUpdate), nameof(matchType), nameof(matchTimesNum) };
    static readonly string[] CountKeys = { nameof(_GameRunTime), nameof(OnlineTime), nameof(WeekRankTime), nameof(MonthRankTime) };
    static readonly string[] UnlimitedEnergyKeys = { nameof(isSuperLight), nameof(timeOfSuperLight) };
    static readonly string[] FlashKeys = {
        nameof(era), nameof(eri), nameof(erh), nameof(ࢽ), nameof(erk), nameof(erj),
        nameof(eou), nameof(eqv), nameof(epj), nameof(epi), nameof(epk), nameof(ࣀ), nameof(SelectMyFriendList),
        nameof(SelectMyFriendNameList), nameof(SelectMyFriendHeadList), nameof(SelectMyFriendScoreList),
        nameof(FlashSelectMyFriendState) };
    static readonly string[] SignKeys = { nameof(bIsSignInToday), nameof(iSigninCount), nameof(updateSignInDate), nameof(loginDays), nameof(signInDays) };
    static readonly string[] TaskKeys = {
        nameof(TasksIndexList), nameof(TasksIndexMaxTimes), nameof(TaskTypeCondition), nameof(TaskPerformance),
        nameof(TaskComplete), nameof(TaskGoodsList), nameof(TaskGoodsNum), nameof(TaskReflash) };
    static readonly string[] DayRewardKeys = { nameof(OnlineTimeGetState), nameof(Existgift), nameof(timeIndexofGold), nameof(PlayGameTimeStamp) };
    static readonly string[] RewardDayKeys = { nameof(OnlineSaveTimeDayOfYear) };
    const string EnergySaveTimeKey = "EnergySaveTime";
    const string OnlineGoodsNumKey = "OnlineGoodsNum";
    const string KeyLayoutKey = "KeyLayout";
    const string FlashFriendsKey = "FlashFriends";
    const string SaveDayKey = "SaveDay";

    #region 读取 reading
    /// <summary>The saved settings (the music and sound switches) hold from the first scene on,
    /// before the hub's ReadDate.</summary>
    static GlobalGameDate()
    {
        Load(SettingKeys);
    }

    /// <summary>
    /// Loads every saved group. Values that were never saved keep their start values, so a new
    /// player starts with a full energy bar, level 1 open and the first teaching to run.
    /// </summary>
    public static void ReadDate()
    {
        bool firstRun = !PlayerPrefs.HasKey(KeyPrefix + nameof(Gold));
        ReadPlayerId();
        Load(PlayerKeys);
        Load(GoldKeys);
        Load(GoodsKeys);
        Load(LevelKeys);
        Load(LevelFriendKeys);
        Load(TeachKeys);
        Load(FreeMoneyGoodKeys);
        Load(SettingKeys);
        Load(DiamondKeys);
        Load(CountKeys);
        Load(UnlimitedEnergyKeys);
        Load(FlashKeys);
        Load(SignKeys);
        Load(TaskKeys);
        Load(DayRewardKeys);
        Load(RewardDayKeys);
        Load(new[] { nameof(TimeEnegyHuifu) });
        ReadKeyLayout();

        if (firstRun)
        {
            ࡢ = EnergyMax;
            _MyRank = 1;
            array_LevelStarCount[0] = 2;
            eor = -1;
            eny = -1;
            enx = 0;
            OnlineTime = OnlineRewardSeconds;
            eri = 1;
            // A new player owns the first pet and takes it into games.
            ࡼ = 1;
            havePetCount[0] = 1;
            bIsSignInToday = true;
            RandomTaskList(true);
            InitDayBargain(DateTime.Now);
        }
        if ((int)_MyRank < 1)
        {
            _MyRank = 1;
        }
        RecoverEnergyWhileAway();

        // A new calendar day opens the sign-in and the day's month card reward.
        int today = DateTime.Today.DayOfYear;
        if (updateSignInDate != today)
        {
            bIsSignInToday = true;
        }
        if (PlayerPrefs.GetInt(KeyPrefix + SaveDayKey, today) != today && MonthsCardUsedTimeCount > 0)
        {
            mSignDate = 1;
            Store(new[] { nameof(mSignDate) });
        }
        PlayerPrefs.SetInt(KeyPrefix + SaveDayKey, today);
    }

    /// <summary>Reads the player's id and password that the server gave at registration.</summary>
    public static void ReadPlayerId()
    {
        PlayerID = PlayerPrefs.GetString(KeyPrefix + nameof(PlayerID), "");
        loginPassWord = PlayerPrefs.GetString(KeyPrefix + nameof(loginPassWord), "");
    }

    /// <summary>Puts the saved reward amounts of the eight online reward slots into nums.</summary>
    public static void ReadOnlineTimeGoodsNumHandle(ObscuredInt[] nums)
    {
        if (!PlayerPrefsX.HasKey(KeyPrefix + OnlineGoodsNumKey))
        {
            return;
        }
        int[] saved = PlayerPrefsX.GetIntArray(KeyPrefix + OnlineGoodsNumKey);
        CTools.ArrayCopy(nums, saved);
    }

    /// <summary>Fills friends with the flash rank's saved snapshot of friends.</summary>
    public static void ReadGameFlashFriends(List<MyFriends> friends)
    {
        friends.Clear();
        string saved = PlayerPrefs.GetString(KeyPrefix + FlashFriendsKey, "");
        if (saved.Length == 0)
        {
            return;
        }
        foreach (string line in saved.Split('\n'))
        {
            string[] parts = line.Split('\t');
            if (parts.Length < 4)
            {
                continue;
            }
            MyFriends friend = new MyFriends();
            friend.userid = parts[0];
            friend.playername = parts[1];
            friend.headurl = parts[2];
            int.TryParse(parts[3], out friend.flash);
            friends.Add(friend);
        }
    }

    static void ReadKeyLayout()
    {
        touchKeyLayout.Clear();
        string saved = PlayerPrefs.GetString(KeyPrefix + KeyLayoutKey, "");
        foreach (string entry in saved.Split('\n'))
        {
            int tab = entry.IndexOf('\t');
            int index;
            if (tab > 0 && int.TryParse(entry.Substring(tab + 1), out index))
            {
                touchKeyLayout[entry.Substring(0, tab)] = index;
            }
        }
    }

    /// <summary>Gives back the energy that came back while the game was closed.</summary>
    static void RecoverEnergyWhileAway()
    {
        string saved = PlayerPrefs.GetString(KeyPrefix + EnergySaveTimeKey, "");
        long ticks;
        if (!long.TryParse(saved, out ticks))
        {
            return;
        }
        float away = (float)(DateTime.Now - new DateTime(ticks)).TotalSeconds;
        if (away <= 0f)
        {
            return;
        }
        int energy = ࡢ;
        float untilNext = TimeEnegyHuifu;
        while (energy < EnergyMax && away >= untilNext)
        {
            away -= untilNext;
            energy++;
            untilNext = EnergyRecoverSeconds;
        }
        if (energy < EnergyMax)
        {
            untilNext -= away;
        }
        else
        {
            untilNext = EnergyRecoverSeconds;
        }
        ࡢ = energy;
        TimeEnegyHuifu = untilNext;
    }
    #endregion

    #region 保存 saving
    public static void SavePlayer() { Store(PlayerKeys); }
    public static void SaveGold() { Store(GoldKeys); }
    public static void SaveGoods() { Store(GoodsKeys); }
    public static void SaveLevel() { Store(LevelKeys); }
    public static void SaveTeach() { Store(TeachKeys); }
    public static void SaveFreeMoneyGood() { Store(FreeMoneyGoodKeys); }
    public static void SaveDiamond() { Store(DiamondKeys); }
    public static void SaveGameCountDate() { Store(CountKeys); }
    public static void SaveUnlimitedEnergy() { Store(UnlimitedEnergyKeys); }
    public static void SaveFlashRank() { Store(FlashKeys); }
    public static void SaveTask() { Store(TaskKeys); }
    public static void SaveSignIn() { Store(SignKeys); }
    public static void SaveRewardDayOfYearHandle() { Store(RewardDayKeys); }

    /// <summary>Saves the settings: music, sound, the control mode and the moved touch keys.</summary>
    public static void SaveGameSetting()
    {
        Store(SettingKeys);
        List<string> entries = new List<string>();
        foreach (KeyValuePair<string, int> pair in touchKeyLayout)
        {
            entries.Add(pair.Key + "\t" + pair.Value);
        }
        PlayerPrefs.SetString(KeyPrefix + KeyLayoutKey, string.Join("\n", entries.ToArray()));
    }

    /// <summary>Saves the sign-in after the server accepted it, with today as its date.</summary>
    public static void SaveSignDataHandle()
    {
        updateSignInDate = DateTime.Today.DayOfYear;
        Store(SignKeys);
    }

    /// <summary>Saves the energy timer with the time of saving, so energy comes back while the game is closed.</summary>
    public static void SaveEnergyTime()
    {
        Store(new[] { nameof(TimeEnegyHuifu), nameof(ࡢ) });
        PlayerPrefs.SetString(KeyPrefix + EnergySaveTimeKey, DateTime.Now.Ticks.ToString());
    }

    /// <summary>Keeps the online reward countdown (and the play time counted with it).</summary>
    public static void SaveOnlineValue(float value)
    {
        OnlineTime = value;
        Store(CountKeys);
    }

    /// <summary>Saves which online reward slots were claimed today.</summary>
    public static void SaveOnlineTimeGetStateHandle(ObscuredInt[] state)
    {
        if (state != OnlineTimeGetState)
        {
            CTools.ArrayCopy(OnlineTimeGetState, state);
        }
        Store(DayRewardKeys);
    }

    /// <summary>Saves the reward amounts rolled for today's online reward slots.</summary>
    public static void SaveOnlineGoodsNum(ObscuredInt[] nums)
    {
        PlayerPrefsX.SetIntArray(KeyPrefix + OnlineGoodsNumKey, ToInts(nums));
    }

    /// <summary>Saves the flash rank's snapshot of the friends who beat the player.</summary>
    public static void SaveGameFlashFriends(List<MyFriends> friends)
    {
        List<string> lines = new List<string>();
        foreach (MyFriends friend in friends)
        {
            lines.Add(Clean(friend.userid) + "\t" + Clean(friend.playername) + "\t" + Clean(friend.headurl) + "\t" + friend.flash);
        }
        PlayerPrefs.SetString(KeyPrefix + FlashFriendsKey, string.Join("\n", lines.ToArray()));
    }

    /// <summary>Counts count more completed payments (after the billing SDK reported success).</summary>
    public static void SaveCurryWeekFlushHandle(int count)
    {
        WeeklyType = (int)WeeklyType + count;
        Store(new[] { nameof(WeeklyType) });
    }

    static string Clean(string s)
    {
        return (s ?? "").Replace('\t', ' ').Replace('\n', ' ');
    }

    static int[] ToInts(ObscuredInt[] values)
    {
        int[] result = new int[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            result[i] = values[i];
        }
        return result;
    }

    static FieldInfo Field(string name)
    {
        return typeof(GlobalGameDate).GetField(name, BindingFlags.Public | BindingFlags.Static);
    }

    /// <summary>Writes the named fields to PlayerPrefs, one key a field.</summary>
    static void Store(string[] names)
    {
        foreach (string name in names)
        {
            string key = KeyPrefix + name;
            object value = Field(name).GetValue(null);
            if (value is int) PlayerPrefs.SetInt(key, (int)value);
            else if (value is ObscuredInt) PlayerPrefs.SetInt(key, (ObscuredInt)value);
            else if (value is bool) PlayerPrefs.SetInt(key, (bool)value ? 1 : 0);
            else if (value is float) PlayerPrefs.SetFloat(key, (float)value);
            else if (value is ObscuredFloat) PlayerPrefs.SetFloat(key, (ObscuredFloat)value);
            else if (value is ObscuredString) PlayerPrefs.SetString(key, (string)(ObscuredString)value);
            else if (value is string) PlayerPrefs.SetString(key, (string)value);
            else if (value is int[]) PlayerPrefsX.SetIntArray(key, (int[])value);
            else if (value is ObscuredInt[]) PlayerPrefsX.SetIntArray(key, ToInts((ObscuredInt[])value));
            else if (value is string[]) PlayerPrefs.SetString(key, string.Join("\n", Array.ConvertAll((string[])value, Clean)));
        }
        PlayerPrefs.Save();
    }

    /// <summary>Reads the named fields back; arrays keep their length and fields never saved keep their value.</summary>
    static void Load(string[] names)
    {
        foreach (string name in names)
        {
            string key = KeyPrefix + name;
            if (!PlayerPrefs.HasKey(key))
            {
                continue;
            }
            FieldInfo field = Field(name);
            Type type = field.FieldType;
            if (type == typeof(int)) field.SetValue(null, PlayerPrefs.GetInt(key));
            else if (type == typeof(ObscuredInt)) field.SetValue(null, (ObscuredInt)PlayerPrefs.GetInt(key));
            else if (type == typeof(bool)) field.SetValue(null, PlayerPrefs.GetInt(key) != 0);
            else if (type == typeof(float)) field.SetValue(null, PlayerPrefs.GetFloat(key));
            else if (type == typeof(ObscuredFloat)) field.SetValue(null, (ObscuredFloat)PlayerPrefs.GetFloat(key));
            else if (type == typeof(ObscuredString)) field.SetValue(null, (ObscuredString)PlayerPrefs.GetString(key));
            else if (type == typeof(string)) field.SetValue(null, PlayerPrefs.GetString(key));
            else if (type == typeof(int[])) CTools.ArrayCopy((int[])field.GetValue(null), PlayerPrefsX.GetIntArray(key));
            else if (type == typeof(ObscuredInt[])) CTools.ArrayCopy((ObscuredInt[])field.GetValue(null), PlayerPrefsX.GetIntArray(key));
            else if (type == typeof(string[])) CTools.ArrayCopy((string[])field.GetValue(null), PlayerPrefs.GetString(key).Split('\n'));
        }
    }
    #endregion

    #region 每日 daily refresh
    /// <summary>Starts a new day of the online reward: the countdown from 3600 s and no slot claimed.</summary>
    public static void InitDayReward()
    {
        OnlineTime = OnlineRewardSeconds;
        for (int i = 0; i < OnlineTimeGetState.Length; i++)
        {
            OnlineTimeGetState[i] = 0;
        }
        Existgift = false;
        timeIndexofGold = 0;
        Store(DayRewardKeys);
        Store(CountKeys);
    }

    /// <summary>
    /// Starts a new day of the shops: each npc's daily allowance, the daily packs, the day's month
    /// card reward and the day's teaching counters.
    /// </summary>
    public static void InitDayBargain(DateTime now)
    {
        for (int i = 0; i < bobBuy.Length; i++)
        {
            bobBuy[i] = NpcDayAllowance;
        }
        for (int i = 0; i < LifePackBuyCount.Length; i++)
        {
            LifePackBuyCount[i] = 0;
        }
        CTools.InitArray(ref levelTodayCount, 0);
        CTools.InitArray(ref levelTaskTodayCount, 0);
        CTools.InitArray(ref lvMouseTaskTodayCount, 0);
        music2MouseTodayCount = 0;
        music2PowerTodayCount = 0;
        if (MonthsCardUsedTimeCount > 0)
        {
            mSignDate = 1;
        }
        PlayerPrefs.SetInt(KeyPrefix + SaveDayKey, now.DayOfYear);
        Store(GoodsKeys);
        Store(GoldKeys);
    }

    /// <summary>A new day of the flash rank: a fresh snapshot of friends, and the chosen friends may be beaten again.</summary>
    public static void RefrashFlashRank()
    {
        eri = 1;
        for (int i = 0; i < FlashSelectMyFriendState.Length; i++)
        {
            FlashSelectMyFriendState[i] = 0;
        }
        Store(FlashKeys);
    }
    #endregion

    #region 任务 daily tasks
    // Task types a game reports through TaskCount, with the target range of each.
    static readonly int[] TaskTypes = { 0, 1, 4, 5, 6, 7, 12, 13, 15 };
    static readonly int[,] TaskTargets = {
        { 1, 3 }, { 3, 6 }, { 0, 0 }, { 0, 0 }, { 5, 11 }, { 3, 6 }, { 10, 31 }, { 1, 4 }, { 0, 0 },
        { 0, 0 }, { 0, 0 }, { 0, 0 }, { 20, 41 }, { 1, 4 }, { 0, 0 }, { 10, 51 } };
    // Rewards: goods id (0-5 items, 13 gold, 14 silver) with its amount range.
    static readonly int[,] TaskRewards = { { 0, 1, 3 }, { 1, 1, 3 }, { 2, 1, 3 }, { 3, 1, 3 }, { 4, 1, 3 }, { 5, 1, 3 }, { 13, 5, 21 }, { 14, 1000, 5001 } };

    /// <summary>
    /// Draws three different tasks with their targets and rewards, and clears their progress. A
    /// new day also makes the next reroll free again.
    /// </summary>
    public static void RandomTaskList(bool newDay)
    {
        List<int> types = new List<int>(TaskTypes);
        for (int i = 0; i < TaskNum; i++)
        {
            int pick = UnityEngine.Random.Range(0, types.Count);
            int type = types[pick];
            types.RemoveAt(pick);
            TasksIndexList[i] = type;
            TasksIndexMaxTimes[i] = UnityEngine.Random.Range(TaskTargets[type, 0], TaskTargets[type, 1]);
            if (type == 1)
            {
                TaskTypeCondition[i] = UnityEngine.Random.Range(3, 7);
            }
            else if (type == 4)
            {
                TaskTypeCondition[i] = UnityEngine.Random.Range(0, 7);
            }
            else
            {
                TaskTypeCondition[i] = 0;
            }
            TaskPerformance[i] = 0;
            TaskComplete[i] = 0;
            int reward = UnityEngine.Random.Range(0, TaskRewards.GetLength(0));
            TaskGoodsList[i] = TaskRewards[reward, 0];
            TaskGoodsNum[i] = UnityEngine.Random.Range(TaskRewards[reward, 1], TaskRewards[reward, 2]);
        }
        if (newDay)
        {
            TaskReflash = 0;
        }
        SaveTask();
    }

    /// <summary>
    /// Counts a game event toward today's tasks of that type. num 0 counts one event; types 1 and
    /// 4 count one when num meets the task's condition (a combo that long, that piece); the others
    /// add num. A task whose target is reached becomes done (1).
    /// </summary>
    public static void TaskCount(int type, int num)
    {
        bool changed = false;
        for (int i = 0; i < TaskNum; i++)
        {
            if ((int)TasksIndexList[i] != type || (int)TaskComplete[i] != 0)
            {
                continue;
            }
            int add;
            if (type == 1)
            {
                add = num >= (int)TaskTypeCondition[i] ? 1 : 0;
            }
            else if (type == 4)
            {
                add = num == (int)TaskTypeCondition[i] ? 1 : 0;
            }
            else
            {
                add = num == 0 ? 1 : num;
            }
            if (add <= 0)
            {
                continue;
            }
            TaskPerformance[i] = (int)TaskPerformance[i] + add;
            int target = type == 10 ? 1 : (int)TasksIndexMaxTimes[i];
            if ((int)TaskPerformance[i] >= target)
            {
                TaskPerformance[i] = target;
                TaskComplete[i] = 1;
            }
            changed = true;
        }
        if (changed)
        {
            SaveTask();
        }
    }

    /// <summary>How many of today's tasks are in the given state (0 running, 1 done, 2 paid).</summary>
    public static int GetTaskComplete(int state)
    {
        int count = 0;
        for (int i = 0; i < TaskNum; i++)
        {
            if ((int)TaskComplete[i] == state)
            {
                count++;
            }
        }
        return count;
    }
    #endregion

    #region 道具栏 carried items
    /// <summary>The slot carrying item goodsIndex (0-based), or -1 when it is not carried.</summary>
    public static int CheckGoodsUse(int goodsIndex)
    {
        for (int i = 0; i < epp.Length; i++)
        {
            if ((int)epp[i] == goodsIndex + 1)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>How many slots carry an item.</summary>
    public static int CheckGoodsUseNum()
    {
        int count = 0;
        for (int i = 0; i < epp.Length; i++)
        {
            if ((int)epp[i] > 0)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>Puts item goodsIndex (0-based) in the first free slot; returns the slot, or -1 when all are taken.</summary>
    public static int AddGoodsUse(int goodsIndex)
    {
        int slot = CheckGoodsUse(goodsIndex);
        if (slot >= 0)
        {
            return slot;
        }
        for (int i = 0; i < epp.Length; i++)
        {
            if ((int)epp[i] <= 0)
            {
                epp[i] = goodsIndex + 1;
                return i;
            }
        }
        return -1;
    }

    /// <summary>Whether the item with the 1-based id goodsId is carried.</summary>
    public static bool CheckIsEquip(int goodsId)
    {
        return CheckGoodsUse(goodsId - 1) >= 0;
    }
    #endregion

    #region 经验 experience
    /// <summary>Experience that fills the given player level.</summary>
    public static int GetMaxExp(int level)
    {
        if (level < 1)
        {
            level = 1;
        }
        return 100 + 50 * (level - 1);
    }

    /// <summary>All experience gained so far: the levels below level and the experience inside it.</summary>
    public static int GetCountExp(int level)
    {
        int total = 0;
        for (int i = 1; i < level; i++)
        {
            total += GetMaxExp(i);
        }
        return total + (int)curExPlayer;
    }

    /// <summary>Moves up one player level when the experience fills the current one; at the top level the bar stays just below full.</summary>
    public static void SetLevel()
    {
        int max = GetMaxExp(_MyRank);
        if ((int)curExPlayer < max)
        {
            return;
        }
        if ((int)_MyRank >= PlayerLevelMax)
        {
            curExPlayer = max - 1;
            return;
        }
        curExPlayer = (int)curExPlayer - max;
        _MyRank = (int)_MyRank + 1;
    }
    #endregion

    #region 其他 other helpers
    /// <summary>Empties the slots of the friends who helped to open a locked level, once it is open.</summary>
    public static void ClearLevelLockFriendId()
    {
        for (int i = 0; i < jExsCommonFriends.Length; i++)
        {
            jExsCommonFriends[i] = "0";
        }
        Store(LevelFriendKeys);
    }

    /// <summary>
    /// Gives the obscured values new keys: every ObscuredInt and ObscuredFloat here is encrypted
    /// again under the new key, so a memory search for the old pattern finds nothing.
    /// </summary>
    public static void ResetObscuredCrypKey()
    {
        ObscuredInt.SetNewCryptoKey(UnityEngine.Random.Range(100000, 999999));
        ObscuredFloat.SetNewCryptoKey(UnityEngine.Random.Range(100000, 999999));
        ObscuredString.SetNewCryptoKey(UnityEngine.Random.Range(1000, 9999).ToString());
        MethodInfo applyInt = typeof(ObscuredInt).GetMethod("ApplyNewCryptoKey");
        MethodInfo applyFloat = typeof(ObscuredFloat).GetMethod("ApplyNewCryptoKey");
        foreach (FieldInfo field in typeof(GlobalGameDate).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (field.FieldType == typeof(ObscuredInt) || field.FieldType == typeof(ObscuredFloat))
            {
                object boxed = field.GetValue(null);
                (field.FieldType == typeof(ObscuredInt) ? applyInt : applyFloat).Invoke(boxed, null);
                field.SetValue(null, boxed);
            }
            else if (field.FieldType == typeof(ObscuredInt[]))
            {
                ObscuredInt[] values = (ObscuredInt[])field.GetValue(null);
                for (int i = 0; i < values.Length; i++)
                {
                    values[i].ApplyNewCryptoKey();
                }
            }
        }
    }

    /// <summary>A random player name: a first part and a man's or woman's ending from the name config.</summary>
    public static string getRandomName()
    {
        if (m_NameDate.Count == 0)
        {
            GetNameConfig();
        }
        List<string> ends = UnityEngine.Random.Range(0, 2) == 0 ? m_NameEndMan : m_NameEndWoman;
        string first = m_NameDate.Count > 0 ? m_NameDate[UnityEngine.Random.Range(0, m_NameDate.Count)] : "";
        string end = ends.Count > 0 ? ends[UnityEngine.Random.Range(0, ends.Count)] : UnityEngine.Random.Range(1000, 10000).ToString();
        return first + end;
    }
    #endregion

    #region 配置 config files (Resources/config, one entry a line)
    /// <summary>Reads the words a player name may not hold from config/name (e.g. "armour").</summary>
    public static void GetFilterSpecialConfig(string name)
    {
        filterWords = ReadConfigLines(name);
    }

    /// <summary>True when text holds one of the filtered words (so the name is refused).</summary>
    public static bool CheckFilterSpecialConfig(string text)
    {
        if (filterWords == null)
        {
            GetFilterSpecialConfig("armour");
        }
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        string lower = text.ToLowerInvariant();
        foreach (string word in filterWords)
        {
            if (lower.Contains(word.ToLowerInvariant()))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Reads the shop's titles from config/name (e.g. "goodshow"), one a line in goods id order.</summary>
    public static List<string> GetGoodTitleConfig(string name)
    {
        goodTitles = ReadConfigLines(name);
        return goodTitles;
    }

    /// <summary>Reads the parts of a random name: the first parts and the men's and women's endings.</summary>
    public static void GetNameConfig()
    {
        m_NameDate = ReadConfigLines("namefirst");
        m_NameEndMan = ReadConfigLines("nameman");
        m_NameEndWoman = ReadConfigLines("namewoman");
    }

    static List<string> ReadConfigLines(string name)
    {
        List<string> lines = new List<string>();
        TextAsset asset = Resources.Load("config/" + name) as TextAsset;
        if (asset == null)
        {
            Debug.Log("config/" + name + " not found");
            return lines;
        }
        foreach (string line in asset.text.Split('\n'))
        {
            string entry = line.Trim();
            if (entry.Length > 0)
            {
                lines.Add(entry);
            }
        }
        return lines;
    }
    #endregion
}
