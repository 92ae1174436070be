/*
 * Shows one friend as a row and, in the deletion list, toggles its selection. Init fills the head
 * sprite, the labels, the power number and the power sprite from the MyFriends entry. Clicks
 * change the selection only when listType is 1.
 */
using UnityEngine;


public class GameFriendItemControler : MonoBehaviour {

    //-1:排行界面 1:前进列表删除 2:炫耀挑战列表
    public int listType;

    public UIEventListener itemButton;

    public UISprite headSprite;
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UILabel starLabel;
    public NumberUISprite powerNumber;
    public UISprite powerSprite;
    public UISprite selectMark;
    public UISprite selectBg;

    /// <summary>
    /// Index of the friend in Server_Player.FriendsList when the row was built, not its display
    /// row.
    /// </summary>
    public int itemId;
    public MyFriends friend;
    private bool selected = false;
    public bool IsSelected {
        get { return selected; }
        set { selected = value; }
    }
    public MyFriends GetMyFriend() { return friend; }

    private void Setup() {
        itemButton.onClick = new UIEventListener.VoidDelegate(ItemButton_OnClick);
    }
    public void Init(int id, MyFriends mMyFriends) {
        friend = mMyFriends;

        itemId = id;
        headSprite.spriteName = ("GameSet_Head" + friend.UserHead);
        nameLabel.text = (friend.playername);
        levelLabel.text = ("第" + friend.herolevel + "关");
        starLabel.text = (friend.star.ToString() + "星");
        powerNumber.SetNumber(friend.flash);

        int powerId = GameFlashRankControler.CheckFriendLevelNum(friend.flash);
        powerSprite.spriteName = (GameFlashRankControler.caa[powerId]);

        // Selection visuals are only set up for the deletion list; other list types leave
        // selectMark and selectBg as authored.
        if (listType == 1) {
            RefreshDelSelect();
        }
    }



    private void RefreshDelSelect() {
        selectMark.gameObject.SetActive(selected);

        if (selected == true) {
            selectBg.spriteName = ("phb-1a");
        } else {
            selectBg.spriteName = ("phb-2a");
        }
    }



    private void ItemButton_OnClick(GameObject go) {
        if (listType == 1) {
            // The deletion panel's confirm reads this flag through IsSelected.
            selected = !selected;
            RefreshDelSelect();
        }
    }



    void Start() {
        this.Setup();
    }
}
