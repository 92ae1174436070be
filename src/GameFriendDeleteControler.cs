/*
 * Lists the player's friends as selectable rows and deletes the selected ones. Start finds the GUI
 * controller, wires exit and confirm, and builds rows the same way as the friends panel: the
 * shared list is sorted in place and the player's own entry is skipped. Confirm removes each
 * selected friend from Server_Player.FriendsList, starts one server delete per friend and rebuilds
 * the rows. Close re-enables the opener's buttons and, if anything was deleted, asks the opening
 * GameFriendControler to rebuild too.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class GameFriendDeleteControler : MonoBehaviour {

    public UIEventListener exitButton;
    public UIEventListener sureButton;

    public Transform friendGrid;
    public GameObject friendItemPrefab;

    /// <summary>
    /// The panel that opened this one. Its buttons are re-enabled on Close, and it must carry a
    /// GameFriendControler once anything has been deleted.
    /// </summary>
    public GameObject parentPanel = null;

    private GameGUIControler gameGUI;

    private List<GameFriendItemControler> friendItems = new List<GameFriendItemControler>();

    /// <summary>
    /// Set once any delete is confirmed and never cleared, so Close knows the opener's rows are
    /// stale.
    /// </summary>
    private bool hasDeleted = false;

    private void Setup() {
        gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();

        exitButton.onClick = new UIEventListener.VoidDelegate(ExitOnClick);
        sureButton.onClick = new UIEventListener.VoidDelegate(SureOnClick);

        Init();
    }
    private void Init() {
        friendItems.Clear();

        Server_Player.FriendsList.Sort(MyFriends.CompareByHeroLevelDesOrder);

        int m = Server_Player.GetMyFriendsRankId((string)GlobalGameDate.PlayerID);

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



    private void ExitOnClick(GameObject go) {
        Close(go);
    }
    private void SureOnClick(GameObject go) {
        bool B_IsTrueDel = false;
        // Walks backwards, though entries are removed from Server_Player.FriendsList, not from
        // friendItems.
        for (int i = friendItems.Count - 1; i >= 0; i--) {
            GameFriendItemControler mGameFriendItemControler = friendItems[i];
            if (mGameFriendItemControler.IsSelected == true) {
                B_IsTrueDel = true;

                // The item still holds its MyFriends reference after removal, so the userid read
                // on the next line is unaffected.
                Server_Player.FriendsList.Remove(mGameFriendItemControler.GetMyFriend());
                StartCoroutine(Server_Player.deleteFriend(mGameFriendItemControler.GetMyFriend().userid));
            }
        }

        // Confirming with nothing selected changes nothing and skips the rebuild.
        if (B_IsTrueDel == true) {
            hasDeleted = true;

            StartCoroutine(RefreshFriend());
        }
    }
    IEnumerator RefreshFriend() {
        for (int i = 0; i < friendItems.Count; i++) {
            GameFriendItemControler pGameFriendItemControler = friendItems[i];

            Destroy(pGameFriendItemControler.gameObject);
        }

        // Init re-sorts the shortened list and recomputes the player's index, so the rows close up
        // after deletions.
        Init();

        yield return new WaitForEndOfFrame();

        UIBetterGrid grid = friendGrid.GetComponent<UIBetterGrid>();
        grid.SortBasedOnScrollMovement();

        UIScrollView mScrollView = friendGrid.parent.GetComponent<UIScrollView>();
        mScrollView.ResetPosition();
    }



    private void CheckBackKey() {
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



    public void Close(GameObject go) {
        if (parentPanel != null) {
            CTools.SetButtonCanOnClick(parentPanel, true);

            if (hasDeleted == true) {
                GameFriendControler gameFriendControler = parentPanel.GetComponent<GameFriendControler>();
                // The parent rebuilds from the already-updated Server_Player.FriendsList.
                gameFriendControler.RefreshFriend();
            }
        }
        gameGUI.gameShowTopData.SetButtonCanOnClick(true);
        // The panel is destroyed at the end of the frame by a coroutine started by name.
        StartCoroutine("CloseGameObject");
    }
    IEnumerator CloseGameObject() {
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }
}
