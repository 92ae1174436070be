/*
 * Shows the friends panel built from the shared Server_Player.FriendsList and routes its buttons.
 * Start wires the buttons and finds the GUI controller. InitStart then records which panel opened
 * this one, and Init creates one row per friend except the player. Add, delete and rank open child
 * panels that are handed this GameObject, and RefreshFriend lets a child rebuild the rows after
 * the list changes. Exit returns to the recorded panel.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Friends screen listing every entry of Server_Player.FriendsList except the player's own, sorted by hero
/// level, descending.
/// </summary>
public class GameFriendControler : MonoBehaviour {

    public UIEventListener exitButton;
    public UIEventListener addFriendButton;
    public UIEventListener delFriendButton;
    public UIEventListener rankFriendButton;

    public Transform friendGrid;

    public GameObject friendItemPrefab;
    private GameGUIControler gameGUI;

    private List<GameFriendItemControler> friendItems = new List<GameFriendItemControler>();

    public static bool isActive = true;
    /// <summary>Set by GameGUIControler when it destroys every panel.</summary>
    public static bool bOnEnableInit = true;
    /// <summary>
    /// Static, so the return target outlives this instance. It only changes when the opener is one
    /// of the four ids in InitStart; otherwise the value from an earlier opening is kept.
    /// </summary>
    private static int lastPanelId = -1;

    private void Setup() {
        exitButton.onClick = new UIEventListener.VoidDelegate(ExitOnClick);
        addFriendButton.onClick = new UIEventListener.VoidDelegate(AddFriendOnClick);
        delFriendButton.onClick = new UIEventListener.VoidDelegate(DelFriendOnClick);
        rankFriendButton.onClick = new UIEventListener.VoidDelegate(RankFriendOnClick);

        gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();

        InitStart();
    }
    public void InitStart() {
        switch (gameGUI.gameCurGUIUser) {
            case 1: case 2: case 115: case 116:
                lastPanelId = gameGUI.gameCurGUIUser;
                break;
        }
        Init();
    }
    private void Init() {
        friendItems.Clear();

        // Sorting in place changes the shared list's order for every other reader, and the rank id
        // read below is only valid after this sort.
        Server_Player.FriendsList.Sort(MyFriends.CompareByHeroLevelDesOrder);

        int m = Server_Player.GetMyFriendsRankId((string)GlobalGameDate.PlayerID);

        // Entries after the player's index move up one row so the skipped entry leaves no gap.
        // With five entries and the player at index 2, indexes 0, 1, 3 and 4 land at y 0, -130,
        // -260 and -390.
        for (int i = 0; i < Server_Player.FriendsList.Count; i++) {
            if (i == m) { continue; } //自己
            if (i < m) {
                GameObject pobj = CTools.CreatObj(friendItemPrefab, 0, -130 * i, 0, friendGrid);
                GameFriendItemControler pGameFriendItemControler = pobj.GetComponent<GameFriendItemControler>();
                pGameFriendItemControler.Init(i, Server_Player.FriendsList[i]);
                friendItems.Add(pGameFriendItemControler);
            } else {
                GameObject pobj = CTools.CreatObj(friendItemPrefab, 0, -130 * (i - 1), 0, friendGrid);
                GameFriendItemControler pGameFriendItemControler = pobj.GetComponent<GameFriendItemControler>();
                pGameFriendItemControler.Init(i, Server_Player.FriendsList[i]);
                friendItems.Add(pGameFriendItemControler);
            }
        }
    }



    public void RefreshFriend() {
        StartCoroutine(RefreshUpdateFriend());
    }
    IEnumerator RefreshUpdateFriend() {
        for (int i = 0; i < friendItems.Count; i++) {
            GameFriendItemControler pGameFriendItemControler = friendItems[i];

            Destroy(pGameFriendItemControler.gameObject);
        }

        Init();

        // Unity defers Destroy until after the current update, so the old rows still exist while
        // Init builds the new ones. Waiting for the end of the frame lets them go before the grid
        // is re-sorted and the scroll view reset.
        yield return new WaitForEndOfFrame();

        UIBetterGrid grid = friendGrid.GetComponent<UIBetterGrid>();
        grid.SortBasedOnScrollMovement();

        UIScrollView mScrollView = friendGrid.parent.GetComponent<UIScrollView>();
        mScrollView.ResetPosition();
    }



    public void ExitOnClick(GameObject go) {
        // When the panel was opened from 116, exit assigns 0.5f to a static on
        // GameFlashRankControler before showing that screen. Any id other than the four listed
        // returns to the main menu.
        switch (lastPanelId) {
            case 115: gameGUI.ShowGameMainMeun(); break;
            case 116: GameFlashRankControler.ࢢ = 0.5f; gameGUI.ShowGameFlashRank(GameFlashRankControler.ࡁ); break;
            case 1: gameGUI.ShowGameMap(true, true); break;
            case 2: gameGUI.UI_GameReady(); break;
            default: gameGUI.ShowGameMainMeun(); break;
        }
    }

    private void AddFriendOnClick(GameObject go) {
        gameGUI.gameShowTopData.SetButtonCanOnClick(false);
        GameObject pobj = gameGUI.ShowGameAddFriend();
        CTools.SetButtonCanOnClick(gameObject,false);

        GameAddFriendControler pGameAddFriendControler = pobj.GetComponent<GameAddFriendControler>();
        pGameAddFriendControler.RankClass = null;
        pGameAddFriendControler.SettingClass = null;
        pGameAddFriendControler.FriendClass = null;
        pGameAddFriendControler.FriendObj = gameObject;
    }
    private void DelFriendOnClick(GameObject go) {
        // The top bar and this panel's buttons stay disabled while the child is open, and the
        // delete panel re-enables both in its Close.
        gameGUI.gameShowTopData.SetButtonCanOnClick(false);
        CTools.SetButtonCanOnClick(gameObject, false);

        GameObject pobj = gameGUI.CreateGUIPrefab(139);
        GameFriendDeleteControler pGameFriendDeleteControler = pobj.GetComponent<GameFriendDeleteControler>();
        pGameFriendDeleteControler.parentPanel = gameObject;
    }
    private void RankFriendOnClick(GameObject go) {
        gameGUI.gameShowTopData.SetButtonCanOnClick(false);
        CTools.SetButtonCanOnClick(gameObject, false);

        GameObject pobj = gameGUI.CreateGUIPrefab(136);
        GameFlashWorldRankControler fc = pobj.GetComponent<GameFlashWorldRankControler>();
        fc.parentButtonObject = gameObject;
    }



    private void CheckBackKey() {
        // The back key only acts when the exit button is clickable, so it is ignored while a child
        // panel has disabled this panel's buttons.
        if (Input.GetKeyDown(KeyCode.Escape) | Input.GetKeyDown(KeyCode.Menu)) {
            if (CTools.GetCanOnClick(exitButton) == true) {
                ExitOnClick(null);
            }
        }
    }
    void Start() {
        this.Setup();
    }
    void Update() {
        this.CheckBackKey();
    }
}
