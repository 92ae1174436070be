using UnityEngine;
using System.Collections;

/// <summary>
/// The level map. It shows the levels a page at a time (levelButtons.Length levels a page) with
/// their lock state and stars, and opens from its buttons the ready screen of a level and the
/// windows of the hub (sign-in, daily tasks, daily reward, jewel boxes, lottery, pets, friends,
/// settings, the two unlockable modes). A window opened from the map turns the map's buttons off
/// and calls InitSize when it closes, which turns them on again and refreshes the map.
///
/// Level state (GlobalGameDate.array_LevelStarCount, one entry a level): 0 not reached, 2 reached,
/// 3/5/7 passed with 1/2/3 stars, 4/6/8 the same once counted into the star total (jxsl). A level
/// is open once reached, when the level before it is passed, or when it was bought (eow). The
/// region locks (lockLevels, one per entry of array_LevelLock) close the levels from their
/// needLevel on until opened with stars, friends' help or gold; array_LevelLock is 2 for an
/// opened region.
/// </summary>
public class GameMapControler : MonoBehaviour
{
    /// <summary> Jewels needed for each of the nine boxes of the jewel window </summary>
    public static int[] GoodsJewelBox = new int[] { 15, 30, 50, 80, 120, 130, 170, 240, 320 };

    /// <summary> Set when the map objects were destroyed (GameGUIControler.DestroyAllGUIs) </summary>
    public static bool bAwakeInit = true;
    /// <summary> The next InitStart shows the page of the furthest open level </summary>
    public static bool bStartInit = true;
    /// <summary> 1 after the daily refresh, until the fight button is used </summary>
    public static int isClickFight = 0;
    /// <summary> ShowGameMap asks for the level title </summary>
    public static bool isShowLevelTitle = false;

    private static int showRank = -1;
    private static int showExp;
    private static bool isAutoSignIn = false;

    public const int LEVEL_LOCK = 0;
    public const int LEVEL_OPEN = 1;
    public const int LEVEL_PASS = 2;

    public UIEventListener backButton;
    public UIEventListener prevPageButton;
    public UIEventListener nextPageButton;
    public UIEventListener settingButton;
    public UIEventListener signInButton;
    public UIEventListener dayTaskButton;
    public UIEventListener dayRewardButton;
    public UIEventListener jewelButton;
    public UIEventListener lotteryButton;
    public UIEventListener petsButton;
    public UIEventListener friendButton;
    public UIEventListener fightButton;
    public UIEventListener[] bigLevelButtons;
    public int[] bigLevelNeedBadge = new int[] { 60, 120 };

    public UIEventListener[] levelButtons;
    public UISprite[] levelSprites;
    public UILabel[] levelLabels;
    public UISprite[] levelStars;
    public GameLockLevelControler[] lockLevels;

    public GameObject signInTip;
    public GameObject dayTaskTip;
    public GameObject dayRewardTip;
    public GameObject jewelTip;
    public GameObject fightTip;
    public GameObject jingliEffect;
    public UILabel pageLabel;
    public GameObject levelTitle;
    public UILabel levelTitleLabel;
    public float autoDelay = 1f;

    // What the up-level window animates: the level and experience shown before (crrLevel,
    // currentShowExp), the experience gained (getMeter) and where it ends (levelMeter,
    // currentMeter), with the cells (levelTrain) and carriages (rightPlayerNum) before and after.
    public int getMeter;
    public int currentMeter;
    public int currentShowExp;
    public int crrLevel;
    public int levelMeter;
    public int levelTrain;
    public int newLevelTrain;
    public int rightPlayerNum;
    public int newRightPlayerNum;

    private GameGUIControler gameGUIControler;
    private int curPage;
    private float autoTime;
    private float titleTime;
    private bool isStart;

    void Awake()
    {
        if (bAwakeInit)
        {
            bAwakeInit = false;
            if (showRank < 0)
            {
                showRank = (int)GlobalGameDate._MyRank;
                showExp = (int)GlobalGameDate.curExPlayer;
            }
        }
    }

    void Start()
    {
        gameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        backButton.onClick = BackOnClick;
        SetClick(prevPageButton, PrevPageOnClick);
        SetClick(nextPageButton, NextPageOnClick);
        SetClick(settingButton, SettingOnClick);
        SetClick(signInButton, SignInOnClick);
        SetClick(dayTaskButton, DayTaskOnClick);
        SetClick(dayRewardButton, DayRewardOnClick);
        SetClick(jewelButton, JewelOnClick);
        SetClick(lotteryButton, LotteryOnClick);
        SetClick(petsButton, PetsOnClick);
        SetClick(friendButton, FriendOnClick);
        SetClick(fightButton, FightOnClick);
        for (int i = 0; i < bigLevelButtons.Length; i++)
        {
            bigLevelButtons[i].onClick = BigLevelOnClick;
        }
        for (int i = 0; i < levelButtons.Length; i++)
        {
            levelButtons[i].onClick = LevelOnClick;
        }
        for (int i = 0; i < lockLevels.Length; i++)
        {
            // The lock button reports to the map once its unlock animation has played.
            if (lockLevels[i] != null && lockLevels[i].mUIControler != null)
            {
                lockLevels[i].mUIControler.targetName = this.gameObject.name;
                lockLevels[i].mUIControler.clickFunction = "LockLevelOpen";
                lockLevels[i].mUIControler.clickObject = lockLevels[i].gameObject;
            }
        }
        isStart = true;
        InitStart();
        InitSize();
    }

    void SetClick(UIEventListener button, UIEventListener.VoidDelegate onClick)
    {
        if (button != null)
            button.onClick = onClick;
    }

    /// <summary> Prepares the map each time it is shown </summary>
    public void InitStart()
    {
        if (!isStart)
            return;
        if (gameGUIControler == null)
            gameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();

        if (bStartInit || GlobalGameDate.mapPage <= 0)
        {
            bStartInit = false;
            curPage = GetLevelPage(GetFurthestLevel());
        }
        else
        {
            curPage = Mathf.Clamp(GlobalGameDate.mapPage - 1, 0, GetPageCount() - 1);
        }
        GlobalGameDate.mapPage = curPage + 1;

        if (gameGUIControler.mGameMusicAudioContronler != null && !gameGUIControler.mGameMusicAudioContronler.CheckBGMusicPlay())
            gameGUIControler.mGameMusicAudioContronler.BGMusicPlay(GameMusicAudioContronler.mBGThemeMusic);

        if (levelTitle != null)
        {
            levelTitle.SetActive(isShowLevelTitle);
            if (isShowLevelTitle && levelTitleLabel != null)
                levelTitleLabel.text = "第" + GetFurthestLevel() + "关";
        }
        titleTime = isShowLevelTitle ? 1.5f : 0f;
        isShowLevelTitle = false;

        SetReadyAutoTime();
    }

    /// <summary> Turns the map's buttons on again and refreshes what it shows </summary>
    public void InitSize()
    {
        if (gameGUIControler == null)
            gameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        CTools.SetButtonCanOnClick(this.gameObject, true);
        if (gameGUIControler.gameShowTopData != null)
        {
            gameGUIControler.gameShowTopData.SetTopDataVisible(0, true);
            gameGUIControler.gameShowTopData.SetButtonCanOnClick(true);
        }
        UpdateLevels();
        UpdateLocks();
        UpdateBigLevels();
        UpdateDayTaskButton();
        UpdateJewelButton();
        UpdateOtherTips();
    }

    /// <summary> Marks the map to show the page of the furthest level when it is built again </summary>
    public void SetMInit()
    {
        bStartInit = true;
        GlobalGameDate.mapPage = 0;
    }

    /// <summary> Waits autoDelay before the map opens a window by itself (level up, sign-in) </summary>
    public void SetReadyAutoTime()
    {
        autoTime = autoDelay;
    }

    // ---------------------------------------------------------------- levels

    int GetLevelCount()
    {
        return GlobalGameDate.array_LevelStarCount.Length;
    }

    int GetPageCount()
    {
        if (levelButtons.Length == 0)
            return 1;
        return Mathf.Max(1, (GetLevelCount() + levelButtons.Length - 1) / levelButtons.Length);
    }

    int GetLevelPage(int level)
    {
        if (levelButtons.Length == 0)
            return 0;
        return Mathf.Clamp((level - 1) / levelButtons.Length, 0, GetPageCount() - 1);
    }

    /// <summary> 0 locked, 1 open, 2 passed; index is 0-based </summary>
    public int GetLevelState(int index)
    {
        int v = (int)GlobalGameDate.array_LevelStarCount[index];
        if (v >= 3)
            return LEVEL_PASS;
        if (index == 0 || v >= 2 || (int)GlobalGameDate.eow[index] == 1)
            return LEVEL_OPEN;
        if ((int)GlobalGameDate.array_LevelStarCount[index - 1] >= 3)
            return LEVEL_OPEN;
        return LEVEL_LOCK;
    }

    public int GetLevelStars(int index)
    {
        int v = (int)GlobalGameDate.array_LevelStarCount[index];
        if (v >= 7)
            return 3;
        if (v >= 5)
            return 2;
        if (v >= 3)
            return 1;
        return 0;
    }

    /// <summary> 1-based number of the last open level </summary>
    public int GetFurthestLevel()
    {
        int level = 1;
        for (int i = 0; i < GetLevelCount(); i++)
        {
            if (GetLevelState(i) != LEVEL_LOCK && GetLockOfLevel(i + 1) < 0)
                level = i + 1;
        }
        return level;
    }

    /// <summary> Index in lockLevels of the closed region that level (1-based) lies in, or -1 </summary>
    public int GetLockOfLevel(int level)
    {
        for (int i = 0; i < lockLevels.Length; i++)
        {
            if (lockLevels[i] == null || IsLockOpen(i))
                continue;
            if (level >= lockLevels[i].needLevel)
                return i;
        }
        return -1;
    }

    bool IsLockOpen(int index)
    {
        return index < GlobalGameDate.array_LevelLock.Length && GlobalGameDate.array_LevelLock[index] >= 2;
    }

    void UpdateLevels()
    {
        for (int i = 0; i < levelButtons.Length; i++)
        {
            int index = curPage * levelButtons.Length + i;
            bool exists = index < GetLevelCount();
            levelButtons[i].gameObject.SetActive(exists);
            if (!exists)
                continue;
            int state = GetLevelState(index);
            if (state != LEVEL_LOCK && GetLockOfLevel(index + 1) >= 0)
                state = LEVEL_LOCK;
            if (i < levelLabels.Length && levelLabels[i] != null)
                levelLabels[i].text = (index + 1).ToString();
            if (i < levelSprites.Length && levelSprites[i] != null)
            {
                if (state == LEVEL_LOCK)
                    levelSprites[i].spriteName = "GameMap_LevelLock";
                else if (state == LEVEL_OPEN)
                    levelSprites[i].spriteName = "GameMap_LevelOpen";
                else
                    levelSprites[i].spriteName = "GameMap_LevelPass";
            }
            if (i < levelStars.Length && levelStars[i] != null)
            {
                levelStars[i].gameObject.SetActive(state == LEVEL_PASS);
                levelStars[i].spriteName = "GameMap_Star" + GetLevelStars(index);
            }
        }
        if (pageLabel != null)
            pageLabel.text = (curPage + 1) + "/" + GetPageCount();
        if (prevPageButton != null)
            prevPageButton.gameObject.SetActive(curPage > 0);
        if (nextPageButton != null)
            nextPageButton.gameObject.SetActive(curPage < GetPageCount() - 1);
    }

    void UpdateLocks()
    {
        for (int i = 0; i < lockLevels.Length; i++)
        {
            if (lockLevels[i] == null)
                continue;
            // A region shows its lock once the level before it is reached (array_LevelLock 1, or
            // that level open on the map), until the region is opened.
            bool reached = i < GlobalGameDate.array_LevelLock.Length && (GlobalGameDate.array_LevelLock[i] == 1
                || !IsLockOpen(i) && GetLevelState(lockLevels[i].needLevel - 2) != LEVEL_LOCK);
            lockLevels[i].gameObject.SetActive(reached);
            if (lockLevels[i].mUIControler != null)
                lockLevels[i].mUIControler.SetIsLock(!IsLockOpen(i));
        }
    }

    /// <summary> Level index (0-based) was bought open </summary>
    public void UnLockLevel(int index)
    {
        if (index < 0 || index >= GetLevelCount())
            return;
        GlobalGameDate.eow[index] = 1;
        if ((int)GlobalGameDate.array_LevelStarCount[index] < 2)
            GlobalGameDate.array_LevelStarCount[index] = 2;
        GlobalGameDate.SaveLevel();
        curPage = GetLevelPage(index + 1);
        GlobalGameDate.mapPage = curPage + 1;
        UpdateLevels();
    }

    /// <summary> Opens region lock index for good </summary>
    public void OpenLock(int index)
    {
        if (index < 0 || index >= lockLevels.Length)
            return;
        if (index < GlobalGameDate.array_LevelLock.Length)
            GlobalGameDate.array_LevelLock[index] = 2;
        GlobalGameDate.SaveLevel();
        if (lockLevels[index].mUIControler != null)
        {
            lockLevels[index].mUIControler.SetIsLock(false);
            lockLevels[index].mUIControler.setPressState();
        }
        UpdateLevels();
    }

    /// <summary> Sent by a region's lock button when its unlock animation has played </summary>
    void LockLevelOpen(GameObject lockObj)
    {
        for (int i = 0; i < lockLevels.Length; i++)
        {
            if (lockLevels[i] != null && lockLevels[i].gameObject == lockObj && !IsLockOpen(i))
            {
                if (i < GlobalGameDate.array_LevelLock.Length)
                    GlobalGameDate.array_LevelLock[i] = 2;
                GlobalGameDate.SaveLevel();
                UpdateLevels();
            }
        }
    }

    void LevelOnClick(GameObject obj)
    {
        int slot = -1;
        for (int i = 0; i < levelButtons.Length; i++)
        {
            if (levelButtons[i].gameObject == obj)
            {
                slot = i;
                break;
            }
        }
        if (slot < 0)
            return;
        int level = curPage * levelButtons.Length + slot + 1;
        if (level > GetLevelCount())
            return;
        PlayClick();

        int lockIndex = GetLockOfLevel(level);
        if (lockIndex >= 0 && GetLevelState(level - 1) != LEVEL_LOCK)
        {
            if (GlobalGameDate.jxsl >= lockLevels[lockIndex].needStar)
            {
                OpenLock(lockIndex);
                return;
            }
            ShowLevelLock(lockIndex);
            return;
        }

        if (GetLevelState(level - 1) == LEVEL_LOCK)
        {
            if (level == GetFurthestLevel() + 1 && lockIndex < 0)
            {
                // The level right after the furthest one can be opened at once with the next-level
                // window.
                GlobalGameDate.eor = level;
                CTools.SetButtonCanOnClick(this.gameObject, false);
                GameObject go = gameGUIControler.CreateGUIPrefab(GameGUIControler.GAME_NEXT_LEVEL_LOCK);
                GameNextLevelLockControler next = go.GetComponent<GameNextLevelLockControler>();
                next.mMap = this.gameObject;
            }
            else
            {
                CTools.SetBoxCollider(this.gameObject, false);
                gameGUIControler.UI_SureBuy(this.gameObject, GameGUIControler.GAME_SHOW_TITLE, "请先通过前面的关卡哦~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            }
            return;
        }

        OpenLevel(level, 0);
    }

    /// <summary> Opens the ready screen of level (1-based) of mode (0 the levels, 1 and 2 the unlockable modes) </summary>
    public void OpenLevel(int level, int mode)
    {
        GlobalGameDate.eor = level;
        GlobalGameDate.eos = mode;
        GlobalGameDate.mapPage = curPage + 1;
        // A level opened from the map starts fresh, not from a stored run.
        GlobalGameDate.Store_RunGuanKa = 0;
        GlobalGameDate.Store_RunDataIndexMap = 0;
        SetMInit();

        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject go = gameGUIControler.UI_GameReady();
        GameReadyControler ready = go.GetComponent<GameReadyControler>();
        ready.gameMapControler = this;
    }

    void ShowLevelLock(int lockIndex)
    {
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject go = gameGUIControler.CreateGUIPrefab(GameGUIControler.GAME_LEVEL_LOCK);
        GameLevelLockControler levelLock = go.GetComponent<GameLevelLockControler>();
        levelLock.mGameMapControler = this;
        levelLock.mGameLockLevelControler = lockLevels[lockIndex];
    }

    void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }

    void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }

    void PrevPageOnClick(GameObject obj)
    {
        if (curPage > 0)
        {
            curPage--;
            GlobalGameDate.mapPage = curPage + 1;
            UpdateLevels();
        }
    }

    void NextPageOnClick(GameObject obj)
    {
        if (curPage < GetPageCount() - 1)
        {
            curPage++;
            GlobalGameDate.mapPage = curPage + 1;
            UpdateLevels();
        }
    }

    // ---------------------------------------------------------------- the two unlockable modes

    void UpdateBigLevels()
    {
        for (int i = 0; i < bigLevelButtons.Length; i++)
        {
            UIAnimationLockButton lockButton = bigLevelButtons[i].GetComponent<UIAnimationLockButton>();
            if (lockButton != null)
            {
                lockButton.showType = IsBigLevelOpen(i + 1) ? 1 : 0;
                lockButton.setNormalState();
            }
        }
    }

    bool IsBigLevelOpen(int mode)
    {
        return mode < GlobalGameDate.mGoods.Length && GlobalGameDate.mGoods[mode] == 1;
    }

    /// <summary> Mode 1 or 2 was opened (GameBigLevelLockControler) </summary>
    public void UnLockBigLevel(int mode)
    {
        if (mode > 0 && mode < GlobalGameDate.mGoods.Length)
            GlobalGameDate.mGoods[mode] = 1;
        GlobalGameDate.SaveLevel();
        if (mode - 1 < bigLevelButtons.Length)
        {
            UIAnimationLockButton lockButton = bigLevelButtons[mode - 1].GetComponent<UIAnimationLockButton>();
            if (lockButton != null)
            {
                lockButton.showType = 1;
                lockButton.setPressState();
            }
        }
    }

    void BigLevelOnClick(GameObject obj)
    {
        int mode = 0;
        for (int i = 0; i < bigLevelButtons.Length; i++)
        {
            if (bigLevelButtons[i].gameObject == obj)
                mode = i + 1;
        }
        if (mode == 0)
            return;
        PlayClick();
        if (IsBigLevelOpen(mode))
        {
            OpenLevel(1, mode);
            return;
        }
        int need = mode - 1 < bigLevelNeedBadge.Length ? bigLevelNeedBadge[mode - 1] : 0;
        if (GlobalGameDate.jxsl >= need)
        {
            UnLockBigLevel(mode);
            return;
        }
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject go = gameGUIControler.CreateGUIPrefab(GameGUIControler.GAME_BIG_LEVEL_LOCK);
        GameBigLevelLockControler bigLock = go.GetComponent<GameBigLevelLockControler>();
        bigLock.itemtype = mode - 1;
        bigLock.itemMaxBadge = need;
        bigLock.itemRoot = this;
    }

    // ---------------------------------------------------------------- tips and counters

    /// <summary> True while a jewel box is reached and not yet taken </summary>
    public bool GetBoxOpen()
    {
        int n = Mathf.Min(GoodsJewelBox.Length, GlobalGameDate.GoodsJewelBuyGet.Length);
        for (int i = 0; i < n; i++)
        {
            if ((int)GlobalGameDate.GoodsJewelBuyGet[i] == 0 && GlobalGameDate.JewelNumber >= GoodsJewelBox[i])
                return true;
        }
        return false;
    }

    public void UpdateJewelButton()
    {
        if (jewelTip != null)
            jewelTip.SetActive(GetBoxOpen());
    }

    /// <summary> The daily-task tip shows while a task is done and its reward not taken </summary>
    public void UpdateDayTaskButton()
    {
        bool done = false;
        for (int i = 0; i < GlobalGameDate.TaskComplete.Length; i++)
        {
            if ((int)GlobalGameDate.TaskComplete[i] == 1)
                done = true;
        }
        if (dayTaskTip != null)
            dayTaskTip.SetActive(done);
    }

    void UpdateOtherTips()
    {
        if (signInTip != null)
            signInTip.SetActive(GlobalGameDate.bIsSignInToday);
        if (dayRewardTip != null)
            dayRewardTip.SetActive(GlobalGameDate.Existgift);
        if (fightTip != null)
            fightTip.SetActive(isClickFight == 1);
    }

    /// <summary> Energy went from oldValue to newValue (GameGUIControler's refill) </summary>
    public void UpdateJingli(int oldValue, int newValue)
    {
        if (gameGUIControler != null && gameGUIControler.gameShowTopData != null)
            gameGUIControler.gameShowTopData.RefrashData();
        if (jingliEffect != null && newValue > oldValue)
        {
            jingliEffect.SetActive(false);
            jingliEffect.SetActive(true);
        }
    }

    // ---------------------------------------------------------------- level up

    /// <summary>
    /// Fills the up-level members when the player's level went up since the map last looked, and
    /// remembers the present level and experience. True when there is a level-up to show.
    /// </summary>
    public bool CheckUpLevel()
    {
        int rank = (int)GlobalGameDate._MyRank;
        int exp = (int)GlobalGameDate.curExPlayer;
        if (showRank < 0 || rank <= showRank)
        {
            showRank = rank;
            showExp = exp;
            return false;
        }
        crrLevel = showRank;
        currentShowExp = showExp;
        int gain = GlobalGameDate.GetMaxExp(showRank) - showExp;
        for (int l = showRank + 1; l < rank; l++)
        {
            gain += GlobalGameDate.GetMaxExp(l);
        }
        gain += exp;
        getMeter = gain;
        currentMeter = exp;
        levelMeter = rank;
        levelTrain = Mathf.Min(19 + crrLevel, 50);
        newLevelTrain = Mathf.Min(19 + rank, 50);
        rightPlayerNum = crrLevel / 5 + 1;
        newRightPlayerNum = rank / 5 + 1;
        showRank = rank;
        showExp = exp;
        return true;
    }

    void ShowUpLevel()
    {
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject go = gameGUIControler.CreateGUIPrefab(GameGUIControler.GAME_UPLEVEL);
        GameUpLevelControler upLevel = go.GetComponent<GameUpLevelControler>();
        upLevel.map = this;
        upLevel.InitStart(true);
    }

    // ---------------------------------------------------------------- the hub's windows

    void BackOnClick(GameObject obj)
    {
        PlayClick();
        gameGUIControler.ShowGameMainMeun();
    }

    void SettingOnClick(GameObject obj)
    {
        PlayClick();
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject go = gameGUIControler.ShowGameSetting();
        GameSettingControler setting = go.GetComponent<GameSettingControler>();
        setting.parentObject = this.gameObject;
    }

    void SignInOnClick(GameObject obj)
    {
        PlayClick();
        ShowSignIn();
    }

    void ShowSignIn()
    {
        CTools.SetButtonCanOnClick(this.gameObject, false);
        gameGUIControler.gameShowTopData.SetButtonCanOnClick(false);
        GameObject go = gameGUIControler.ShowGameSignIn();
        GameSignInControler signIn = go.GetComponent<GameSignInControler>();
        signIn.mMapControler = this;
    }

    void DayTaskOnClick(GameObject obj)
    {
        PlayClick();
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject go = gameGUIControler.CreateGUIPrefab(GameGUIControler.GAME_DAY_TASK);
        GameDayTaskControler dayTask = go.GetComponent<GameDayTaskControler>();
        dayTask.MapControler = this.gameObject;
    }

    void DayRewardOnClick(GameObject obj)
    {
        PlayClick();
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject go = gameGUIControler.CreateGUIPrefab(GameGUIControler.GAME_DAY_REWARD);
        GameDayRewardControler dayReward = go.GetComponent<GameDayRewardControler>();
        dayReward.mapcontroler = this.gameObject;
    }

    void JewelOnClick(GameObject obj)
    {
        PlayClick();
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject go = gameGUIControler.CreateGUIPrefab(GameGUIControler.GAME_JEWEL);
        GameJewelControler jewel = go.GetComponent<GameJewelControler>();
        jewel.mGameMapControler = this;
    }

    void LotteryOnClick(GameObject obj)
    {
        PlayClick();
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject go = gameGUIControler.CreateGUIPrefab(GameGUIControler.GAME_LOTTERY);
        GameLotteryControler lottery = go.GetComponent<GameLotteryControler>();
        lottery.ShowLevelOK_RunObj = this.gameObject;
        lottery.ShowLevelType = -1;
    }

    void PetsOnClick(GameObject obj)
    {
        PlayClick();
        gameGUIControler.ShowGamePets();
    }

    void FriendOnClick(GameObject obj)
    {
        PlayClick();
        gameGUIControler.ShowGameFriend();
    }

    void FightOnClick(GameObject obj)
    {
        PlayClick();
        isClickFight = 0;
        UpdateOtherTips();
        // The week's match type from the server's day refresh is zero-based; the challenge plays
        // it as a round of that mode (1 flash, 2 classic, 3 speed).
        GlobalGameDate.ChallengeModeType = GlobalGameDate.matchType + 1;
        GlobalGameDate.eos = GlobalGameDate.ChallengeModeType;
        GlobalGameDate.eor = -1;
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject go = gameGUIControler.CreateGUIPrefab(GameGUIControler.GAME_CHALLENGE_MATCHING);
        GameChallengeMatchControler match = go.GetComponent<GameChallengeMatchControler>();
        match.MyEffectObj = this.gameObject;
    }

    void PlayClick()
    {
        if (gameGUIControler != null && gameGUIControler.mGameMusicAudioContronler != null)
            gameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickGoods);
    }

    void Update()
    {
        if (!isStart)
            return;

        if (titleTime > 0f)
        {
            titleTime -= Time.deltaTime;
            if (titleTime <= 0f && levelTitle != null)
                levelTitle.SetActive(false);
        }

        // Windows open by themselves only while the map is idle (its buttons are on).
        if (!CTools.GetButtonCanOnClick(backButton))
            return;
        if (autoTime > 0f)
        {
            autoTime -= Time.deltaTime;
            if (autoTime > 0f)
                return;
            if (CheckUpLevel())
            {
                ShowUpLevel();
            }
            else if (GlobalGameDate.bIsSignInToday && !isAutoSignIn)
            {
                isAutoSignIn = true;
                ShowSignIn();
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            BackOnClick(null);
        }
    }
}
