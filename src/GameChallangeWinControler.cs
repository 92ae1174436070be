/*
 * A result panel shown after a challenge win: it fills in the player's and the challenged friend's
 * head sprite, name and level from GlobalGameDate and GameRankControler.ChallengeWinFriend, then
 * works out both ranks. When IsChallengeWinFriend is set it shows the stored rank at once and asks
 * the server for fresh ranks through GetRank, which overwrites the labels if an array comes back.
 * Otherwise it sorts the shared friends list by the score for the current ChallengeModeType and
 * takes both 1-based positions. Exit calls Close, which resets the animator bool, re-enables
 * clicks on EffectObj and destroys the panel at the end of the frame.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

public class GameChallangeWinControler : MonoBehaviour
{
    public UIEventListener ExitButton;

    public int WinRank;
    public UISprite  MyHead;
    public UILabel MyName;
    public UILabel MyLevel;
    public UINumberShow MyRank;
    public UISprite FriendHead;
    public UILabel FriendName;
    public UILabel FriendLevel;
    public UILabel FriendRank;
    public GameObject EffectObj;
    GameGUIControler MyGameGUI;
    
    Animator Anim;
   
    
    int CloseState=0;

    int FriendRankP = -1;
    int MyRankP = -1;

    /// <summary>
    /// Called once from Start; it needs a scene object named "GameGUI" with a GameGUIControler, and
    /// it wires the exit button before filling the panel.
    /// </summary>
    void init()
    {
        MyGameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        Anim = GetComponent<Animator>();
        ExitButton.onClick = ExitOnClick;
     

        InitStart();
    }
 
    public void InitStart()
    {
        // Resets the per-showing state so InitStart can be called again on the same panel.
        FriendRankP = -1;
        MyRankP = -1;
        CloseState = 0;
        MyHead.spriteName = "GameSet_Head" + GlobalGameDate.PlayerHead;
        MyName.text = (string)GlobalGameDate.PlayerName;
        MyLevel.text = GlobalGameDate._MyRank + "级";

        FriendHead.spriteName = "GameSet_Head" + GameRankControler.ChallengeWinFriend.UserHead;
        FriendName.text = GameRankControler.ChallengeWinFriend.playername;
        FriendLevel.text = GameRankControler.ChallengeWinFriend.herolevel + "级";

        // The win flag is cleared before TaskCount runs, so a second InitStart does not count the
        // same win twice.
        if (GameRankControler.IsChallengeWin)
        {
            GameRankControler.IsChallengeWin = false;
            GlobalGameDate.TaskCount(7, 0);
        }

        if (GameRankControler.IsChallengeWinFriend)
        {
            // The server type is ChallengeModeType minus one, so modes 1, 2 and 3 are sent as 0, 1
            // and 2.
            StartCoroutine(GetRank(GlobalGameDate.ChallengeModeType-1));

            // Until GetRank answers, the player shows Rank and the friend Rank+1; for example,
            // Rank 4 shows the player as 4 and the friend as 5.
            MyRank.number = GameRankControler.ChallengeWinFriend.Rank;
            MyRank.Init();
            FriendRank.text = (GameRankControler.ChallengeWinFriend.Rank+1).ToString();
        }
        else
        { 
            // Sorting changes Server_Player.FriendsList in place for everyone who reads it; a mode
            // outside 1 to 3 keeps the current order.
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
            // Positions are 1-based, so the first entry gives rank 1; an id that is not in the
            // list leaves its label unchanged.
            for (int i = 0; i < Server_Player.FriendsList.Count; i++)
            {
                if (Server_Player.FriendsList[i].userid.Equals((string)GlobalGameDate.PlayerID))
                {
                    MyRank.number = i + 1;
                    MyRank.Init();
                }
                if (Server_Player.FriendsList[i].userid.Equals(GameRankControler.ChallengeWinFriend.userid))
                {
                    FriendRank.text = (i + 1).ToString();
                }
            }
        }
    }
	void Update ()
    {
        

    }
    void ExitOnClick(GameObject btn)
    {
        CloseState = 1;
        Close(null);
    }
    public void StartAnimOver(GameObject btn)
    {
        
    }
    /// <summary>
    /// Posts the player id, the friend's userid under the field "UserName" and the mode type, and
    /// expects a JSON array whose element 0 holds the player's rank and element 1 the friend's.
    /// </summary>
    public IEnumerator GetRank(int type)
    {
        // Waits one second when the network is reachable but Server_Player.URL is still empty and
        // cntCheaterError is 1.
        if (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.URL) && GameGUIControler.cntCheaterError == 1)
            yield return new WaitForSeconds(1.0f);
        if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
            yield return 0;

        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        form.AddField("UserName", GameRankControler.ChallengeWinFriend.userid);
        form.AddField("Type", type.ToString());
        WWW friend = new WWW(Server_Player.URL + Server_Player.R_GetRankInfo, form);
        yield return friend;
        if (friend.error != null)
        {
            Debug.Log(friend.error);
        }
        else
        {
            Debug.Log(friend.text);
            JsonData friendJson = JsonMapper.ToObject(friend.text);
            if (friendJson.IsArray)
            {
                // int.Parse throws if the returned Rank is not a whole number, which stops the
                // coroutine before the friend label is set.
                MyRank.number = int.Parse(friendJson[0]["Rank"].ToString());
                MyRank.Init();
                FriendRank.text = friendJson[1]["Rank"].ToString();
            }
        }
    }

    public void Close(GameObject go)
    {

        Anim.SetBool("Close", false);
        StartCoroutine(CloseGameObject());
        if (EffectObj != null)
        {
            CTools.SetButtonCanOnClick(EffectObj, true);
        }
    }
    IEnumerator CloseGameObject()
    {
        // Destruction waits for the end of the frame, so Close can finish its remaining steps on a
        // live object.
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }
    void Start()
    {
       init();
    }
}
