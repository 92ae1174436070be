/*
 * A matchmaking panel for a challenge: it asks the server for a random opponent, stores it in
 * GameRankControler.ChallengeWinFriend and runs a timed reveal before the player starts or
 * searches again. StartAnimOver starts the GetRandomChallenge coroutine, and Update then advances
 * NumState through its stages with UITimer, showing both players and a lock level built from the
 * score gap. GetFriendRankCount links the request to the reveal: Update leaves the waiting stage
 * only when it is 1, and exit closes the panel only when it is -1. The search has a timeout in
 * Update through FriendDataTimer, and on failure a dialog ends up closing the panel. Close reads
 * State to either start the game or just resize the map.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
public class GameChallengeMatchControler : MonoBehaviour
{
    /// <summary>
    /// When 1, InitStart skips the server search and jumps straight to stage 2 with UITimer at 1,
    /// so the next Update shows the players at once; StartAnimOver also returns early in that case.
    /// </summary>
    public int IsFriend=0;
    public UIEventListener ExitButton;
    public UIEventListener StartButton;
    public UIEventListener ReStartButton;
    public UIEventListener DesButton;
    public GameObject GameMapObj;
    public UILabel[] Num;
    public UISprite MyHeadIcon;
    public UILabel MyName;
    public UILabel MyScore;
    public UILabel MyRank;
    public UISprite FriendHeadIcon;
    public UILabel FriendName;
    public UILabel FriendScore;
    public UILabel FriendRank;
    public UIAnimationLockButton ShowLockButton;
    public GameObject MyEffectObj;
    GameGUIControler MyGameGUI;
    Animator Anim;
    /// <summary>
    /// 0 after InitStart, 1 after a failure dialog is dismissed, and 2 once the player starts;
    /// Close starts the game only on 2.
    /// </summary>
    int State=0;
    float UITimer;
    /// <summary>
    /// Stage of the reveal driven by Update: 0 idle, 1 waiting for the opponent, 2 lock shown, 3
    /// players shown, 4 start and restart buttons shown, 5 waiting to auto-start in the story case.
    /// </summary>
    int NumState;
    /// <summary>
    /// 0 while the opponent request is pending, 1 once opponent data or the fallback is ready, and
    /// -1 after a failure.
    /// </summary>
    int GetFriendRankCount = 0;
    GameObject ChallengePlay;

    /// <summary>
    /// 0 means no timeout is running; GetRandomChallenge sets it to 0.1 and Update adds frame time
    /// until it reaches Server_Player.FriendDataTimer.
    /// </summary>
    float FriendDataTimer=0;

    /// <summary>
    /// Holds the opponent request while it runs; Update sets it to null on timeout so the coroutine
    /// stops when the request returns.
    /// </summary>
    WWW FriendWWW;
    void init()
    {
        MyGameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        Anim = GetComponent<Animator>();
        ExitButton.onClick = ExitOnClick;
        StartButton.onClick = StartOnClick;
        ReStartButton.onClick = ReStartOnClick;
        DesButton.onClick = DesOnClick;

        InitStart();
    }

    
    public void InitStart()
    {
        State = 0;
        ShowLockButton.showType = 0;
        ShowLockButton.setNormalState();
        StartButton.gameObject.SetActive(false);
        ReStartButton.gameObject.SetActive(false);
        UITimer = 0;
        NumState = 0;
        GetFriendRankCount = 0;
        if (IsFriend == 1)
        {
            UITimer = 1;
            ShowLockButton.showType = 1;
            ShowLockButton.setNormalState();
            NumState = 2;
        }
    }


    /// <summary>
    /// With null there is no server opponent, so it looks up the player's own id with
    /// Server_Player.GetFriendsExist and uses the player's 1-based position in the list sorted for
    /// the current mode as the rank. With a value, that value becomes the opponent as it stands.
    /// </summary>
    private void ChallengeReady(MyFriends good)
    {
        if (good == null)
        {
            GameRankControler.IsChallengeWinFriend = true;
            GameRankControler.ChallengeWinFriend = Server_Player.GetFriendsExist(Server_Player.FriendsList, (string)GlobalGameDate.PlayerID);
            if (GlobalGameDate.ChallengeModeType == 1)
            {
                Server_Player.FriendsList.Sort(MyFriends.CompareByFlashDesOrder);
            }
            else if (GlobalGameDate.ChallengeModeType == 2)
            {
                Server_Player.FriendsList.Sort(MyFriends.CompareByClassicsDesOrder);
            }
            else if (GlobalGameDate.ChallengeModeType == 3)
            {
                Server_Player.FriendsList.Sort(MyFriends.CompareByQuickDesOrder);
            }
            for (int i = 0; i < Server_Player.FriendsList.Count; i++)
            {
                if (Server_Player.FriendsList[i].userid.Equals((string)GlobalGameDate.PlayerID))
                {
                    GameRankControler.ChallengeWinFriend.Rank = i + 1;
                }
            }
        }
        else
        {
            GameRankControler.IsChallengeWinFriend = true;
            GameRankControler.ChallengeWinFriend = good;
        }
    }
    /// <summary>
    /// Both dialog answers behave the same: State 1 and the re-enabled collider let ExitOnClick
    /// reach Close, because GetFriendRankCount is -1 at this point.
    /// </summary>
    private void UI_SureDialog_ResultOK()
    {
        State = 1;
        CTools.SetBoxCollider(this.gameObject, true);
        ExitOnClick(null);
    }
    private void UI_SureDialog_ResultCancel()
    {
        State = 1;
        CTools.SetBoxCollider(this.gameObject, true);
        ExitOnClick(null);
    }
	
	void Update ()
    {
        // Timeout: if the request is still open when the timer runs out, it is treated as an error
        // and released, so the coroutine later sees null and stops.
        if (FriendDataTimer > 0)
        {
            FriendDataTimer += Time.deltaTime;
            if (FriendDataTimer >= Server_Player.FriendDataTimer)
            {
                if (FriendWWW != null)
                {
                    GetRandomChallengeError();
                    FriendWWW = null;
                }
                FriendDataTimer = 0;
            }
        }
        if (NumState > 0)
        {
            if (NumState == 1)
            {
                MyGameGUI.mGameMusicAudioContronler.PlaySpecialSound(1, 11);
            }
            UITimer += Time.deltaTime;

            // Only one branch runs per frame and each resets UITimer, so every stage waits its
            // full delay: 2 seconds in stage 1 after the opponent is ready, then 1, then 1.5, and
            // 2.5 in the story case.
            if (UITimer >= 2.5f && NumState == 5)
            {
                UITimer = 0;
                NumState = 0;
                // In the story case (ChallengeMode 35 during StoryChapter 23) the panel starts by
                // itself and never shows the buttons.
                if (GlobalGameDate.ChallengeMode == 35 && GlobalGameDate.StoryChapter == 23)
                {
                    StartOnClick(null);
                }
            }
            else if (UITimer >= 1.5f && NumState == 3)
            {
                UITimer = 0;
                // Stage 4 leaves Update's chain with no branch, so the panel stays there until a
                // button is pressed.
                NumState = 4;
                if (GlobalGameDate.ChallengeMode == 35 && GlobalGameDate.StoryChapter == 23)
                {
                    NumState = 5;
                    Anim.SetInteger("State", 1);
                }
                else
                {
                    StartButton.gameObject.SetActive(true);
                    ReStartButton.gameObject.SetActive(true);
                    Anim.SetInteger("State", 1);
                }
            }
            else if (UITimer >= 1 && NumState == 2)
            {
                UITimer = 0;
                NumState = 3;
                InitPlayer();
                if (GlobalGameDate.ChallengeModeType == 1)
                {
                    // The lock level rises with how far the opponent is ahead: with a player score
                    // of 300000, an opponent at 800000 is 500000 ahead and gets showType 4.
                    if (GameRankControler.ChallengeWinFriend.flash >= (int)GlobalGameDate.era[0] + 1000000)
                    {
                        ShowLockButton.showType = 5;
                    }
                    else if (GameRankControler.ChallengeWinFriend.flash >= (int)GlobalGameDate.era[0] + 500000)
                    {
                        ShowLockButton.showType = 4;
                    }
                    else if (GameRankControler.ChallengeWinFriend.flash >= (int)GlobalGameDate.era[0] + 200000)
                    {
                        ShowLockButton.showType = 3;
                    }
                    else
                    {
                        ShowLockButton.showType = 2;
                    }
                }
                else if (GlobalGameDate.ChallengeModeType == 2)
                {
                    if (GameRankControler.ChallengeWinFriend.classics >= (int)GlobalGameDate.PlayerScoreClassics + 1000000)
                    {
                        ShowLockButton.showType = 5;
                    }
                    else if (GameRankControler.ChallengeWinFriend.classics >= (int)GlobalGameDate.PlayerScoreClassics + 500000)
                    {
                        ShowLockButton.showType = 4;
                    }
                    else if (GameRankControler.ChallengeWinFriend.classics >= (int)GlobalGameDate.PlayerScoreClassics + 200000)
                    {
                        ShowLockButton.showType = 3;
                    }
                    else
                    {
                        ShowLockButton.showType = 2;
                    }
                }
                else if (GlobalGameDate.ChallengeModeType == 3)
                {
                    // The thresholds here are 10, 30 and 50; for example, a player at 20 and an
                    // opponent at 45 gives 25 ahead, which passes 10 but not 30, so showType is 3.
                    if (GameRankControler.ChallengeWinFriend.quick >= (int)GlobalGameDate.PlayerScoreQuick + 50)
                    {
                        ShowLockButton.showType = 5;
                    }
                    else if (GameRankControler.ChallengeWinFriend.quick >= (int)GlobalGameDate.PlayerScoreQuick + 30)
                    {
                        ShowLockButton.showType = 4;
                    }
                    else if (GameRankControler.ChallengeWinFriend.quick >= (int)GlobalGameDate.PlayerScoreQuick + 10)
                    {
                        ShowLockButton.showType = 3;
                    }
                    else
                    {
                        ShowLockButton.showType = 2;
                    }
                }
                // The lock level chosen above takes effect only through this call.
                ShowLockButton.setNormalState(false);
            }
            else if (UITimer >= 2 && NumState == 1 && GetFriendRankCount == 1)
            {
                // Leaving stage 1 also needs GetFriendRankCount at 1, so the wait lasts as long as
                // the server does.
                MyGameGUI.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeReady2);
                UITimer = 0;
                NumState = 2;
                ShowLockButton.showType = 1;
                ShowLockButton.setNormalState();
            }
        }
    }
    /// <summary>
    /// An open description is closed first. Otherwise, in stage 4 exit acts like start, and after a
    /// failed search it closes the panel; while a search is pending it does nothing.
    /// </summary>
    void ExitOnClick(GameObject go)
    {
        if (ChallengePlay != null && ChallengePlay.activeSelf == true)
        {
            CTools.SetButtonCanOnClick(this.gameObject, true);
            Destroy(ChallengePlay);
            ChallengePlay = null;
        }
        else
        {
            if (NumState == 4)
            {
                StartOnClick(null);
            }
            else if (GetFriendRankCount == -1)
            {
                Close(null);
            }
        }
    }
    void StartOnClick(GameObject go)
    {
        // In the story case an open description is closed and the start goes on; in other cases
        // that click only closes the description and returns.
        if (GlobalGameDate.ChallengeMode == 35 && GlobalGameDate.StoryChapter == 23)
        {
            if (ChallengePlay != null && ChallengePlay.activeSelf == true)
            {
                CTools.SetButtonCanOnClick(this.gameObject, true);
                Destroy(ChallengePlay);
                ChallengePlay = null;
            }
        }
        else
        { 
            if (ChallengePlay!=null&&ChallengePlay.activeSelf == true)
            {
                CTools.SetButtonCanOnClick(this.gameObject, true);
                Destroy(ChallengePlay);
                ChallengePlay=null;
                return;
            }
        }
        StartButton.gameObject.SetActive(false);
        ReStartButton.gameObject.SetActive(false);
  
        // State 2 tells Close to start the game; the animator state 2 is set after the buttons are
        // hidden.
        State = 2;
        Anim.SetInteger("State", 2);
    }
    /// <summary>
    /// Clears IsFriend and all counters so the next search runs in full; ReStartOK later calls
    /// StartAnimOver to send a new request.
    /// </summary>
    void ReStartOnClick(GameObject go)
    {
        if (ChallengePlay != null && ChallengePlay.activeSelf == true)
        {
            CTools.SetButtonCanOnClick(this.gameObject, true);
            Destroy(ChallengePlay);
            ChallengePlay = null;
            return;
        }
        IsFriend = 0;
        UITimer = 0;
        NumState = 0;
        GetFriendRankCount = 0;
        StartButton.gameObject.SetActive(false);
        ReStartButton.gameObject.SetActive(false);
        Anim.SetInteger("State", 3);
    }
    void DesOnClick(GameObject go)
    {
        // Clicks on this panel stay off until ExitOnClick, StartOnClick or ReStartOnClick destroys
        // the description and turns them back on.
        CTools.SetButtonCanOnClick(this.gameObject, false);
        ChallengePlay = MyGameGUI.CreateGUIPrefab(76);
        GameChallengePlayControler dis = ChallengePlay.GetComponent<GameChallengePlayControler>();
        dis.BundleLook = this.gameObject;
    }
    /// <summary>
    /// Sets stage 1 and sends the request, with modes 1 to 3 sent as types 0 to 2 together with the
    /// player's own score for that mode.
    /// </summary>
    public void StartAnimOver(GameObject go)
    {
        if (IsFriend == 1)
            return;
        ShowLockButton.showType = 0;
        ShowLockButton.setPressState();
        NumState = 1;

        if (GlobalGameDate.ChallengeModeType == 1)
        {
            StartCoroutine(GetRandomChallenge(0, (int)GlobalGameDate.era[0]));
        }
        else if (GlobalGameDate.ChallengeModeType == 2)
        {
            StartCoroutine(GetRandomChallenge(1, (int)GlobalGameDate.PlayerScoreClassics));
        }
        else if (GlobalGameDate.ChallengeModeType == 3)
        {
            StartCoroutine(GetRandomChallenge(2, (int)GlobalGameDate.PlayerScoreQuick));
        }
    }
    public void ReStartOK(GameObject go)
    {
        StartAnimOver(null);
    }
    public void ShowOK(GameObject go)
    {
       
    }
    public void ShowPlay(GameObject go)
    {
        MyGameGUI.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSePoint);
    }
    /// <summary>
    /// In the story case a failure falls back to ChallengeReady(null) so the story can go on;
    /// otherwise it marks the failure and opens a dialog whose two results go to the methods named
    /// by string.
    /// </summary>
    public void GetRandomChallengeError()
    {
        if (GlobalGameDate.ChallengeMode == 35 && GlobalGameDate.StoryChapter == 23)
        {
            GetFriendRankCount = 1;
            ChallengeReady(null);
        }
        else
        {
            GetFriendRankCount = -1;
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                MyGameGUI.UI_SureBuy(gameObject, 28, "需要联网的哦,哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            }
            else
            {
                MyGameGUI.UI_SureBuy(gameObject, 28, "服务器异常，请稍后再试，哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            }
        }
        // Reads FriendWWW, so it relies on the caller having a request that is not null; both
        // callers call it before clearing the request.
        if (FriendWWW.error != null)
        {
            Debug.Log(FriendWWW.error);
        }
    }
    public IEnumerator GetRandomChallenge(int type, int nowvalue)
    {
        // The short wait lets StartAnimOver set up stage 1 before the request starts.
        yield return new WaitForSeconds(0.1f);
        if (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.URL) && GameGUIControler.cntCheaterError == 1)
            yield return new WaitForSeconds(1.0f);
        if (!string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
        {
            FriendDataTimer = 0.1f;
            WWWForm form = new WWWForm();
            form.AddField("UserID", (string)GlobalGameDate.PlayerID);
            form.AddField("Type", type.ToString());
            form.AddField("Score", nowvalue.ToString());
            Debug.Log(Server_Player.URL + Server_Player.R_GetChallengeFriend);
            FriendWWW = new WWW(Server_Player.URL + Server_Player.R_GetChallengeFriend, form);
            yield return FriendWWW;
            // A null request after the wait means the timeout in Update has already reported the
            // error.
            if (FriendWWW == null)
                yield break;
            if (FriendWWW.error != null)
            {
                GetRandomChallengeError();
               
            }
            else
            {
                Debug.Log(FriendWWW.text);

                GetFriendRankCount = 1;
                string GetError = CTools.GetStringNoLinefeed(FriendWWW.text);
                // The reply "-1", after line feeds are removed, means the server has no opponent,
                // so the player's own entry is used.
                if (GetError.Equals("-1"))
                {
                    ChallengeReady(null);
                }
                else if (!string.IsNullOrEmpty(FriendWWW.text))
                {
                    JsonData FriendJson = JsonMapper.ToObject(FriendWWW.text);
                    MyFriends NewFriend = new MyFriends();
                    NewFriend.userid = FriendJson["UserID"].ToString();
                    NewFriend.playername = FriendJson["NickName"].ToString();
                    NewFriend.UserHead = int.Parse(FriendJson["UserHead"].ToString());
                    NewFriend.herolevel = int.Parse(FriendJson["HeroLevel"].ToString());
                    NewFriend.honors = int.Parse(FriendJson["Honors"].ToString());
                    NewFriend.flash = int.Parse(FriendJson["Score"].ToString());
                    // The one Score is copied into flash, classics and quick, so whichever mode is
                    // read later shows the server value.
                    NewFriend.classics = NewFriend.flash;
                    NewFriend.quick = NewFriend.flash;
                    NewFriend.signature = FriendJson["signature"].ToString();

                    // Only element 0 of each PK array is filled from the reply.
                    NewFriend.PK_Combo[0] = int.Parse(FriendJson["Combo"].ToString());
                    NewFriend.PK_Line[0] = int.Parse(FriendJson["Line"].ToString());
                    NewFriend.PK_Speed[0] = int.Parse(FriendJson["Speed"].ToString());
                    NewFriend.Rank = int.Parse(FriendJson["Rank"].ToString());
                    ChallengeReady(NewFriend);
                }
            }
            // Releasing the request and clearing the field stops the timeout in Update from firing
            // for it later.
            FriendWWW.Dispose();
            FriendWWW = null;
        }
    }
    /// <summary>
    /// Labels are first filled from local data; the GetRank call below replaces both rank labels if
    /// the server returns an array.
    /// </summary>
    void InitPlayer()
    {
        MyHeadIcon.spriteName = "GameSet_Head" + GlobalGameDate.PlayerHead;
        MyName.text =(string) GlobalGameDate.PlayerName;
        FriendHeadIcon.spriteName = "GameSet_Head" + GameRankControler.ChallengeWinFriend.UserHead;
        FriendName.text = GameRankControler.ChallengeWinFriend.playername;

        MyRank.text = "您的排名" + GlobalGameDate.MyRankNumber.ToString() + "位";
        FriendRank.text = "对方排名" + GameRankControler.ChallengeWinFriend.Rank.ToString() + "位";

        StartCoroutine(GetRank(GlobalGameDate.ChallengeModeType - 1));
        if (GlobalGameDate.ChallengeModeType == 1)
        {
            MyScore.text = GlobalGameDate.era[0] + "分";
            FriendScore.text = GameRankControler.ChallengeWinFriend.flash + "分";
        }
        else if (GlobalGameDate.ChallengeModeType == 2)
        {
            MyScore.text = GlobalGameDate.PlayerScoreClassics + "分";
            FriendScore.text = GameRankControler.ChallengeWinFriend.classics + "分";
        }
        else if (GlobalGameDate.ChallengeModeType == 3)
        {
            // Mode 3 uses a different unit suffix from modes 1 and 2 for both scores.
            MyScore.text = GlobalGameDate.PlayerScoreQuick + "秒";
            FriendScore.text = GameRankControler.ChallengeWinFriend.quick + "秒";  
        }
    }
    /// <summary>
    /// Same request as the rank lookup on the win panel, but it writes the whole prefixed text into
    /// the rank labels.
    /// </summary>
    public IEnumerator GetRank(int type)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.URL) && GameGUIControler.cntCheaterError == 1)
            yield return new WaitForSeconds(1.0f);
        if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
            yield return 0;

        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        form.AddField("UserName", GameRankControler.ChallengeWinFriend.userid);
        form.AddField("Type", type.ToString());
        WWW MyRankWWW = new WWW(Server_Player.URL + Server_Player.R_GetRankInfo, form);
        yield return MyRankWWW;
        if (MyRankWWW.error != null)
        {
            Debug.Log(MyRankWWW.error);
        }
        else
        {
            Debug.Log(MyRankWWW.text);
            JsonData friendJson = JsonMapper.ToObject(MyRankWWW.text);
            if (friendJson.IsArray)
            {
                MyRank.text = "您的排名" + friendJson[0]["Rank"].ToString() + "位";
                FriendRank.text = "对方排名" + friendJson[1]["Rank"].ToString() + "位";
            }
        }
    }

    public void Close(GameObject go)
    {

        // Destruction waits until the end of the frame, so the rest of this method still runs.
        StartCoroutine(CloseGameObject());
        if (State == 2)
        {
            // The story case moves StoryChapter on to 24, turns AutoSave off, resets the map and
            // loads GameMapObj under the GUI parent.
            if (GlobalGameDate.ChallengeMode == 35 && GlobalGameDate.StoryChapter == 23)
            {
                GlobalGameDate.StoryChapter = 24;
                GlobalGameDate.AutoSave = 0;
                GameLoadGameRun.LoadGuanKaType = 0;
                GameMapControler mapcont = MyEffectObj.GetComponent<GameMapControler>();
                if (mapcont != null)
                {
                    mapcont.SetMInit();
                }
                MyGameGUI.ShowGameLoad();
                CTools.CreatObj(GameMapObj, 0, 0, 1100, MyGameGUI.GUIParent);
            }
            else
            {
                GlobalGameDate.AutoSave = 0;
                // Otherwise it opens the ready screen and links it to the GameMapControler on
                // MyEffectObj; the run and shop references are cleared.
                GameObject ga = MyGameGUI.UI_GameReady();
                GameReadyControler gameReady = ga.GetComponent<GameReadyControler>();
                gameReady.gameMapControler = MyEffectObj.GetComponent<GameMapControler>();
                gameReady.gameRunControler = null;
                gameReady.gameRoleShopStartScript = null;
                GameReadyControler.cls = 0;
            }
        }
        else
        {
           // Without a start, the map on MyEffectObj only has its size reset.
           GameMapControler mapcont = MyEffectObj.GetComponent<GameMapControler>();
            if (mapcont != null)
            {
                mapcont.InitSize();
            }
        }
    }
    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }
    void Start()
    {
       init();
    }
}
