using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Rank screen: the player's friends ranked by their best score in the current challenge mode
/// (1 flash, 2 classics, 3 quick), the player's own row marked. It also holds the opponent of the
/// round being played.
/// </summary>
public class GameRankControler : MonoBehaviour
{
    /// <summary>
    /// The opponent of the round being played: a friend or a matched player for a challenge, the
    /// player's own friend-list entry for a flash round (its score is the best to beat). Rank is
    /// the opponent's 1-based place.
    /// </summary>
    public static MyFriends ChallengeWinFriend = new MyFriends();

    /// <summary>True when ChallengeWinFriend was taken from a search or a friend list, so its Rank
    /// is a place and not the player's own list position.</summary>
    public static bool IsChallengeWinFriend = false;

    /// <summary>Set when a challenge round is won; the win screen counts the task once and clears it.</summary>
    public static bool IsChallengeWin = false;

    public UIEventListener exitButton;
    public UIEventListener addFriendButton;
    public Transform friendGrid;
    public GameObject friendItemPrefab;
    public UILabel myRankLabel;

    private GameGUIControler gameGUI;
    private List<GameFriendItemControler> friendItems = new List<GameFriendItemControler>();

    private void Setup()
    {
        gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        exitButton.onClick = new UIEventListener.VoidDelegate(ExitOnClick);
        addFriendButton.onClick = new UIEventListener.VoidDelegate(AddFriendOnClick);
    }

    public void InitStart()
    {
        if (gameGUI == null)
        {
            return;
        }
        for (int i = 0; i < friendItems.Count; i++)
        {
            Destroy(friendItems[i].gameObject);
        }
        friendItems.Clear();

        if (GlobalGameDate.ChallengeModeType == 2)
        {
            Server_Player.FriendsList.Sort(MyFriends.CompareByClassicsDesOrder);
        }
        else if (GlobalGameDate.ChallengeModeType == 3)
        {
            Server_Player.FriendsList.Sort(MyFriends.CompareByQuickDesOrder);
        }
        else
        {
            Server_Player.FriendsList.Sort(MyFriends.CompareByFlashDesOrder);
        }

        int myPlace = Server_Player.GetMyFriendsRankId((string)GlobalGameDate.PlayerID);
        myRankLabel.text = myPlace >= 0 ? "您的排名" + (myPlace + 1) + "位" : string.Empty;

        for (int i = 0; i < Server_Player.FriendsList.Count; i++)
        {
            GameObject pobj = CTools.CreatObj(friendItemPrefab, 0, -130 * i, 0, friendGrid);
            GameFriendItemControler item = pobj.GetComponent<GameFriendItemControler>();
            // -1 is the rank list: rows only show, clicks select nothing.
            item.listType = -1;
            item.Init(i, Server_Player.FriendsList[i]);
            friendItems.Add(item);
        }
    }

    /// <summary>Called when a panel opened from here closes: the friends may have changed, so
    /// the rows are laid out again.</summary>
    public void InitSize()
    {
        CTools.SetButtonCanOnClick(gameObject, true);
        InitStart();
    }

    private void AddFriendOnClick(GameObject go)
    {
        CTools.SetButtonCanOnClick(gameObject, false);
        GameObject pobj = gameGUI.ShowGameAddFriend();
        GameAddFriendControler panel = pobj.GetComponent<GameAddFriendControler>();
        panel.RankClass = this;
        panel.SettingClass = null;
        panel.FriendClass = null;
        panel.FriendObj = null;
    }

    private void ExitOnClick(GameObject go)
    {
        gameGUI.ShowGameMainMeun();
    }

    void Start()
    {
        Setup();
        InitStart();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(exitButton))
            {
                ExitOnClick(null);
            }
        }
    }
}
