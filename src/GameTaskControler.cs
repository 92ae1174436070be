/*
 * Runs the task-goal panel shown for a level: Init spawns one of the tases prefabs as a Spine
 * skeleton, and the panel then shows goal icons, a score number or a time number chosen by
 * curType. The same display setup runs from GameTaskInit and again from the skeleton's "NumShow"
 * event; "NumDie", ExitOnClick and the timers hide it. Several scripted tutorial sequences share
 * the static GlobalGameDate fields eor, eny and enx. GameTaskInit opens a sequence, and Update,
 * LateUpdate, PressMove and ExitOnClick each move enx one step when their checks match. isOutClick
 * limits dismissal to once until InitStart clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameTaskControler : MonoBehaviour
{

    public UIEventListener OutListener;
    public UIEventListener SetOpenListener;
    /// <summary>
    /// Prefabs indexed by the task type passed to Init, so every curType value used must have a
    /// matching entry here.
    /// </summary>
    public GameObject[] tases;
    public NumberShow OutScore;
    public NumberShow OutTime;
    public Transform TaskTran;
    /// <summary>
    /// Goal-icon skeletons laid out in one, two or three slots; the three-icon layouts reach
    /// skls[2], so the array needs at least three entries.
    /// </summary>
    public SkeletonAnimation[] skls;
    /// <summary>
    /// Sound toggle button whose showType (0 or 1) mirrors GlobalGameDate.isMuteMusic wherever it
    /// is shown.
    /// </summary>
    public UIAnimationLockButton ackBt;
    public GameObject wordOne;
    public GameRunControler mGameRun;
    /// <summary>
    /// Task type chosen by the last Init call; it selects both the prefab and which display branch
    /// GameTaskInit and Event run.
    /// </summary>
    public int curType = 0;
    private GameGUIControler mGameGUI;
    /// <summary>
    /// Skeleton of the currently spawned task prefab; Init destroys the previous one before
    /// replacing it.
    /// </summary>
    private SkeletonAnimation skl;
    /// <summary>
    /// Button component on the spawned prefab; ExitOnClick and the tutorial close path press it to
    /// end the panel.
    /// </summary>
    private UIAnimationButton motBt;
    /// <summary>
    /// Tutorial overlay created by GameTaskInit; the Update, LateUpdate and PressMove branches
    /// dereference it without null checks, so they rely on GameTaskInit having created it for the
    /// matching eor/eny/enx state.
    /// </summary>
    GameTileTeachControler TeachT;
    /// <summary>
    /// Extra object spawned from wordOne only for curType 6, destroyed when the panel is dismissed.
    /// </summary>
    GameObject waveObj;
    /// <summary>
    /// Name of the animation playing on track 0 right after Init; testPlayerOver compares against
    /// it.
    /// </summary>
    private string skl_state;
    /// <summary>
    /// Wires the two click handlers, finds the GUI controller by object name and resets the panel.
    /// It then waits 3 seconds and calls ExitOnClick(null), while InitStart's own coroutine makes a
    /// second attempt at 6 seconds. The isOutClick guard turns the later call into a no-op unless a
    /// tutorial kept the first one from dismissing.
    /// </summary>
    public IEnumerator Start()
    {
        OutListener.onClick = ExitOnClick;
        SetOpenListener.onClick = SetOpenOnClick;
        mGameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        InitStart();

        yield return new WaitForSeconds(3f);
        ExitOnClick(null);
    }
    /// <summary>
    /// Hides every display element and clears isOutClick so the next ExitOnClick can dismiss again;
    /// it also restarts the 6-second auto-close, so each call adds another pending close.
    /// </summary>
    public void InitStart(){
        OutScore.gameObject.SetActive(false);
        OutTime.gameObject.SetActive(false);
        ackBt.gameObject.SetActive(false);
        for (int i = 0; i < skls.Length; i++)
        {
            skls[i].gameObject.SetActive(false);
        }
        isOutClick = false;
        StartCoroutine(SetWaitClose());
    }
    public IEnumerator SetWaitClose()
    {
        yield return new WaitForSeconds(6f);
        ExitOnClick(null);
    }
    /// <summary>
    /// Spawns the prefab for taseType under TaskTran at the local origin and caches its skeleton
    /// and button. It reads the current track-0 animation name at once, so the prefab must start
    /// with an animation on track 0 or GetCurrent(0) returns null here. Types 4 and 5 also get a
    /// skin named from gameManager.ࢹ; SetSkin leaves the skeleton unchanged if no skin has that
    /// name.
    /// </summary>
    public void Init(int taseType)
    {
        if (skl != null)
        {
            Destroy(skl.gameObject);
        }
        curType = taseType;
        GameObject mObj = CTools.CreatObj(tases[curType], 0, 0, 0, TaskTran);
        skl = mObj.GetComponent<SkeletonAnimation>();
        motBt = mObj.GetComponent<UIAnimationButton>();
        skl_state = skl.state.GetCurrent(0).animation.name;

        if (taseType == 4 || taseType == 5)
        {
            SetSkin(skl, mGameRun.gameManager.ࢹ.ToString());
        }
    }
    public void InitReset(int nowIndex)
    { 
    }
    /// <summary>
    /// Hands control back to the run controller, then deactivates this panel.
    /// </summary>
    void GameTaskOver(GameObject overObj)
    {
        mGameRun.TaskAnimOver();
        gameObject.SetActive(false);
    }
    /// <summary>
    /// First checks whether a tutorial sequence should start, keyed on exact eor, eny and enx
    /// values (and gameManager.ࡵ for the first). Each start moves enx to its next value (17 to 18,
    /// or 0 to 1) so it cannot fire twice, spawns a GUI prefab by index outside the GUI list and
    /// sets its text. The last three also set GlobalGameDate.ࢇ, which makes ExitOnClick and
    /// Escape/Home ignore dismissal until the sequence clears it. Afterwards it disables clicks on
    /// the run controller and fills the display for curType.
    /// </summary>
    void GameTaskInit(GameObject quitObj)
    {
        // Unlike the other three sequences, this one leaves GlobalGameDate.ࢇ unchanged; its later
        // steps are driven by Update, PressMove and LateUpdate.
        if (GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && mGameRun.gameManager.ࡵ && GlobalGameDate.enx == 17)
        {
            GlobalGameDate.enx = 18;
            GameObject TileTeach = mGameGUI.CreateGUIPrefabNoInList(82);
            TeachT = TileTeach.GetComponent<GameTileTeachControler>();
            TeachT.showLabel.text = "[520f0f]咳，咳咳~  技巧在于，单次消除越多符文，收集能量越多！[-]";
            TeachT.showLabel.gameObject.SetActive(false);
            TeachT.SetAnimShowText(2);
            TeachT.bgText0.gameObject.SetActive(true);
            GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "16");
        }
        else if (GlobalGameDate.eor == 15 && GlobalGameDate.eny == 115 && GlobalGameDate.enx == 0)
        {
            GlobalGameDate.ࢇ = true;
            GlobalGameDate.enx = 1;
            GameObject TileTeach = mGameGUI.CreateGUIPrefabNoInList(90);
            TeachT = TileTeach.GetComponent<GameTileTeachControler>();
            TeachT.showLabel.text = "[520f0f]又见面了，勇士大人！\n冒险者们都在谈论大人的业绩。\n[-][ff0000]我和我的小伙伴们[-][520f0f]全都惊呆了！[-]";
            TeachT.showLabel.gameObject.SetActive(false);
            TeachT.mSprite.gameObject.SetActive(true);
            TeachT.SetAnimShowText(0);
            TeachT.bgText0.gameObject.SetActive(true);
        }
        else if (GlobalGameDate.eor == 5 && GlobalGameDate.eny == 90 && GlobalGameDate.enx == 0)
        {
            GlobalGameDate.ࢇ = true;
            GlobalGameDate.enx = 1;
            GameObject TileTeach = mGameGUI.CreateGUIPrefabNoInList(88);
            TeachT = TileTeach.GetComponent<GameTileTeachControler>();
            TeachT.showLabel.text = "[520f0f]哇哇！已经到这么危险的地方了吗。[-]";
            TeachT.showLabel.gameObject.SetActive(false);
            TeachT.mSprite.gameObject.SetActive(true);
            GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "48");
        }
        else if (GlobalGameDate.eor == 9 && GlobalGameDate.eny == 75 && GlobalGameDate.enx == 0)
        {
            GlobalGameDate.ࢇ = true;
            GlobalGameDate.enx = 1;
            GameObject TileTeach = mGameGUI.CreateGUIPrefabNoInList(87);
            TeachT = TileTeach.GetComponent<GameTileTeachControler>();
            TeachT.showLabel.text = "[520f0f]看，在第三行，是特殊的[-][ff0000]火焰层[-][520f0f]。[-]";
            TeachT.showLabel.gameObject.SetActive(false);
            TeachT.mSprite.gameObject.SetActive(true);
            TeachT.SetTeachAppear();
            GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "42");
        }
        
        // Blocks clicks on the game board while the task panel is up.
        CTools.SetButtonCanOnClick(mGameRun.gameObject, false);
        ackBt.gameObject.SetActive(true);

        


        // Keeps the toggle's look in step with the saved mute setting: 0 shows state 0 and
        // anything else shows state 1.
        if (GlobalGameDate.isMuteMusic == 0)
        {
            ackBt.showType = 0;
            ackBt.setNormalState();
        }
        else
        {
            ackBt.showType = 1;
            ackBt.setNormalState();
        }
        
        switch (curType)
        {
            // Builds a compact list of active goal kinds in a fixed order (ice 0, lock 1, di 2),
            // counting how many are positive. For example, targetIce 0, targetLock 5 and targetDi
            // 3 give curIdArr {1, 2} and a count of 2, so skls[0] plays "1" and skls[1] plays "2".
            // With no positive target the count is 0, and the single-icon branch plays "0" because
            // the array starts zeroed.
            case 0:
                int aimAllArr = 0;
                int[] curIdArr = new int[3];
                if (mGameRun.gameManager.targetIce > 0)
                {
                    curIdArr[aimAllArr] = 0;
                    aimAllArr++;
                }
                if (mGameRun.gameManager.targetLock > 0)
                {
                    curIdArr[aimAllArr] = 1;
                    aimAllArr++;
                }
                if (mGameRun.gameManager.targetDi > 0)
                {
                    curIdArr[aimAllArr] = 2;
                    aimAllArr++;
                }
                // Three icons form a triangle, one above at (185, 290) and two below.
                if (aimAllArr == 3)
                {
                    skls[0].gameObject.SetActive(true);
                    skls[0].transform.localPosition = CTools.getVector3(185, 290, 0);
                    setAnimation(skls[0], 0, curIdArr[0].ToString(), true);

                    skls[1].gameObject.SetActive(true);
                    skls[1].transform.localPosition = CTools.getVector3(150, 250, 0);
                    setAnimation(skls[1], 0, curIdArr[1].ToString(), true);

                    skls[2].gameObject.SetActive(true);
                    skls[2].transform.localPosition = CTools.getVector3(218, 250, 0);
                    setAnimation(skls[2], 0, curIdArr[2].ToString(), true);
                }
                else if (aimAllArr == 2)
                {
                    skls[0].gameObject.SetActive(true);
                    skls[0].transform.localPosition = CTools.getVector3(150, 290, 0);
                    setAnimation(skls[0], 0, curIdArr[0].ToString(), true);


                    skls[1].gameObject.SetActive(true);
                    skls[1].transform.localPosition = CTools.getVector3(190, 250, 0);
                    setAnimation(skls[1], 0, curIdArr[1].ToString(), true);
                }
                else
                {
                    skls[0].gameObject.SetActive(true);
                    skls[0].transform.localPosition = CTools.getVector3(150, 260, 0);
                    setAnimation(skls[0], 0, curIdArr[0].ToString(), true);
                }
                break;
            // Score goal: the number shown is gameManager.showType, set before Init so NumberShow
            // builds from the new value.
            case 1:
                OutScore.gameObject.SetActive(true);
                OutScore.transform.localPosition = CTools.getVector3(101, 260, 0);
                OutScore.lenghtNum = mGameRun.gameManager.showType;
                OutScore.Init();

                break;
            // Time goal: the remaining seconds are showType minus showSpeed, truncated to int and
            // split into minutes and seconds. For example, 185 minus 60 gives 125, so min is 2 and
            // sec is 5. The two digit strings from getNumString are joined and parsed back into
            // one integer for the number display.
            case 2:
                OutTime.gameObject.SetActive(true);
                int sj = (int)(mGameRun.gameManager.showType - mGameRun.gameManager.showSpeed);
                int min = sj / 60;
                int sec = sj % 60;
                OutTime.lenghtNum = int.Parse(CTools.getNumString(min.ToString(), 1) + CTools.getNumString(sec.ToString(), 2));
                OutTime.Init();
                break;
            case 4:
                OutScore.gameObject.SetActive(true);
                OutScore.transform.localPosition = CTools.getVector3(156, 260, 0);
                OutScore.lenghtNum = mGameRun.gameManager.showType;
                OutScore.Init();
                break;
            case 5:
                OutScore.gameObject.SetActive(true);
                OutScore.transform.localPosition = CTools.getVector3(105, 277, 0);
                OutScore.lenghtNum = mGameRun.gameManager.showType;
                OutScore.Init();

                break;
            // Row goal: the icons always play animations "6", "7" and "8" in order, and their
            // count follows GetHangNum rather than the gameManager targets.
            case 6:
                waveObj = CTools.CreatObj(wordOne, 0, 93, 0, transform);
                if (mGameRun.GetHangNum() == 3)
                {
                    skls[0].gameObject.SetActive(true);
                    skls[0].transform.localPosition = CTools.getVector3(185, 290, 0);
                    setAnimation(skls[0], 0, "6", true);

                    skls[1].gameObject.SetActive(true);
                    skls[1].transform.localPosition = CTools.getVector3(150, 250, 0);
                    setAnimation(skls[1], 0, "7", true);

                    skls[2].gameObject.SetActive(true);
                    skls[2].transform.localPosition = CTools.getVector3(218, 250, 0);
                    setAnimation(skls[2], 0, "8", true);
                }
                else if (mGameRun.GetHangNum() == 2)
                {
                    skls[0].gameObject.SetActive(true);
                    skls[0].transform.localPosition = CTools.getVector3(150, 290, 0);
                    setAnimation(skls[0], 0, "6", true);


                    skls[1].gameObject.SetActive(true);
                    skls[1].transform.localPosition = CTools.getVector3(190, 250, 0);
                    setAnimation(skls[1], 0, "7", true);
                }
                else
                {
                    skls[0].gameObject.SetActive(true);
                    skls[0].transform.localPosition = CTools.getVector3(150, 260, 0);
                    setAnimation(skls[0], 0, "6", true);
                }
                break;
        }
    }
    /// <summary>
    /// Set once the panel has been dismissed so repeated clicks, timers or tutorial steps do not
    /// hide and press again; InitStart clears it.
    /// </summary>
    bool isOutClick;
    /// <summary>
    /// Dismisses the panel unless a tutorial holds it via GlobalGameDate.ࢇ. While that is set, only
    /// two states of the first sequence get through: enx 23 moves to 24 and returns, and enx 25
    /// destroys the overlay and falls through to the close. Any other state only resets a pressed
    /// overlay button and returns. The close destroys the wave object, hides every display element
    /// and presses the prefab's button.
    /// </summary>
    void ExitOnClick(GameObject objExit)
    {
        if(GlobalGameDate.ࢇ)
        {
            if (GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && mGameRun.gameManager.ࡵ && GlobalGameDate.enx == 23)
            {
                GlobalGameDate.enx = 24;
                TeachT.showLabel.gameObject.SetActive(false);
                TeachT.bgText0.setPressState1();
                return;
            }
            else if (GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && mGameRun.gameManager.ࡵ && GlobalGameDate.enx == 25 && TeachT != null)
            {
                Destroy(TeachT.gameObject); TeachT = null;
            }
            else
            {
                // Releases the overlay's mp button if it was left pressed, so a blocked click does
                // not leave it stuck.
                if (TeachT != null && TeachT.mp.mCurState == TeachT.mp.mPressState)
                {
                    TeachT.mp.setNormalState1();
                }
                return;
            }
        }
        if(!isOutClick){
            if(waveObj!=null){
                Destroy(waveObj);
            }
            isOutClick = true;
            for (int i = 0; i < skls.Length; i++)
            {
                skls[i].gameObject.SetActive(false);
            }
            OutScore.gameObject.SetActive(false);
            OutTime.gameObject.SetActive(false);
            ackBt.gameObject.SetActive(false);
            
            motBt.setPressState1();
        }
    }
    /// <summary>
    /// Flips the mute setting between 0 and 1, updates the toggle to match and saves the setting at
    /// once.
    /// </summary>
    void SetOpenOnClick(GameObject obj_)
    {


        if (GlobalGameDate.isMuteMusic == 0)
        {
            GlobalGameDate.isMuteMusic = 1;
            ackBt.showType = 1;
            ackBt.setNormalState();
        }
        else
        {
            GlobalGameDate.isMuteMusic = 0;
            ackBt.showType = 0;
            ackBt.setNormalState();
        }
        GlobalGameDate.SaveGameSetting();
    }
    /// <summary>
    /// Advances tutorial steps that wait for an overlay animation to finish, checked once per frame
    /// after Update. Each branch moves enx forward only when the named overlay part reports
    /// isNormal or GetTeachType returns 0, so a step holds until that happens. The final branch of
    /// each later sequence clears GlobalGameDate.ࢇ and saves, then sets eny to 1, 135 or 80 and
    /// calls ExitOnClick, which now passes the guard and closes the panel.
    /// </summary>
    void LateUpdate()
    {
        // At enx 21 bgText1 is hidden once it settles. After that, a settled bgText0 ends this
        // part: enx jumps to 25 and the overlay is destroyed. The panel then closes with the same
        // steps as ExitOnClick, because GlobalGameDate.ࢇ may block that method.
        if (GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && mGameRun.gameManager.ࡵ && GlobalGameDate.enx == 21)
        {
            if (TeachT.bgText1.isNormal())
            {
                TeachT.bgText1.gameObject.SetActive(false);
            }
            if (TeachT.bgText0.isNormal() && !TeachT.bgText1.gameObject.activeSelf)
            {
                GlobalGameDate.enx = 25;
                Destroy(TeachT.gameObject); TeachT = null;
                if (!isOutClick)
                {
                    if (waveObj != null)
                    {
                        Destroy(waveObj);
                    }
                    isOutClick = true;
                    for (int i = 0; i < skls.Length; i++)
                    {
                        skls[i].gameObject.SetActive(false);
                    }
                    OutScore.gameObject.SetActive(false);
                    OutTime.gameObject.SetActive(false);
                    ackBt.gameObject.SetActive(false);

                    motBt.setPressState1();
                }
            }
        }
        else if (GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && mGameRun.gameManager.ࡵ && GlobalGameDate.enx == 22)
        {
            if (TeachT.bgText0.isNormal())
            {
                GlobalGameDate.enx = 23;
                TeachT.showLabel.gameObject.SetActive(true);
            }
        }
        else if (GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && mGameRun.gameManager.ࡵ && GlobalGameDate.enx == 24)
        {
            if (TeachT.bgText0.isNormal())
            {
                GlobalGameDate.enx = 25;
                GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "17");
                ExitOnClick(null);
            }
            
        }
        else if (GlobalGameDate.eor == 15 && GlobalGameDate.eny == 115 && GlobalGameDate.enx == 1)
        {
            if (TeachT.bgText0.isNormal())
            {
                GlobalGameDate.enx = 2;
                TeachT.showLabel.gameObject.SetActive(true);
            }
        }
        else if (GlobalGameDate.eor == 15 && GlobalGameDate.eny == 115 && GlobalGameDate.enx == 5)
        {
            if (TeachT.bgText0.isNormal())
            {
                GlobalGameDate.enx = 6;
                TeachT.bgText0.gameObject.SetActive(false);
                TeachT.bgText1.setPressState1();
            }
        }
        else if (GlobalGameDate.eor == 15 && GlobalGameDate.eny == 115 && GlobalGameDate.enx == 6)
        {
            if (TeachT.bgText1.isNormal())
            {
                GlobalGameDate.enx = 10;
                Destroy(TeachT.gameObject);
                GlobalGameDate.ࢇ = false;
                GlobalGameDate.eny = 1;
                GlobalGameDate.SaveTeach();
                ExitOnClick(null);
            }
        }
        else if (GlobalGameDate.eor == 5 && GlobalGameDate.eny == 90 && GlobalGameDate.enx == 1)
        {
            if (TeachT.bgText0.isNormal())
            {
                GlobalGameDate.enx = 2;
                TeachT.showLabel.gameObject.SetActive(true);
            }
        }
        else if (GlobalGameDate.eor == 5 && GlobalGameDate.eny == 90 && GlobalGameDate.enx == 5)
        {
            if (TeachT.bgText0.isNormal())
            {
                GlobalGameDate.enx = 6;
                TeachT.bgText0.gameObject.SetActive(false);
                TeachT.bgText1.setPressState1();
            }
        }
        else if (GlobalGameDate.eor == 5 && GlobalGameDate.eny == 90 && GlobalGameDate.enx == 6)
        {
            if (TeachT.bgText1.isNormal())
            {
                GlobalGameDate.enx = 10;
                Destroy(TeachT.gameObject);
                GlobalGameDate.ࢇ = false;
                GlobalGameDate.eny = 135;
                GlobalGameDate.SaveTeach();
                ExitOnClick(null);
            }
        }
        else if (GlobalGameDate.eor == 9 && GlobalGameDate.eny == 75 && GlobalGameDate.enx == 1)
        {
            if (TeachT.GetTeachType() == 0)
            {
                GlobalGameDate.enx = 2;
            }
        }
        else if (GlobalGameDate.eor == 9 && GlobalGameDate.eny == 75 && GlobalGameDate.enx == 5)
        {
            if (TeachT.GetTeachType() == 0)
            {
                GlobalGameDate.enx = 6;
                Destroy(TeachT.gameObject);
                GlobalGameDate.ࢇ = false;
                GlobalGameDate.eny = 80;
                GlobalGameDate.SaveTeach();
                ExitOnClick(null);
            }
        }
    }
    /// <summary>
    /// Escape or Home dismisses the panel only when OutListener accepts clicks and no tutorial
    /// holds it. The first sequence's step from enx 18 to 20 is checked here, before LateUpdate in
    /// the same frame.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(OutListener) && !GlobalGameDate.ࢇ)
            {
                ExitOnClick(null);
            }
        }
        if (GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && mGameRun.gameManager.ࡵ && GlobalGameDate.enx == 18 && TeachT.bgText0.isNormal())
        {
            GlobalGameDate.enx = 20;
            TeachT.showLabel.gameObject.SetActive(true);
            TeachT.mSprite.gameObject.SetActive(true);
        }
        TouchMove();
    }
    /// <summary>
    /// Each touch that ends or is canceled this frame calls PressMove once; the other phases are
    /// ignored.
    /// </summary>
    void TouchMove()
    {
        foreach (Touch t in Input.touches)
        {
            switch (t.phase)
            {
                case TouchPhase.Began:
                    break;
                case TouchPhase.Moved:
                    break;
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Canceled:
                case TouchPhase.Ended:
                    PressMove();
                    break;
            }
        }
    }
    /// <summary>
    /// Handles the tutorial steps that wait for the player to release a touch. Only one branch runs
    /// per call because they are chained with else-if. For example, at eor 15 and eny 115 the first
    /// release moves enx from 2 to 4 and swaps the text, and the next release moves it from 4 to 5
    /// and closes the label.
    /// </summary>
    void PressMove()
    {
        if (GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && mGameRun.gameManager.ࡵ && GlobalGameDate.enx == 20)
        {
            GlobalGameDate.enx = 21;
            TeachT.showLabel.gameObject.SetActive(false);
            TeachT.bgText0.setPressState1();
            TeachT.bgText1.setPressState1();
            TeachT.SetAnimPressClose();
        }
        else if (GlobalGameDate.eor == 15 && GlobalGameDate.eny == 115 && GlobalGameDate.enx == 2)
        {
            GlobalGameDate.enx = 4;
            TeachT.showLabel.text = "[520f0f]咦，这次是一种复杂的目标：\n消除[-][ff0000]指定的行数以上的行数[-][520f0f]。[-]";
            TeachT.SetAnimBgCloseOpen(1);
        }
        else if (GlobalGameDate.eor == 15 && GlobalGameDate.eny == 115 && GlobalGameDate.enx == 4)
        {
            GlobalGameDate.enx = 5;
            TeachT.showLabel.gameObject.SetActive(false);
            TeachT.SetAnimPressClose();
            TeachT.bgText0.setPressState1();
        }
        else if (GlobalGameDate.eor == 5 && GlobalGameDate.eny == 90 && GlobalGameDate.enx == 2)
        {
            GlobalGameDate.enx = 5;
            TeachT.showLabel.gameObject.SetActive(false);
            TeachT.SetAnimPressClose();
            TeachT.bgText0.setPressState1();
        }
        else if (GlobalGameDate.eor == 9 && GlobalGameDate.eny == 75 && GlobalGameDate.enx == 2)
        {
            GlobalGameDate.enx = 4;
            TeachT.showLabel.text = "[520f0f]这可是需要相当高的控制和技巧哦！加油~~[-]";
            TeachT.SetAnimBgCloseOpen(1);
            GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "43");
        }
        else if (GlobalGameDate.eor == 9 && GlobalGameDate.eny == 75 && GlobalGameDate.enx == 4)
        {
            GlobalGameDate.enx = 5;
            TeachT.SetTeachDisAppear();
        }
    }
    /// <summary>
    /// Applies the named skin only if the skeleton data defines it. It then resets to the setup
    /// pose so attachments from the old skin do not linger.
    /// </summary>
    public void SetSkin(SkeletonAnimation skl_, string SkinName)
    {

        if (skl_.skeleton.Data.FindSkin(SkinName) != null)
        {
            skl_.skeleton.SetSkin(SkinName);
            skl_.skeleton.SetToSetupPose();
        }
    }
    /// <summary>
    /// Resets to the setup pose before starting the animation so bones from the previous animation
    /// do not carry over. The animation is always set on track 0 and the trackIndex argument is not
    /// read.
    /// </summary>
    public void setAnimation(SkeletonAnimation skl_, int trackIndex, string animationName, bool loop)
    {
        skl_.skeleton.SetToSetupPose();
        skl_.state.SetAnimation(0, animationName, loop);
    }
    /// <summary>
    /// Reports whether the task animation has finished. It returns true when track 0 is empty, or
    /// when it still plays the animation recorded by Init and that entry is complete. A different
    /// animation on track 0 counts as not finished.
    /// </summary>
    bool testPlayerOver()
    {
        if (skl.state.GetCurrent(0) == null)
        {
            return true;
        }
        if (skl.state.GetCurrent(0).animation.name == skl_state)
        {
            if (skl.state.GetCurrent(0).IsComplete())
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Responds to Spine animation events by their string form. "NumShow" runs the same display
    /// setup as GameTaskInit, without the tutorial or click blocking. Two details differ: the score
    /// for type 1 goes at (90, 185), and type 6 counts gameManager.rowHang instead of GetHangNum
    /// and spawns no wave object. "NumDie" hides the same elements as a dismissal but leaves
    /// isOutClick and the prefab button untouched.
    /// </summary>
    public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        switch (e.ToString())
        {
            case "NumShow":
                ackBt.gameObject.SetActive(true);
                if (GlobalGameDate.isMuteMusic == 0)
                {
                    ackBt.showType = 0;
                    ackBt.setNormalState();
                }
                else
                {
                    ackBt.showType = 1;
                    ackBt.setNormalState();
                }
                switch (curType)
                {
                    case 0:
                        int aimAllArr = 0;
                        int[] curIdArr = new int[3];
                        if (mGameRun.gameManager.targetIce > 0)
                        {
                            curIdArr[aimAllArr] = 0;
                            aimAllArr++;
                        }
                        if (mGameRun.gameManager.targetLock > 0)
                        {
                            curIdArr[aimAllArr] = 1;
                            aimAllArr++;
                        }
                        if (mGameRun.gameManager.targetDi > 0)
                        {
                            curIdArr[aimAllArr] = 2;
                            aimAllArr++;
                        }
                        if (aimAllArr == 3)
                        {
                            skls[0].gameObject.SetActive(true);
                            skls[0].transform.localPosition = CTools.getVector3(185, 290, 0);
                            setAnimation(skls[0], 0, curIdArr[0].ToString(), true);

                            skls[1].gameObject.SetActive(true);
                            skls[1].transform.localPosition = CTools.getVector3(150, 250, 0);
                            setAnimation(skls[1], 0, curIdArr[1].ToString(), true);

                            skls[2].gameObject.SetActive(true);
                            skls[2].transform.localPosition = CTools.getVector3(218, 250, 0);
                            setAnimation(skls[2], 0, curIdArr[2].ToString(), true);
                        }
                        else if (aimAllArr == 2)
                        {
                            skls[0].gameObject.SetActive(true);
                            skls[0].transform.localPosition = CTools.getVector3(150, 290, 0);
                            setAnimation(skls[0], 0, curIdArr[0].ToString(), true);

                            
                            skls[1].gameObject.SetActive(true);
                            skls[1].transform.localPosition = CTools.getVector3(190, 250, 0);
                            setAnimation(skls[1], 0, curIdArr[1].ToString(), true);
                        }
                        else
                        {
                            skls[0].gameObject.SetActive(true);
                            skls[0].transform.localPosition = CTools.getVector3(150, 260, 0);
                            setAnimation(skls[0], 0, curIdArr[0].ToString(), true);
                        }
                        break;
                    case 1:
                        OutScore.gameObject.SetActive(true);
                        OutScore.transform.localPosition = CTools.getVector3(90, 185, 0);
                        OutScore.lenghtNum = mGameRun.gameManager.showType;
                        OutScore.Init();
                        
                        break;
                    case 2:
                        OutTime.gameObject.SetActive(true);
                        int sj = (int)(mGameRun.gameManager.showType - mGameRun.gameManager.showSpeed);
                        int min = sj / 60;
                        int sec = sj % 60;
                        OutTime.lenghtNum = int.Parse(CTools.getNumString(min.ToString(), 1) + CTools.getNumString(sec.ToString(), 2));
                        OutTime.Init();
                        break;
                    case 4:
                        OutScore.gameObject.SetActive(true);
                        OutScore.transform.localPosition = CTools.getVector3(156, 260, 0);
                        OutScore.lenghtNum = mGameRun.gameManager.showType;
                        OutScore.Init();
                        break;
                    case 5:
                        OutScore.gameObject.SetActive(true);
                        OutScore.transform.localPosition = CTools.getVector3(105, 277, 0);
                        OutScore.lenghtNum = mGameRun.gameManager.showType;
                        OutScore.Init();
                        
                        break;
                    case 6:
                        // The icon count follows the length of rowHang, and any length other than
                        // 2 or 3 falls back to a single icon.
                        if (mGameRun.gameManager.rowHang.Length == 3)
                        {
                            skls[0].gameObject.SetActive(true);
                            skls[0].transform.localPosition = CTools.getVector3(185, 290, 0);
                            setAnimation(skls[0], 0, "6", true);

                            skls[1].gameObject.SetActive(true);
                            skls[1].transform.localPosition = CTools.getVector3(150, 250, 0);
                            setAnimation(skls[1], 0, "7", true);

                            skls[2].gameObject.SetActive(true);
                            skls[2].transform.localPosition = CTools.getVector3(218, 250, 0);
                            setAnimation(skls[2], 0, "8", true);
                        }
                        else if (mGameRun.gameManager.rowHang.Length == 2)
                        {
                            skls[0].gameObject.SetActive(true);
                            skls[0].transform.localPosition = CTools.getVector3(150, 290, 0);
                            setAnimation(skls[0], 0, "6", true);


                            skls[1].gameObject.SetActive(true);
                            skls[1].transform.localPosition = CTools.getVector3(190, 250, 0);
                            setAnimation(skls[1], 0, "7", true);
                        }
                        else
                        {
                            skls[0].gameObject.SetActive(true);
                            skls[0].transform.localPosition = CTools.getVector3(150, 260, 0);
                            setAnimation(skls[0], 0, "6", true);
                        }
                        break;
                }
                break;
            // Only hides the displays, so a later "NumShow" can bring them back.
            case "NumDie":
                for (int i = 0; i < skls.Length; i++)
                {
                    skls[i].gameObject.SetActive(false);
                }
                OutScore.gameObject.SetActive(false);
                OutTime.gameObject.SetActive(false);
                ackBt.gameObject.SetActive(false);
                break;
        }
    }
}
