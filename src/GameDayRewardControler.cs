/*
 * Runs the online-time reward panel, which has eight slots. Each slot unlocks once
 * GlobalGameDate.OnlineTime drops to or below its gettimeList entry. Start wires the buttons and
 * saves each progress bar's position, and InitStart then loads or rolls the day's reward amounts
 * through ResetReward. After that, Update redraws every slot from the shared GlobalGameDate state
 * each frame. A claim through GetButtonHandle marks the slot as taken, adds the goods with addBag
 * and saves everything back to GlobalGameDate.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System.Collections;

public class GameDayRewardControler : MonoBehaviour
{
    public int timeIndex;                   //奖励等级
    public UIEventListener ExitBT;
    public UIEventListener[] GetTaskBTs;		//获取金币的按钮
    public UILabel[] TaskTitles;				//标题
    public UILabel[] TaskTimeTitles;			//要求时间
    public UISprite[] TaskImages;				//奖励的物品图片
    public UISprite[] BackImages;
    public UISprite[] FontImages;				//标记已经完成的图片
    public UISlider[] TimeProgress;				//进度数
    public UILabel[] TimeLabels;				//时间文本
    public UILabel GoldLabel;
    public UILabel FlowerLabel;
    public GameObject mapcontroler;
    //变量
    private GameGUIControler GameGUIControlerJS;
     private int nowStatue = 0;        //  0 等待   1金钱增加
    /// <summary>
    /// Set to 1 only by Shop_Get, as a one-shot flag that nothing else in this class reads.
    /// </summary>
    private int timeToGetALLGold = 0;
    private float addLalelMoneyNum;
    private float AddTimeGoldNum = 0;
    private int nowGoodsNum;
    private Vector3[] tipsPositon = new Vector3[8];
    //固定参数
    private int[] GoldIndexList = { 14, 10, 4, 13, 2, 11, 3, 12 };               //物品关联ID  
    /// <summary>
    /// Each row gives the {min, max} roll for the slot at the same index, where GoldIndexList names
    /// the item. The int Random.Range excludes max, so {1, 5} yields 1 to 4.
    /// </summary>
    private int[,] GetGoldMaxMinList = { { 1000, 2000 }, { 1, 5 }, { 2, 5 }, { 5, 15 }, { 3, 5 }, { 1, 3 }, { 3, 5 }, { 1, 2 } }; //奖励最大最小

    //obscure  数值
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat CalculationTimebyHourChuck = (ObscuredFloat)0;
    /// <summary>
    /// For each index, gettimeList[i] + timelimit[i] equals 3600, as in 3540 + 60 and 1200 + 2400.
    /// ShowGameTimeHandle relies on this to turn remaining time into a fraction of the slot's own
    /// wait.
    /// </summary>
    public static int[] gettimeList = {
         3540, 3420, 3240, 3000, 2700, 2100, 1200, 0 //领取秒数
    };
    public static int[] timelimit = {
        60, 180, 360, 600, 900, 1500, 2400, 3600 //限制秒数
    };
    //  上线奖励
    private ObscuredInt[] OnlineGoldNumList = new ObscuredInt[8];

    //隐藏位置
    private Vector3 hidePosition = new Vector3(10000, 10000, 0);

    private void Start()
    {
        GameGUIControlerJS = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        addListionHandle();
        InitStart();
    }

    private void addListionHandle()
    {
        // Every claim button shares one handler, and GetButtonHandle tells the buttons apart by
        // GameObject name. The positions are captured here, before setItemData ever moves a bar to
        // hidePosition, so it can later put the bars back.
        ExitBT.onClick = new UIEventListener.VoidDelegate(Shop_Exit);
        for (int i = 0; i < GetTaskBTs.Length; i++)
        {
            GetTaskBTs[i].onClick = new UIEventListener.VoidDelegate(GetButtonHandle);
            tipsPositon[i] = TimeProgress[i].transform.position;
        }
    }

   

    public void StartAnimOver(GameObject go)
    {
       
    }
    public void GetButtonHandle(GameObject go)
    {
        for (int i = 0; i < GetTaskBTs.Length; i++)
        {
            if (go.name == "Button_Get" + (i + 1))
            {
                // A slot can be claimed only when it is still unclaimed (state 0) and OnlineTime
                // has reached its threshold. Any other click on a matching button falls through to
                // the break and does nothing.
                if (GlobalGameDate.OnlineTimeGetState[i] == 0 && GlobalGameDate.OnlineTime - gettimeList[i] <= 0)
                {
                    GlobalGameDate.OnlineTimeGetState[i] = 1;
                    GlobalGameDate.Existgift = false;
                    // Existgift is rebuilt from scratch, so it stays true only while some other
                    // slot is both unclaimed and already unlocked.
                    for (int j = 0; j < GlobalGameDate.OnlineTimeGetState.Length; j++)
                    {
                        if (GlobalGameDate.OnlineTimeGetState[j] == 0 && GlobalGameDate.OnlineTime <= gettimeList[j])
                        {
                            GlobalGameDate.Existgift = true;
                        }
                    }
                    //添加物品
                    addBag(GoldIndexList[i], OnlineGoldNumList[i]);
                    GlobalGameDate.SaveGold();
                    GlobalGameDate.SaveGoods();
                    GlobalGameDate.OnlineSaveTimeDayOfYear = System.DateTime.Today.DayOfYear;
                    GlobalGameDate.SaveRewardDayOfYearHandle();
                    GlobalGameDate.SaveOnlineTimeGetStateHandle(GlobalGameDate.OnlineTimeGetState);
                    GlobalGameDate.SaveOnlineGoodsNum(OnlineGoldNumList);
                    GlobalGameDate.SaveOnlineValue(GlobalGameDate.OnlineTime);
                }
                break;
            }
        }
    }
    //增加物品
    private void addBag(int goodsIndex, int goodsnum)
    {
        // Amounts of zero or less grant nothing. Index ranges pick the store: 0–5 go to
        // array_GoodsCount, 6–9 to miPlayerGoodNum, 10–12 to CrudeOilPacks, 13 to Gold, 14 to
        // Silver and 15–17 to pets.
        if (goodsnum <= 0) return;
        if (goodsIndex >= 0 && goodsIndex <= 5)
        {
            GlobalGameDate.array_GoodsCount[goodsIndex] += goodsnum;
        }
        if (goodsIndex > 5 && goodsIndex <= 9)
        {
            GlobalGameDate.miPlayerGoodNum[goodsIndex - 6] += goodsnum;
        }
        if (goodsIndex > 9 && goodsIndex <= 12)
        {
            GlobalGameDate.CrudeOilPacks[goodsIndex - 10] += goodsnum;
        }
        if (goodsIndex > 14 && goodsIndex <= 17)
        {
            // A pet is granted once and goodsnum is ignored. If the pet is already owned, index 16
            // gives 150 TempGold, 17 gives 300 and 15 gives nothing.
            if (GlobalGameDate.havePetCount[goodsIndex - 15] == 1)
            {
                if (goodsIndex - 15 == 1)
                {
                    GlobalGameDate.TempGold += 150;
                }
                else if (goodsIndex - 15 == 2)
                {
                    GlobalGameDate.TempGold += 300;
                }
            }
            else
            {
                GlobalGameDate.havePetCount[goodsIndex - 15] = 1;
            }
        }

        if (goodsIndex == 13)
        {
            GlobalGameDate.Gold += goodsnum;
            GlobalGameDate.TempGold += goodsnum;
        }
        if (goodsIndex == 14)
        {
            GlobalGameDate.Silver += goodsnum;
            GlobalGameDate.mTotalUpgrADE += goodsnum;
        }
    }

    //第一次刷新
    public void InitStart()
    {
        nowStatue = 0;
        GameGUIControlerJS = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        if (GameGUIControlerJS != null)
        {
            GameGUIControlerJS.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeCoin);
        }
        ResetReward();
        GoldLabel.text = GlobalGameDate.Gold.ToString();
        FlowerLabel.text = GlobalGameDate.Silver.ToString();


    }

    bool chuckNeedRefreshData()
    {
        // Only the day-of-year number is compared. On the same day the saved amounts are loaded
        // into OnlineGoldNumList, and on any other day the caller re-rolls them.
        if (GlobalGameDate.OnlineSaveTimeDayOfYear != System.DateTime.Today.DayOfYear)
        {
            return true;
        }
        GlobalGameDate.ReadOnlineTimeGoodsNumHandle(OnlineGoldNumList);
        return false;
    }
    void ResetReward()
    {
        bool needrefresh = chuckNeedRefreshData();
        
        for (int i = 0; i < 8; i++)
        {
            if (needrefresh == true)
            {
                // Rolls each slot's amount only when the saved day differs; otherwise the loaded
                // values are shown unchanged. For example, slot 4 rolls 2 to 4 of item 2.
                int ram = UnityEngine.Random.Range(GetGoldMaxMinList[i, 0], GetGoldMaxMinList[i, 1]);
                OnlineGoldNumList[i] = ram;
            }
            TaskImages[i].spriteName = GameReadyControler.gameShopBuyGoodBg[GoldIndexList[i]];
            TaskTitles[i].text = GameReadyControler.btnGoodsName[GoldIndexList[i]] + "+" + OnlineGoldNumList[i];
            // The minute count comes from integer division, so 900 seconds shows as 15 and 60 as
            // 1.
            TaskTimeTitles[i].text = "在线" + timelimit[i] / 60 + "分钟";
        }
        if (needrefresh == true)
        {
            GlobalGameDate.SaveOnlineGoodsNum(OnlineGoldNumList);
            GlobalGameDate.OnlineSaveTimeDayOfYear = System.DateTime.Today.DayOfYear;
            GlobalGameDate.SaveRewardDayOfYearHandle();
        }
    }

    //刷新信息
    private void setItemData(int index, int indexStatue)
    {
        // State 0 (ready) and state 2 (claimed) hide the progress bar, while state 1 (counting
        // down) restores it to its saved position and updates the timer.
        if (indexStatue == 0)
        {
            BackImages[index].spriteName = "rewardBImage";
            FontImages[index].spriteName = "rewardgetFont";
            TimeProgress[index].transform.position = hidePosition;
        }
        if (indexStatue == 1)
        {
            TimeProgress[index].transform.position = tipsPositon[index];
            ShowGameTimeHandle(index);
        }
        if (indexStatue == 2)
        {
            BackImages[index].spriteName = "rewardGr";
            FontImages[index].spriteName = "rewardFontGR";
            TimeProgress[index].transform.position = hidePosition;
        }
    }
    private void RefreshHandle()
    {
        for (int i = 0; i < 8; i++)
        {
            if (GlobalGameDate.OnlineTime - gettimeList[i] <= 0)
            {
                setItemData(i, 0);
            }
            else
            {
                setItemData(i, 1);
            }
            // A claimed slot is drawn in state 2 after the ready or waiting state, which overrides
            // that state within the same frame.
            if (GlobalGameDate.OnlineTimeGetState[i] == 1)
            {
                setItemData(i, 2);
            }
        }
    }

   
    //按钮事件
    public void Close(GameObject go)
    {
       // Destruction is deferred to the end of the frame by the coroutine, while the map's buttons
       // are re-enabled and its size reset straight away.
       StartCoroutine(CloseGameObject());
       if (mapcontroler != null)
       {
           CTools.SetButtonCanOnClick(mapcontroler, true);
           GameMapControler gmc=mapcontroler.GetComponent<GameMapControler>();
           if (gmc != null)
           {
               gmc.InitSize();
           }
       }
    }
    private IEnumerator CloseGameObject()
    {
        //关闭
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }
    private void Shop_Exit(GameObject go)
    {
        Close(null);
    }
    //获取
    private void Shop_Get(GameObject go)
    {
        // Starts only when the shared countdown has run out, no collection is already flagged, and
        // timeIndexofGold still points inside gettimeList.
        if (CalculationTimebyHourChuck <= 0 && timeToGetALLGold == 0 && GlobalGameDate.timeIndexofGold < gettimeList.Length)
        {
            timeToGetALLGold = 1;
            nowStatue = 0;
            addLalelMoneyNum = 0;
            AddTimeGoldNum = 0;
            nowGoodsNum = 0;
        }
    }
    //获取
    private int GetGoodIndex(int indexGoods)
    {
        // Returns indexGoods itself when onlinetimeGift contains it, otherwise 0. As a result, a
        // lookup of 0 gives 0 whether or not 0 is present.
        for (int i = 0; i < GlobalGameDate.onlinetimeGift.Length; i++)
        {
            if (GlobalGameDate.onlinetimeGift[i] == indexGoods)
            {
                return GlobalGameDate.onlinetimeGift[i];
            }
        }
        return 0;
    }
    //获得奖励
    private void GetRewardOK(int Index)
    {
       
        // oldindexlist[0] is 13, so of the branch chain below only the Gold branch runs: 100 Gold
        // and 100 TempGold, plus another 100 TempGold when Index is 11.
        int[] oldindexlist = new int[] { 13, 14 };
        int OldNumber = 100;

        if (Index == 11)
        {
            GlobalGameDate.TempGold += OldNumber;
        }
        if (oldindexlist[0] < 6)
        {
            GlobalGameDate.array_GoodsCount[oldindexlist[0]] += OldNumber;
        }
        else if (oldindexlist[0] < 10)
        {
            GlobalGameDate.miPlayerGoodNum[oldindexlist[0] - 6] += OldNumber;
        }
        else if (oldindexlist[0] < 13)
        {
            GlobalGameDate.CrudeOilPacks[oldindexlist[0] - 10] += OldNumber;
        }
        else if (oldindexlist[0] == 13)
        {
            GlobalGameDate.Gold += OldNumber;
            GlobalGameDate.TempGold += OldNumber;
            // Reports to analytics only while Gold or Silver is at or under a threshold that grows
            // with WeeklyType. With WeeklyType 0 the thresholds are 1000 Gold or 250000 Silver.
            if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 10000 * 25 * (GlobalGameDate.WeeklyType + 1))
            {
                GameTalkingData.getInstance().OnReward(OldNumber, "每日奖励");
            }

        }
        else if (oldindexlist[0] == 14)
        {
            GlobalGameDate.Silver += OldNumber;
            GlobalGameDate.mTotalUpgrADE += OldNumber;

            if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 10000 * 25 * (GlobalGameDate.WeeklyType + 1))
            {
                GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", OldNumber, "SilverType", "每日奖励");
            }

        }
        GlobalGameDate.PlayGameTimeStamp = CTools.GetTime(GlobalGameDate.PlayGameTimeStamp, System.DateTime.Now);
        // Moves on to the next tier and loads its seconds into the shared countdown. Once
        // timeIndexofGold reaches 8, the countdown keeps its last value.
        GlobalGameDate.timeIndexofGold++;
        if (gettimeList.Length > GlobalGameDate.timeIndexofGold)
        {
            CalculationTimebyHourChuck = gettimeList[GlobalGameDate.timeIndexofGold];
        }
        GlobalGameDate.SaveGold();
        GlobalGameDate.SaveGoods();
        GoldLabel.text = GlobalGameDate.Gold.ToString();
        FlowerLabel.text = GlobalGameDate.Silver.ToString();
        GameGUIControlerJS.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeReady2);
        // Disables this panel's buttons while the goods popup opens, and passes it this GameObject
        // along with the single item and amount.
        CTools.SetButtonCanOnClick(this.gameObject,false);
        GameObject TempPrefab = GameGUIControlerJS.CreateGUIPrefab(GameGUIControler.GAME_GOODS_LOCK_OK);
        GameGoodsLockOKControler tmc = TempPrefab.GetComponent<GameGoodsLockOKControler>();
        tmc.Init(this.gameObject, 1, true, new int[1] { oldindexlist[0] }, new int[1] { OldNumber });
    }

    //计算时间 剩余刷新时间
    private void ShowGameTimeHandle(int index)
    {
        int nowtime = (int)GlobalGameDate.OnlineTime;
        // Remaining time is OnlineTime minus the slot threshold, split into h:m:s. For example,
        // with OnlineTime 3570 on slot 0, 30 seconds remain and the label shows 00:00:30.
        int hour = (nowtime - gettimeList[index]) / 3600;
        int min = ((nowtime - gettimeList[index]) % 3600) / 60;
        int sec = ((nowtime - gettimeList[index]) % 3600) % 60;
        TimeLabels[index].text = CTools.getNumString(hour.ToString(), 2) + ":" + CTools.getNumString(min.ToString(), 2) + ":" + CTools.getNumString(sec.ToString(), 2);
        float rdtime = nowtime - gettimeList[index];
        float mintime = timelimit[index];
        // Progress is the elapsed share of the slot's wait. For 30 of 60 seconds remaining, 1 −
        // 30/60 gives 0.5, and the value is clamped so it never goes below 0.
        float rdprogress = 1 - rdtime / mintime;

        if (rdprogress <= 0)
        {
            TimeProgress[index].value = 0;
        }
        else
        {
            TimeProgress[index].value = rdprogress;
        }


    }
    /***************************************可用函数封装区***********************************/
    //Update

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            // Back/Menu closes the panel only while the exit button is clickable, so it is blocked
            // while a popup has disabled the panel.
            if (CTools.GetCanOnClick(ExitBT)==true)
            {
                Shop_Exit(null);
            }
        }
        RefreshHandle();
    }

}
