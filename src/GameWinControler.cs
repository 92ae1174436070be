/*
 * Runs the end-of-level result screen. On start it resets its flags, shows the level number or the
 * weekly-match title, clears the number counters and star buttons, and sends the run's totals to
 * the server. Animation key-frame events then light the earned stars and count up the rewards
 * through InitScore. Buttons respond only after the star events finish, or at once in pattern 1.
 * Each button stores a target in anim_State_Now and starts the closing animation; one frame later
 * Close picks the follow-up (load, save and load, rebuild, restart) and destroys the screen. The
 * static tallies are filled by the run and shared across screen instances.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameWinControler : MonoBehaviour {

    //动画状态，闪现，礼物，启动，播放，结束
    private const int Anim_State_Idle = 0;
    private const int Anim_State_Show = 1;
    private const int Anim_State_Gift = 2;
    private const int Anim_State_Start = 3;
    private const int Anim_State_Play = 4;
    private const int Anim_State_Over = 5;
    private const int Anim_State_Null = 6;
    //闯关还是过关
    public int curPattern = 0;
    //宝石周赛模式
    public int weekMatchPattern = 0;
    //退出
    public UIEventListener btn_close;
    //"开始游戏"按钮
    public UIEventListener btn_Start;
    //"继续"按钮
    public UIEventListener btn_Continue;
    //"查看排名"按钮
    public UIEventListener btn_FlashRank;
    //按钮
    public UIAnimationButton[] btn_Array;
    //关卡数
    public UILabel Label_LevelCount;
    public NumberShow[] NumberShow_Array;
    public GameObject Effect_BeforeStar_Prop;
    public GameObject Effect_AfterStar_Propg;
    //****************************加分
    //星星数量
    public int StarCount = 0;
    //播放动画用
    public GameRunControler GameRunCont;
    GameGUIControler GameGUI_Cont;//场景控制器
    Animator ThisAnimCont;//动画机控制器
    /// <summary>
    /// Holds plain numbers set by the click handlers (0 to 4), and their meaning comes only from
    /// the branches in Close: 1 loads, 2 rebuilds the level, 3 starts, 4 saves then loads, and
    /// anything else restarts.
    /// </summary>
    int anim_State_Now;//当前动画状态
    /// <summary>
    /// Nonzero while the star count-up runs, and every close-type button refuses clicks until it
    /// drops back to 0.
    /// </summary>
    int animCount;//计数累积动画个数
    int petAdd_Block;//宠物加成的方块数
    int petAdd_Silver;//宠物加成的银币数
    int petAdd_Coin;//宠物加成的金币数
    bool isCanBackAnim = false;//是否可以回退动画
    public GameObject dialog_Prop;
    bool isClosing = false;//是否已经执行关闭
    bool canClick = false;//按钮是否可以点击

    /// <summary>
    /// These static tallies outlive the screen. InitScore reads them and folds bulb_add into
    /// coin_add, then SaveData adds each positive one into GlobalGameDate and sets it back to 0.
    /// </summary>
    public static ObscuredInt silver_add = 0;
    public static ObscuredInt ani_add = 0;
    public static ObscuredInt coin_add = 0;
    public static ObscuredInt dintegral_add = 0;
    public static ObscuredInt bulb_add = 0;

    /// <summary>
    /// Tallies of the run for this screen: the run adds the lines of each clear to ࢣ in the
    /// normal mode and the chain bonus to ࡠ.
    /// </summary>
    public static ObscuredInt ࢣ = 0;
    public static ObscuredInt ࡠ = 0;
    /// <summary>
    /// Counts of the cutter mode; the run sets them back to 0 when a level is built.
    /// </summary>
    public static ObscuredInt mGuaiWuKillCount = 0;
    public static ObscuredInt _mCurrentShangXianNum = 0;
    public static ObscuredInt mClipKillGuaiWuCount = 0;
    public static ObscuredInt mOutRemoveLineClipCount = 0;

    /// <summary>
    /// The animated part of the screen; the run and the reward popup switch it on to play the
    /// result at once.
    /// </summary>
    public Animator myAnimator;

    // Use this for initialization
    void Start () {
        // Requires an object named "GameGUI" with a GameGUIControler to exist when Start runs, or
        // the later calls through GameGUI_Cont fail.
        GameGUI_Cont = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        ThisAnimCont = GetComponent<Animator>();
        btn_close.onClick = ExitOnClick;
        btn_Start.onClick = StartOnClick;
        // The continue and rank buttons may be absent from the prefab, while the close and start
        // buttons are always wired.
        if (btn_Continue != null)
        {
            btn_Continue.onClick = ContinueOnClick;
        }
        if (btn_FlashRank != null)
        {
            btn_FlashRank.onClick = ToFlashRankOnClick;
        }
        // InitStart is public, so the same screen can be reset and shown again without being
        // rebuilt.
        InitStart();
    }
    public void InitStart()
    {
        anim_State_Now = 0;
        animCount = 0;
        isCanBackAnim = false;
        isClosing = false;
        canClick = false;
        petAdd_Block = 0;
        // Pattern 1 has no star count-up, so clicks are allowed at once. Other patterns wait for
        // StarAnimOver to set canClick.
        if (curPattern == 1)
        {            
            canClick = true;          
        }
        if (btn_FlashRank != null)
        {
            // The rank button is shown only from pet level 10 up.
            if (GlobalGameDate.PetLevel < 10)
            {
                btn_FlashRank.gameObject.SetActive(false);
            }
            else
            {
                btn_FlashRank.gameObject.SetActive(true);
            }
        }
        if (weekMatchPattern == 1)
        {
            Label_LevelCount.text = "宝石周赛";
        }
        else
        {
            Label_LevelCount.text = GlobalGameDate.eor.ToString();
        }
        if (NumberShow_Array.Length > 0)
        {
            for (int i = 0; i < NumberShow_Array.Length; i++)
            {
                NumberShow_Array[i].lenghtNum = 0;
                NumberShow_Array[i].Init();
            }
        }
        for (int i = 0; i < btn_Array.Length; i++)
        {
            btn_Array[i].gameObject.SetActive(true);
            btn_Array[i].setNormalState();
        }
        // Writes the run's totals into the player's row, with the score divided by 10000. Single
        // quotes in the ID are doubled and a null ID becomes empty. The coroutine is started
        // without waiting on its result.
        string loginId = (string)GlobalGameDate.PlayerID;
        string sql = "update pro set Count_Score = " + GlobalGameDate._ScoreNum / 10000 + ",Count_Line = " + GlobalGameDate._RemovalNum + ",Count_Combo = " + GlobalGameDate.Count_Combo + ",GameTime = " + (int)GlobalGameDate._GameRunTime + ",sliver = " + GlobalGameDate.mTotalUpgrADE + ",coins = " + GlobalGameDate.TempGold + ",demond = " + GlobalGameDate._DemindNum
            + ",winCount = " + GlobalGameDate._VictoryCount+ " where UserID ='" + (loginId ?? "").Replace("'", "''") + "'";
        StartCoroutine(Server_Player.UpdateGameDate(sql));               
    }
    private void Update()
    {
        //按ESC键退出游戏
        if (Input.GetKeyDown(KeyCode.Escape) ||
            Input.GetKeyDown(KeyCode.Menu))
        {
            // The hardware keys act only when CTools reports the close button clickable, and they
            // then pass the same animCount and canClick checks as a click.
            if (CTools.GetCanOnClick(btn_close))
            {
                ExitOnClick(null);
            }
        }
    }
    /// <summary>
    /// 退出按钮回调
    /// </summary>
    /// <param name="go"></param>
    void ExitOnClick(GameObject go)
    {
        if (animCount != 0 || !canClick)
        {
            return;
        }
        // Every button sends the same Animator value 1, so the closing animation is shared and
        // only anim_State_Now tells Close what to do.
        anim_State_Now = 1;
        ThisAnimCont.SetInteger("State", 1);
        StartCoroutine(delayCloseHandle());
    }
    /// <summary>
    /// 查看排名界面
    /// </summary>
    /// <param name="go"></param>
    void ToFlashRankOnClick(GameObject go)
    {
        if (animCount != 0 || !canClick)
        {
            return;
        }
        // Value 4 makes Close save the results before loading with type 2.
        anim_State_Now = 4;
        ThisAnimCont.SetInteger("State", 1);
        StartCoroutine(delayCloseHandle());
    }
    /// <summary>
    /// 再来一次
    /// </summary>
    /// <param name="go"></param>
    void ContinueOnClick(GameObject go)
    {
        if (animCount != 0 || !canClick)
        {
            return;
        }
        // Value 2 makes Close rebuild the current level instead of loading.
        anim_State_Now = 2;
        ThisAnimCont.SetInteger("State", 1);
        StartCoroutine(delayCloseHandle());        
    }
    /// <summary>
    /// Called by name from the confirm dialog, so it must keep this name. It re-enables this
    /// screen's box collider.
    /// </summary>
    void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }
    void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }
    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="go"></param>
    void StartOnClick(GameObject go)
    {
        if (!canClick)
        {
            return;
        }
        // In pattern 1, starting again needs a payment. A free build shows a notice instead.
        // Otherwise the collider stays off until MiPayOK or MiPayFail turns it back on.
        if (curPattern == 1)//宝石周赛
        {
            if(MiPayControler.isFree)
            {
                GameGUI_Cont.UI_SureBuy(this.gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                return;
            }
            CTools.SetBoxCollider(this.gameObject, false);
            // Passes the product code, the action point and event name at index 5, and "0". The
            // results come back by name to MiPayOK or MiPayFail on this object.
            GameGUI_Cont.mMiPayControler.MiPay(new string[] { "BP00000006", MiPayControler.actionPoint[5].ToString(), MiPayControler.eventStringname[5], "0" },
                this.gameObject, "MiPayOK", "MiPayFail");
        }
        else
        {
            anim_State_Now = 3;
            ThisAnimCont.SetInteger("State", 1);
            StartCoroutine(delayCloseHandle());
        }
    }

    void MiPayOK(string paystr)
    {
        // Sets state 0, which reaches the final else in Close and restarts through
        // GameOverReStart.
        anim_State_Now = 0;
        ThisAnimCont.SetInteger("State", 1);
        StartCoroutine(delayCloseHandle());
        CTools.SetBoxCollider(this.gameObject, true);
    }

    void MiPayFail(string failinfo)
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }

    void Close()
    {
        // Several queued delayCloseHandle coroutines can call Close, and this flag lets only the
        // first run.
        if (!isClosing)
        {
            isClosing = true;
        }
        else
        {
            return;
        }
        Debug.Log("胜利界面启动");
        // In the weekly match the ani_add tally is dropped before any save can add it.
        if (weekMatchPattern == 1)//宝石周赛
        {
            ani_add = 0;
        }
        if (anim_State_Now == 1)
        {
            StartCoroutine(LoadGame(1));
        }
        else if (anim_State_Now == 4)
        {
            //先保存数据
            SaveData();
            StartCoroutine(LoadGame(2));
        }
        else if (anim_State_Now == 3)
        {
            // Levels 10, 25, 40, 55 and 70 load straight away without SaveData. Other levels first
            // check the pet-level, level and guide conditions.
            switch (GlobalGameDate.eor)
            {
                case 10:
                case 25:
                case 40:
                case 55:
                case 70:
                    StartCoroutine(LoadGame(1));
                    break;
                default:
                    if (GlobalGameDate.PetLevel < 5 && GlobalGameDate.eor < 90 && GlobalGameDate.guideindex == 0)
                    {
                        GlobalGameDate.mailFlag = 0;
                        GlobalGameDate.isScore = true;
                        //保存数据
                        SaveData();
                        CTools.CreatObj(dialog_Prop, 0, 0, 1100, GameGUI_Cont.GUIParent);
                        // This return skips CloseGameObject, so the screen stays until something
                        // else removes it, for example GameRunShowOK.
                        return;
                    }
                    StartCoroutine(LoadGame(1));
                    break;
            }
        }
        else if (anim_State_Now == 2)
        {
            // The old level is destroyed before the new one is built. Mode 2 is used for pattern 0
            // and mode 3 otherwise.
            GameRunCont.DestroyLevel(GlobalGameDate.eor);            
            if (curPattern == 0)
            {
                GameRunCont.SetNewLevel(GlobalGameDate.eor, 2);
            }
            else
            {
                GameRunCont.SetNewLevel(GlobalGameDate.eor, 3);
            }
        }
        else
        {
            GameRunCont.GameOverReStart(null);
        }
        // Every path except the dialog return above ends by destroying the screen.
        StartCoroutine("CloseGameObject");//退出结束界面
    }

    void GameRunShowOK(GameObject go)
    {
        StartCoroutine("CloseGameObject");
    }

    void GameRunLoad(GameObject go)
    {
        // Builds level eor through the three-argument SetNewLevel with flag true and mode 2.
        GameRunCont.SetNewLevel(GlobalGameDate.eor, true, 2);
    }

    /// <summary>
    /// 存储数据
    /// </summary>
    void SaveData()
    {
        // eor is raised first, so afterwards eor-2 indexes the finished level and eor-1 the next
        // one. For example, eor 5 becomes 6, index 4 is the finished level and index 5 the next.
        GlobalGameDate.eor++;
        if (silver_add > 0)
        {
            GlobalGameDate.Silver += (int)silver_add;
            GlobalGameDate.mTotalUpgrADE += (int)silver_add;
            // The check runs after silver is added. With WeeklyType 0 it sends the analytics event
            // when gold is at most 1000 or silver at most 250000, and the thresholds scale with
            // WeeklyType+1.
            if(GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
            {
                GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", (object)silver_add, "SilverType", (object)"过关获得");
            }
            silver_add = 0;
        }
        if (coin_add > 0)
        {
            GlobalGameDate.GetCoins += (int)coin_add;
            coin_add = 0;
        }
        if (ani_add > 0)
        {
            GlobalGameDate.ࡢ += ani_add;
            // ࡢ is capped at 40 after adding.
            if ((int)GlobalGameDate.ࡢ >= 40)
            {
                GlobalGameDate.ࡢ = 40;
            }
            ani_add = 0;
        }
        if (dintegral_add > 0)
        {
            GlobalGameDate._Cup += (int)dintegral_add;
            // Also reports the added amount to task 15.
            GlobalGameDate.TaskCount(15, (int)dintegral_add);
            dintegral_add = 0;
        }
        int old_levelDate = (int)GlobalGameDate.levelDates[GlobalGameDate.eor - 2];
        // An odd star count of 3, 5 or 7 is bumped to the next even value, and levelDates is set
        // to 1, 2 or 3. jxsl grows by the change, so old levelDates 0 with count 5 gives count 6,
        // levelDates 2 and jxsl +2. Even counts match no branch, so saving again adds nothing.
        if (GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 2] == 3)
        {
            GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 2] = 4;
            GlobalGameDate.levelDates[GlobalGameDate.eor - 2] = 1;
            GlobalGameDate.jxsl += ((int)GlobalGameDate.levelDates[GlobalGameDate.eor - 2] - old_levelDate);
        }
        else if (GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 2] == 5)
        {
            GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 2] = 6;
            GlobalGameDate.levelDates[GlobalGameDate.eor - 2] = 2;
            GlobalGameDate.jxsl += ((int)GlobalGameDate.levelDates[GlobalGameDate.eor - 2] - old_levelDate);
        }
        else if (GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 2] == 7)
        {
            GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 2] = 8;
            GlobalGameDate.levelDates[GlobalGameDate.eor - 2] = 3;
            GlobalGameDate.jxsl += ((int)GlobalGameDate.levelDates[GlobalGameDate.eor - 2] - old_levelDate);
        }
        // The next level's count is raised to at least 2 and never lowered.
        if (GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] < 2)
        {
            GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] = 2;
        }
        // Persists gold, level progress and online time after all the tallies are merged.
        GlobalGameDate.SaveGold();
        GlobalGameDate.SaveLevel();
        GlobalGameDate.SaveOnlineValue(GlobalGameDate.OnlineTime);
    }

    IEnumerator LoadGame(int state)
    {
        // Waits until the end of the frame. It then cancels the game-over state, flags loading,
        // stores the load type and shows the loading view with the popup.
        yield return new WaitForEndOfFrame();
        GameRunCont.GameOverCancel(null);
        GameGUIControler.bIsLoad = true;
        GameLoadGameRun.LoadGuanKaType = state;
        GameGUI_Cont.ShowGameLoad();
        CTools.CreatObj(dialog_Prop, 0, 0, 1100, GameGUI_Cont.GUIParent);
    }

    public IEnumerator delayCloseHandle()
    {
        yield return new WaitForEndOfFrame();
        Close();
    }

    IEnumerator CloseGameObject()
    {
        // Online time is saved before the object is destroyed on the next end of frame.
        GlobalGameDate.SaveOnlineValue(GlobalGameDate.OnlineTime);
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }

    //**************************界面动画关键帧事件
    /// <summary>
    /// 开始动画透过后
    /// </summary>
    /// <param name="go"></param>
    public void StartAnimOver(GameObject go)
    {
        // Pattern 0 sets animCount to 1 to start the count-up, presses the first StarCount buttons
        // and starts the numbers through InitScore. Other patterns only play a sound.
        if (curPattern == 0)
        {
            animCount = 1;//累积开始播放
            GameGUI_Cont.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBarPhone);
            GameGUI_Cont.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeMoveCount);
            for (int i = 0; i < btn_Array.Length; i++)
            {
                btn_Array[i].gameObject.SetActive(true);
                if (i < StarCount)
                {
                    btn_Array[i].setPressState1();
                }
                else
                {
                    btn_Array[i].setNormalState();
                }
            }
            InitScore();
        }
        else if (curPattern == 2)//宝石周赛休闲模式完成任务
        {
            GameGUI_Cont.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBarPhone);
        }
        else
        {
            GameGUI_Cont.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBegin);
        }
    }
    /// <summary>
    /// 开始动画星星爆炸
    /// </summary>
    /// <param name="go"></param>
    public void StarAnimBomb(GameObject go)
    {
        // Spawns the effect under the named star at x offsets 0, 204 and 404. Any other name
        // spawns nothing.
        switch (go.name)
        {
            case "Star1":
                CTools.CreatObj(Effect_BeforeStar_Prop, 0, 0, 0, go.transform);
                break;
            case "Star2":
                CTools.CreatObj(Effect_BeforeStar_Prop, 204, 0, 0, go.transform);
                break;
            case "Star3":
                CTools.CreatObj(Effect_BeforeStar_Prop, 404, 0, 0, go.transform);
                break;
        }
    }
    /// <summary>
    /// 开始动画星星透过后
    /// </summary>
    /// <param name="str"></param>
    public void StarAnimOver(string str)
    {
        switch (str)
        {
            case "PlayEffect":
                GameGUI_Cont.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickFF);
                // Each "PlayEffect" event advances animCount until it reaches StarCount, and the
                // next event resets it and enables clicks. With StarCount 3, animCount starting at
                // 1 goes to 2, then 3, then 0, so three events are needed. StarCount 0 or 1 needs
                // one.
                if (animCount < StarCount)
                {
                    animCount++;
                }
                else
                {
                    animCount = 0;
                    canClick = true;
                }
                break;
            case "Star1":
                break;
            case "Star2":
                break;
            case "Star3":
                break;
        }
    }

    void InitScore()
    {
        // The pet bonus for blocks is the destroyed-block count times the rate for pet ࡼ-1 at its
        // level, truncated to int. The third argument picks blocks (2), silver (0) or coins (1).
        petAdd_Block = (int)((int)GameRunCont.gameManager.gameAI_DestroyBlock * GamePetsControler.GetPetsCurLevelAddPro(0, (int)GlobalGameDate.ࡼ - 1, 2, (int)GlobalGameDate.PetsLevel[(int)GlobalGameDate.ࡼ - 1]));

        petAdd_Silver = (int)((int)silver_add * GamePetsControler.GetPetsCurLevelAddPro(0, (int)GlobalGameDate.ࡼ - 1, 0, (int)GlobalGameDate.PetsLevel[(int)GlobalGameDate.ࡼ - 1]));

        int newac = 1;
        // For example, Combo 35 gives 1+25/10 = 3, so a bulb_add of 90 adds 30 to coin_add.
        if ((int)GlobalGameDate.Combo < 10 * 2)//小于20连击不管
        {
            newac = 1;
        }
        else///连击最高点除以10取整  连击最高点缩小为原来的几分之一   为0的时候除数为1
        {
            newac = 1 + ((int)GlobalGameDate.Combo - 10) / 10;
        }
        coin_add += (int)bulb_add / newac;
        // Clearing bulb_add means a second call adds no more coins from it.
        bulb_add = 0;

        petAdd_Coin = (int)((int)coin_add * GamePetsControler.GetPetsCurLevelAddPro(0, (int)GlobalGameDate.ࡼ - 1, 1, (int)GlobalGameDate.PetsLevel[(int)GlobalGameDate.ࡼ - 1]));

        // Each total is shown as a base part plus the pet part, so the bonus is part of the total,
        // not added on top. SaveData still adds the full silver_add and coin_add. NumberShow_Array
        // needs at least seven entries.
        int openBlocks = (int)GameRunCont.gameManager.gameAI_DestroyBlock - petAdd_Block;
        NumberShow_Array[0].SetSlowAdd(openBlocks);
        NumberShow_Array[1].SetSlowAdd(petAdd_Block);
        int baseSilver = (int)silver_add - petAdd_Silver;
        NumberShow_Array[2].SetSlowAdd(baseSilver);
        NumberShow_Array[3].SetSlowAdd(petAdd_Silver);
        int baseCoin = (int)coin_add - petAdd_Coin;
        NumberShow_Array[4].SetSlowAdd(baseCoin);
        NumberShow_Array[5].SetSlowAdd(petAdd_Coin);
        NumberShow_Array[6].SetSlowAdd((int)ani_add);
    }
}
