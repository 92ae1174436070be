/*
 * Shows a reward dialog for the new-player pack (stage 0) and six later stage packs. The player
 * can page between stages and claim the one whose number equals GlobalGameDate.ࣀ once the shared
 * countdown mRewardCutTime is at or below zero. Start calls Init, which wires the four buttons and
 * runs InitStart; InitStart sets the panel and button sprites and then hands off to ResetReward,
 * which redraws the labels for the stage in nInitType. GetRewardOK adds the items to
 * GlobalGameDate, advances ࣀ, loads the next wait from mCutTime, saves and closes. Update formats
 * mRewardCutTime as hours, minutes and seconds every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameNewPlayerRewardControler : MonoBehaviour {

    /// <summary>
    /// Stage shown and claimed, 0 to 6. For stages above 0 it indexes the rows of both reward
    /// tables, so values above 6 throw in ResetReward.
    /// </summary>
    public  int             nInitType;                  //0新手礼包，1领取阶段奖励礼包

    public UIEventListener  uiButtonExit;
    public UIEventListener  uiButtonMoveRight;
    public UIEventListener  uiButtonMoveLeft;
    public UIEventListener  uiButtonOK;

    public UILabel          uiLabelInfo;                //标签
    public UILabel[]        uiLabelRewardName;
    public UISprite[]       uiSpriteRewardName;
    public UILabel[]        uiLabelRewardCount;
    public UILabel[]        uiLabelRewardCount2;

    public UILabel          uiLabelCutTime;             //礼包倒计时

    public UISprite         uiSpriteButtonOK_Color;     //领取图片
    public UISprite         uiSpriteButtonOK_Ash;       //可领取图片
    public GameObject[]     uiObjectReward;
    public GameObject       uiObjectReady;
    public GameObject       mMap;                 //地图

    private Animator mGameNewPlayerRewardAnimator;

    private GameGUIControler mGameGUIScript;     //GUI控制器对象

    //六个领取阶段道具数量
    private int[,] mRewardNumer = new int[,] { { 0, 10, 600 }, { 2, 20, 3600 }, { 3, 10, 20 }, { 4, 15, 8000 }, { 5, 20, 40 }, { 6, 30, 12000 }, { 7, 40, 60 } };

    /// <summary>
    /// Type codes map as follows: below 6 goes to array_GoodsCount, 6 to 9 go to miPlayerGoodNum[type-6], 10 to 12 go to
    /// CrudeOilPacks[type-10], 13 is premium coupons and 14 is silver. They also index GameReadyControler's
    /// name and sprite tables.
    /// </summary>
    private int[,] mRewardName = new int[,] { { 0, 10, 14 }, { 5, 10, 14 }, { 4, 11, 13 }, { 2, 11, 14 }, { 0, 11, 13 }, { 3, 11, 14 }, { 1, 11, 13 } };

    /// <summary>
    /// Wait in seconds before each stage can be claimed, indexed by the stage just reached:
    /// claiming stage 0 sets ࣀ to 1 and the countdown to 1800, that is 30 minutes.
    /// </summary>
    public static int[]  mCutTime = { 0, 1800, 3600, 10800, 21600, 43200, 86400 };
    /// <summary>
    /// Static, so the countdown outlives this dialog, which destroys itself on close, and a newly
    /// opened dialog reads the same value.
    /// </summary>
    public static ObscuredFloat mRewardCutTime = 0f;
    
	// 初始化
    void Init()
    {
        //注册按钮事件
        uiButtonExit.onClick = new UIEventListener.VoidDelegate(Shop_Exit);
        uiButtonOK.onClick = new UIEventListener.VoidDelegate(Shop_Get);
        uiButtonMoveRight.onClick = new UIEventListener.VoidDelegate(MoveRight);
        uiButtonMoveLeft.onClick = new UIEventListener.VoidDelegate(MoveLeft);

        // Init looks up GameGUI and InitStart repeats the lookup, so InitStart still has the
        // controller when it is called from outside.
        mGameGUIScript = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();

        mGameNewPlayerRewardAnimator = GetComponent<Animator>();

        //设置礼包领取框
        InitStart();
    }
    public void InitStart()
    {
        //初始化GUI控制器对象
        mGameGUIScript = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();

        // The gift sound plays only when the GUI controller was found.
        if (mGameGUIScript != null)
        {
            mGameGUIScript.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeReady2);
        }

        uiLabelCutTime.gameObject.SetActive(false);

        if (nInitType == 0)
        {
            // Analytics step "3" is sent on opening the new-player pack; Close sends step "4".
            GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "3");
        }

        if( nInitType == 0 )
        {
            //切换新手礼包的不同界面
            uiObjectReward[0].SetActive(true);
            uiObjectReward[1].SetActive(false);
        }
        else
        {
            //切换阶段礼包的不同界面
            uiObjectReward[0].SetActive(false);
            uiObjectReward[1].SetActive(true);
        }

        // While a claim is pending (countdown done and ࣀ below 7), exit is hidden and the OK
        // sprites switch to the claim look.
        if( mRewardCutTime <= 0 && mCutTime.Length > GlobalGameDate.ࣀ )
        {
            uiButtonExit.gameObject.SetActive(false);
            uiSpriteButtonOK_Color.spriteName = "CommonButton2";
            uiSpriteButtonOK_Ash.spriteName = "GameReward11";
        }
        else
        {
            uiButtonExit.gameObject.SetActive(true);
            uiSpriteButtonOK_Color.spriteName = "GameReward10";
            uiSpriteButtonOK_Ash.spriteName = "GameReward12";
        }
        ResetReward();
    }

    /// <summary>
    ///关闭界面
    /// </summary>
    /// <param name="gameObj"></param>
    public void Close(GameObject gameObj)
    {
        if (nInitType == 0)
        {
            GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "4");
        }
        // Destruction waits until the end of the frame, so the map is re-enabled and resized below
        // while this object still exists.
        StartCoroutine(CloseGameObject());
        if (mMap != null)
        {
            CTools.SetButtonCanOnClick(mMap, true);
            GameMapControler mGameMapScript = mMap.GetComponent<GameMapControler>();
            if (mGameMapScript != null)
            {
                mGameMapScript.InitSize();
            }
        }
    }
    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }

    private void Shop_Exit(GameObject g)
    {
        Close(null);
    }
    private void Shop_Get(GameObject g)
    {
        // Only the stage equal to ࣀ can be claimed, and only once the countdown has run out; on
        // any other stage OK does nothing.
        if (mRewardCutTime <= 0 && nInitType == GlobalGameDate.ࣀ)
        {
            GetRewardOK();
        }
    }

    //设置领取框数值
    void ResetReward()
    {
        if (nInitType == 0)
        {
            uiObjectReward[0].SetActive(true);
            uiObjectReward[1].SetActive(false);
            uiLabelInfo.text = "这些是新手礼包,请您收下哦！";
        }
        else
        {
            // The label shows nInitType + 1, so stage 2 is shown as the third pack.
            uiLabelInfo.text = "这些是第" + (nInitType + 1) + "阶段礼包,请您收下哦！";
            uiObjectReward[0].SetActive(false);
            uiObjectReward[1].SetActive(true);
            for (int i = 0; i < 3; i++)
            {
                int type = mRewardName[nInitType, i]; // 0 木版    1 雪球
                int num = mRewardNumer[nInitType, i];  //10个 20个
                uiLabelRewardName[i].text = GameReadyControler.btnGoodsName[type];
                uiSpriteRewardName[i].spriteName = GameReadyControler.gameShopBuyGoodBg[type];
                uiLabelRewardCount[i].text = num + "个" + GameReadyControler.btnGoodsName[type];
                uiLabelRewardCount2[i].text = "+" + num;
            }
        }
        // Arrows follow the 0 to 6 range: stage 6 hides the right arrow and stage 0 hides the left
        // one.
        if (nInitType == 6)
        {
            uiButtonMoveLeft.gameObject.SetActive(true);
            uiButtonMoveRight.gameObject.SetActive(false);
        }
        else if (nInitType == 0)
        {
            uiButtonMoveLeft.gameObject.SetActive(false);
            uiButtonMoveRight.gameObject.SetActive(true);
        }
        else
        {
            uiButtonMoveLeft.gameObject.SetActive(true);
            uiButtonMoveRight.gameObject.SetActive(true);
        }
        uiSpriteButtonOK_Ash.gameObject.SetActive(true);
        // Four button looks: the current stage claimable; the current stage still counting down,
        // with the countdown label shown and the ash sprite hidden; earlier stages; and later
        // stages, each with its own sprite pair.
        if (nInitType == GlobalGameDate.ࣀ)
        {
            if (mRewardCutTime <= 0)
            {
                uiLabelCutTime.gameObject.SetActive(false);
                uiSpriteButtonOK_Color.spriteName = "CommonButton2";
                uiSpriteButtonOK_Ash.spriteName = "GameReward11";
            }
            else
            {
                uiLabelCutTime.gameObject.SetActive(true);
                uiSpriteButtonOK_Color.spriteName = "GameReward10";
                uiSpriteButtonOK_Ash.spriteName = "GameReward12";
                uiSpriteButtonOK_Ash.gameObject.SetActive(false);
            }
        }
        else if (nInitType < GlobalGameDate.ࣀ)
        {
            uiLabelCutTime.gameObject.SetActive(false);
            uiSpriteButtonOK_Color.spriteName = "GameReward10";
            uiSpriteButtonOK_Ash.spriteName = "GameReward12";
        }
        else
        {
            uiLabelCutTime.gameObject.SetActive(false);
            uiSpriteButtonOK_Color.spriteName = "GameReward10";
            uiSpriteButtonOK_Ash.spriteName = "GameReward16";
        }
    }

    //按钮：左
    void MoveLeft(GameObject g)
    {
        // Paging is blocked while a claim is pending, using the same test InitStart uses to hide
        // exit.
        if (mRewardCutTime <= 0 && mCutTime.Length > GlobalGameDate.ࣀ)
        {
            return;
        }
        if (nInitType > 0)
        {
            nInitType--;
            ResetReward();
        }
    }
    //按钮：右
    void MoveRight(GameObject g)
    {
        if (mRewardCutTime <= 0 && mCutTime.Length > GlobalGameDate.ࣀ)
        {
            return;
        }
        if (nInitType < 6)
        {
            nInitType++;
            ResetReward();
        }
    }

    //按钮：确定
    void GetRewardOK()
    {
        // Stage 0 pays out directly, 10 to CrudeOilPacks[0] and 600 silver, the same items that
        // row 0 of the tables lists as types 10 and 14.
        if (nInitType == 0)
        {
            GlobalGameDate.CrudeOilPacks[0] += 10;
            GlobalGameDate.Silver += 600;
            GlobalGameDate.mTotalUpgrADE += 600;
            // Analytics fire only when either threshold holds: with WeeklyType 0, Gold at most
            // 1000 or Silver at most 250000; WeeklyType 1 doubles both limits.
            if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) ||
                GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
            {
                GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", 600, "SilverType", "新手奖励");
            }
            GlobalGameDate.epj = 1;
            GlobalGameDate.epi = CTools.GetTime(GlobalGameDate.epi, System.DateTime.Now);
            GlobalGameDate.epk = 3600f;
            GlobalGameDate.SaveGoods();
        }
        else
        {
            for (int j = 0; j < 3; j++)
            {
                int type = mRewardName[nInitType, j]; // 0 木版    1 雪球
                int num = mRewardNumer[nInitType, j];  //10个 20个

                // Each amount goes where its type range says: stage 2, for example, adds 3 to
                // array_GoodsCount[4], 10 to CrudeOilPacks[1] (type 11) and 20 to Gold (type 13).
                if (type < 6)
                {
                    GlobalGameDate.array_GoodsCount[type] += num;
                }
                else if (type < 10)
                {
                    GlobalGameDate.miPlayerGoodNum[type - 6] += num;
                }
                else if (type < 13)
                {
                    GlobalGameDate.CrudeOilPacks[type - 10] += num;
                }
                else if (type == 13)  //点券
                {
                    GlobalGameDate.Gold += num;
                    GlobalGameDate.TempGold += num;
                    if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) ||
                        GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                    {
                        GameTalkingData.getInstance().OnReward(num, "新手奖励");
                    }
                }
                else if (type == 14)  //银币
                {
                    GlobalGameDate.Silver += num;
                    GlobalGameDate.mTotalUpgrADE += num;
                    if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) ||
                        GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                    {
                        GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", num, "SilverType", "新手奖励");
                    }
                }
            }
        }

        // Advances ࣀ to the next stage, then starts that stage's cooldown using the new value.
        GlobalGameDate.ࣀ++;
        // Once ࣀ reaches 7 there is no entry to read, so mRewardCutTime keeps its value.
        if (mCutTime.Length > GlobalGameDate.ࣀ)
        {
            mRewardCutTime = mCutTime[GlobalGameDate.ࣀ];
        }
        GlobalGameDate.SaveGold();
        GlobalGameDate.SaveGoods();
        uiButtonExit.gameObject.SetActive(true);
        uiSpriteButtonOK_Color.spriteName = "GameReward10";
        uiSpriteButtonOK_Ash.spriteName = "GameReward12";
        mGameGUIScript.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeLightning);
        // The view moves to the next stage and is redrawn, and then Shop_Exit closes the dialog.
        if (nInitType < 6)
        {
            nInitType++;
            ResetReward();
        }
        Shop_Exit(null);
    }

    void Start()
    {
        Init();
    }

	// Update is called once per frame
    void Update()
    {
        // Escape or Home closes the dialog only when CTools.GetCanOnClick allows the exit button.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(uiButtonExit))
            {
                Shop_Exit(null);
            }
        }
        //倒计时
        int m = (int)mRewardCutTime;
        // The truncated seconds are split into parts, so 3725 gives 1, 2 and 5, and each part is
        // passed to CTools.getNumString with 2.
        int h = m / 3600;
        int minute = (m % 3600) / 60;
        int second = (m % 3600) % 60;
        uiLabelCutTime.text = CTools.getNumString(h.ToString(), 2) + ":" + CTools.getNumString(minute.ToString(), 2) + ":" + CTools.getNumString(second.ToString(), 2) + "后领取";
    }
}
