/*
 * Shows a loading screen that preloads the uiscene scene in the background and lets it activate
 * only once an on-screen counter reaches 100. Start hides the widgets, picks a random tip and
 * starts LoadingLevel, which stops the load just short of activation. Update stays idle until
 * FengMianOver is set from outside, then shows the widgets. After GameAnimOver advances the state,
 * each frame SetLoadingPercentage steps the counter, and Update redraws the bar and label until
 * the counter releases the scene.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 资源加载器。
/// 思路：用来等待跳转界面文件加载完成后跳转到UI校验
/// </summary>
public class Loading : MonoBehaviour
{

    /// <summary>
    /// Scene name read by LoadingLevel; Start sets it to uiscene just before the load begins.
    /// </summary>
    public static string sLevelName = string.Empty;

    public static string UIMainMeun = "InitMainMeun";

    //动画资源
    public static string UIGameCG = "InitGameCG";
    //加载场景
    public static string UILoading = "Loading";
    //皮肤资源
    public static string uiscene = "uiscene";

    //第一个关卡
    public static string uiLLastGame = "GameRun";


    private AsyncOperation asyncOperation;

    public UIAnimationControler LoadingFengMian;

    public UILabel LoadingPercentageNumber;

    public UILabel LoadingMent;
    private int Tipnums;
    public bool FengMianOver = false;
    /// <summary>
    /// Screen state: 0 waits for FengMianOver, 1 has the widgets shown and waits for GameAnimOver,
    /// 2 counts up the percentage.
    /// </summary>
    private int FengMianOverType = 0;
    private int pencets = 0;//表示显示的
    private int inMptercet = 0;//表示正在走的数字
    private int inMptercetBackup = 0;
    private int MptercentageInt = 0;

    private string[] tips = new string[] { "大多数关卡手动操作更有优势，除非你在赶时间！", "没有倍击时1万分，五倍倍击时5万分！想获得更高评价吗？亲", "连击能够获得更多能量哦！还可以回复“时间限制”或“步数限制”哦", "方块被冰黏住掉不下来啦，消灭它势在必行。", "“步数限制”的关卡可以慢慢思考再下手。", "联网挑战，让全国玩家都看到你和你的录像。" };

    IEnumerator Start()
    {
        LoadingFengMian.gameObject.SetActive(false);
        LoadingPercentageNumber.gameObject.SetActive(false);
        LoadingMent.gameObject.SetActive(false);
        // Random.Range with int bounds excludes the upper bound, so the index always falls inside
        // tips.
        Tipnums = UnityEngine.Random.Range(0, tips.Length);
        LoadingMent.text = "小提示：" + tips[Tipnums];
        yield return new WaitForEndOfFrame();
        sLevelName = uiscene;
        StartCoroutine(LoadingLevel());
    }

    /// <summary>
    /// 正式加载预设UI界面
    /// </summary>
    /// <returns>The level.</returns>
    IEnumerator LoadingLevel()
    {
        asyncOperation = Application.LoadLevelAsync(sLevelName);
        // With activation off, Unity holds progress at 0.9, and the yield below does not finish
        // until SetLoadingPercentage turns activation back on.
        asyncOperation.allowSceneActivation = false;

        yield return asyncOperation;
        Debug.Log("Loading complete");
    }

    void Update()
    {
        // Nothing happens until another component sets FengMianOver.
        if (!FengMianOver)
        {
            return;
        }
        if (FengMianOverType == 0)
        {
            FengMianOverType = 1;
            LoadingFengMian.gameObject.SetActive(true);
            LoadingPercentageNumber.gameObject.SetActive(true);
            LoadingMent.gameObject.SetActive(true);
        }
        if (FengMianOverType == 2)
        {

            SetLoadingPercentage();
            // The bar is only resized for values 1 to 99; the label still shows 0 and 100.
            if (pencets > 0 && pencets <= 99)
            {
                LoadingFengMian.SetLengthFengmian(pencets);
            }
            LoadingPercentageNumber.text = "Loading " + pencets + "%";
        }
    }

    private void GameAnimOver(GameObject Obj)
    {
        // Only moves state 1 to 2; a call in any other state does nothing. It also starts the
        // bar's press animation.
        if (FengMianOverType == 1)
        {
            LoadingPercentageNumber.gameObject.SetActive(true);
            LoadingMent.gameObject.SetActive(true);
            LoadingFengMian.SetAnimPress(LoadingFengMian.presAnim);
            FengMianOverType = 2;
        }
    }

    void SetLoadingPercentage()
    {
        inMptercetBackup = inMptercet;
        if (asyncOperation != null)
        {
            if (asyncOperation.progress < 0.9f)
            {
                // Progress below 0.9 maps straight to a percentage (0.45 gives 45); 0.9 or more
                // means the data is loaded and maps to 100.
                MptercentageInt = (int)(asyncOperation.progress * 100);
            }
            else
            {
                MptercentageInt = 100;
            }

            // The counter climbs one step per frame toward the target, so reaching 100 takes at
            // least 100 frames even when the load is instant. Because the backup is raised to the
            // new value, pencets always ends equal to inMptercet.
            if (inMptercet < MptercentageInt)
            {
                inMptercet++;

            }
        }

        if (inMptercetBackup < inMptercet)
        {
            inMptercetBackup = inMptercet;
        }
        pencets = inMptercetBackup;

        if (inMptercetBackup == 100)
        {
            asyncOperation.allowSceneActivation = true;
        }
    }
}
