/*
 * Builds and drives the pre-level ready screen: each InitStart syncs the equipped-item slots epp
 * with epc, drops unusable ones, and fills the mission title, pet panel, item bar and item grid
 * before CheckTeach opens any teaching overlay. StartOnClick checks ࡢ and silver and buys one of
 * each equipped item the player has none of, on levels that allow items. It then either calls
 * StartGameOK at once or sends a teleport effect toward the reward sprite. StartGameOK settles
 * pending GameWinControler totals, moves equipped items into GameRunControler.dvn, saves and opens
 * the loading screen. Two teaching sequences run as a step machine on GlobalGameDate.enx, advanced
 * partly by click handlers and partly by LateUpdate polling the overlay, and Close or ExitNow
 * leave the screen by branching on the static cls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Each instance wires its own buttons in Start, but the goods-item list and the lookup tables are
/// static and so shared by every instance.
/// </summary>
public class GameReadyControler : MonoBehaviour
{
    public UIEventListener btn_Back;
    public UIEventListener btn_Start;
    public UIEventListener btn_RewardRule;
    public UIEventListener btn_GoodsOnClick;
    public UIEventListener btn_Pets;
    public UILabel mLabel_Title;
    public GameTaskInput mGameMissionInput;
    public NumberUISprite mNumberUISprite_LevelCount;
    public GameObject[] mObjPetNames;
    public UILabel mLabel_PetNames;
    public UISprite mSpr_PetIcons;
    public NumberUISprite mNumUISprite_PetV;
    public GameObject mTweetCost0;
    public GameObject mTweetCostOKBg1;
    public UIAnimationButton mUIAniBtn_PlayBtn;
    public GameObject mObjGoodsRow;
    public UISprite[] mGoodsBar;
    public UISprite[] mGoodsBarOK;
    public UILabel mLabel_UseNeedGold;
    public UISprite mSpr_GetRewards;
    public GameObject mObjPointTeleport;
    public GameObject mObjPointParticle;
    public GameObject mObjTranparticle;
    private GameObject mChildGo;
    public GameObject mObj_GetReward;

    public GameMapControler gameMapControler;

    public GameRunControler gameRunControler;

    public GameObject gameRoleShopStartScript;

    //传递参数
    public static int cls = 0;

    /// <summary>
    /// Looked up by the GameGUI object's name in both Start and InitStart, so the field is set even
    /// when InitStart runs before Start.
    /// </summary>
    private GameGUIControler mGGUIControler;

    /// <summary>
    /// Stays false until Start has attached the click handlers; while false, InitStart returns
    /// right after the GUI lookup.
    /// </summary>
    private bool mIsCanInitStart = false;

    /// <summary>
    /// 0 lets StartOnClick and ShopGoodsOnClick proceed; StartOnClick sets -1 once a start is under
    /// way or a teaching click is consumed, and ExitOnClick and ExitNow set 1. LateUpdate sets it
    /// back to 0 before its teaching-driven start.
    /// </summary>
    private int mStartState = 0;

    private GameObject mObjClick0;

    private GameTileTeachControler mGameTileTeachControler;

    /// <summary>
    /// Seconds counted by Update up to one; when it crosses 1 the VIP popup or lock check runs
    /// once. UnLockGoods sets it back to 0 so that check runs again.
    /// </summary>
    private float mFInitTime;

    private bool isLoadLevel = false;
    /// <summary>
    /// Number of purchase entries StartOnClick has written into mArrayGoodsIndex.
    /// </summary>
    private int mEquipUserIndex;

    /// <summary>
    /// Silver total StartOnClick charges for equipped items the player owns none of; it is compared
    /// against and subtracted from GlobalGameDate.Silver.
    /// </summary>
    private int mNeedUseGold;

    /// <summary>
    /// When true, StartOnClick skips buying unowned equipped items for one start and then resets it
    /// to false.
    /// </summary>
    public bool mIsIndexUse = false;

    /// <summary>
    /// Chooses what UI_SureDialog_ResultOK does: 1 opens shop tab 1, 2 exits and opens shop tab 2,
    /// and 0 only re-enables the collider.
    /// </summary>
    private int mDialogType;

    /// <summary>
    /// Mission-title texts that the switch in InitStart picks from the level's stars value.
    /// </summary>
    private string[] mStrGoodsTips = new string[9] { "任务目标：收集足够目标能量", "任务目标：规定时间内达到目标积分", "任务目标：规定步骤内达到目标积分", "任务目标：保持存活", "任务目标：消除所有布局方块", "任务目标：完成指定次数的目标任务", "任务目标：使用指定方块完成消除任务", "任务目标：与指定高度完成消除任务", "任务目标：消除指定方块" };
    private int[,] teachTypes = new int[,] { { 3, 4, 2 }, { 3, 4, 6 }, { 2, 3, 4 }, { 4, 3, 5 }, { 4, 3, 2 }, { 1, 3, 4 }, { 4, 3, 6 }, };

    /// <summary>
    /// Up to three 1-based item ids that StartOnClick will buy; all entries are zeroed before each
    /// attempt.
    /// </summary>
    private int[] mArrayGoodsIndex = new int[3];

    /// <summary>
    /// Wires the five buttons before allowing InitStart, so the handlers exist whenever the screen
    /// content is built.
    /// </summary>
    IEnumerator Start()
    {
        mGGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        btn_Back.onClick = ExitOnClick;
        btn_Start.onClick = StartOnClick;
        btn_RewardRule.onClick = RewardRuleClick;
        btn_GoodsOnClick.onClick = GoodsTeachOnClick;
        btn_Pets.onClick = PetsOnClick;

        mIsCanInitStart = true;
        InitStart();
        yield return new WaitForEndOfFrame();
    }

    public void InitStart()
    {
        mGGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        isLoadLevel = false;
        if (!mIsCanInitStart)
        {
            return;
        }

        mGGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeCoin);
        // This call and the one in SaveGoodsSelect pass epp and epc in opposite order, keeping the
        // two slot arrays in step.
        CTools.ArrayCopy(GlobalGameDate.epp, GlobalGameDate.epc);

        // Drops an equipped slot when its 1-based item id has a zero entry in both ࢂ and
        // array_GoodsCount. For example, epp[i] = 3 with ࢂ[2] = 0 and array_GoodsCount[2] = 0
        // becomes 0, while an owned item stays equipped.
        for (int i = 0; i < GlobalGameDate.epp.Length; i++)
        {
            if ((int)GlobalGameDate.epp[i] > 0)
            {
                if ((int)GlobalGameDate.ࢂ[(int)GlobalGameDate.epp[i] - 1] == 0 && (int)GlobalGameDate.array_GoodsCount[(int)GlobalGameDate.epp[i] - 1] == 0)
                {
                    GlobalGameDate.epp[i] = 0;
                }
            }
        }

        //初始化
        if (GlobalGameDate.eos == 0)
        {
            // stars is read at eor - 1 because eor counts levels from 1. Values 0 to 6 give tip 0,
            // 7 and 8 give tips 1 and 2, 9 gives 3, 10 gives 4, 11 to 18 give 5, 19 to 25 give 6,
            // 26 to 28 give 7, and 29 gives 8. Any other value keeps the label's previous text.
            switch (mGameMissionInput.stars[GlobalGameDate.eor - 1])
            {
                case 0: mLabel_Title.text = mStrGoodsTips[0]; break;
                case 1: mLabel_Title.text = mStrGoodsTips[0]; break;
                case 2: mLabel_Title.text = mStrGoodsTips[0]; break;
                case 3: mLabel_Title.text = mStrGoodsTips[0]; break;
                case 4: mLabel_Title.text = mStrGoodsTips[0]; break;
                case 5: mLabel_Title.text = mStrGoodsTips[0]; break;
                case 6: mLabel_Title.text = mStrGoodsTips[0]; break;
                // Subtracting 6 maps 7 to tip 1 and 8 to tip 2.
                case 7: mLabel_Title.text = mStrGoodsTips[mGameMissionInput.stars[GlobalGameDate.eor - 1] - 6]; break;
                case 8: mLabel_Title.text = mStrGoodsTips[mGameMissionInput.stars[GlobalGameDate.eor - 1] - 6]; break;
                case 9: mLabel_Title.text = mStrGoodsTips[3]; break;
                case 10: mLabel_Title.text = mStrGoodsTips[4]; break;
                case 11: mLabel_Title.text = mStrGoodsTips[5]; break;
                case 12: mLabel_Title.text = mStrGoodsTips[5]; break;
                case 13: mLabel_Title.text = mStrGoodsTips[5]; break;
                case 14: mLabel_Title.text = mStrGoodsTips[5]; break;
                case 15: mLabel_Title.text = mStrGoodsTips[5]; break;
                case 16: mLabel_Title.text = mStrGoodsTips[5]; break;
                case 17: mLabel_Title.text = mStrGoodsTips[5]; break;
                case 18: mLabel_Title.text = mStrGoodsTips[5]; break;
                case 19: mLabel_Title.text = mStrGoodsTips[6]; break;
                case 20: mLabel_Title.text = mStrGoodsTips[6]; break;
                case 21: mLabel_Title.text = mStrGoodsTips[6]; break;
                case 22: mLabel_Title.text = mStrGoodsTips[6]; break;
                case 23: mLabel_Title.text = mStrGoodsTips[6]; break;
                case 24: mLabel_Title.text = mStrGoodsTips[6]; break;
                case 25: mLabel_Title.text = mStrGoodsTips[6]; break;
                case 26: mLabel_Title.text = mStrGoodsTips[7]; break;
                case 27: mLabel_Title.text = mStrGoodsTips[7]; break;
                case 28: mLabel_Title.text = mStrGoodsTips[7]; break;
                case 29: mLabel_Title.text = mStrGoodsTips[8]; break;
            }
        }
        //测试用
        if (GlobalGameDate.eor == 11 && GlobalGameDate.eny == 80)
        {
            // Level 11 with eny at 80 is the condition CheckTeach uses for the sliding lesson;
            // every equipped slot is emptied before InitGoods and CheckTeach run for it.
            for (int i = 0; i < GlobalGameDate.epp.Length; i++)
            {
                if ((int)GlobalGameDate.epp[i] > 0)
                {
                    GlobalGameDate.epp[i] = 0;
                }
            }
        }

        mNumberUISprite_LevelCount.SetNumber(GlobalGameDate.eor);

        //教学
        if (GlobalGameDate.ࢇ && GlobalGameDate.mIsTeach1 == 0 && GlobalGameDate.enx == 7)
        {
            // Hidden only under the same condition (ࢇ set, mIsTeach1 0, enx 7) under which
            // CheckTeach opens the start lesson.
            btn_Back.gameObject.SetActive(false);
        }
        else
        {
            btn_Back.gameObject.SetActive(true);
        }

        // ࡼ is used 1-based; SelectPets receives the 0-based index into GameRole and the pet
        // arrays.
        SelectPets((int)GlobalGameDate.ࡼ - 1);

        // Must follow the epp clean-up above, since InitGameGoodsBar draws slots and prices from
        // epp.
        InitGoods();

        // CheckTeach runs after the bar and grid are built, and it also turns this object's clicks
        // back on.
        CheckTeach();
        mGGUIControler.gameShowTopData.SetTopDataVisible(2, true);
    }

    /// <summary>
    /// 宠物按钮
    /// </summary>
    /// <param name="ttt"></param>
    void PetsOnClick(GameObject ttt)
    {
        mGGUIControler.ShowGamePets();
    }

    /// <summary>
    /// 道具购买
    /// </summary>
    /// <param name="ttt"></param>
    void GoodsTeachOnClick(GameObject ttt)
    {
        // Clicks on this screen are disabled while the lock popup is open; CheckTeach is the
        // method here that enables them again.
        CTools.SetButtonCanOnClick(gameObject, false);
        GameObject shopgoods = mGGUIControler.CreateGUIPrefab(47);
        GameGoodsLockControler mGameShowLockControler = shopgoods.GetComponent<GameGoodsLockControler>();
        mGameShowLockControler.LockOKObj = gameObject;
        // GetGoodsIndex(5) searches array_GoodsIndex for 6 and returns its position, 0.
        mGameShowLockControler.GoodsIndex = GetGoodsIndex(5);
    }

    /// <summary>
    /// 活动规则
    /// </summary>
    /// <param name="ttt"></param>
    void RewardRuleClick(GameObject ttt)
    {
        mGGUIControler.UI_SureBuy(gameObject, 134, string.Empty, 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
    }

    /// <summary>
    /// Silver price per 0-based item index (item id minus 1). StartOnClick and InitGameGoodsBar sum
    /// it for unowned equipped items, and GoodsLogic shows it in the buy popup.
    /// </summary>
    public static int[] btnGoodsWorth = { 1200, 1400, 900, 1400, 700, 500 };

    /// <summary>
    /// Sprite names indexed by item id minus 1 for the equipped-item bar. Index 0 gives
    /// GameShop_Buy5, which matches the GoodsLogic icon name GameShop_Buy + (index + 5) for the
    /// first six items.
    /// </summary>
    public static string[] gameShopBuyGoodBg = new string[] { "GameShop_Buy5", "GameShop_Buy6", "GameShop_Buy7"
        , "GameShop_Buy8", "GameShop_Buy9", "GameShop_Buy10"
        , "GameShop_Buy11","GameShop_Buy12","GameShop_Buy13","GameShop_Buy14","GameEnergy_bg4"
        ,"GameShop_Buy1","GameShop_Buy2","GameShop_Gold2"
        ,"GameShop_Buy3","GameShop_Buy15","GameShop_Buy16"
    ,"GameShop_Buy17"};

    /// <summary>
    /// Indexed by item id minus 1 for buy-popup labels and usage analytics.
    /// </summary>
    public static string[] btnGoodsName = new string[] { "积分倍增", "地动碎裂", "方块流星"
        , "激光三行", "三竖连连", "积分炸弹", " 全屏分离", "许愿术", "大雪崩", "加25", "小精力瓶"
        ,"中精力瓶","大精力瓶","金币","银币","肖恩","兔八哥", "比泽尔","大头鸟", "淘气哈奇", "蘑菇小子" };

    public static int[] btnGoodsPirce = new int[] { 35, 55, 25, 45, 15, 6 };
    public static int[] btnGoodsPrice1 = new int[] { 3, 10, 15 };
    /// <summary>
    /// Grid display order as 1-based ids: grid position k shows item array_GoodsIndex[k] - 1, so
    /// position 0 holds item index 5. ShopGoodsOnClick's Item1 to Item6 mapping follows the same
    /// order.
    /// </summary>
    public static int[] array_GoodsIndex = { 6, 5, 3, 1, 4, 2 };

    //描述
    public static float[] btnGoodsWorthNum = new float[] { 0.01f, 0.01f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f

    ,0.05f,0.05f,0.1f,0.1f,0.05f,0.05f,0.1f,0.1f,0.15f,0.15f
    };


    public static float[] btnGoodsWorthPrice = new float[] { 0.01f, 0.01f, 0.01f, 0.01f, 0.01f, 0.01f, 0.02f, 0.02f, 0.02f, 0.02f ,0.015f,0.015f,0.03f,0.03f,0.025f,0.025f,0.03f,0.03f,0.035f,0.035f};


    public static int[] btnGoodsConstWorth = new int[] { 0, 1, 4, 5, 2, 4, 2, 3, 4, 5, 0, 1, 2, 3, 0, 1, 4, 5 ,4,5};

    public static int[] PetsPrice = new int[] { 1, 5, 40 };
    /// <summary>
    /// Indexed by the 0-based pet index in SelectPets and by the pet analytics loop in StartGameOK.
    /// </summary>
    public static string[] GameRole = { "肖恩", "兔八哥", "比泽尔", "大头鸟", "淘气哈奇", "蘑菇小子", "愤怒小鸡", "章鱼王子", "炸弹小子", "小恶魔" };
    public static string[] GameRoleDress = { "PetIcon1", "PetIcon2", "PetIcon3", "PetIcon4", "PetIcon5", "PetIcon6", "PetIcon7", "PetIcon8", "PetIcon9", "PetIcon10" };
    /// <summary>
    /// Level digit that SelectPets puts into the pet icon sprite name.
    /// </summary>
    public static int[] array_PetLev = { 4, 4, 4, 3, 3, 3, 2, 2, 2, 1 };
    public static int[] array_PetPrice = { 58, 58, 58, 88, 88, 88, 118, 118, 118, 188 };

    public static string[] array_PetItems = { "技能：解锁第一个下一个、备用区域", "技能：解锁一个下一个、两个备用区域, 许愿术,30秒释放一次", "技能：解锁全部下一个和备用区域，“积分爆裂”道具效果*2", "技能：解锁两个下一个、三个备用区域 全屏地震,30秒释放一次", "技能：解锁两个下一个、备用区域，并且符文关卡需求降低", "技能：解锁三个下一个、备用区域 大雪崩，30秒释放一次","技能：解锁第一个下一个、备用区域", "技能：解锁一个下一个、两个备用区域, 许愿术,30秒释放一次", "技能：解锁全部下一个和备用区域，“积分爆裂”道具效果*2", "技能：解锁两个下一个、三个备用区域 全屏地震,30秒释放一次" };

    private static int[] array_GoodsEquipIndex = new int[100];
    private static int[] array_GoodsEquipTeachIndex = new int[100];
    private static int[] array_GoodsEquipTeachHigh = new int[100];

    /// <summary>
    /// Static and therefore shared across instances; InitGoods clears and refills it, and
    /// UnLockGoods searches it by InitId.
    /// </summary>
    private static List<GameReadyGoodsItem> mListGoodsItem = new List<GameReadyGoodsItem>();

    /// <summary>
    /// Reverse lookup of array_GoodsIndex that returns the grid position whose 1-based id equals
    /// goodindex + 1. For example, goodindex 0 looks for 1 and returns 3. An index with no match
    /// also returns 0, the same result as a match at position 0.
    /// </summary>
    public static int GetGoodsIndex(int goodindex)
    {
        for (int i = 0; i < array_GoodsIndex.Length; i++)
        {
            if (array_GoodsIndex[i] == goodindex + 1)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Lays the item grid out in rows of three. The template row is reused as row 0, and further
    /// rows are cloned under the same parent.
    /// </summary>
    public void InitGoods()
    {
        InitGameGoodsBar();

        // Cleared first because InitItems appends to the list and InitStart can run many times.
        mListGoodsItem.Clear();

        // Rows = ceiling((array_GoodsCount.Length - 3) / 3), because the last three counts are not
        // shown in the grid. For example, length 10 gives 7 items: 2 full rows plus a remainder of
        // 1, so 3 rows.
        int m = (GlobalGameDate.array_GoodsCount.Length - 3) / 3;
        int j = (GlobalGameDate.array_GoodsCount.Length - 3) % 3;
        if (j > 0)
        {
            m++;
        }

        float mHeight;

        mHeight = mObjGoodsRow.transform.parent.GetComponent<UIBetterGrid>().cellSize;

        for (int i = 0; i < m; i++)
        {
            GameObject go = null;
            if (i == 0)
            {
                go = mObjGoodsRow;
            }
            else
            {
                // Clones go under the template's parent, and their local scale is then set to 1
                // because reparenting keeps the world scale.
                go = Instantiate(mObjGoodsRow.gameObject) as GameObject;
                go.transform.parent = mObjGoodsRow.transform.parent;
                go.transform.localScale = CTools.getVector3(1f, 1f, 1f);
            }
            InitItems(go, i);
            // Rows stack downward: row i sits at y = -cellSize * i relative to the parent.
            go.transform.localPosition = CTools.getVector3(0f, -mHeight * i, 0f);
        }
    }

    /// <summary>
    /// Fills the three slots of one row; slot i of row ncolor shows flat position 3 * ncolor + i.
    /// </summary>
    void InitItems(GameObject go, int ncolor)
    {
        GameReadyGoodsItem goods2 = null;
        for (int i = 0; i < 3; i++)
        {
            goods2 = GetGoodsItem(go, i);
            // Slots past the item count are hidden. For example, with 7 items, row 2 keeps slot 0
            // (position 6) and hides slots 1 and 2.
            if (3 * ncolor + i < GlobalGameDate.array_GoodsCount.Length - 3)
            {
                // array_GoodsIndex holds 1-based ids, so 1 is subtracted to give the item index
                // Init expects; position 5 holds 2 and so inits item 1.
                goods2.Init(array_GoodsIndex[3 * ncolor + i] - 1, false, this);
                // The new name keeps the Good{i} prefix that GetGoodsItem matches, so the slots of
                // a cloned row are still found.
                goods2.name = "Good" + i + "_" + ncolor;
                mListGoodsItem.Add(goods2);
            }
            else
            {
                goods2.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the first slot whose name starts with Good followed by nn, or null when no child
    /// matches.
    /// </summary>
    GameReadyGoodsItem GetGoodsItem(GameObject go, int nn)
    {
        GameReadyGoodsItem[] goodsItems = go.GetComponentsInChildren<GameReadyGoodsItem>();
        for (int i = 0; i < goodsItems.Length; i++)
        {
            if (goodsItems[i].name.StartsWith("Good" + nn))
            {
                return goodsItems[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Re-initialises every grid slot showing goodsIndex, then opens the lock popup for that item.
    /// </summary>
    public void UnLockGoods(int goodsIndex)
    {
        // Restarting the timer makes Update run its one-second popup check again after this
        // unlock.
        mFInitTime = 0;
        for (int i = 0; i < mListGoodsItem.Count; i++)
        {
            if (mListGoodsItem[i].InitId == goodsIndex)
            {
                mListGoodsItem[i].Init(goodsIndex, false, this);
            }
        }
        CTools.SetButtonCanOnClick(gameObject, false);
        GameObject shopgoods = mGGUIControler.CreateGUIPrefab(47);
        GameGoodsLockControler mGameShowLockControler = shopgoods.GetComponent<GameGoodsLockControler>();
        mGameShowLockControler.LockOKObj = gameObject;
        // GetGoodsIndex converts the item index into the grid position given to the popup.
        mGameShowLockControler.GoodsIndex = GetGoodsIndex(goodsIndex);
    }


    /// <summary>
    /// Each bar slot i follows ࡾ[i]: 0 shows the mGoodsBarOK sprite and hides the item sprite;
    /// otherwise the item sprite shows only when epp[i] holds an id. mGoodsBar, mGoodsBarOK and epp
    /// need at least ࡾ.Length entries.
    /// </summary>
    public void InitGameGoodsBar()
    {
        for (int i = 0; i < GlobalGameDate.ࡾ.Length; i++)
        {
            if ((int)GlobalGameDate.ࡾ[i] == 0)
            {
                mGoodsBar[i].gameObject.SetActive(false);
                mGoodsBarOK[i].gameObject.SetActive(true);
            }
            else
            {
                mGoodsBarOK[i].gameObject.SetActive(false);

                if ((int)GlobalGameDate.epp[i] > 0)
                {
                    mGoodsBar[i].gameObject.SetActive(true);
                    // For example, epp[i] = 1 selects GameShop_Buy5.
                    mGoodsBar[i].spriteName = gameShopBuyGoodBg[(int)GlobalGameDate.epp[i] - 1];
                }
                else
                {
                    mGoodsBar[i].gameObject.SetActive(false);
                }
            }
        }

        // Sums the silver needed for equipped items with a zero count, the same total StartOnClick
        // will charge. For example, epp = {1, 4, 0} with no item 1 and two of item 4 gives 1200.
        int nPrices = 0;
        for (int i = 0; i < GlobalGameDate.epp.Length; i++)
        {
            if ((int)GlobalGameDate.epp[i] > 0 && (int)GlobalGameDate.array_GoodsCount[(int)GlobalGameDate.epp[i] - 1] == 0)
            {
                nPrices += btnGoodsWorth[(int)GlobalGameDate.epp[i] - 1];
            }
        }
        mLabel_UseNeedGold.text = nPrices.ToString();
    }

    public void SaveGoodsSelect()
    {
        CTools.ArrayCopy(GlobalGameDate.epc, GlobalGameDate.epp);
    }

    //选择武将
    public void SelectPets(int nn)
    {
        mLabel_PetNames.text = GameRole[nn];
        // For example, nn = 3 reads array_PetLev[3] = 3 and gives sprite cw-3a.
        mSpr_PetIcons.spriteName = "cw-" + array_PetLev[nn] + "a";
        mNumUISprite_PetV.SetNumber((int)GlobalGameDate.PetsLevel[nn]);
        // Only the name object at position ࡼ - 1 is shown; the choice follows ࡼ, not nn.
        for (int i = 0; i < mObjPetNames.Length; i++)
        {
            if ((int)GlobalGameDate.ࡼ == i + 1)
            {
                mObjPetNames[i].SetActive(true);
            }
            else
            {
                mObjPetNames[i].SetActive(false);
            }
        }

        // Picks one of the play button's press animations at random on each call.
        int nIndex = Random.Range(0, mUIAniBtn_PlayBtn.arrAnimPress.Length);
        mUIAniBtn_PlayBtn.setPressArrayState(mUIAniBtn_PlayBtn.arrAnimPress[nIndex]);
        // mTweetCost0 is hidden once this pet's PetsLevel reaches 10.
        if ((int)GlobalGameDate.PetsLevel[nn] >= 10)
        {
            mTweetCost0.SetActive(false);
        }
        else
        {
            mTweetCost0.SetActive(true);
        }

        // Finds the highest index with a positive havePetCount, or 0 when there is none. For
        // example, positive counts at 0 and 4 with ࡼ = 2 give 4 > 1, so the play button is hidden
        // and mTweetCostOKBg1 is shown.
        int nPetIndexMax = 0;
        for (int i = 0; i < GlobalGameDate.havePetCount.Length; i++)
        {
            if ((int)GlobalGameDate.havePetCount[i] > 0)
            {
                nPetIndexMax = i;
            }
        }
        if (nPetIndexMax > (int)GlobalGameDate.ࡼ - 1)
        {
            mUIAniBtn_PlayBtn.gameObject.SetActive(false);
            mTweetCostOKBg1.SetActive(true);
        }
        else
        {
            mUIAniBtn_PlayBtn.gameObject.SetActive(true);
            mTweetCostOKBg1.SetActive(false);
        }
    }


    /// <summary>
    /// Polls the teaching overlay each frame and advances enx; the else-if chain moves at most one
    /// step per frame. The first two branches serve the start lesson (8 to 9, then 10 to 11 after
    /// StartOnClick moves 9 to 10). The rest serve the level-11 sliding lesson, where steps 10, 25
    /// and 40 wait for ShopGoodsOnClick, UseGoodOverOK and StartOnClick. Because &amp;&amp;
    /// short-circuits, mGameTileTeachControler is only touched after the flags match.
    /// </summary>
    void LateUpdate()
    {
        if (GlobalGameDate.ࢇ && GlobalGameDate.mIsTeach1 == 0 && GlobalGameDate.enx == 8 && mGameTileTeachControler.bgText0.isNormal())
        {
            GlobalGameDate.enx = 9;
            mGameTileTeachControler.mp.gameObject.SetActive(true);
            mGameTileTeachControler.mp.transform.localPosition = CTools.getVector3(51f, -616f, 0);
            mGameTileTeachControler.showLabel.gameObject.SetActive(false);
        }
        else if (GlobalGameDate.ࢇ && GlobalGameDate.mIsTeach1 == 0 && GlobalGameDate.enx == 10 && mGameTileTeachControler.bgText0.isNormal())
        {
            GlobalGameDate.enx = 11;
            mGameTileTeachControler.gameObject.SetActive(false);
            // mStartState is cleared so the StartOnClick call below passes its state check, and
            // enx 11 is the only step its teaching gate lets through.
            mStartState = 0;

            StartOnClick(null);
        }
        else if (GlobalGameDate.eor == 11 && GlobalGameDate.ࢇ && GlobalGameDate.eny == 80 && GlobalGameDate.enx == 5 && !mGameTileTeachControler.GetMove())
        {
            GlobalGameDate.enx = 6;
            mGameTileTeachControler.bgText0.gameObject.SetActive(true);
            mGameTileTeachControler.btnClose.gameObject.SetActive(true);
        }
        else if (GlobalGameDate.eor == 11 && GlobalGameDate.ࢇ && GlobalGameDate.eny == 80 && GlobalGameDate.enx == 6 && mGameTileTeachControler.bgText0.isNormal())
        {
            GlobalGameDate.enx = 10;
            mGameTileTeachControler.mp.gameObject.SetActive(true);
        }
        else if (GlobalGameDate.eor == 11 && GlobalGameDate.ࢇ && GlobalGameDate.eny == 80 && GlobalGameDate.enx == 15 && mGameTileTeachControler.bgText0.isNormal())
        {
            GlobalGameDate.enx = 20;
            mGameTileTeachControler.SetTeachDisAppear();
        }
        else if (GlobalGameDate.eor == 11 && GlobalGameDate.ࢇ && GlobalGameDate.eny == 80 && GlobalGameDate.enx == 20 && mGameTileTeachControler.GetTeachType() == 0)
        {
            // GoodsLogic(5) opens the buy popup for item 5 when ࢂ[5] is positive and the item is
            // unowned or already equipped.
            GoodsLogic(5);

            // With array_GoodsCount[5] at 0 or below, the sequence jumps to 60, clears ࢇ, moves
            // eny to 105 and saves. Otherwise it waits at 25 until UseGoodOverOK moves it on.
            if ((int)GlobalGameDate.array_GoodsCount[5] <= 0)
            {
                GlobalGameDate.enx = 60;
                GlobalGameDate.ࢇ = false;
                Destroy(mGameTileTeachControler.gameObject);
                // Nulled after Destroy so the null checks in ExitOnClick, ShopGoodsOnClick and
                // StartGameOK treat the overlay as gone.
                mGameTileTeachControler = null;
                GlobalGameDate.eny = 105;
                GlobalGameDate.SaveTeach();
            }
            else
            {
                GlobalGameDate.enx = 25;
                Destroy(mGameTileTeachControler.gameObject);
                mGameTileTeachControler = null;
            }
        }
        else if (GlobalGameDate.eor == 11 && GlobalGameDate.ࢇ && GlobalGameDate.eny == 80 && GlobalGameDate.enx == 30 && !mGameTileTeachControler.GetMove())
        {
            mGameTileTeachControler.bgText0.gameObject.SetActive(true);
            mGameTileTeachControler.bgText0.setPressState();
            GlobalGameDate.enx = 35;
        }
        else if (GlobalGameDate.eor == 11 && GlobalGameDate.ࢇ && GlobalGameDate.eny == 80 && GlobalGameDate.enx == 35 && mGameTileTeachControler.bgText0.isNormal())
        {
            mGameTileTeachControler.mp.transform.localPosition = CTools.getVector3(60f, -620f, 0);
            mGameTileTeachControler.mp.gameObject.SetActive(true);
            GlobalGameDate.enx = 40;
        }
        else if (GlobalGameDate.eor == 11 && GlobalGameDate.ࢇ && GlobalGameDate.eny == 80 && GlobalGameDate.enx == 45 && mGameTileTeachControler.bgText0.isNormal())
        {
            mGameTileTeachControler.SetTeachDisAppear();
            GlobalGameDate.enx = 50;
        }
        else if (GlobalGameDate.eor == 11 && GlobalGameDate.ࢇ && GlobalGameDate.eny == 80 && GlobalGameDate.enx == 50 && !mGameTileTeachControler.GetMove())
        {
            // Last sliding-lesson step: enx 55 and eny 85 are saved with ࢇ cleared, so the
            // following StartOnClick(null) skips the teaching gate.
            GlobalGameDate.enx = 55;
            Destroy(mGameTileTeachControler.gameObject);
            GlobalGameDate.ࢇ = false;
            GlobalGameDate.eny = 85;
            GlobalGameDate.SaveTeach();
            StartOnClick(null);
        }
    }

    void Update()
    {
        // Escape or Home acts like the back button, but only while CTools reports the back button
        // as clickable.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(btn_Back))
            {
                ExitOnClick(null);
            }
        }

        // The inner block runs once, on the frame where mFInitTime first reaches 1 second.
        if (mFInitTime < 1)
        {
            mFInitTime += Time.deltaTime;

            if (mFInitTime >= 1)
            {
                // The array_LevelGetGold flag is set and saved before popup 133 opens, so a player
                // with mVipLevel 10 or more sees it once. Every other pass goes to
                // CheckShowGameGoodsLock.
                if (GlobalGameDate.array_LevelGetGold == 0 && (int)GlobalGameDate.mVipLevel >= 10)
                {
                    GlobalGameDate.array_LevelGetGold = 1;
                    CTools.SetButtonCanOnClick(gameObject, false);

                    GameObject shopgoods = mGGUIControler.CreateGUIPrefab(133);
                    GameGoodsShowLockControler mGameShowLockControler = shopgoods.GetComponent<GameGoodsShowLockControler>();
                    mGameShowLockControler.GoodsIndex = -1;
                    mGameShowLockControler.LockOKObj = gameObject;
                    GlobalGameDate.SaveLevel();
                }
                else
                {
                    GameGoodsShowLockControler.CheckShowGameGoodsLock(gameObject);
                }
            }
        }
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="ttt"></param>
    void StartGameInit(GameObject ttt)
    {
        mGGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickRenPhone);
        // ttt must carry a UIAnimationButton; a null ttt throws here.
        UIAnimationButton mScript = ttt.GetComponent<UIAnimationButton>();
        mScript.setPressState();
        // The particle StartOnClick attached to the teleport object is removed before the
        // transition particle is created under ttt.
        if (mChildGo != null)
        {
            Destroy(mChildGo);
        }
        GameObject childGo = CreatObj(mObjTranparticle, 0, 0, 0, ttt.transform);
    }

    /// <summary>
    /// Commits a start: it ends a pending first teaching, settles rewards when cls is 2 or more,
    /// consumes equipped items, deducts from ࡢ, saves, then opens the loading screen. When reached
    /// through StartOnClick, the purchase there has already raised each unowned equipped item's
    /// count to 1, so the consume loop below uses it.
    /// </summary>
    void StartGameOK(GameObject ttt)
    {
        //教学
        if (GlobalGameDate.mIsTeach1 == 0)
        {
            // The first start may come without the start teaching on screen (it opens only at step 7).
            if (mGameTileTeachControler != null) Destroy(mGameTileTeachControler.gameObject);
            mGameTileTeachControler = null;
            // A nonzero mIsTeach1 stops every mIsTeach1 == 0 branch in this class from running
            // again.
            GlobalGameDate.mIsTeach1 = 125;
            GlobalGameDate.eny = 160;
            GlobalGameDate.ࢇ = false;
            GlobalGameDate.enx = 0;

            GlobalGameDate.SaveTeach();
        }

        mGGUIControler.mGameMusicAudioContronler.BGMusicPause();
        // dvn is cleared slot by slot, then refilled below with the ids of consumed items.
        for (int i = 0; i < GameRunControler.dvn.Length; i++)
        {
            GameRunControler.dvn[i] = 0;
        }

        // Pending GameWinControler totals are applied only when cls is 2 or more. Each total is
        // zeroed after use, so it cannot be added twice.
        if (cls >= 2)
        {
            GlobalGameDate.isCanGoNext = false;

            //结算金币
            if ((int)GameWinControler.silver_add > 0)
            {
                GlobalGameDate.Silver += (int)GameWinControler.silver_add;
                GlobalGameDate.mTotalUpgrADE += (int)GameWinControler.silver_add;
                GlobalGameDate.SaveGold();
                GameWinControler.silver_add = 0;
                if ((int)GlobalGameDate.Gold <= 1000 * ((int)GlobalGameDate.WeeklyType + 1) || (int)GlobalGameDate.Silver <= 250000 * ((int)GlobalGameDate.WeeklyType + 1))
                {
                    GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", GameWinControler.silver_add, "SilverType", "过关获得");
                }
            }


            //结算经验
            if ((int)GameWinControler.coin_add > 0)
            {
                GlobalGameDate.curExPlayer += (int)GameWinControler.coin_add;
                GameWinControler.coin_add = 0;

                // Levels up repeatedly while experience meets the threshold for _MyRank; the loop
                // ends only if SetLevel lowers curExPlayer or raises that threshold.
                while ((int)GlobalGameDate.curExPlayer >= GlobalGameDate.GetMaxExp((int)GlobalGameDate._MyRank))
                {
                    GlobalGameDate.SetLevel();
                }

                GlobalGameDate.SaveGold();
            }

            //结算精力
            if ((int)GameWinControler.ani_add > 0)
            {
                int ntt = (int)GlobalGameDate.ࡢ;
                GlobalGameDate.ࡢ += (int)GameWinControler.ani_add;

                if ((int)GlobalGameDate.ࡢ >= 40)
                {
                    GlobalGameDate.ࡢ = 40;
                }
                GameWinControler.ani_add = 0;
                GlobalGameDate.SaveGold();
            }

            //结算飞机水晶
            if ((int)GameWinControler.dintegral_add > 0)
            {
                GlobalGameDate._Cup += (int)GameWinControler.dintegral_add;
                GlobalGameDate.TaskCount(15, (int)GameWinControler.dintegral_add);
                GameWinControler.dintegral_add = 0;
                GlobalGameDate.SaveLevel();
            }

            // eor - 2 is the 0-based index of the previous level, checked only when eor is 2 or
            // more. Star counts 3, 5 and 7 step to 4, 6 and 8 with levelDates set to 1, 2 and 3,
            // and jxsl grows by the rise in levelDates. For example, levelDates 0 with count 3
            // becomes 1 and adds 1 to jxsl.
            if (GlobalGameDate.eor - 2 >= 0)
            {
                int ttv = (int)GlobalGameDate.levelDates[GlobalGameDate.eor - 2];
                if ((int)GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 2] == 3)
                {
                    GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 2] = 4;
                    GlobalGameDate.levelDates[GlobalGameDate.eor - 2] = 1;
                    GlobalGameDate.jxsl += (int)GlobalGameDate.levelDates[GlobalGameDate.eor - 2] - ttv;
                }
                else if ((int)GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 2] == 5)
                {
                    GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 2] = 6;
                    GlobalGameDate.levelDates[GlobalGameDate.eor - 2] = 2;
                    GlobalGameDate.jxsl += (int)GlobalGameDate.levelDates[GlobalGameDate.eor - 2] - ttv;
                }
                else if ((int)GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 2] == 7)
                {
                    GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 2] = 8;
                    GlobalGameDate.levelDates[GlobalGameDate.eor - 2] = 3;
                    GlobalGameDate.jxsl += (int)GlobalGameDate.levelDates[GlobalGameDate.eor - 2] - ttv;
                }
            }

            // A star count below 2 for the current level is raised to 2. At levels 10, 25, 40, 55
            // and 70 this also sets the matching array_LevelLock entry through UpdateLevelLockObj.
            if ((int)GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] < 2)
            {

                int curL = GlobalGameDate.eor;   //当前关卡索引

                if (curL == 10 || curL == 25 || curL == 40 || curL == 55 || curL == 70)
                {
                    UpdateLevelLockObj(curL);
                }

                GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] = 2;
                GlobalGameDate.SaveLevel();
            }
        }

        // Same level filter as the purchase in StartOnClick: not for eos 2 or 3, and not below
        // level 4.
        if (GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3 && GlobalGameDate.eor >= 4)
        {
            for (int i = 0; i < GlobalGameDate.epp.Length; i++)
            {
                if ((int)GlobalGameDate.epp[i] > 0 && (int)GlobalGameDate.array_GoodsCount[(int)GlobalGameDate.epp[i] - 1] > 0)
                {
                    GlobalGameDate.array_GoodsCount[(int)GlobalGameDate.epp[i] - 1] -= 1;
                    // dvn keeps the slot position, so dvn[i] holds the id from epp[i] and unused
                    // slots stay 0.
                    GameRunControler.dvn[i] = (int)GlobalGameDate.epp[i];
                    GlobalGameDate.mUseGoodsCount += 1;

                    // Analytics are sent only when Gold is at most 1000 × (WeeklyType + 1) or
                    // Silver at most 250000 × (WeeklyType + 1); with WeeklyType 0 that means 1000
                    // gold or 250000 silver.
                    if ((int)GlobalGameDate.Gold <= 1000 * ((int)GlobalGameDate.WeeklyType + 1) || (int)GlobalGameDate.Silver <= 250000 * ((int)GlobalGameDate.WeeklyType + 1))
                    {
                        GameTalkingData.getInstance().OnUse(btnGoodsName[(int)GlobalGameDate.epp[i] - 1], 1);
                        GameTalkingData.getInstance().AddDic("GoodName", btnGoodsName[(int)GlobalGameDate.epp[i] - 1]);
                        GameTalkingData.getInstance().AddDic("GoodNum", 1);
                        if (GlobalGameDate.eot > 0)
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "宝石周赛");
                        }
                        else if (GlobalGameDate.eos == 1)
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "闪电战");
                        }
                        else
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "第" + GlobalGameDate.eor + "关");
                        }

                        GameTalkingData.getInstance().OnEvent("UseGood");
                    }
                }
            }
        }

        if ((int)GlobalGameDate.Gold <= 1000 * ((int)GlobalGameDate.WeeklyType + 1) || (int)GlobalGameDate.Silver <= 250000 * ((int)GlobalGameDate.WeeklyType + 1))
        {
            // Logs the selected pet, GameRole[i] where i is ࡼ - 1, when that index falls inside
            // havePetCount.
            for (int i = 0; i < GlobalGameDate.havePetCount.Length; i++)
            {
                if ((int)GlobalGameDate.ࡼ == i + 1)
                {
                    GameTalkingData.getInstance().OnUse(GameRole[i], 1);
                }
            }
        }

        // Only when eot is 0: ࡢ drops by 5 unless mTeachTag is nonzero, TaskCount(12, 5) is
        // recorded either way, and ࡢ is clamped at 0. StartOnClick refuses to start with ࡢ below
        // 5.
        if (GlobalGameDate.eot == 0)
        {
            //扣精力
            //教学时不扣精力
            if ((int)GlobalGameDate.mTeachTag == 0)
            {
                GlobalGameDate.ࡢ -= 5;
            }

            GlobalGameDate.TaskCount(12, 5);
            if ((int)GlobalGameDate.ࡢ <= 0)
            {
                GlobalGameDate.ࡢ = 0;
            }
        }

        GlobalGameDate.SaveGold();
        GlobalGameDate.SaveGoods();

        //防止onLoad 重复执行
        isLoadLevel = false;

        // With cls above 0 this screen stays open while loading; with cls 0 it is closed first and
        // the map is reset through SetMInit. Both paths set LoadGuanKaType to 0 and create
        // mObj_GetReward at z 1100 under GUIParent.
        if (cls > 0)
        {
            mGGUIControler.ShowGameLoad();
            //取消Load界面延迟
            GameLoadGameRun.LoadGuanKaType = 0;
            CTools.CreatObj(mObj_GetReward, 0, 0, 1100f, mGGUIControler.GUIParent);
        }
        else
        {
            isLoadLevel = true;
            mGGUIControler.CloseGameReady();

            //取消Load界面延迟
            GameLoadGameRun.LoadGuanKaType = 0;

            if (gameMapControler != null)
            {
                gameMapControler.SetMInit();
            }

            mGGUIControler.ShowGameLoad();
            CTools.CreatObj(mObj_GetReward, 0, 0, 1100f, mGGUIControler.GUIParent);
        }

    }

    /// <summary>
    /// Maps levels 10, 25, 40, 55 and 70 to array_LevelLock indices 0 to 4; any other level changes
    /// nothing.
    /// </summary>
    void UpdateLevelLockObj(int nn)
    {
        switch (nn)
        {
            case 10:
                GlobalGameDate.array_LevelLock[0] = 1;
                break;
            case 25:
                GlobalGameDate.array_LevelLock[1] = 1;
                break;
            case 40:
                GlobalGameDate.array_LevelLock[2] = 1;
                break;
            case 55:
                GlobalGameDate.array_LevelLock[3] = 1;
                break;
            case 70:
                GlobalGameDate.array_LevelLock[4] = 1;
                break;
        }
    }

    void GameRunShowOK(GameObject ttt)
    {
        mGGUIControler.CloseGameReady();
    }
    //读取点击取消
    void GameRunLoad(GameObject ttt)
    {
        if (gameRunControler != null)
        {
            gameRunControler.GameOverCancel(null);
        }
    }
    /// <summary>
    /// 返回游戏主界面
    /// </summary>
    /// <param name="ttt"></param>
    void ExitOnClick(GameObject ttt)
    {
        // While ࢇ is set, leaving is blocked. On the map with a lesson open, the pointer mp is
        // only moved from its pressed state back to its normal state.
        if (GlobalGameDate.ࢇ)
        {
            if (gameMapControler != null)
            {
                if (mGameTileTeachControler != null)
                {
                    if (mGameTileTeachControler.mp.mCurState == mGameTileTeachControler.mp.mPressState)
                    {
                        mGameTileTeachControler.mp.setNormalState1();
                    }
                }
            }
            return;
        }
        // mStartState 1 makes StartOnClick and ShopGoodsOnClick ignore further clicks while the
        // map opens.
        mStartState = 1;
        mGGUIControler.ShowGameMap(true, true);
    }

    public void ExitNow()
    {
        // Blocks starting like ExitOnClick, but leaves through Close, so the cls branches there
        // apply.
        mStartState = 1;
        Close(null);
    }

    /// <summary>
    /// Re-enables input on this screen, then opens whichever teaching overlay the saved state calls
    /// for. The two checks are independent of each other.
    /// </summary>
    public void CheckTeach()
    {
        //教学
        CTools.SetBoxCollider(gameObject, true);
        CTools.SetButtonCanOnClick(gameObject, true);
        // Start lesson: enx moves from 7 to 8 and overlay 33 shows only bgText0 in its pressed
        // state. LateUpdate waits for bgText0 to return to normal before showing the pointer.
        if (GlobalGameDate.ࢇ && GlobalGameDate.mIsTeach1 == 0 && GlobalGameDate.enx == 7)
        {
            GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", (object)"6");
            GlobalGameDate.enx = 8;
            GameObject goTeach = mGGUIControler.CreateGUIPrefabNoInList(33);
            mGameTileTeachControler = goTeach.GetComponent<GameTileTeachControler>();
            mGameTileTeachControler.showLabel.text = "[520f0f]点击[-][ff0000]“开始”[-][520f0f]进入游戏，\n让我们一起冒险吧！[-]";
            mGameTileTeachControler.mObjPerson.transform.localPosition = CTools.getVector3(0f, -473f, 0f);
            mGameTileTeachControler.btnClose.gameObject.SetActive(false);
            mGameTileTeachControler.mp.gameObject.SetActive(false);
            mGameTileTeachControler.showLabel.gameObject.SetActive(false);
            mGameTileTeachControler.bgText0.setPressState();
        }

        //滑动教学
        if (GlobalGameDate.eor == 11 && GlobalGameDate.eny == 80)
        {
            // Sliding lesson for level 11 with eny 80: this sets ࢇ and enx 5 itself. LateUpdate
            // then waits for the overlay's move to finish before the next step.
            GlobalGameDate.ࢇ = true;
            GlobalGameDate.enx = 5;
            GameObject goTeach = mGGUIControler.CreateGUIPrefabNoInList(94);
            mGameTileTeachControler = goTeach.GetComponent<GameTileTeachControler>();

            mGameTileTeachControler.SetMoveUISprite(CTools.getVector3(0f, 875f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f, CTools.getVector3(0f, 270f, 0f), CTools.getVector3(0f, -50f, 0f), 1500f);
            GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", (object)"44");
        }
    }

    //开始
    public void StartOnClick(GameObject ttt)
    {
        //教学
        if (GlobalGameDate.ࢇ)
        {
            // While ࢇ is set, a click only advances the lesson: step 9 goes to 10 and step 40 to
            // 45, each consumed with mStartState -1. Every other step except 11 is ignored;
            // LateUpdate sets 11 just before calling this method.
            if (GlobalGameDate.ࢇ && GlobalGameDate.mIsTeach1 == 0 && GlobalGameDate.enx == 9)
            {
                GlobalGameDate.enx = 10;
                mStartState = -1;
                mGameTileTeachControler.mp.gameObject.SetActive(false);
                mGameTileTeachControler.showLabel.gameObject.SetActive(false);
                mGameTileTeachControler.bgText0.setPressState1();
                return;
            }
            else if (GlobalGameDate.eor == 11 && GlobalGameDate.ࢇ && GlobalGameDate.eny == 80
                 && GlobalGameDate.enx == 40)
            {
                GlobalGameDate.enx = 45;
                mStartState = -1;
                mGameTileTeachControler.mp.gameObject.SetActive(false);
                mGameTileTeachControler.bgText0.setPressState1();
                return;
            }
            else if (GlobalGameDate.enx != 11)
            {
                return;
            }
        }

        // 0 is the only state that may start; -1 is set below once a start begins, and 1 is set by
        // the exits.
        if (mStartState != 0)
        {
            return;
        }

        // At least 5 in ࡢ is needed, the amount StartGameOK deducts; otherwise dialog type 2
        // offers the shop.
        if ((int)GlobalGameDate.ࡢ < 5)
        {
            mDialogType = 2;
            mGGUIControler.UI_SureBuy(gameObject, 50, "精力不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            return;
        }

        // The purchase list is rebuilt from scratch on each attempt, so a refused attempt leaves
        // nothing behind.
        mEquipUserIndex = 0;
        mNeedUseGold = 0;
        for (int i = 0; i < mArrayGoodsIndex.Length; i++)
        {
            mArrayGoodsIndex[i] = 0;
        }

        // Collects every equipped item with a zero count. For example, with items 1 and 5 equipped
        // and neither owned, mArrayGoodsIndex becomes {1, 5, 0} and mNeedUseGold 1200 + 700 =
        // 1900.
        if (GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3 && GlobalGameDate.eor >= 4)
        {
            for (int i = 0; i < GlobalGameDate.epp.Length; i++)
            {
                if ((int)GlobalGameDate.epp[i] > 0 && (int)GlobalGameDate.array_GoodsCount[(int)GlobalGameDate.epp[i] - 1] == 0)
                {
                    mArrayGoodsIndex[mEquipUserIndex] = (int)GlobalGameDate.epp[i];
                    mEquipUserIndex++;
                    mNeedUseGold += btnGoodsWorth[(int)GlobalGameDate.epp[i] - 1];
                }
            }
        }

        if (mEquipUserIndex > 0 && mIsIndexUse == false)
        {
            // With 2000 silver, the example leaves 100 and raises both counts to 1, which
            // StartGameOK then consumes. When silver is short, nothing is charged and dialog type
            // 1 offers the shop, with the top bar's buttons disabled until cancel.
            if ((int)GlobalGameDate.Silver >= mNeedUseGold)
            {
                GlobalGameDate.Silver -= mNeedUseGold;
                for (int i = 0; i < mArrayGoodsIndex.Length; i++)
                {
                    if (mArrayGoodsIndex[i] > 0)
                    {
                        GlobalGameDate.array_GoodsCount[mArrayGoodsIndex[i] - 1] += 1;
                    }
                }
            }
            else
            {
                mDialogType = 1;
                mGGUIControler.gameShowTopData.SetButtonCanOnClick(false);
                mGGUIControler.UI_SureBuy(gameObject, 50, "银币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                return;
            }
        }

        // The skip flag lasts for one attempt that gets past the silver check.
        mIsIndexUse = false;

        mStartState = -1;
        // When eot is above 0 the start commits at once. Otherwise a teleport effect starts at the
        // top-left screen corner (Unity screen y equals Screen.height there) and moves toward a
        // point 30 units left of mSpr_GetRewards, with a particle kept in mChildGo.
        if (GlobalGameDate.eot > 0)
        {
            StartGameOK(null);
        }
        else
        {
            Vector3 vv = mGGUIControler.mCamera.ScreenToWorldPoint(CTools.getVector3(0, Screen.height, 1100));
            GameObject mTemp = CreatObj(mObjPointTeleport, vv.x, vv.y, vv.z, mGGUIControler.GUIParent);
            MoveObject mScript1 = mTemp.GetComponent<MoveObject>();
            mScript1.SetVector(CTools.getVector3(mSpr_GetRewards.gameObject.transform.position.x - 30, mSpr_GetRewards.gameObject.transform.position.y, mSpr_GetRewards.gameObject.transform.position.z));
            mScript1.TimeBool = true;
            mChildGo = CreatObj(mObjPointParticle, 0, 0, 0, mTemp.transform);
        }


    }

    /// <summary>
    /// mDialogType is cleared after acting, so a later dialog that sets no type does nothing extra.
    /// </summary>
    void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(gameObject, true);
        if (mDialogType == 1)
        {
            mGGUIControler.ShowGameGlodSliverShop(1);
        }
        else if (mDialogType == 2)
        {
            // Type 2 leaves the screen through ExitNow before opening shop tab 2.
            ExitNow();  //关闭
            mGGUIControler.ShowGameGlodSliverShop(2);
        }
        mDialogType = 0;
    }

    void UI_SureDialog_ResultCancel()
    {
        // Undoes the top-bar lock set for dialog type 1; it runs for every dialog type.
        mGGUIControler.gameShowTopData.SetButtonCanOnClick(true);
        CTools.SetBoxCollider(gameObject, true);
        mDialogType = 0;
    }

    /// <summary>
    /// Continues the sliding lesson at step 25, reached when item 5 is still owned at step 20. It
    /// moves to 30 and opens a new overlay 33 with label, pointer, close button and bgText0 hidden
    /// until LateUpdate sees the move end.
    /// </summary>
    void UseGoodOverOK(GameObject ttt)
    {
        //教学
        if (GlobalGameDate.eor == 11 && GlobalGameDate.ࢇ && GlobalGameDate.eny == 80 && GlobalGameDate.enx == 25)
        {
            GlobalGameDate.enx = 30;
            GameObject goTeach = mGGUIControler.CreateGUIPrefabNoInList(33);
            mGameTileTeachControler = goTeach.GetComponent<GameTileTeachControler>();

            mGameTileTeachControler.mObjPerson.transform.localPosition = CTools.getVector3(0f, -500f, 0f);
            mGameTileTeachControler.btnClose.gameObject.SetActive(false);
            mGameTileTeachControler.mp.gameObject.SetActive(false);
            mGameTileTeachControler.showLabel.gameObject.SetActive(false);
            mGameTileTeachControler.bgText0.gameObject.SetActive(false);

            mGameTileTeachControler.SetMoveUISprite(CTools.getVector3(0f, 875f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f
                , CTools.getVector3(0f, -400f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f);
            GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", (object)"45");
        }
    }

    /// <summary>
    /// nn is a 0-based item index. Nothing happens when ࢂ[nn] is 0, and levels that forbid items
    /// show a notice with dialog type 0. An owned item that is not yet equipped falls into an empty
    /// branch. Any other case with ࢂ[nn] positive opens buy popup 29 priced at btnGoodsWorth[nn].
    /// </summary>
    void GoodsLogic(int nn)
    {
        if ((int)GlobalGameDate.ࢂ[nn] == 0)
        {
            return;
        }

        if (GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3 || (GlobalGameDate.eos == 0 && GlobalGameDate.eor < 4))
        {
            mDialogType = 0;
            mGGUIControler.UI_SureBuy(gameObject, 28, "亲！本关无法携带该道具哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            return;
        }
        else if ((int)GlobalGameDate.ࢂ[nn] > 0 && (int)GlobalGameDate.array_GoodsCount[nn] > 0 && GlobalGameDate.CheckIsEquip(nn + 1) == false)
        {
            ;
        }
        else if ((int)GlobalGameDate.ࢂ[nn] > 0)
        {
            CTools.SetButtonCanOnClick(gameObject, false);
            GameObject shopgoods = mGGUIControler.CreateGUIPrefab(29);
            GameShopBuyControler mGameShopBuyControler = shopgoods.GetComponent<GameShopBuyControler>();
            mGameShopBuyControler.mShopControl = null;
            mGameShopBuyControler.readyControl = this;
            mGameShopBuyControler.mName.text = btnGoodsName[nn];
            mGameShopBuyControler.cost = btnGoodsWorth[nn];
            // For example, nn = 5 gives icon GameShop_Buy10, the same sprite gameShopBuyGoodBg[5]
            // uses.
            mGameShopBuyControler.mIcon.spriteName = "GameShop_Buy" + (nn + 5);
            mGameShopBuyControler.mID = nn;
            mGameShopBuyControler.mHave.text = "我的" + (btnGoodsName[nn] + GlobalGameDate.array_GoodsCount[nn] + "个");
            mGameShopBuyControler.mHaveSilver.text = "我的银币：" + GlobalGameDate.Silver;
            mGameShopBuyControler.mCostIcon.spriteName = "GameReady16";
            mGameShopBuyControler.InitStart();
        }
    }

    //解锁
    public void UnLockGoodBar(int goIndex)
    {
        
    }

    //点击道具栏
    void ShopGoodsOnClick(GameObject gogo)
    {
        // At sliding-lesson step 10 only Item1 is accepted, moving the step to 15. Any other click
        // while ࢇ is set just resets a pressed pointer.
        if (GlobalGameDate.eor == 11 && GlobalGameDate.eny == 80 && GlobalGameDate.ࢇ && GlobalGameDate.enx == 10 && gogo.name == "Item1")
        {
            GlobalGameDate.enx = 15;
            mGameTileTeachControler.mp.gameObject.SetActive(false);
            mGameTileTeachControler.bgText0.setPressState1();
            return;
        }

        if (GlobalGameDate.ࢇ)
        {
            if (gameMapControler != null)
            {
                if (mGameTileTeachControler != null)
                {
                    if (mGameTileTeachControler.mp.mCurState == mGameTileTeachControler.mp.mPressState)
                    {
                        mGameTileTeachControler.mp.setNormalState1();
                    }
                }
            }
            return;
        }

        if (mStartState != 0)
        {
            return;
        }

        // Item1 to Item6 map to item indices 5, 4, 2, 0, 3, 1, which is array_GoodsIndex minus 1,
        // so button k matches grid position k - 1.
        switch (gogo.name)
        {
            case "Item1":
                GoodsLogic(5); break;
            case "Item2":
                GoodsLogic(4); break;
            case "Item3":
                GoodsLogic(2); break;
            case "Item4":
                GoodsLogic(0); break;
            case "Item5":
                GoodsLogic(3); break;
            case "Item6":
                GoodsLogic(1);
                break;
        }
    }

    void ShowGoodsDes(int nn)
    {
    }

    void ShopGoodsDesOnClick(GameObject gogo)
    {
        // Same teaching block as ShopGoodsOnClick, without the step-10 exception.
        if (GlobalGameDate.ࢇ)
        {
            if (gameMapControler != null)
            {
                if (mGameTileTeachControler != null)
                {
                    if (mGameTileTeachControler.mp.mCurState == mGameTileTeachControler.mp.mPressState)
                    {
                        mGameTileTeachControler.mp.setNormalState1();
                    }
                }
            }
            return;
        }

        // The item is read from the parent's name, so the clicked object must sit directly under
        // an Item1 to Item6 object; the mapping matches ShopGoodsOnClick.
        switch (gogo.transform.parent.name)
        {
            case "Item1":
                ShowGoodsDes(5); break;
            case "Item2":
                ShowGoodsDes(4); break;
            case "Item3":
                ShowGoodsDes(2); break;
            case "Item4":
                ShowGoodsDes(0); break;
            case "Item5":
                ShowGoodsDes(3); break;
            case "Item6":
                ShowGoodsDes(1);
                break;
        }

    }

    /// <summary>
    /// Leaves the screen according to cls. With 1 the paused run resumes; with 2 or more the run is
    /// cancelled and reloaded with LoadGuanKaType 1; with 0 the map size is restored, or the
    /// role-shop start button is re-enabled. In the first two cases cls is reset to 0.
    /// </summary>
    public void Close(GameObject ttt)
    {
        if (cls == 1)
        {
            cls = 0;

            if (gameRunControler != null)
            {
                gameRunControler.GameRusume();
            }
        }
        else if (cls >= 2)
        {
            //if test goto back
            if (GlobalGameDate.isCanGoNext)
            {
                // When isCanGoNext is set, eor steps back one level and the flag is cleared.
                GlobalGameDate.eor--;
                GlobalGameDate.isCanGoNext = false;
            }

            cls = 0;
            GameGUIControler.bIsLoad = true;
            if (gameRunControler != null)
            {
                gameRunControler.GameOverCancel(null);
            }
            GameLoadGameRun.LoadGuanKaType = 1;
            mGGUIControler.ShowGameLoad();
            CTools.CreatObj(mObj_GetReward, 0, 0, 1100f, mGGUIControler.GUIParent);
        }
        else
        {
            if (gameMapControler != null)
            {
                gameMapControler.InitSize();
            }
            else if (gameRoleShopStartScript != null)
            {
                CTools.SetButtonCanOnClick(gameRoleShopStartScript, true);
            }
        }
        // StartCoroutine by name needs CloseGameObject to keep that exact name; the screen closes
        // only after the current frame ends.
        StartCoroutine("CloseGameObject");
    }

    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        mGGUIControler.CloseGameReady();
    }

    /// <summary>
    /// Instantiates the template under tempTransform at the given local position with zero local
    /// rotation, and returns the clone so callers can fetch its components.
    /// </summary>
    public GameObject CreatObj(GameObject tempgameOject, float _x, float _y, float _z, Transform tempTransform)
    {
        GameObject go = Instantiate(tempgameOject) as GameObject;
        go.transform.parent = tempTransform;
        go.transform.localPosition = CTools.getVector3(_x, _y, _z);
        go.transform.localRotation = Quaternion.Euler(0, 0, 0);
        return go;
    }
}
