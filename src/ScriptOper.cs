/*
 * Runs a per-object script of numbered orders once its numbered conditions pass, with
 * ScriptGlobleDate holding the shared state. ScriptGlobleDate keeps two 128-slot integer variable
 * tables and saves only the global one, under a per-name key. Its init flag halts every
 * ScriptObject order loop while a dialog, camera move or wait is in progress. ScriptObject.Update
 * evaluates checkCondition, then walks order from order_index, reading parallel data arrays
 * through a separate cursor for each order kind. Blocking orders set init and checkState, and the
 * script resumes at the next order when something clears init, such as Sure_OK, Sure_Cancel or the
 * LateUpdate camera routines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class ScriptGlobleDate
{
    public const int GLOBAL_VARIATES = 0;
    public const int LOCAL_VARIATES = 1;
    /// <summary>
    /// NEWTEACH_ID is the LocalSystemVariates slot whose value ORDER_SHOWTEACH passes to
    /// ShowDialogTeach.
    /// </summary>
    public const int NEWTEACH_ID = 6;
    public const int TEACH_ID = 7;
    public const int MISSION_ID = 8;
    /// <summary>
    /// Both tables are indexed by script data such as order_change_number and condition_type, so
    /// those values must stay below the array length: 128, unless ReadGlobalSystemVariates swaps in
    /// a stored array of another size.
    /// </summary>
    public static int[] GlobalSystemVariates = new int[128];
    public static int[] LocalSystemVariates = new int[128];
    public static int HideType = 0;
    public static int RunType = 1;
    public static bool isCo = false;
    /// <summary>
    /// Being static, one paused script holds back the orders of all ScriptObject instances, not
    /// only its own.
    /// </summary>
    public static bool init = false;
    /// <summary>
    /// Set while the screen effect holds the camera at its zoomed scale.
    /// </summary>
    public static bool cameraToScale = false;
    /// <summary>
    /// Set while the screen effect tints the camera; the flash clears it when it ends.
    /// </summary>
    public static bool cameraColor = false;
    /// <summary>
    /// Appended to the caller's name to form the PlayerPrefsX key, so each name keeps its own saved
    /// table; the name "slot1" uses "slot1GlobalSystemVariates".
    /// </summary>
    private static string GlobalSystemVariatesKey = "GlobalSystemVariates";
    public static void InitGlobalSystemVariates()
    {
        for (int i = 0; i < GlobalSystemVariates.Length; i++)
        {
            GlobalSystemVariates[i] = 0;
        }
    }
    public static void InitLocalSystemVariates()
    {
        for (int i = 0; i < LocalSystemVariates.Length; i++)
        {
            LocalSystemVariates[i] = 0;
        }
    }
    public static void ReadGlobalSystemVariates(string name)
    {
        // Without a stored array the table is zeroed in place rather than replaced, so it keeps
        // its current length.
        if (PlayerPrefsX.HasKey(name + GlobalSystemVariatesKey))
        {
            GlobalSystemVariates = PlayerPrefsX.GetIntArray(name + GlobalSystemVariatesKey);
        }
        else
        {
            InitGlobalSystemVariates();
        }
    }

    public static void SaveGlobalSystemVariates(string name)
    {
        PlayerPrefsX.SetIntArray(name + GlobalSystemVariatesKey, GlobalSystemVariates);
    }
    public static void DeleteGlobalSystemVariates(string name)
    {
        // The in-memory table is zeroed too, so a later save under that name writes zeros unless
        // variables change first.
        PlayerPrefsX.DeleteKey(name + GlobalSystemVariatesKey);
        InitGlobalSystemVariates();
    }

}
public class ScriptObject : MonoBehaviour
{
    const int ANIM_SHOWDIA = 0;
    const int ANIM_HIDEDIA = 1;
    //条件类型
    const int CONDITION_VARIATES = 0;
    const int CONDITION_COS = 1;
    const int CONDITION_ANIM = 2;
    const int CONDITION_DIALOG = 3;
    const int CONDITION_SCREEN = 4;
    const int CONDITION_AUDIO = 5;
    const int CONDITION_TEACH = 6;
    //执行类型
    const int ORDER_END = -1;
    const int ORDER_VARIATES = 0;
    const int ORDER_SHOWDIALOG = 1;
    const int ORDER_SHOWSYSTEMDIALOG = 2;
    const int ORDER_SHOWPLAYER = 3;
    const int ORDER_SHOWCAMERA = 4;
    const int ORDER_SHOWSCENES = 5;
    const int ORDER_HIDESCENES = 6;
    const int ORDER_SHOWTEACH = 7;
    const int ORDER_WINGAME = 8;
    const int ORDER_DIALOG = 9;
    const int ORDER_ANIM = 10;
    const int ORDER_WAIT = 11;
    const int ORDER_SETDATE = 12;
    const int ORDER_GOHOME = 13;
    const int ORDER_SHOWTASK = 14;
    const int ORDER_PLAY = 15;
    const int ORDER_WAITTOUCH = 16;
    const int ORDER_WAITTIME = 17;
    const int ORDER_RANDOM = 18;
    const int ORDER_COS_DISABLE = 19;
    const int ORDER_COS_ENABLE = 20;
    const int ORDER_SET_ANIM = 21;
    const int ORDER_SET_DIR = 22;
    const int ORDER_MESSAGE = 23;
    const int ORDER_GUNSHAP_ENABLE = 24;
    const int ORDER_GUNSHAP_DISABLE = 25;
    const int ORDER_SHOWANSWER = 26;
    /// <summary>
    /// Each entry picks a condition kind; checkCondition evaluates only CONDITION_VARIATES and
    /// CONDITION_COS, and any other value passes without changing the result.
    /// </summary>
    public int[] condition;//条件类型
    /// <summary>
    /// Per-kind cursors into the parallel arrays: each order or condition of one kind advances its
    /// own cursor, so the nth ORDER_VARIATES reads the nth entry of order_wh, order_fh,
    /// order_change_number and order_add_number.
    /// </summary>
    private int condition_variates;
    private int condition_cos;
    private int condition_dialog;
    private int condition_camera;
    private int condition_random;
    private int condition_speed;
    private int condition_answer;
    private int condition_sure;
    public int[] condition_type;
    /// <summary>
    /// condition_fh is read at the condition's position in condition, while condition_type,
    /// condition_opper and condition_value are read at the variates cursor.
    /// </summary>
    public int[] condition_fh;
    public int[] condition_value;
    public int[] condition_opper;

    public UnityEngine.GameObject[] cos_condition;
    public int[] condition_wh;
    public int[] listener1;
    public int[] listener2;
    /// <summary>
    /// Codes come from the ORDER_ constants; ORDER_END rewinds order_index so the script can run
    /// again, and codes without a case pass with no effect.
    /// </summary>
    public int[] order;//命令
    public int order_index;
    public bool checkState;

    public int[] order_change_number;
    public int[] order_wh;
    public int[] order_fh;
    public int[] order_add_number;
    public int[] order_name_number;
    public int[] listener3;

    public UnityEngine.GameObject[] order_name_gameObject;
    public float[] order_pos_x;
    public int[] order_cos_id;

    public float[] order_wait_time;
    public int[] order_message;

    public UnityEngine.GameObject packGUI;

    public int[] order_dialog1;
    public int[] order_dialog2;
    public string[] order_dialog;
    public string[] message_id;
    /// <summary>
    /// Static and shared by all instances; while it is true, LateUpdate drives the camera for the
    /// current move or follow.
    /// </summary>
    public static bool CamearIgnore;
    public static bool CamearFollowState;
    public static int CamearMoveKind;
    public static float moveSpeed;
    public static float movePos;//移动距离
    public static bool GunShapEnable = false;
    /// <summary>
    /// The screen change a script asked for; the screen effect sets it back to 0 when its flash
    /// ends.
    /// </summary>
    public static int ChangeScreen = 0;
    bool camearMove = false;
    bool camearFollow = false;
    /// <summary>
    /// moveSpeeds and CamearPos are indexed by condition_camera; CamearPos holds two values per
    /// camera step, and only the even entry, the target x, is read.
    /// </summary>
    public float[] moveSpeeds;//移动速度
    public float[] movePoss;//中心点
    public float[] CamearPos;//移动目标点

    public static GameObject target;
    public GameObject cameraTarget;
    public GameObject[] cameraMoveTarget;
    public Transform startPos;
    public Transform Map_target_right;
    public Transform maxpos;
    public int updatePos;

    /// <summary>
    /// Width of the orthographic view in world units, used to keep the camera centre half a view
    /// from x = 0; size 5 and aspect 1.6 give 5 * 2 * 1.6 = 16.
    /// </summary>
    float CamearWitdth;//可视区域宽度
    GameObject maxTarget;
    #region 统一初始化
    /// <summary>
    /// While set, InitScript rewinds the script to its first order every frame, until a passing
    /// checkCondition clears it.
    /// </summary>
    public static bool Execute;//执行初始化
    public static bool updateOrderState = true;
    #endregion
    bool updateStart;
    public static int waiteTime;
    bool listenState;
    void InitScript()
    {
        if (Execute)
        {
            order_index = 0;
        }
    }
    /// <summary>
    /// Update does nothing until three frames have ended after Start, so orders never run in the
    /// scene's first frames; without a main camera the view width stays 0.
    /// </summary>
    IEnumerator Start()
    {
        if (Camera.main != null)
        {
            CamearWitdth = Camera.main.orthographicSize * 2 * Camera.main.aspect;
        }
        // The object named mapend gives the largest camera x allowed in CamearMove() and
        // CamearFollow.
        maxTarget = GameObject.Find("mapend");
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForEndOfFrame();
        }
        updateStart = true;
    }
    void Update()
    {
        if (!updateStart || GlobalGameDate.isends)
        {
            return;
        }
        InitScript();
        // checkState stays true while a started script is paused on a blocking order, so
        // conditions are not rechecked and execution resumes where it stopped.
        if (checkState == true || checkCondition())
        {
            // A fresh run resets every cursor so the order data is read from its first entries; a
            // resumed run keeps them.
            if (checkState == false)
            {
                condition_variates = 0;
                condition_cos = 0;
                condition_camera = 0;
                condition_dialog = 0;
                condition_random = 0;
                condition_speed = 0;
                condition_answer = 0;
                condition_sure = 0;
            }
            // Orders run back to back within one frame, until one sets ScriptGlobleDate.init,
            // ORDER_END returns, or the list ends.
            while (!ScriptGlobleDate.init && order_index < order.Length)
            {
                switch (order[order_index])
                {
                    // Returning here skips order_index++, so the next run starts at 0.
                    case ORDER_END:
                        order_index = 0;
                        checkState = false;
                        return;
                    case ORDER_VARIATES:
                        // order_wh 0 targets the global table and any other value the local one;
                        // order_fh 1 adds, while any other value or an empty order_fh assigns.
                        // With fh 1, change 3 and add 2 on a slot holding 5, the slot becomes 7.
                        if (order_wh[condition_variates] == 0)
                        {
                            if (order_fh.Length > 0 && order_fh[condition_variates] == 1)
                            {
                                ScriptGlobleDate.GlobalSystemVariates[order_change_number[condition_variates]] += order_add_number[condition_variates];
                            }
                            else
                            {
                                ScriptGlobleDate.GlobalSystemVariates[order_change_number[condition_variates]] = order_add_number[condition_variates];
                            }
                        }
                        else
                        {
                            if (order_fh.Length > 0 && order_fh[condition_variates] == 1)
                            {
                                ScriptGlobleDate.LocalSystemVariates[order_change_number[condition_variates]] += order_add_number[condition_variates];
                            }
                            else
                            {
                                ScriptGlobleDate.LocalSystemVariates[order_change_number[condition_variates]] = order_add_number[condition_variates];
                            }
                        }
                        condition_variates++;
                        break;
                    // The script pauses here; the next order runs only once ScriptGlobleDate.init
                    // is cleared again.
                    case ORDER_SHOWDIALOG:
                        checkState = true;
                        updateOrderState = false;
                        ScriptGlobleDate.init = true;
                        GameGUIControler gui = packGUI.GetComponent<GameGUIControler>();
                        GameObject dlg1 = gui.ShowDialogNormal();
                        DialogText dialog1 = dlg1.GetComponent<DialogText>();
                        dialog1.content.text = order_dialog[condition_dialog];
                        condition_dialog++;
                        break;
                    case ORDER_SHOWSYSTEMDIALOG:
                        checkState = true;
                        updateOrderState = false;
                        ScriptGlobleDate.init = true;
                        GameGUIControler guiSys = packGUI.GetComponent<GameGUIControler>();
                        GameObject dlgSys1 = guiSys.ShowDialogSystem();
                        DialogText dialogsSys1 = dlgSys1.GetComponent<DialogText>();
                        dialogsSys1.content.text = order_dialog[condition_dialog];
                        condition_dialog++;
                        break;
                    // Unlike the other dialog orders, the task dialog does not pause the script.
                    case ORDER_SHOWTASK:
                        GameGUIControler gui_task = packGUI.GetComponent<GameGUIControler>();
                        GameObject dlg_task = gui_task.ShowDialogTask();
                        DialogText dialog_task = dlg_task.GetComponent<DialogText>();
                        ScaleCObject scale = dlg_task.GetComponentInChildren<ScaleCObject>();
                        dialog_task.status = -2;
                        dialog_task.content.text = order_dialog[condition_dialog];
                        condition_dialog++;
                        break;

                    // The camera heads toward this step's cameraMoveTarget when one is set,
                    // otherwise toward its CamearPos x; LateUpdate then steps it each frame and
                    // clears init on arrival.
                    case ORDER_SHOWPLAYER:
                        checkState = true;
                        updateOrderState = false;
                        ScriptGlobleDate.init = true;
                        CamearIgnore = true;
                        camearMove = true;
                        if (cameraMoveTarget != null && condition_camera < cameraMoveTarget.Length && cameraMoveTarget[condition_camera] != null)
                        {
                            InitCamearMove(cameraMoveTarget[condition_camera]);
                        }
                        else
                        {
                            InitCamearMove();
                        }
                        break;
                    // Follow mode tracks the static target until the camera comes within 5 units
                    // of this step's CamearPos x.
                    case ORDER_SHOWCAMERA:
                        checkState = true;
                        updateOrderState = false;
                        ScriptGlobleDate.init = true;
                        CamearIgnore = true;
                        camearFollow = true;
                        InitCamearMove();
                        break;
                    case ORDER_SHOWSCENES:
                        checkState = true;
                        updateOrderState = false;
                        ScriptGlobleDate.init = true;
                        CamearIgnore = true;
                        // Scenes use the object cursor condition_cos, which ORDER_COS_DISABLE and
                        // ORDER_COS_ENABLE share, so these three orders consume
                        // order_name_gameObject in their combined order.
                        GameObject sceneObj = Instantiate(order_name_gameObject[condition_cos]) as GameObject;
                        // Each scene uses two positions: order_pos_x holds an x and a y pair for
                        // every object cursor step.
                        sceneObj.transform.position = CTools.getVector3(order_pos_x[2 * condition_cos], order_pos_x[2 * condition_cos + 1], 1);
                        condition_cos++;
                        break;
                    case ORDER_HIDESCENES:
                        break;
                    case ORDER_SHOWANSWER:
                        checkState = true;
                        updateOrderState = false;
                        ScriptGlobleDate.init = true;
                        GameGUIControler guia = packGUI.GetComponent<GameGUIControler>();
                        GameObject dlga = guia.ShowDialogSystem();
                        DialogText dialoga = dlga.GetComponent<DialogText>();
                        condition_answer++;
                        break;

                    // The teach id comes from local slot NEWTEACH_ID, so an earlier ORDER_VARIATES
                    // can choose it.
                    case ORDER_SHOWTEACH:
                        GameGUIControler teach = packGUI.GetComponent<GameGUIControler>();
                        teach.ShowDialogTeach(ScriptGlobleDate.LocalSystemVariates[ScriptGlobleDate.NEWTEACH_ID]);
                        GlobalGameDate.onTeach = true;
                        break;
                    case ORDER_WINGAME:
                        GameGUIControler wingg = packGUI.GetComponent<GameGUIControler>();
                        wingg.ShowGameWin();
                        break;
                    // The confirm dialog is given the names Sure_OK and Sure_Cancel and this
                    // object as parent, and this step's order_message entry decides what those
                    // methods do.
                    case ORDER_DIALOG:
                        checkState = true;
                        updateOrderState = false;
                        ScriptGlobleDate.init = true;
                        GameGUIControler gui2 = packGUI.GetComponent<GameGUIControler>();
                        GameObject dlg2 = gui2.GameSureDialog();
                        DialogText dialog2 = dlg2.GetComponent<DialogText>();
                        dialog2.content.text = order_dialog[condition_dialog];
                        dialog2.onClickYesStr = "Sure_OK";
                        dialog2.onClickNoStr = "Sure_Cancel";
                        dialog2.m_parentGameObject = this.gameObject;
                        dialog2.status = 100;
                        condition_message = order_message[condition_sure];
                        condition_sure++;
                        condition_dialog++;
                        break;
                    case ORDER_ANIM:
                        break;
                    case ORDER_WAIT:
                        break;
                    case ORDER_SETDATE:
                        break;
                    case ORDER_GOHOME:
                        break;
                    case ORDER_PLAY:
                        checkState = true;
                        updateOrderState = false;
                        ScriptGlobleDate.init = true;
                        break;
                    case ORDER_WAITTOUCH:
                        break;
                    // Pauses the script and stores a wait of 2 in the static waiteTime.
                    case ORDER_WAITTIME:
                        checkState = true;
                        updateOrderState = false;
                        ScriptGlobleDate.init = true;
                        listenState = true;
                        waiteTime = 2;
                        break;
                    case ORDER_RANDOM:
                        CamearFollowState = true;
                        checkState = true;
                        updateOrderState = false;
                        ScriptGlobleDate.init = true;
                        condition_random++;
                        break;
                    case ORDER_COS_DISABLE:
                        order_name_gameObject[condition_cos].SetActive(false);
                        condition_cos++;
                        break;
                    case ORDER_COS_ENABLE:
                        order_name_gameObject[condition_cos].SetActive(true);
                        condition_cos++;
                        break;
                    case ORDER_SET_ANIM:
                        break;
                    case ORDER_SET_DIR:
                        break;
                    // A speed from 399 to 401 selects camera move kind 2 and any other value kind
                    // 1; 400 gives 2, 300 gives 1.
                    case ORDER_MESSAGE:
                        moveSpeed = order_wait_time[condition_speed];
                        if (moveSpeed >= 399 && moveSpeed <= 401)
                        {
                            CamearMoveKind = 2;
                        }
                        else
                        {
                            CamearMoveKind = 1;
                        }
                        movePos = 1;
                        checkState = true;
                        updateOrderState = false;
                        ScriptGlobleDate.init = true;
                        condition_speed++;
                        break;
                    case ORDER_GUNSHAP_ENABLE:
                        GunShapEnable = true;
                        break;
                    case ORDER_GUNSHAP_DISABLE:
                        GunShapEnable = false;
                        break;
                }
                // Without an ORDER_END, order_index stays at order.Length after the last order, so
                // the loop runs again only when InitScript rewinds it while Execute is set.
                order_index++;
                if (order_index == order.Length)
                {
                    checkState = false;
                }
                // updateOrderState returns to true once every dialog text has been used.
                if (condition_dialog >= order_dialog.Length)
                {
                    updateOrderState = true;
                }
            }

        }
    }
    /// <summary>
    /// Message code for the pending confirm dialog, taken from order_message by ORDER_DIALOG; both
    /// callbacks reset it to 0.
    /// </summary>
    int condition_message;
    void Sure_OK()
    {
        // Clearing init lets the paused script continue; code 0 loads the loading scene, and codes
        // 1 to 3 only resume.
        ScriptGlobleDate.init = false;
        switch (condition_message)
        {
            case 0:
                Application.LoadLevel("loading");
                break;
            case 1:
                break;
            case 2:

                break;
            case 3:
                break;
        }
        condition_message = 0;
    }
    void Sure_Cancel()
    {
        switch (condition_message)
        {
            case 0:
                // Code 0 loads the same scene as Sure_OK but first stores 2 in
                // GlobalGameDate.TryActopType, so the two answers differ by that value.
                GlobalGameDate.TryActopType = 2;
                Application.LoadLevel("loading");
                break;
            case 1:
                break;
        }
        condition_message = 0;
        ScriptGlobleDate.init = false;
    }


    /// <summary>
    /// Camera work runs here, after every Update of the frame, and repeats each frame until the
    /// move or follow routine clears CamearIgnore.
    /// </summary>
    void LateUpdate()
    {
        if (CamearIgnore && camearMove)
        {
            if (cameraMoveTarget != null && condition_camera < cameraMoveTarget.Length && cameraMoveTarget[condition_camera] != null)
            {
                CamearMove(cameraMoveTarget[condition_camera]);
            }
            else
            {
                CamearMove();
            }

        }
        if (CamearIgnore && camearFollow)
        {
            CamearFollow();
        }
    }
    /// <summary>
    /// cameraContr holds the offset from the camera to the step's target x, with y unchanged;
    /// stepping uses only its direction, and the sign of its x decides which side counts as
    /// arrival.
    /// </summary>
    void InitCamearMove()
    {
        cameraContr = CTools.getVector3(CamearPos[2 * condition_camera], Camera.main.transform.position.y, 0) - Camera.main.transform.position;
    }
    void InitCamearMove(GameObject go)
    {
        cameraContr = CTools.getVector3(go.transform.position.x, Camera.main.transform.position.y, 0) - Camera.main.transform.position;
    }
    void InitCameraFollow()
    {
        Camera.main.transform.position = CTools.getVector3(target.transform.position.x, Camera.main.transform.position.y, 0);
    }
    Vector3 cameraContr = new Vector3(0, 0, 0);
    /// <summary>
    /// Moves at moveSpeeds[condition_camera] units per second along cameraContr. The step ends,
    /// advancing condition_camera and clearing init, when the camera reaches half a view width,
    /// reaches the mapend x, or passes CamearPos on the side it was heading; heading right to x 20,
    /// it stops on the first frame past 20.
    /// </summary>
    void CamearMove()
    {
        if (cameraContr.magnitude != 0)
        {
            Camera.main.transform.Translate(this.cameraContr / this.cameraContr.magnitude * moveSpeeds[condition_camera] * Time.deltaTime, Space.Self);
        }


        if (Camera.main.transform.position.x <= CamearWitdth / 2)
        {

            Camera.main.transform.position = CTools.getVector3(CamearWitdth / 2, Camera.main.transform.position.y, Camera.main.transform.position.z);
            condition_camera++;
            CamearIgnore = false;
            camearMove = false;
            ScriptGlobleDate.init = false;
        }
        else if ((Camera.main.transform.position.x >= maxTarget.transform.position.x))
        {
            Camera.main.transform.position = CTools.getVector3(maxTarget.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
            condition_camera++;
            CamearIgnore = false;
            camearMove = false;
            ScriptGlobleDate.init = false;
        }
        else
        {
            if ((cameraContr.x / cameraContr.magnitude) > 0)
            {
                if (Camera.main.transform.position.x - CamearPos[2 * condition_camera] > 0)
                {
                    condition_camera++;
                    CamearIgnore = false;
                    camearMove = false;
                    ScriptGlobleDate.init = false;
                    return;
                }
            }
            else if ((cameraContr.x / cameraContr.magnitude) < 0)
            {
                if (Camera.main.transform.position.x - CamearPos[2 * condition_camera] < 0)
                {
                    condition_camera++;
                    CamearIgnore = false;
                    camearMove = false;
                    ScriptGlobleDate.init = false;
                    return;
                }
            }
            // With a zero offset the divisions above give NaN, so both comparisons fail and this
            // check ends the step.
            if (cameraContr.magnitude == 0)
            {
                condition_camera++;
                CamearIgnore = false;
                camearMove = false;
                ScriptGlobleDate.init = false;
            }
        }
    }
    /// <summary>
    /// Same stepping toward a GameObject's x, but z is saved and restored around Translate, and
    /// there is no clamp to the view edge or mapend.
    /// </summary>
    void CamearMove(GameObject target_right)
    {
        if (cameraContr.magnitude != 0)
        {
            float zPos = Camera.main.transform.position.z;
            Camera.main.transform.Translate(this.cameraContr / this.cameraContr.magnitude * moveSpeeds[condition_camera] * Time.deltaTime, Space.Self);
            Camera.main.transform.position = CTools.getVector3(Camera.main.transform.position.x, Camera.main.transform.position.y, zPos);

        }
        if ((cameraContr.x / cameraContr.magnitude) > 0)
        {
            if (Camera.main.transform.position.x - target_right.transform.position.x > 0)
            {
                condition_camera++;
                CamearIgnore = false;
                camearMove = false;
                ScriptGlobleDate.init = false;
                return;
            }
        }
        else if ((cameraContr.x / cameraContr.magnitude) < 0)
        {
            if (Camera.main.transform.position.x - target_right.transform.position.x < 0)
            {
                condition_camera++;
                CamearIgnore = false;
                camearMove = false;
                ScriptGlobleDate.init = false;
                return;
            }
        }
        if (cameraContr.magnitude == 0)
        {
            condition_camera++;
            CamearIgnore = false;
            camearMove = false;
            ScriptGlobleDate.init = false;
        }

    }
    /// <summary>
    /// Sets the camera x to target's x each frame, clamped between half a view width and the mapend
    /// x, with z set to 0. The follow ends once the camera is within 5 units of CamearPos.
    /// </summary>
    void CamearFollow()
    {
        Camera.main.transform.position = CTools.getVector3(target.transform.position.x, Camera.main.transform.position.y, 0);
        if (Camera.main.transform.position.x <= CamearWitdth / 2)
        {
            Camera.main.transform.position = CTools.getVector3(CamearWitdth / 2, Camera.main.transform.position.y, Camera.main.transform.position.z);
        }
        else if (Camera.main.transform.position.x >= maxTarget.transform.position.x)
        {
            Camera.main.transform.position = CTools.getVector3(maxTarget.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
        }
        if (Mathf.Abs(Camera.main.transform.position.x - CamearPos[2 * condition_camera]) < 5)
        {

            condition_camera++;
            camearFollow = false;
            CamearIgnore = false;
            ScriptGlobleDate.init = false;
        }
    }
    #region 条件检查
    /// <summary>
    /// Checks conditions in order and stops at the first failure; a variable condition compares a
    /// table slot with condition_value, using operator code condition_opper, through
    /// CTools.compare.
    /// </summary>
    bool checkCondition()
    {
        bool checkResult = true;
        int condition_over_cos = 0;//完成目标检查的数量
        condition_variates = 0;
        condition_cos = 0;
        for (; checkResult && condition_over_cos < condition.Length; condition_over_cos++)
        {
            switch (condition[condition_over_cos])
            {
                case CONDITION_VARIATES://检查变量
                    if (condition_fh[condition_over_cos] == 0)
                    {
                        checkResult = CTools.compare(ScriptGlobleDate.GlobalSystemVariates[condition_type[condition_variates]], condition_opper[condition_variates], condition_value[condition_variates]);

                    }
                    else
                    {
                        checkResult = CTools.compare(ScriptGlobleDate.LocalSystemVariates[condition_type[condition_variates]], condition_opper[condition_variates], condition_value[condition_variates]);
                    }
                    condition_variates++;
                    break;
                case CONDITION_COS://检查角色
                    // Only kinds 2 and 3 set the result, and both helpers return false, so such a
                    // condition fails the check; other kinds leave the result as it was.
                    switch (condition_wh[condition_cos])
                    {
                        case 0:

                            break;
                        case 1:
                            break;
                        case 2:

                            checkResult = IsCosObject(cos_condition[condition_cos]);
                            break;
                        case 3:
                            checkResult = IsDialog(cos_condition[condition_cos]);
                            break;
                        case 4:

                            break;
                        case 5:
                            break;
                        case 6:
                            break;
                    }
                    condition_cos++;
                    break;
            }
        }
        // A passing check clears Execute, so InitScript stops rewinding order_index on later
        // frames.
        if (checkResult)
        {
            Execute = false;
        }
        return checkResult;
    }
    //检查角色
    bool IsCosObject(GameObject go)
    {

        return false;
    }
    float delTime;
    /// <summary>
    /// Reports whether any touch began inside the rect CTools.GetBoxCol gives for Go, using world
    /// points from the main camera; a begin sets delTime to 10, and a move or end sets it to 0.
    /// </summary>
    bool TouchObject(GameObject Go)
    {
        bool it = false;

        CTools.boxColRect2 = CTools.GetBoxCol(Go, CTools.boxColRect2);


        foreach (Touch touch in Input.touches)
        {
            Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    delTime = 10;

                    if (CTools.isCon(wp.x, wp.y, CTools.boxColRect2))
                    {
                        it = true;
                    }
                    break;
                case TouchPhase.Moved:
                    delTime = 0;
                    break;
                case TouchPhase.Stationary:

                    break;
                case TouchPhase.Ended:
                    delTime = 0;
                    break;
                case TouchPhase.Canceled:

                    break;
            }
        }
        return it;
    }
    //检查对话
    bool IsDialog(GameObject go)
    {
        return false;
    }
    #endregion
}
