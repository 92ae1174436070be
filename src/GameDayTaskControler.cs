/*
 * Runs the daily task panel, which draws up to three tasks from the GlobalGameDate arrays (goods,
 * amount, progress, completion state and task type). InitStart rebuilds every label and sprite and
 * is called again after each refresh. A refresh asks for confirmation through a dialog that calls
 * back by method name, and ClickCommandType carries the pending choice until SetTaskPanel or
 * SetTaskPanelCancel clears it. A reward is taken by tapping a task, which moves that task from
 * ready (1) to claimed (2). ExitOnClick only sets the animator's Close flag, while Close does the
 * teardown and hands control back to the map.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System.Collections;

public class GameDayTaskControler : MonoBehaviour
{
    public UIEventListener ExitBT;
    public UIEventListener ReflashBT;
    public UIEventListener[] TaskTypeBTs;
    public UILabel DecLabel;
    public UILabel GoldNumLabel; //钻石显示；
    public UISprite[] TaskImages;
    public UILabel[] TaskTitles;
    public UILabel[] TaskTimes;
    public UILabel[] TaskPerformances;
    public UISprite[] TaskBottomBars;


    private Animator GameTaskAnim;
    public GameObject MapControler;
    private GameGUIControler GameGUIControlerJS;
    /// <summary>
    /// Set just before the confirm dialog opens and read in its OK callback: 1 runs a refresh, and
    /// 0 makes OK only re-enable input.
    /// </summary>
    private int ClickCommandType = 0;            //0  nothing   1 Reflasak     5刷新使用方式

    #region
    readonly string[] CubeNameList = { "I", "O", "L", "J", "T", "S", "Z" };
    public void InitStart()
    {
        // Nothing is drawn without a map controller. GameGUIControlerJS must already be set, which
        // Start does before its first call.
        if (MapControler != null)
        {
            GameGUIControlerJS.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSePoint);
            if (GlobalGameDate.TaskReflash == 0)
            {
                DecLabel.text = "免费一键刷新，试试看。";
            }
            else
            {
                DecLabel.text = "花费5金币刷新，试试看。";
            }
            for (int i = 0; i < GlobalGameDate.TasksIndexList.Length; i++)
            {
                TaskImages[i].spriteName = GameReadyControler.gameShopBuyGoodBg[(int)GlobalGameDate.TaskGoodsList[i]];
                TaskTitles[i].text = "+" + GlobalGameDate.TaskGoodsNum[i];
                // Type 10 is a one-off score goal, so its progress is shown against 1 instead of
                // TasksIndexMaxTimes.
                if (GlobalGameDate.TasksIndexList[i] == 10)
                {
                    TaskPerformances[i].text = GlobalGameDate.TaskPerformance[i] + "/1";
                }
                else
                {
                    TaskPerformances[i].text = GlobalGameDate.TaskPerformance[i] + "/" + GlobalGameDate.TasksIndexMaxTimes[i];
                }
                //设置任务状态
                if (GlobalGameDate.TaskComplete[i] == 0)
                {
                    TaskBottomBars[i].spriteName = "GameTask7";
                    CTools.SetUILabelColor(TaskPerformances[i], 242f, 30f, 35f, 255f);
                }
                else if (GlobalGameDate.TaskComplete[i] == 1)
                {
                    TaskBottomBars[i].spriteName = "GameTask9";
                    CTools.SetUILabelColor(TaskPerformances[i],32f,96f,159f,255f);
                }
                else
                {
                    TaskBottomBars[i].spriteName = "GameTask8";
                    CTools.SetUILabelColor(TaskPerformances[i], 32f, 96f, 159f, 255f);
                }
                // Each task type builds its own description. TaskTypeCondition means something
                // different per case: a combo threshold, a block kind, a goods index offset by
                // one, a CubeNameList index from 0 to 6, seconds, or a score.
                switch ((int)GlobalGameDate.TasksIndexList[i])
                {
                    case 0: TaskTimes[i].text = "达成闯关模式首次3星过关" + GlobalGameDate.TasksIndexMaxTimes[i] + "次"; break;
                    case 1: TaskTimes[i].text = "在非奖励时间达成" + GlobalGameDate.TasksIndexMaxTimes[i] + "次连击 " + GlobalGameDate.TaskTypeCondition[i] + "以上"; break;
                    case 2:
                        if (GlobalGameDate.TaskTypeCondition[i] == 0)
                        {
                            TaskTimes[i].text = "在游戏中消除" + GlobalGameDate.TasksIndexMaxTimes[i] + "个“符文”方块";
                        }
                        else
                        {
                            TaskTimes[i].text = "在游戏中消除" + GlobalGameDate.TasksIndexMaxTimes[i] + "个“冰”方块";
                        }
                        break;
                    case 3:
                        if (GlobalGameDate.TaskTypeCondition[i] == 0)
                        {
                            // The count of 25 is fixed here. Condition 0 means any item, and
                            // otherwise condition − 1 indexes btnGoodsName.
                            TaskTimes[i].text = "在游戏中消除" + 25 + "次“任意道具”方块";
                        }
                        else
                        {
                            TaskTimes[i].text = "在游戏中消除" + 25 + "次“" + GameReadyControler.btnGoodsName[(int)GlobalGameDate.TaskTypeCondition[i] - 1] + "”方块";
                        }
                        break;
                    case 4: TaskTimes[i].text = "使用“" + CubeNameList[(int)GlobalGameDate.TaskTypeCondition[i]] + "”方块消除" + GlobalGameDate.TasksIndexMaxTimes[i] + "行";
                        break;
                    case 5: TaskTimes[i].text = "在一局中使用“HOLD”储存方块" + GlobalGameDate.TasksIndexMaxTimes[i] + "次"; break;
                    case 6: TaskTimes[i].text = "使用“手动模式”消除" + GlobalGameDate.TasksIndexMaxTimes[i] + "行"; break;
                    case 7: TaskTimes[i].text = "挑战模式“随机挑战”获胜" + GlobalGameDate.TasksIndexMaxTimes[i] + "次"; break;
                    case 8: TaskTimes[i].text = "挑战模式PK任意玩家" + GlobalGameDate.TasksIndexMaxTimes[i] + "次"; break;
                    case 9: TaskTimes[i].text = "“经典超速”模式中最少坚持" + GlobalGameDate.TaskTypeCondition[i] + "秒"; break;
                    case 10:
                        if (GlobalGameDate.TasksIndexMaxTimes[i] == 0)
                        {
                            // TasksIndexMaxTimes chooses the mode for this type, and the score is
                            // shown in units of 10000. For example, a condition of 50000 reads as
                            // 5.
                            TaskTimes[i].text = "在“闪电战”模式中获得积分超过" + (int)GlobalGameDate.TaskTypeCondition[i] / 10000 + "万";
                        }
                        else
                        {
                            TaskTimes[i].text = "在“经典马拉松”模式中获得积分超过" + (int)GlobalGameDate.TaskTypeCondition[i] / 10000 + "万";

                        }
                        break;
                    case 11: TaskTimes[i].text = "宝石周赛中收集" + GlobalGameDate.TasksIndexMaxTimes[i] + "个宝石 "; break;
                    case 12: TaskTimes[i].text = "消耗" + GlobalGameDate.TasksIndexMaxTimes[i] + "数量的精力"; break;
                    case 13: TaskTimes[i].text = "使用方块号添加" + GlobalGameDate.TasksIndexMaxTimes[i] + "名好友"; break;
                    case 14: TaskTimes[i].text = "回复" + GlobalGameDate.TasksIndexMaxTimes[i] + "名好友的精力求助"; break;
                    case 15: TaskTimes[i].text = "获得" + GlobalGameDate.TasksIndexMaxTimes[i] + "点荣誉"; break;
                }
            }
        }
    }
    #endregion

    private void Start()
    {
        ExitBT.onClick = new UIEventListener.VoidDelegate(ExitOnClick);
        ReflashBT.onClick = new UIEventListener.VoidDelegate(RefreshOnClick);

        for (int i = 0; i < TaskTypeBTs.Length; i++)
        {
            TaskTypeBTs[i].onClick = new UIEventListener.VoidDelegate(TaskOnClick);
        }
        GameTaskAnim = GetComponent<Animator>();
        GameGUIControlerJS = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        InitStart();
    }

    /************对话框 回调**************************/
    private void UI_SureDialog_ResultOK()
    {
        SetTaskPanel(ClickCommandType);
    }
    private void UI_SureDialog_ResultCancel()
    {
        SetTaskPanelCancel();
    }
    /************结束对话框**************************/

    //设置消息回调区域
    private void SetTaskPanel(int commandType)
    {
        // Both callbacks re-enable the panel's collider, which is why input returns after the
        // dialog closes.
        CTools.SetBoxCollider(this.gameObject, true);
        //执行刷新
        if (commandType == 1)
        {
            // The first refresh of the day counter is free, and later ones cost 5 Gold. If Gold is
            // short, the buy-gold panel opens and this panel's buttons stay disabled, with the
            // panel given to it as m_ButtonExit.
            if (GlobalGameDate.TaskReflash == 0)
            {
                GlobalGameDate.TaskReflash++;
                GlobalGameDate.RandomTaskList(false);
                InitStart();
            }
            else if (GlobalGameDate.Gold >= 5)
            {
                GlobalGameDate.Gold = GlobalGameDate.Gold - 5;
                GlobalGameDate.TaskReflash++;
                GlobalGameDate.RandomTaskList(false);
                InitStart();
                GlobalGameDate.SaveGold();
            }
            else
            {
                CTools.SetButtonCanOnClick(this.gameObject, false);
                GameObject TempPrefab = GameGUIControlerJS.CreateGUIPrefab(GameGUIControler.GAME_BUY_GOLD);
                GameBuyGoldControler tmc = TempPrefab.GetComponent<GameBuyGoldControler>();
                tmc.m_ButtonExit = this.gameObject;
            }
        }
        // Cleared on every path, so a later OK from an information-only dialog cannot trigger a
        // refresh.
        ClickCommandType = 0;
 
    }

    //关闭对话框回调
    private void SetTaskPanelCancel()
    {
        CTools.SetBoxCollider(this.gameObject, true);
        ClickCommandType = 0;
    }

    //显示物体
    private void ShowGetGoods(int index)
    {
        // Only a ready task (state 1) is acted on. Setting it to 2 and saving right away means
        // repeat taps do nothing. The goods and amount are passed to the popup, and the map's task
        // button is told to update.
        if (GlobalGameDate.TaskComplete[index] == 1)
        {
            CTools.SetButtonCanOnClick(this.gameObject, false);
            GameObject TempPrefab = GameGUIControlerJS.CreateGUIPrefab(GameGUIControler.GAME_GOODS_LOCK_OK);
            GameGoodsLockOKControler tmc = TempPrefab.GetComponent<GameGoodsLockOKControler>();
            tmc.Init(this.gameObject, 1, false, new int[1] { (int)GlobalGameDate.TaskGoodsList[index] }, new int[1] { (int)GlobalGameDate.TaskGoodsNum[index] });
            //check
            GlobalGameDate.TaskComplete[index] = 2;
            GlobalGameDate.SaveTask();
            TaskBottomBars[index].spriteName = "GameTask8";
            CTools.SetUILabelColor(TaskPerformances[index], 32f, 96f, 159f, 255f);
            GameMapControler GMJS = MapControler.GetComponent<GameMapControler>();
            if (GMJS != null)
            {
                GMJS.UpdateDayTaskButton();
            }
        }
    }

    /************侦听 ITEM背景**************************/
    private void TaskOnClick(GameObject go)
    {
        // Button names map to task slots 0–2, and any other name is ignored.
        switch (go.name)
        {
           
            case "Button_Task1":

                ShowGetGoods(0);
                break;
            case "Button_Task2":
                ShowGetGoods(1);
                break;
            case "Button_Task3":
                ShowGetGoods(2);
                break;
        }
    }
    /************结束 ITEM背景**************************/
    public void StartAnimOver(GameObject go)
    {
        
    }
    public void Close(GameObject go)
    {
        // Clears the animator's Close flag before the deferred destroy, then restores the map's
        // size, auto timer and buttons.
        GameTaskAnim.SetBool("Close", false);
        StartCoroutine(CloseGameObject());

        if (MapControler != null)
        {
            GameMapControler gmc = MapControler.GetComponent<GameMapControler>();
            if (gmc != null)
            {
                gmc.InitSize();
                gmc.SetReadyAutoTime();
            }
            CTools.SetButtonCanOnClick(MapControler, true);
        }
    }
    private IEnumerator CloseGameObject()
    {
        //关闭
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }

    /***************************************可用函数封装区***********************************/
    //发送指令区域
    private void ExitOnClick(GameObject go)
    {
        GameTaskAnim.SetBool("Close", true);
    }
    private void RefreshOnClick(GameObject go)
    {
        // The confirm dialog is offered only while GetTaskComplete(2) is below 3. Otherwise an
        // information dialog with ClickCommandType 0 is shown, and its OK does not refresh.
        if (GlobalGameDate.GetTaskComplete(2) < 3)
        {
            ClickCommandType = 1;
            GameGUIControlerJS.UI_SureBuy(this.gameObject, GameGUIControler.GAME_SHOW_SURE_TITLE, "刷新将会损失当前的任务进度，是否确认刷新？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
        else
        {
            ClickCommandType = 0;
            GameGUIControlerJS.UI_SureBuy(this.gameObject, GameGUIControler.GAME_SHOW_TITLE, "当前所有的任务都已经完成了哦，请明天再来吧！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
    }
    //Update

    void Update()
    {
        //显示钻石数目
        GoldNumLabel.text = GlobalGameDate.Gold.ToString();
    }

}
