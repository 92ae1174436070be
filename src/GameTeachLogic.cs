/*
 * Runs a scripted tutorial sequence. Each LateUpdate it reads taps, counts down delays and, while
 * no step is waiting, checks the teach_c conditions and then executes the teach_r steps in order.
 * Waiting steps (delay, any touch, a given button or tile, a button animation, a game-logic
 * callback, the teach-over callback) set both teachRunning and the shared
 * GameTeachData.TeachRunning flag, which stops the step loop. The touch handlers, the delay timer
 * or the registered callbacks later clear that flag, and the loop resumes at runIndex without
 * rechecking conditions. Start must run preInit first: it finds the GameGUI controller used for
 * raycasts and GUI checks, and it enables the loop only in play mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameTeachLogic : MonoBehaviour {
    /// <summary>
    /// Condition kinds read by checkCondition from TeachConditionType.teachTypeID. NONE passes. An
    /// unknown value also passes, because isOK stays true from the previous iteration.
    /// </summary>
    public const int TEACH_COND_TYPE_NONE = 0;//条件都满足了
    public const int TEACH_COND_TYPE_LOCKDATA = 1;//锁定数据变量
    public const int TEACH_COND_TYPE_GLOBAL = 2;//全局变量
    public const int TEACH_COND_TYPE_GLOBALOBJECT = 3;//全局对象
    public const int TEACH_COND_TYPE_GUI = 4;//GUI
    public const int TEACH_COND_TYPE_GAMELEVEL = 5;//游戏关卡
    public const int TEACH_COND_TYPE_GAMETYPE = 6;//游戏类型

    /// <summary>
    /// Step kinds executed by the switch in _update from TeachRunType.teachRunTypeID. An unknown ID
    /// does nothing, and the loop moves on to the next step.
    /// </summary>
    public const int TEACH_RUN_LOCKINT = 0;//设定锁定int临时变量值
    public const int TEACH_RUN_LOCKFLOAT = 1;//设定锁定float临时变量值
    public const int TEACH_RUN_CREATEGUI = 2;//动态创建gui
    public const int TEACH_RUN_DELAY = 3;//延时操作
    public const int TEACH_RUN_SENDMSG = 4;//发消息
    public const int TEACH_RUN_SETPOSITION = 5;//设定坐标
    public const int TEACH_RUN_SETACTIVE = 6;//设定激活
    public const int TEACH_RUN_SETONCLICK = 7;//设定OnClick可否
    public const int TEACH_RUN_WAITANYTOUCH = 8;//等待任意键
    public const int TEACH_RUN_WAITTOUCH = 9;//等待经典GUI的Button触摸
    public const int TEACH_RUN_MOVETO = 10;//移动物体
    public const int TEACH_RUN_SETPRESSSTATE = 11;//设置按下button分解动画的状态
    public const int TEACH_RUN_ADDSTARTCOROUTINE = 12;//增加协程
    public const int TEACH_RUN_PLAYTALK = 13;//播放第几号对话
    public const int TEACH_RUN_SETANIMATION = 14;//设置Button的动画
    public const int TEACH_RUN_SETLUATEXT = 15;//设置文字
    public const int TEACH_RUN_WAITTOALPHA = 16;//等待alpha强度变化
    public const int TEACH_RUN_YUSHEOPEN = 17;//预设打开
    public const int TEACH_RUN_GAMERUNREMOVE = 18;//等待消除动作比如枪
    public const int TEACH_RUN_JUMPTEACH = 19;//跳转
    public const int TEACH_RUN_DEPTHCONTROL = 20;//控制panel深度
    public const int TEACH_RUN_SETSORTLAYER = 21;//设置sortinglayer深度
    public const int TEACH_RUN_LOGICRUNOVER = 22;//等待游戏逻辑执行结束
    public const int TEACH_RUN_PLAYCONTEXTOVER = 23;//播放等待身临其境语音答复结束
    public const int TEACH_RUN_SAVEDATA = 24;//savedata
    public const int TEACH_RUN_SETBACKGROUND = 25;//设置背景
    public const int TEACH_RUN_ADDFAIL = 26;//增加计数器
    public const int TEACH_RUN_SETROTATION = 27;//设置旋转坐标
    public const int TEACH_RUN_REMOVEGROUP = 28;//等待老鼠消除动作组
    public const int TEACH_RUN_TEACHOVER = 29;//等待教程播放结束
    public const int TEACH_RUN_BOXCONTROL = 30;//碰撞箱可否开启
    public const int TEACH_RUN_SCROLLCONTROL = 31;//启渐ScrollView组件
    public const int TEACH_RUN_HELPSTATE = 32;//设置帮助状态

    /// <summary>
    /// Conditions that must all hold before the step list starts; evaluation stops at the first one
    /// that fails.
    /// </summary>
    public TeachConditionType[] teach_c;
    /// <summary>
    /// Steps executed from index runIndex; UpdateLogic keeps this array from being empty.
    /// </summary>
    public TeachRunType[] teach_r;

    /// <summary>
    /// Gate for the whole per-frame loop; it is true only after Start has run in play mode.
    /// </summary>
    bool IsRuningState = false;
    /// <summary>
    /// True while a started sequence is paused mid-way, so that resuming continues at runIndex
    /// instead of rechecking conditions and restarting at step 0.
    /// </summary>
    bool teachRunning = false;
    /// <summary>
    /// Seconds left on a DELAY step; DelayTimeLogic counts it down only while the sequence is
    /// paused.
    /// </summary>
    float delaytime = 0;
    /// <summary>
    /// Index of the next step to execute. It is advanced after every step and overwritten by
    /// JUMPTEACH and by wrong-touch jumps.
    /// </summary>
    int runIndex = 0;
    /// <summary>
    /// Any-touch state: 0 idle, 1 armed by WAITANYTOUCH, 2 once a touch begins while armed.
    /// SetAnyTouchLogic turns 2 back into 0 and resumes the sequence.
    /// </summary>
    int firstFlagInt = 0;
    /// <summary>
    /// Object a WAITTOUCH step waits on. It is non-null only while that wait is active, and raycast
    /// hits are matched against it by name.
    /// </summary>
    GameObject onClickObj;
    /// <summary>
    /// Button whose animation-finished callback the SETANIMATION step is waiting for; CheckAnimOver
    /// compares against it.
    /// </summary>
    GameObject waitAnimObj;
    /// <summary>
    /// Step index to jump to when a WAITTOUCH or YUSHEOPEN wait gets a touch elsewhere. 0 means no
    /// jump: wrong touches are ignored and the wait continues.
    /// </summary>
    int teachWait4Last = 0;
    /// <summary>
    /// BlockTile blh value that a YUSHEOPEN step waits to see tapped; 0 turns the tile check off.
    /// </summary>
    int teachWait4Index = 0;
    int teachTypeIndex = 0;
    /// <summary>
    /// Panel depth saved before WAITTOUCH raises the target panel to 1000; it is written back when
    /// the wait ends either way.
    /// </summary>
    int depthV = 0;
    /// <summary>
    /// Name of the object that gets the waitReceiveMsg message when the correct WAITTOUCH target is
    /// tapped; null when the step named none.
    /// </summary>
    string waitReceiveGameObjectName;
    string waitReceiveMsg;
    GameObject triggersObj;
    GameGUIControler ggc;

    int runGameLevelId = 0;
    public delegate void TeachOverDelegate(GameObject obj, int runTeachTypeId);
    /// <summary>
    /// Shared by all instances and invoked through CheckGameTeachOver. It holds CheckRunTeachOver
    /// only while a TEACHOVER step is waiting.
    /// </summary>
    public static TeachOverDelegate teachover;
    int triggerType = 0;
    /// <summary>
    /// Length in seconds of the touch being released, derived from tdstime.
    /// </summary>
    float touchdelaytime;
    /// <summary>
    /// System milliseconds when the latest touch began.
    /// </summary>
    double tdstime;

    #region 全局逻辑变量
    //触发判断类型id
    static int _gameTeachConditionID = 0;
    #endregion

    #region 启动预加载
    private void preInit() {
        // Found by name, so an object called GameGUI with a GameGUIControler must exist when Start
        // runs.
        ggc = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        // Outside play mode IsRuningState stays false, so _update returns at once.
        if (Application.isPlaying) {
            IsRuningState = true;
        } else {
            IsRuningState = false;
        }
    }
    #endregion

    #region TouchEvent
    private void TouchEvent() {
        // Touches are handled one by one but share tdstime, so the start time of the latest Began
        // touch is used for each release.
        foreach (Touch touch in Input.touches) {
            switch (touch.phase) {
                case TouchPhase.Began:
                    triggerType = 0;//开始touch
                    touchdelaytime = 0;
                    tdstime = CTools.GetSystemMilliSeconds();
                    // Only promotes an armed any-touch wait; a touch while no WAITANYTOUCH is
                    // pending leaves firstFlagInt at 0.
                    if (firstFlagInt == 1) {
                        firstFlagInt = 2;
                    }
                    break;
                case TouchPhase.Moved:
                    break;
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Ended:
                // A cancelled touch is handled like a release, so a short cancelled touch also
                // counts as a tap.
                case TouchPhase.Canceled:
                    double r = CTools.GetSystemMilliSeconds() - tdstime;//系统运行毫秒数
                    // Example: Began at 10,000 ms and Ended at 10,320 ms gives r = 320 and 0.32 s,
                    // which is under 0.5 and is raycast as a tap. A 600 ms press is ignored.
                    touchdelaytime = (float)(r / 1000.0f);
                    if (triggerType == 0 &&
                        touchdelaytime < 0.5f) {
                        //点击GameObject
                        CheckTouchCobj(touch.position);
                    }
                    touchdelaytime = 0;
                    triggerType = 0;
                    break;
            }
        }
    }
    //check obj
    private void CheckTouchCobj(Vector3 touchpos) {
        // With no WAITTOUCH pending, only the tile check at the end runs.
        if (onClickObj != null) {
            Ray ray = ggc.mCamera.ScreenPointToRay(touchpos);
            RaycastHit[] hits;
            // Every collider along the ray is examined, not just the nearest, so the target counts
            // even when something overlaps it.
            hits = Physics.RaycastAll(ray);
            bool isOKif = false;
            for (int j = 0; j < hits.Length; j++) {
                GameObject cobj = hits[j].collider.gameObject;
                // Matching is by name, so any collider whose object has the target's name is
                // accepted.
                if (cobj.name.Equals(onClickObj.name)) {
                    //点击对的东西，可以响应
                    if (waitReceiveGameObjectName != null) {
                        GameObject trigger = GameObject.Find(waitReceiveGameObjectName);
                        if (trigger != null) {
                            if (!string.IsNullOrEmpty(waitReceiveMsg)) {
                                trigger.SendMessage(waitReceiveMsg, onClickObj, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                    UIPanel panel = onClickObj.GetComponent<UIPanel>();
                    if (panel != null) {
                        panel.depth = depthV;
                    }
                    // Making the target unclickable, clearing onClickObj and clearing TeachRunning
                    // ends the wait, and _update resumes at the step after WAITTOUCH.
                    CTools.SetButtonCanOnClick(onClickObj, false);
                    onClickObj = null;
                    GameTeachData.TeachRunning = false;
                    isOKif = true;
                    break;
                } else {
                    // The jump happens only at the last hit. Because a match breaks the loop,
                    // reaching it means no hit matched. Example: hits [panel, other] with target
                    // "button" jump at j = 1.
                    if (teachWait4Last > 0 && j == hits.Length - 1) {
                        UIPanel panel = onClickObj.GetComponent<UIPanel>();
                        if (panel != null) {
                            panel.depth = depthV;
                        }
                        CTools.SetButtonCanOnClick(onClickObj, false);
                        // runIndex was already advanced past the wait step, so the resumed loop
                        // executes step teachWait4Last itself; intParam 7 makes step 7 run next.
                        runIndex = teachWait4Last;
                        teachWait4Last = 0;
                        onClickObj = null;
                        GameTeachData.TeachRunning = false;
                        isOKif = true;
                        break;
                    }
                }
            }
            // A tap that hits no collider also takes the jump when one is set; without a jump
            // index the wait simply continues.
            if (!isOKif &&
                teachWait4Last > 0) {
                UIPanel panel = onClickObj.GetComponent<UIPanel>();
                if (panel != null) {
                    panel.depth = depthV;
                }
                CTools.SetButtonCanOnClick(onClickObj, false);
                runIndex = teachWait4Last;
                teachWait4Last = 0;
                onClickObj = null;
                GameTeachData.TeachRunning = false;
            }
        }
        // Tile waits are checked on every tap after the button wait, independently of it.
        CheckYuSheCobj(touchpos);
    }
    //check预设点触
    private void CheckYuSheCobj(Vector3 touchpos) {
        if (teachWait4Index > 0) {
            Ray ray = ggc.mCamera.ScreenPointToRay(touchpos);
            RaycastHit[] hits;
            hits = Physics.RaycastAll(ray);
            bool isOKif = false;
            for (int j = 0; j < hits.Length; j++) {
                GameObject cobj = hits[j].collider.gameObject;
                BlockTile bt = cobj.GetComponent<BlockTile>();
                // Correct tile tapped: both wait fields are cleared and the sequence resumes at
                // the step after YUSHEOPEN.
                if (bt != null && bt.blh == teachWait4Index) {
                    teachWait4Index = 0;
                    teachWait4Last = 0;
                    GameTeachData.TeachRunning = false;
                    isOKif = true;
                    break;
                } else {
                    // Same rule as the button wait: with a jump index, a tap where no hit is the
                    // wanted tile sends runIndex to teachWait4Last.
                    if (teachWait4Last > 0 && j == hits.Length - 1) {
                        runIndex = teachWait4Last;
                        teachWait4Index = 0;
                        teachWait4Last = 0;
                        GameTeachData.TeachRunning = false;
                        isOKif = true;
                        break;
                    }
                }
            }
            // An empty-space tap also jumps when a jump index is set.
            if (!isOKif &&
                teachWait4Last > 0) {
                runIndex = teachWait4Last;
                teachWait4Index = 0;
                teachWait4Last = 0;
                GameTeachData.TeachRunning = false;
            }
        }
    }
    #endregion
    #region DelayTimeLogic
    private void DelayTimeLogic() {
        // The timer only runs while a step is waiting, and delaytime is positive only after a
        // DELAY step.
        if (delaytime > 0 &&
            GameTeachData.TeachRunning) {
            delaytime -= Time.deltaTime;
            // Example: a 1.5 s delay at 60 fps ends after about 90 frames. It is clamped to 0 and
            // resumes in the same LateUpdate, because _update checks TeachRunning after this call.
            if (delaytime <= 0) {
                delaytime = 0;
                GameTeachData.TeachRunning = false;
            }
        }
    }
    #endregion
    #region _waitAnyTouch
    private void SetAnyTouchLogic() {
        // Runs after TouchEvent, so a touch that begins in this frame resumes the sequence in the
        // same frame.
        if (firstFlagInt == 2) {
            firstFlagInt = 0;
            GameTeachData.TeachRunning = false;
        }
    }
    #endregion

    #region SetAnim
    private void SetAnimState(SkeletonAnimation skt, string AnimName) {
        skt.skeleton.SetToSetupPose();
        skt.state.SetAnimation(0, AnimName, false);
    }
    #endregion

    #region Button分解动画
    //检查分解动画结束
    private void CheckAnimOver(GameObject obj) {
        // Finished animations from other buttons are ignored; only the awaited button has its
        // callback removed and resumes the sequence.
        if (waitAnimObj != null &&
            waitAnimObj == obj) {
            GameTeachData.TeachRunning = false;
            UIAnimationButton uib = obj.GetComponent<UIAnimationButton>();
            uib.animOverdControl = null;
            waitAnimObj = null;
        }
    }
    #endregion
    #region 等待游戏逻辑执行结束
    //检查分解动画结束
    private void CheckGameRunLogicOver(GameObject obj, int idint) {
        GameRunControler gc = obj.GetComponent<GameRunControler>();
        // The callback unregisters itself, so a later logic completion cannot resume some future
        // wait.
        gc.onGameLogicOver = null;
        GameTeachData.TeachRunning = false;
    }
    #endregion

    #region 等待游戏逻辑物体消除结束
    //检查分解动画结束
    private void CheckGameRunRemoveOver(GameObject obj) {
        GameRunControler gc = obj.GetComponent<GameRunControler>();
        gc.ࠀࣻ = null;
        GameTeachData.TeachRunning = false;
        Debug.Log("CheckGameRunRemoveOver");
    }
    #endregion
    #region 等待组件消除结束
    //检查分解动画结束
    private void CheckGameRunGoodsRemoveOver(GameObject obj) {
        GameRunControler gc = obj.GetComponent<GameRunControler>();
        // The callback unregisters itself before resuming, like CheckGameRunLogicOver.
        gc.onRemoveAnimOver = null;
        GameTeachData.TeachRunning = false;
    }
    #endregion
    #region 检查addtimes对true false的判断有效性
    //检查对应关系
    private void CheckTeachTypeID() {
        int itype = teachTypeIndex;
        switch (itype) {
            case 1:
                break;
        }
    }
    #endregion

    #region 全局逻辑方法
    public static void CheckGameTeachConditionID(int typeid) {
        // Stores the value that GAMETYPE conditions compare; other code sets it before the
        // condition check.
        _gameTeachConditionID = typeid;
    }
    public static void CheckGameTeachOver(GameObject obj, int typeid) {
        // Does nothing unless a TEACHOVER step is currently waiting.
        if (teachover != null) {
            teachover(obj, typeid);
        }
    }
    private void CheckRunTeachOver(GameObject obj, int id) {
        // Clearing teachover makes the callback fire once; the id passed in is kept in
        // runGameLevelId.
        runGameLevelId = id;
        teachover = null;
        GameTeachData.TeachRunning = false;
    }
    #endregion

    //等待消除动画
    IEnumerator CloseGameObject(GameObject delobj) {
        // Destruction waits until the end of the current frame.
        yield return new WaitForEndOfFrame();
        Destroy(delobj);
    }
    void _update() {
        if (!IsRuningState) {
            return;
        }
        // Input and timers are processed first, so a wait that ends this frame lets the step loop
        // run right away.
        TouchEvent();
        DelayTimeLogic();
        SetAnyTouchLogic();
        // While a step is waiting, the step loop does not run this frame.
        if (!GameTeachData.TeachRunning) {
            //对应条件成立，则开始设定
            if (teachRunning ||
                checkCondition()) {
                //异步分解运行开始
                if (!teachRunning) {
                    // A fresh start, when conditions pass and nothing was paused, begins at step
                    // 0. After a sequence finishes, the conditions are checked again each frame,
                    // so it starts over from 0 whenever they still hold.
                    runIndex = 0;
                }
                // Cleared before the loop; only a waiting step sets it again, so a sequence that
                // reaches its end without waiting leaves it false.
                teachRunning = false;
                // Steps run back to back within one frame until one sets TeachRunning or the list
                // ends.
                while (!GameTeachData.TeachRunning &&
                    runIndex < teach_r.Length) {
                    int cindex = teach_r[runIndex].teachRunTypeID;
                    switch (cindex) {
                        case TEACH_RUN_LOCKINT:
                            // Writes intParam into LocalValues at index guiID, the store that
                            // LOCKDATA conditions read through intoperationL.
                            GameTeachData.LocalValues[teach_r[runIndex].guiID] = teach_r[runIndex].intParam;
                            break;
                        case TEACH_RUN_LOCKFLOAT:
                            GameTeachData.GlobalValues[teach_r[runIndex].guiID] = teach_r[runIndex].intParam;
                            break;
                        case TEACH_RUN_CREATEGUI:
                            ggc.CreateGUIPrefab(teach_r[runIndex].guiID);
                            break;
                        case TEACH_RUN_DELAY:
                            teachRunning = true;
                            GameTeachData.TeachRunning = true;
                            //延时
                            delaytime = teach_r[runIndex].floatParamA;
                            break;
                        case TEACH_RUN_SENDMSG:
                            GameObject sendobj = GameObject.Find(teach_r[runIndex].gameobjName);
                            if (sendobj != null) {
                                // With no guimsg, the found object itself is passed as the message
                                // argument.
                                if (string.IsNullOrEmpty(teach_r[runIndex].guimsg)) {
                                    sendobj.SendMessage(teach_r[runIndex].handleFunctionName, sendobj, SendMessageOptions.DontRequireReceiver);
                                } else {
                                    sendobj.SendMessage(teach_r[runIndex].handleFunctionName, teach_r[runIndex].guimsg, SendMessageOptions.DontRequireReceiver);
                                }
                            }
                            break;
                        case TEACH_RUN_SETPOSITION:
                            GameObject setposObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            if (setposObj != null) {
                                setposObj.transform.localPosition = CTools.getVector3(teach_r[runIndex].floatParamA,
                                    teach_r[runIndex].floatParamB,
                                    teach_r[runIndex].floatParamC);
                            }
                            break;
                        case TEACH_RUN_SETACTIVE:
                            GameObject setactiveObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            if (setactiveObj != null) {
                                GameTeachSetting gts = setactiveObj.GetComponent<GameTeachSetting>();
                                // guiID indexes the GameTeachSetting object list on the found
                                // object; booldata is the active state.
                                gts.gameObjList[teach_r[runIndex].guiID].SetActive(teach_r[runIndex].booldata);
                            }
                            break;
                        case TEACH_RUN_SETONCLICK:
                            GameObject setonclickObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            if (setonclickObj != null) {
                                CTools.SetButtonCanOnClick(
                                    setonclickObj, teach_r[runIndex].booldata);
                            }
                            break;
                        case TEACH_RUN_WAITANYTOUCH:
                            //设定等待任意触摸开始
                            teachRunning = true;
                            GameTeachData.TeachRunning = true;
                            firstFlagInt = 1;
                            //开始调用touch事件体系，等待返回状态teachRunning
                            break;
                        case TEACH_RUN_WAITTOUCH:
                            GameObject tringObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            CTools.SetBoxCollider(tringObj, true);
                            CTools.SetButtonCanOnClickTeach(tringObj, true);
                            UIPanel triggerPanel = tringObj.GetComponent<UIPanel>();
                            if (triggerPanel != null) {
                                depthV = triggerPanel.depth;
                                // The panel is raised to depth 1000 for the wait; the old depth is
                                // kept in depthV and written back by CheckTouchCobj.
                                triggerPanel.depth = 1000;
                            }
                            if (!string.IsNullOrEmpty(teach_r[runIndex].handleFunctionName)) {
                                waitReceiveGameObjectName = teach_r[runIndex].handleFunctionName;
                                waitReceiveMsg = teach_r[runIndex].guimsg;
                            } else {
                                waitReceiveGameObjectName = null;
                                waitReceiveMsg = null;
                            }
                            teachWait4Last = teach_r[runIndex].intParam;//过关了直接跳转到

                            onClickObj = tringObj;
                            teachRunning = true;
                            GameTeachData.TeachRunning = true;

                            //开始调用touch事件体系，等待返回状态teachRunning
                            break;
                        case TEACH_RUN_MOVETO:
                            GameObject moveObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            // A new GameTeachMove is added each time with floatParamA as speed;
                            // the sequence does not wait for the move to finish.
                            GameTeachMove gMove = moveObj.AddComponent(typeof(GameTeachMove)) as GameTeachMove;
                            gMove.SetMove(teach_r[runIndex].floatParamA, teach_r[runIndex].teachMoveTarget);
                            break;
                        case TEACH_RUN_SETPRESSSTATE:
                            GameObject setPressObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            GameTeachSetting gtss = setPressObj.GetComponent<GameTeachSetting>();
                            UIAnimationButton uiaButton = gtss.gameObjList[teach_r[runIndex].guiID].GetComponent<UIAnimationButton>();
                            // handleFunctionName is passed here as the press-state value, not as a
                            // method name.
                            uiaButton.setPressArrayState(teach_r[runIndex].handleFunctionName);

                            break;
                        case TEACH_RUN_ADDSTARTCOROUTINE:
                            GameObject startObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            // The sequence continues at once; the object is destroyed at the end
                            // of the frame.
                            StartCoroutine(CloseGameObject(startObj));
                            break;
                        case TEACH_RUN_PLAYTALK:
                            //播放对话
                            GameTeachData.TeachPlayTalkID = teach_r[runIndex].guiID;
                            break;
                        case TEACH_RUN_SETANIMATION:
                            GameObject setAnimobj = GameObject.Find(teach_r[runIndex].gameobjName);
                            UIAnimationButton uianiButton = setAnimobj.GetComponent<UIAnimationButton>();
                            // The button calls CheckAnimOver when its animation finishes, and that
                            // resumes the sequence.
                            uianiButton.animOverdControl = CheckAnimOver;
                            waitAnimObj = setAnimobj;
                            teachRunning = true;
                            GameTeachData.TeachRunning = true;
                            break;
                        case TEACH_RUN_SETLUATEXT:
                            GameObject setLuaName = GameObject.Find(teach_r[runIndex].gameobjName);
                            UILabel uiLabel = setLuaName.GetComponent<UILabel>();
                            uiLabel.luaName = teach_r[runIndex].handleFunctionName;
                            break;
                        case TEACH_RUN_WAITTOALPHA:
                            GameObject setAlphaObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            // Adds a GameTeachAlpha configured with the three float parameters and
                            // continues without setting TeachRunning.
                            GameTeachAlpha gAlpha = setAlphaObj.AddComponent(typeof(GameTeachAlpha)) as GameTeachAlpha;
                            gAlpha.SetAlpha(teach_r[runIndex].floatParamA,
                                teach_r[runIndex].floatParamB,
                                teach_r[runIndex].floatParamC);
                            break;
                        case TEACH_RUN_YUSHEOPEN:
                            // Arms the tile wait that CheckYuSheCobj checks: guiID is the blh to
                            // tap, and intParam is the optional jump index.
                            teachWait4Index = teach_r[runIndex].guiID;
                            teachWait4Last = teach_r[runIndex].intParam;//过关了直接跳转到
                            teachRunning = true;
                            GameTeachData.TeachRunning = true;
                            break;
                        case TEACH_RUN_GAMERUNREMOVE:
                            //等待游戏逻辑消除
                            GameObject removeObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            GameRunControler grc = removeObj.GetComponent<GameRunControler>();
                            grc.ࠀࣻ = CheckGameRunRemoveOver;
                            teachRunning = true;
                            GameTeachData.TeachRunning = true;
                            break;
                        case TEACH_RUN_JUMPTEACH:
                            // The runIndex++ after the switch lands exactly on guiID. Example:
                            // guiID 5 sets runIndex to 4, and step 5 runs next in the same frame.
                            runIndex = teach_r[runIndex].guiID - 1;
                            break;
                        case TEACH_RUN_DEPTHCONTROL:
                            GameObject depthObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            UIPanel depthPanel = depthObj.GetComponent<UIPanel>();
                            // intParam becomes the panel depth directly.
                            depthPanel.depth = teach_r[runIndex].intParam;
                            break;
                        case TEACH_RUN_SETSORTLAYER:
                            GameObject setSortObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            // This overload of GetComponentsInChildren skips inactive children, so
                            // their sorting order is not changed.
                            SetSortingLayer[] ssls = setSortObj.GetComponentsInChildren<SetSortingLayer>();
                            for (int i = 0; i < ssls.Length; i++) {
                                ssls[i].sortingOrder = teach_r[runIndex].intParam;
                            }
                            break;
                        case TEACH_RUN_LOGICRUNOVER:
                            GameObject logicRunObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            GameRunControler logicgc = logicRunObj.GetComponent<GameRunControler>();
                            // CheckGameRunLogicOver unregisters itself and resumes the sequence.
                            logicgc.onGameLogicOver = CheckGameRunLogicOver;
                            teachRunning = true;
                            GameTeachData.TeachRunning = true;
                            break;
                        case TEACH_RUN_PLAYCONTEXTOVER:
                            GameTeachData.TeachPlayContextTalkID = teach_r[runIndex].guiID;
                            break;
                        case TEACH_RUN_SAVEDATA:
                            // Level data is saved before teach data; the sequence does not wait.
                            GlobalGameDate.SaveLevel();
                            GameTeachData.SaveData();
                            break;
                        case TEACH_RUN_SETBACKGROUND:
                            GlobalGameDate.LastBackgroundID = teach_r[runIndex].guiID;
                            break;
                        case TEACH_RUN_ADDFAIL:
                            // guiID picks the counter: 0–5 index levelTodayCount, 6–9
                            // levelTaskTodayCount from 0, 10–12 lvMouseTaskTodayCount from 0, and
                            // 13 and 14 two single counters. Example: guiID 8 adds intParam to
                            // levelTaskTodayCount[2]. Values above 14 change nothing.
                            if (teach_r[runIndex].guiID < 6) {
                                GlobalGameDate.levelTodayCount[teach_r[runIndex].guiID] += teach_r[runIndex].intParam;
                            } else if (teach_r[runIndex].guiID < 10) {
                                GlobalGameDate.levelTaskTodayCount[teach_r[runIndex].guiID - 6] += teach_r[runIndex].intParam;
                            } else if (teach_r[runIndex].guiID < 13) {
                                GlobalGameDate.lvMouseTaskTodayCount[teach_r[runIndex].guiID - 10] += teach_r[runIndex].intParam;
                            } else if (teach_r[runIndex].guiID == 13) {
                                GlobalGameDate.music2PowerTodayCount += teach_r[runIndex].intParam;
                            } else if (teach_r[runIndex].guiID == 14) {
                                GlobalGameDate.music2MouseTodayCount += teach_r[runIndex].intParam;
                            }
                            break;
                        case TEACH_RUN_SETROTATION:
                            GameObject setrotObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            if (setrotObj != null) {
                                // The three float parameters are Euler angles in degrees, applied
                                // as local rotation.
                                setrotObj.transform.localRotation = Quaternion.Euler(CTools.getVector3(teach_r[runIndex].floatParamA,
                                    teach_r[runIndex].floatParamB,
                                    teach_r[runIndex].floatParamC));
                            }
                            break;
                        case TEACH_RUN_REMOVEGROUP:
                            GameObject removeGroupObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            GameRunControler removeGoodsgrc = removeGroupObj.GetComponent<GameRunControler>();
                            // CheckGameRunGoodsRemoveOver unregisters itself and resumes the
                            // sequence.
                            removeGoodsgrc.onRemoveAnimOver = CheckGameRunGoodsRemoveOver;
                            teachRunning = true;
                            GameTeachData.TeachRunning = true;
                            break;
                        case TEACH_RUN_TEACHOVER:
                            // Waits until some code calls CheckGameTeachOver. The delegate is
                            // static and assigned, not added to, so only one such wait is held
                            // across all instances.
                            teachover = CheckRunTeachOver;
                            teachRunning = true;
                            GameTeachData.TeachRunning = true;
                            break;
                        case TEACH_RUN_BOXCONTROL:
                            GameObject boxObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            if (boxObj != null) {
                                CTools.SetBoxCollider(
                                    boxObj, teach_r[runIndex].booldata);
                            }
                            break;
                        case TEACH_RUN_SCROLLCONTROL:
                            GameObject scrollObj = GameObject.Find(teach_r[runIndex].gameobjName);
                            if (scrollObj != null) {
                                scrollObj.GetComponent<UIScrollView>().enabled = teach_r[runIndex].booldata;
                            }
                            break;
                        case TEACH_RUN_HELPSTATE:
                            //设置帮助界面状态
                            GameTeachData.HelpExterDisplayID = teach_r[runIndex].guiID;
                            break;
                    }
                    // Advances even after a waiting step, so the loop continues after that step
                    // once the wait ends.
                    runIndex++;
                    // Reaching the end clears teachRunning, so a wait on the last step finishes
                    // the sequence, and the next run goes through checkCondition from step 0.
                    if (runIndex >= teach_r.Length) {
                        teachRunning = false;
                    }
                    Debug.Log("RunIndex:" + runIndex);
                }
            }
        }
    }
    //检测条件是否完整
    bool checkCondition() {
        // An empty teach_c passes. The loop condition stops at the first false result, so later
        // conditions are not evaluated.
        bool isOK = true;
        int step1 = 0;
        int step3 = 0;
        for (step1 = 0; isOK &&
            step1 < teach_c.Length; step1++) {
            switch (teach_c[step1].teachTypeID) {
                case TEACH_COND_TYPE_NONE:
                    isOK = true;
                    step3++;
                    break;
                case TEACH_COND_TYPE_LOCKDATA:
                    // Reads LocalValues at index intoperationL and passes it to CTools.compare
                    // with the operator code intlockoptype and both bounds.
                    isOK = CTools.compare(GameTeachData.LocalValues[teach_c[step1].intoperationL],
                        teach_c[step1].intlockoptype,
                        teach_c[step1].intStandardL,
                        teach_c[step1].intStandardR);
                    break;
                case TEACH_COND_TYPE_GLOBAL:
                    isOK = CTools.compare(GameTeachData.GlobalValues[teach_c[step1].intoperationL],
                        teach_c[step1].intlockoptype,
                        teach_c[step1].intStandardL,
                        teach_c[step1].intStandardR);
                    break;
                case TEACH_COND_TYPE_GLOBALOBJECT:
                    // Checks GlobalGameDate.currentAudioClose; intoperationL is not used for this
                    // type.
                    isOK = CTools.compare(GlobalGameDate.currentAudioClose,
                        teach_c[step1].intlockoptype,
                        teach_c[step1].intStandardL,
                        teach_c[step1].intStandardR);
                    break;
                case TEACH_COND_TYPE_GUI:
                    //打开的diaplog界面是否+teach_c[step1].intoperationL界面
                    if (teach_c[step1].intoperationL == ggc.gameCurGUI) {
                        isOK = true;
                    } else {
                        isOK = false;
                    }
                    break;
                case TEACH_COND_TYPE_GAMELEVEL:
                    // Example: intoperationL 3 compares runLevelID against 4 with THAN_TYPE.
                    isOK = CTools.compare(GameTeachData.runLevelID,
                        GameTeachLogic.THAN_TYPE, teach_c[step1].intoperationL + 1);
                    break;
                case TEACH_COND_TYPE_GAMETYPE:
                    // Compares the static ID set through CheckGameTeachConditionID against
                    // intoperationL with THAN_TYPE.
                    isOK = CTools.compare(_gameTeachConditionID,
                        GameTeachLogic.THAN_TYPE, teach_c[step1].intoperationL);
                    break;
            }
        }
        if (isOK) {
            // ScriptObject.Execute is cleared every time all conditions pass, including the frame
            // that starts the sequence.
            ScriptObject.Execute = false;
        }
        return isOK;
    }
    #region 源码更新
    public void UpdateLogic() {
        // Guarantees at least one entry each. The default condition has type 0 (NONE), and the
        // default step has type 0 (LOCKINT), which sets LocalValues[0] to 0.
        if (teach_c == null ||
            teach_c.Length == 0) {
            teach_c = new TeachConditionType[] { new TeachConditionType() };
        }
        if (teach_r == null ||
            teach_r.Length == 0) {
            teach_r = new TeachRunType[] { new TeachRunType() };
        }
    }
    #endregion
    #region MonoBehaviour方法


    void Reset() {
        // Reset runs when the component is added or reset in the editor, so new components start
        // with one condition and one step.
        UpdateLogic();
    }
    // Use this for initialization
    void Start() {
        preInit();
    }
    // Update is called once per frame
    void LateUpdate() {
        // The sequence runs in LateUpdate, after every script's Update for the frame.
        _update();
    }
    void OnEnable() {
        UpdateLogic();
    }
    #endregion
    #region 数据类型
    [System.Serializable]
    public class TeachConditionType {
        /// <summary>
        /// 条件类型
        /// 1，锁定变量ID比较
        /// 2，全局变量比较
        /// 3，全局静态对象属性变量比较
        /// 4，GUI对话框打开（无需比较）
        /// 5，关卡ID比较
        /// 6，游戏类型比较
        /// </summary>
        public int teachTypeID;
        /// <summary>
        /// Meaning depends on teachTypeID: the value index for types 1–2, the GUI ID for type 4,
        /// the level or type value for types 5–6.
        /// </summary>
        public int intoperationL;
        /// <summary>
        /// Operator code passed to CTools.compare for types 1–3.
        /// </summary>
        public int intlockoptype;
        /// <summary>
        /// Bounds passed to CTools.compare with intlockoptype for types 1–3.
        /// </summary>
        public int intStandardL;
        public int intStandardR;
        public string strStandardL;
    }

    [System.Serializable]
    public class TeachRunType {
        /// <summary>
        /// 条件类型
        /// 0，设定锁定int临时变量
        /// 1，设定锁定float临时变量
        /// 2，动态创建gui
        /// 3，延时操作
        /// 4，发消息
        /// 5，设定坐标
        /// 6，设定激活
        /// 7，设定OnClick可否
        /// 8，等待任意键
        /// 9，等待经典GUI的Button触摸
        /// 10，移动物体
        /// 11，设置按下button分解动画的状态
        /// 12，增加协程
        /// 13，播放第几号对话
        /// 14，设置Button的动画
        /// 15，设置文字
        /// 16，等待alpha强度变化
        /// 17，预设打开
        /// 18，等待消除动作比如枪
        /// 19，跳转
        /// 20，控制panel深度
        /// 21，设置sortinglayer深度
        /// 22，等待游戏逻辑执行结束
        /// 23，播放等待身临其境语音答复结束
        /// 24，savedata
        /// 25，设置背景
        /// 26，增加upscore
        /// 27，旋转
        /// 28，等待组件消除
        /// 29，等待教程播放结束
        /// 30，碰撞箱可否开启
        /// 31，ScrollView可否开启
        /// 32，帮助状态
        /// </summary>
        public int teachRunTypeID;
        public int lockID;
        /// <summary>
        /// Meaning depends on the step type: value index, GUI prefab ID, object-list index, talk or
        /// help ID, tile blh, jump target, background ID or counter selector.
        /// </summary>
        public int guiID;
        /// <summary>
        /// Stored value, jump index for wrong touches, panel depth, sorting order or counter
        /// increment, depending on the step type.
        /// </summary>
        public int intParam;
        /// <summary>
        /// 延时时间多少秒
        /// </summary>
        public float floatParamA;
        /// <summary>
        /// B and C join floatParamA as position, rotation or alpha parameters.
        /// </summary>
        public float floatParamB;
        public float floatParamC;
        /// <summary>
        /// 搜索GameObject名称
        /// </summary>
        public string gameobjName;
        /// <summary>
        /// 触发名称
        /// </summary>
        public string guimsg;
        /// <summary>
        /// Method name for SENDMSG, receiver object name for WAITTOUCH, press state for
        /// SETPRESSSTATE and label luaName for SETLUATEXT.
        /// </summary>
        public string handleFunctionName;
        /// <summary>
        /// Flag for SETACTIVE, SETONCLICK, BOXCONTROL and SCROLLCONTROL.
        /// </summary>
        public bool booldata;
        /// <summary>
        /// Local-space destination for MOVETO.
        /// </summary>
        public Vector3 teachMoveTarget;
    }
    #endregion


    #region 声明常量
    //操作类型
    public const int THAN_EQUAL_TYPE = 1;//小于等于
    /// <summary>
    /// Operator code passed by the GAMELEVEL and GAMETYPE conditions.
    /// </summary>
    public const int THAN_TYPE = 2;//小于
    public const int EQUAL_TYPE = 3;//等于
    public const int MORE_TYPE = 4;//大于
    public const int MORE_EQUAL_TYPE = 5;//大于等于

    //teach run 
    public const int TEACH_RUN_STATE_WAIT = 1;
    #endregion
}
