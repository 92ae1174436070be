/*
 * Bridges the game to an Android billing and banner SDK through AndroidJavaClass calls on a static
 * Java class and on the current Unity activity. Awake reads the channel from the app metadata,
 * sets ChoosePayType and the scene-layer and banner flags, and syncs music settings. MiPay either
 * opens a confirm dialog or calls pay, which builds an order ID, reports it and opens the payment
 * screen. The string callbacks finishPayProcessCode and finishPayProcess then route to
 * ShowfinishPayProcess or FailPayProcess, which SendMessage the caller's named method.
 * PayOKByMark, the stored target and OrderId carry state across that round trip.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 1000计费点
/// </summary>
public class MiPayControler : MonoBehaviour
{
    /// <summary>
    /// 通过布包内Properties获取到当前包获取到的actionid 决定当前布包计费类型。
    /// </summary>
    public const string actionID_Enration = "com.Brarivex.MyTetris.zh";

    public const string actionID_001 = "BP00000001";

    public const string actionID_002 = "BP00000002";

    public const string actionID_003 = "BP00000003";

    public const string actionID_004 = "BP00000004";

    public const string actionID_005 = "BP00000005";

    public const string actionID_006 = "BP00000006";

    public const string actionID_007 = "BP00000007";

    public const string actionID_008 = "BP00000008";

    public const string actionID_009 = "BP00000009";

    public const string actionID_010 = "BP00000010";

    public const string actionID_011 = "BP00000011";

    public const string actionID_012 = "BP00000012";

    public const string actionID_013 = "BP00000013";

    public const string actionID_014 = "BP00000014";

    public const string actionID_015 = "BP00000015";

    public const string actionID_016 = "BP00000016";

    public const string actionID_017 = "BP00000017";

    public const string actionID_018 = "BP00000018";

    public const string actionID_019 = "BP00000019";

    public const string actionID_020 = "BP00000020";

    public const string actionID_021 = "BP00000021";

    public const string actionID_022 = "BP00000022";

    public const string actionID_023 = "BP00000023";

    /// <summary>
    /// Holds 23 entries, one per actionID constant, matching eventStringname and the PayExplain
    /// values 0 to 22.
    /// </summary>
    public static float[] actionPoint = new float[] { 2.0f, 1f, 4f, 2f, 1f, 2f, 15f, 10f, 20f, 10f, 6, 10, 6f, 8f, 15f, 30f, 30f, 10f, 30f, 8f, 10f, 15f, 20f };

    public static string[] eventStringname = { "解锁大关卡", "解锁道具", "解锁全部道具", "解锁关卡", "解锁下一关", "死亡复活", "购买全屏分离", "购买许愿术", "购买大雪崩", "增加25x3", "金币120", "金币200", "购买3000银币", "金币160", "金币300", "特惠大礼包", "金币600", "首充礼包", "超值礼包", "8元月卡", "10元月卡", "15元月卡", "20元月卡" };

    public const int PayExplain_001 = 0;

    public const int PayExplain_002 = 1;

    public const int PayExplain_003 = 2;

    public const int PayExplain_004 = 3;

    public const int PayExplain_005 = 4;

    public const int PayExplain_006 = 5;

    public const int PayExplain_007 = 6;

    public const int PayExplain_008 = 7;

    public const int PayExplain_009 = 8;

    public const int PayExplain_0010 = 9;

    public const int PayExplain_0011 = 10;

    public const int PayExplain_0012 = 11;

    public const int PayExplain_0013 = 12;

    public const int PayExplain_0014 = 13;

    public const int PayExplain_0015 = 14;

    public const int PayExplain_0016 = 15;

    public const int PayExplain_0017 = 16;

    public const int PayExplain_0018 = 17;

    public const int PayExplain_0019 = 18;

    public const int PayExplain_0020 = 19;

    public const int PayExplain_0021 = 20;

    public const int PayExplain_0022 = 21;

    public const int PayExplain_0023 = 22;

    /// <summary>
    /// 渠道号
    /// </summary>
    public const int ccode_Default = 0;

    public const int ccode_Jidi = 1;

    public const int ccode_LianTong = 2;

    public const int ccode_Dx = 3;

    public const int ccode_4399 = 4;

    public const int ccode_LT_Full = 5;

    public const int ccode_MM = 6;

    public const int ccode_DX_Full = 7;

    public static MiPayControler instence;

    /// <summary>
    /// Purchase state: 100 while a purchase is pending, 1 after success and -1 after failure. MiPay
    /// only refuses new purchases while it is 100.
    /// </summary>
    private int PayOKByMark = 0;

    /// <summary>
    /// Index into PayTypestrings chosen in Awake from the PT_TYPEID metadata, then compared with
    /// the ccode constants.
    /// </summary>
    public static int ChoosePayType = 0;

    public static bool ChaneType = true;

    public static bool GameTestMode = false;

    public static bool GameAddMode = false;

    public static bool GameBannerAD = false;

    /// <summary>
    /// Free trial build: the shops refuse every recharge with a notice. Nothing in the game sets it.
    /// </summary>
    public static bool isFree = false;

    /// <summary>
    /// Set once the billing SDK has been initialised (InitAdunionInsCs).
    /// </summary>
    public static bool isSucessInit = false;

    public static string[] PayTypestrings = { "Default", "Jidi", "360", "4399", "Dianxin", "SanwangLT", "MM", "SanwangDX" };


    /// <summary>
    /// Target object and method names from the last MiPay call; the success and failure paths
    /// report to them.
    /// </summary>
    private GameObject SendGameObject;

    private string PyaMethodName;

    private string PyaFaildMethodName;

    /// <summary>
    /// Set in pay and reused by ShowfinishPayProcess, so a success report carries the order of the
    /// most recent pay call.
    /// </summary>
    private string OrderId;

    private GameGUIControler gameGui;

    private bool GameSureExitBool = false;

    /// <summary>
    /// Product string stored by finishPayProcessCode and forwarded by finishPayProcess. The code
    /// callback must arrive first, or the previous purchase's value is passed on.
    /// </summary>
    private string Result = string.Empty;

    #region 

    /// <summary>
    /// Shared Java bridge, created once by InitAdunionInsCs; every SDK wrapper below does nothing
    /// while it is null.
    /// </summary>
    static AndroidJavaClass InsCs = null;

    #endregion

    void Awake()
    {
        GameSureExitBool = false;
        PayOKByMark = 0;
        MiPayControler.instence = this;

        // InsCs is static, so the SDK is only asked here if InitAdunionInsCs already ran earlier;
        // otherwise the sound settings stay as they are.
        GameGetMusic();

        string PAYTYPE = getApplicationMetaData("PT_TYPEID");

        // A "default" value keeps the previous ChoosePayType. Any other value takes the index of
        // the last matching PayTypestrings entry, and an unmatched value also leaves ChoosePayType
        // unchanged.
        if (PAYTYPE.Equals("default")) {

        } else {
            for (int i = 0; i < PayTypestrings.Length; i++) {
                if (PAYTYPE.Equals(PayTypestrings[i])) {
                    ChoosePayType = i;
                }
            }
        }

        if (ChoosePayType == ccode_Dx) {
            initBanner(true);
        }

        // Channels Jidi, LT_Full, MM and DX_Full use scene layer 2, clear ChaneType and set
        // GameBannerAD, which makes MiPay show a confirm dialog first. Every other channel uses
        // layer 10 and pays directly.
        if (ChoosePayType == ccode_Jidi) {
            GlobalGameDate.SceneLayer = 2;
            ChaneType = false;
            GameBannerAD = true;
        }
        else if (ChoosePayType == ccode_LT_Full) {
            GlobalGameDate.SceneLayer = 2;
            ChaneType = false;
            GameBannerAD = true;
        }
        else if (ChoosePayType == ccode_MM) {
            GlobalGameDate.SceneLayer = 2;
            ChaneType = false;
            GameBannerAD = true;
        }
        else if (ChoosePayType == ccode_DX_Full) {
            GlobalGameDate.SceneLayer = 2;
            ChaneType = false;
            GameBannerAD = true;
        }
        else {
            GlobalGameDate.SceneLayer = 10;
            ChaneType = true;
            GameBannerAD = false;
        }

        // MiPay's confirm-dialog path uses gameGui, so a GameGUI object must exist in the scene
        // whenever GameBannerAD is set.
        GameObject GUIGoSets = GameObject.Find("GameGUI");
        if (GUIGoSets != null) {
            gameGui = GUIGoSets.GetComponent<GameGUIControler>();
        }
    }

    public void InitAdunionInsCs()
    {
        // Only the first call creates the bridge and hands the current Android activity to the
        // SDK. isSucessInit is raised after InitSDK returns.
        if (InsCs == null) {
            InsCs = new AndroidJavaClass("com.Brarivex.PaySDK.MyPaySDKForUnity");
            using (AndroidJavaClass PlanManager = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject Activity = PlanManager.GetStatic<AndroidJavaObject>("currentActivity")) {
                    InsCs.CallStatic("InitSDK", Activity);
                }
            }
            isSucessInit = true;
        }
    }
    /// <summary>
    /// 此处为MetaData 里内容 
    ///   如果填写渠道 MetaDate变为 PT_GF;
    ///              MetaValue变成此处填写 即稻米
    /// </summary>
    /// <returns></returns>
    public string getApplicationMetaData(string MetaName)
    {
        // The starting value is replaced by whatever the activity's Java method returns for the
        // key.
        string str = "default";
        using (AndroidJavaClass PlanManager = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject Activity = PlanManager.GetStatic<AndroidJavaObject>("currentActivity")) {
                str = Activity.Call<string>("getApplicationMetaData", new object[] { MetaName });
            }
        }
        Debug.Log("MetaName:" + MetaName + " MetaValue:" + str);
        return str;
    }


    public int getVersionCode()
    {
        if (InsCs != null) {
            int mode = InsCs.CallStatic<int>("GetVersionCode");
            return mode;
        }
        // Without the SDK bridge the version code falls back to 1.
        return 1;
    }



    public void SetVibrate(long milliseconds)
    {
        if (InsCs != null) {
            InsCs.CallStatic("Vibrate", milliseconds);
        }
    }

    public void MoreGame()
    {
        if (InsCs != null) {
            InsCs.CallStatic("MoreGames");
        }
    }

    public void initBanner(bool show)
    {
        if (InsCs != null) {
            InsCs.CallStatic("initBanner", show);
        }
    }

    public void showBanner()
    {
        if (InsCs != null) {
            InsCs.CallStatic("showBanner");
        }
    }

    public void hideBanner()
    {
        if (InsCs != null) {
            InsCs.CallStatic("hideBanner");
        }
    }

    /// <summary>
    /// 测试是否有外挂
    /// </summary>
    /// <returns></returns>
    public bool GetSbToos()
    {
        if (InsCs != null) {
            bool mode = InsCs.CallStatic<bool>("getRunningProcess");
            return mode;
        }
        // Reports false when the SDK bridge is absent.
        return false;
    }

    /// <summary>
    /// 测试计费点接口
    /// </summary>
    public void MiPay(string[] productArray, GameObject _SendGameObject, string _PayOKMethodName, string _PayFaildMethodName)
    {
        // While a purchase is pending, a further call is dropped without any callback.
        if (PayOKByMark != 100) {
            PayOKByMark = 100;
            SendGameObject = _SendGameObject;
            PyaMethodName = _PayOKMethodName;
            PyaFaildMethodName = _PayFaildMethodName;
            // The calling button is disabled, and GUI prefab 114 receives the product data and
            // caller. This path does not call pay itself.
            if (GameBannerAD) {
                CTools.SetButtonCanOnClick(_SendGameObject, false);
                GameObject gameMessagesSure = gameGui.CreateGUIPrefab(114);
                GamePaySureControler gamePaySure = gameMessagesSure.GetComponent<GamePaySureControler>();
                gamePaySure.Init(productArray, _SendGameObject);
            }
            else {
                pay(productArray);
            }
        }
    }

    public void pay(string[] productArray)
    {
        // The order ID joins the player ID, the current date-time text and a random number from 0
        // to 9998 with underscores.
        OrderId = GlobalGameDate.PlayerID + "_" + DateTime.Now + "_" + UnityEngine.Random.Range(0, 9999);
        // The charge request is reported only when gold or silver is at or below a limit scaled by
        // WeeklyType. For example, WeeklyType 0 allows up to 1000 gold or 250000 silver, and
        // WeeklyType 2 allows up to 3000 or 750000. productArray[1] is parsed as the CNY amount
        // and [3] as an int, so both must be numeric.
        if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1)) {
            GameTalkingData.getInstance().OnChargeRequest(OrderId, productArray[2], float.Parse(productArray[1]), "CNY", int.Parse(productArray[3]), getApplicationMetaData("TD_CHANNELID"));
        }
        string UserID = GlobalGameDate.PlayerID + "";
        // An empty player ID is replaced by a fixed placeholder, so the activity always receives a
        // user ID.
        if (UserID.Equals(string.Empty)) {
            UserID = "Use0000000";
        }
        // GameAddMode skips the payment screen and succeeds at once with productArray[0].
        if (GameAddMode) {
            UnityEngine.Debug.Log("免费版本");
            ShowfinishPayProcess(productArray[0]);
        }
        else {
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity")) {
                    // Nothing is returned here. The outcome arrives only when finishPayProcess,
                    // ShowfinishPayProcess or FailPayProcess is invoked.
                    jobj.Call("pay", new object[] { productArray[0], OrderId, UserID }); //启动支付界面
                }
            }
        }
    }


    public void finishPayProcessCode(string str)
    {
        Result = str;
    }

    /// <summary>
    /// 接收到成功后 执行回调方法 其中 result  1表示支付成功并充值  0 表示支付成功 但充值失败或未充值 -1 表示支付失败
    /// </summary>
    /// <param name="str"></param>
    public void finishPayProcess(string str)
    {
        // Only 1 counts as success; 2 and every other value go to FailPayProcess. A non-numeric
        // string makes Int32.Parse throw.
        Int32 Results = Int32.Parse(str);
        Debug.Log("测试SDK1" + Result + "   " + str + "   " + Results);
        switch (Results) {
            case 1:
                ShowfinishPayProcess(Result);
                break;
            case 2:
                FailPayProcess(Result);
                break;
            default:
                FailPayProcess(Result);
                break;
        }
    }



    /// <summary>
    /// 支付成功后， SDK调用成功支付的回调函数
    /// </summary>
    /// <param name="finish">Finish.</param>
    public void ShowfinishPayProcess(string finish)
    {
        // Setting the mark to 1 afterwards lets MiPay accept the next purchase.
        GlobalGameDate.SaveCurryWeekFlushHandle(1);
        PayOKByMark = 1;//成功计费
        // This is the same limit check as in pay, so success is reported to GameTalkingData under
        // the same gold and silver condition.
        if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1)) {
            GameTalkingData.getInstance().OnChargeSuccess(OrderId);
        }
        if (!String.IsNullOrEmpty(PyaMethodName)) {
            // DontRequireReceiver means a missing method on the target is ignored instead of
            // logging an error.
            SendGameObject.SendMessage(PyaMethodName, finish, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void FailPayProcess(string finish)
    {
        Debug.Log(finish);
        // -1 also lets MiPay accept the next purchase.
        PayOKByMark = -1;
        if (!String.IsNullOrEmpty(PyaFaildMethodName)) {
            SendGameObject.SendMessage(PyaFaildMethodName, finish, SendMessageOptions.DontRequireReceiver);
        }
    }


    /// <summary>
    /// Daily check of the no-ad purchase, for a player whose saved data has none: today is ad-free
    /// only when the billing SDK reports the purchase.
    /// </summary>
    public void CheckNoAd()
    {
        // Reset first, so a missing SDK bridge or a false answer leaves ads on for the day.
        GlobalGameDate.isNoAdFreeDay = 0;
        if (InsCs != null) {
            if (InsCs.CallStatic<bool>("isNoAd")) {
                GlobalGameDate.isNoAdFreeDay = 1;
            }
        }
    }

    /// <summary>
    /// 鉴定月卡
    /// </summary>
    public void getSpecialProductInfo()
    {
        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity")) {
                // Only starts the query on the activity; nothing is returned here.
                jobj.Call("getSpecialProductInfo");
            }
        }
    }

    public void GetMonthCardResult(string str)
    {
        // Only "1" counts. The card ID and days are then read from the activity, and the days are
        // only logged.
        if (str.Equals("1")) {
            string MonthCardID = string.Empty;
            string MonthCardDays = string.Empty;
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity")) {
                    MonthCardID = jobj.Call<string>("getMonthCardID");
                    MonthCardDays = jobj.Call<string>("getMonthCardDays");
                }
            }
            Debug.Log("MonthCardID:" + MonthCardID + " MonthCardDays:" + MonthCardDays);

            // IDs 020 to 023 select MonthCardType 0 to 3, each with a 31-day count and
            // MonthsCardUsed set to 1. Any other ID leaves the card state unchanged.
            if (MonthCardID.Equals("BP00000020")) {
                GlobalGameDate.MonthCardType = 0;
                GlobalGameDate.MonthsCardUsedTimeCount = 31;
                GlobalGameDate.MonthsCardUsed = 1;
            }
            else if (MonthCardID.Equals("BP00000021")) {
                GlobalGameDate.MonthCardType = 1;
                GlobalGameDate.MonthsCardUsedTimeCount = 31;
                GlobalGameDate.MonthsCardUsed = 1;
            }
            else if (MonthCardID.Equals(actionID_022)) {
                GlobalGameDate.MonthCardType = 2;
                GlobalGameDate.MonthsCardUsedTimeCount = 31;
                GlobalGameDate.MonthsCardUsed = 1;
            }
            else if (MonthCardID.Equals("BP00000023")) {
                GlobalGameDate.MonthCardType = 3;
                GlobalGameDate.MonthsCardUsedTimeCount = 31;
                GlobalGameDate.MonthsCardUsed = 1;
            }
        }
    }

    /// <summary>
    /// Returns true without touching settings when the bridge is absent. Otherwise eoa and
    /// isEffectMusic both take the SDK's answer, and NGUI sound follows it.
    /// </summary>
    public static bool GameGetMusic()
    {
        bool getMusic = true;
        if (InsCs != null) {
            getMusic = InsCs.CallStatic<bool>("isMusicEnabled");
            GlobalGameDate.eoa = getMusic;
            GlobalGameDate.isEffectMusic = getMusic;
            NGUITools.SetSoundOpen(GlobalGameDate.isEffectMusic);
        }
        return getMusic;
    }

    public void GameSureExit()
    {
        // GameSureExitBool lets only one exit request through until GameExit clears it.
        if (!GameSureExitBool) {
            GameSureExitBool = true;
            JDExit();
            UnityEngine.Debug.Log("GameExit");
        }
    }

    public void GameSureExit(bool ExitTOUISceneBool)
    {
        // Unlike the overload above, this one does nothing without the SDK bridge, and it only
        // sets the flag when the SDK is asked.
        if (InsCs != null) {
            if (!GameSureExitBool) {
                GameSureExitBool = true;
                InsCs.CallStatic("GameExit", ExitTOUISceneBool);
                UnityEngine.Debug.Log("GameExit");
            }
        }
    }

    public void GameExit(string str)
    {
        // Any answer clears the guard. Only 1 saves the online time and hands exit to the
        // activity; other values leave the game running.
        Int32 Results = Int32.Parse(str);
        GameSureExitBool = false;
        if (Results == 1) {
            GlobalGameDate.SaveOnlineValue(GlobalGameDate.OnlineTime);
            JDExit();
        }
    }


    public void GameExitOK(string str)
    {
        // The argument is ignored; any call quits the application.
        UnityEngine.Application.Quit();
    }

    public void JDExit()
    {
        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity")) {
                // Exit is left to the activity's exitGame. GameExitOK is the only method here that
                // calls Application.Quit.
                jobj.Call("exitGame");
            }
        }
    }
}
