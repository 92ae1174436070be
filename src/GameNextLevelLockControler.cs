/*
 * Dialog offering to unlock, for 20 Gold, either the next map level or a goods bar slot, depending
 * on whether mMap carries a GameMapControler or a GameReadyControler. OpenNowOnClick spends the
 * Gold and calls MiPayOK, which records the unlock in GlobalGameDate, saves and closes; with too
 * little Gold it opens the buy-gold prefab and disables this dialog's buttons. mClose tells Close
 * how the dialog ended, and the value 2 makes Close unlock level eor - 1 on the map. Close
 * destroys the object at the end of the frame and restores the map.
 */
using UnityEngine;
using System.Collections;

public class GameNextLevelLockControler : MonoBehaviour {
    /// <summary>
    /// 1-based slot number for the goods bar path; MiPayOK writes slot mGoodBarIndex - 1, so 3
    /// unlocks ࡾ[2].
    /// </summary>
    public int mGoodBarIndex;
    public UIEventListener mButtonExit;
    public UIEventListener mButtonOpenNow;
    public UILabel mLabelInfo;
    public GameObject mMap;
    private GameGUIControler mGameGUIScript;
    private Animator mGameNextLevelLockAnimator;
    /// <summary>
    /// 0 while open, 1 after the exit button and 2 after a paid level unlock; only 2 changes what
    /// Close does.
    /// </summary>
    private int mClose;
    public int mLockType;
    void Init()
    {
        mGameGUIScript = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        mGameNextLevelLockAnimator = GetComponent<Animator>();
        //注册按钮事件
        mButtonExit.onClick = new UIEventListener.VoidDelegate(ExitOnClick);
        mButtonOpenNow.onClick = new UIEventListener.VoidDelegate(OpenNowOnClick);
        InitStart();
    }
    public void InitStart()
    {
        mGameGUIScript = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        mClose = 0;
        // The label follows the component found on mMap; if both are present, the goods bar text
        // is set last and is the one shown. No sound plays without mMap.
        if (mMap != null)
        {
            GameMapControler mGameMapScript = mMap.GetComponent<GameMapControler>();
            if (mGameMapScript != null)
            {
                mLabelInfo.text = "想立即体验" + GlobalGameDate.eor + "关，您还可以：";
            }
            GameReadyControler mGameReadyioScript = mMap.GetComponent<GameReadyControler>();
            if (mGameReadyioScript != null)
            {
                mLabelInfo.text = "立即解锁第" + mGoodBarIndex + "道具框，您可以：";
            }
            if (mGameGUIScript != null)
            {
                mGameGUIScript.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeCoin);
            }
        }
    }
    void Start()
    {
        Init();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(mButtonExit))
            {
                ExitOnClick(null);
            }
        }
    }
    void ExitOnClick(GameObject g)
    {
        mClose = 1;
        Close(null);
    }
    //付费成功
    private void MiPayOK(string payCode)
    {
        if (mMap != null)
        {
            GameMapControler mGameMapScript = mMap.GetComponent<GameMapControler>();
            if (mGameMapScript != null)
            {
                // Level path: marks eor - 1 in eow and sets mClose to 2 so Close also unlocks that
                // level on the map, then saves. The object is destroyed only at frame end, so the
                // lines after Close still run.
                GlobalGameDate.eow[GlobalGameDate.eor - 1] = 1;
                mClose = 2;
                Close(null);
                GlobalGameDate.SaveLevel();
                Debug.Log("payCode5解锁下一关成功");
            }
            GameReadyControler mGameReadyScript = mMap.GetComponent<GameReadyControler>();
            if (mGameReadyScript != null)
            {
                // Goods bar path: converts the 1-based slot to an index, saves, and tells
                // GameReadyControler to unlock it; mClose stays 0.
                GlobalGameDate.ࡾ[mGoodBarIndex - 1] = 1;
                GlobalGameDate.SaveGoods();
                mGameReadyScript.UnLockGoodBar(mGoodBarIndex - 1);
                Close(null);
                Debug.Log("payCode15解锁提前解锁道具栏");
            }
        }
        // The collider is re-enabled whatever the outcome; the fail and dialog-result handlers
        // below do the same.
        CTools.SetBoxCollider(gameObject, true);
    }

    private void MiPayFail(string payCode)
    {
        Debug.Log("payCode5---payCode15 --失败");
        CTools.SetBoxCollider(gameObject, true);
    }
    /// <summary>
    /// Named by string in the UI_SureBuy call in OpenNowOnClick as the OK and cancel callbacks.
    /// </summary>
    void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(gameObject, true);
    }
    void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(gameObject, true);
    }
    void OpenNowOnClick(GameObject g)
    {
        // When the MiPayControler.isFree flag is set, no currency is spent and only a notice dialog
        // is shown.
        if (MiPayControler.isFree)
        {
            mGameGUIScript.UI_SureBuy(gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            return;
        }
        // Both branches charge 20 Gold the same way: Gold is deducted before MiPayOK and saved
        // after it.
        if (mGoodBarIndex == 0)    //提前解锁应急资金解锁
        {
            if (GlobalGameDate.Gold >= 20)
            {
                GlobalGameDate.Gold -= 20;
                MiPayOK(string.Empty);
                GlobalGameDate.SaveGold();
            }
            else
            {
                // With too little Gold, this dialog's buttons are disabled and prefab 10 is opened
                // with its m_ButtonExit set to this object.
                CTools.SetButtonCanOnClick(gameObject, false);
                GameObject buyGoldObject = mGameGUIScript.CreateGUIPrefab(10);
                GameBuyGoldControler buyGoldScript = buyGoldObject.GetComponent<GameBuyGoldControler>();
                buyGoldScript.m_ButtonExit = gameObject;
            }
        }
        else    //提前解锁货斗
        {
            if (GlobalGameDate.Gold >= 20)
            {
                GlobalGameDate.Gold -= 20;
                MiPayOK(string.Empty);
                GlobalGameDate.SaveGold();
            }
            else
            {
                CTools.SetButtonCanOnClick(gameObject, false);
                GameObject buyGoldObject = mGameGUIScript.CreateGUIPrefab(10);
                GameBuyGoldControler buyGoldScript = buyGoldObject.GetComponent<GameBuyGoldControler>();
                buyGoldScript.m_ButtonExit = gameObject;
            }
        }
    }
    /// <summary>
    /// 开始动画结束
    /// </summary>
    /// <param name="gameObj"></param>
    public void StartAnimOver(GameObject gameObj)
    {

    }
    public void Close(GameObject g)
    {
        // The string form of StartCoroutine runs CloseGameObject, which destroys the object after
        // the frame ends.
        StartCoroutine("CloseGameObject");
        if (mMap != null)
        {
            GameMapControler mGameMapScript = mMap.GetComponent<GameMapControler>();
            if (mGameMapScript != null)
            {
                mGameMapScript.InitSize();
                // Only a paid level unlock reaches UnLockLevel; closing through exit just resizes
                // the map.
                if (mClose == 2)
                {
                    mGameMapScript.UnLockLevel(GlobalGameDate.eor - 1);
                }
            }
            GameReadyControler mGameReadyScript = mMap.GetComponent<GameReadyControler>();
            if (mGameReadyScript != null)
            {
                // Map buttons are re-enabled only on the goods bar path.
                CTools.SetButtonCanOnClick(mMap, true);
            }
        }
    }
    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }
}
