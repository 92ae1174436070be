/*
 * Shows one row of the ranking picker and toggles that player's place in the GlobalGameDate
 * selection slots. Init stores the row's index, player record and owning controller, then fills
 * the display and sets the select mark from the slots. Clicking a selectable row either fills the
 * first free slot or frees this player's unclaimed slot, then updates the controller's
 * remaining-count label. Clicking a row whose select mark is hidden opens the add-friend dialog
 * instead.
 */
using UnityEngine;

public class GameFlashWorldRankSelectItem : MonoBehaviour {



    public UIEventListener ButtonOnClickListener;    //按钮

    public UISprite BK;
    public NumberUISprite PaiMingNum;//1234
    public UISprite PaiHangBang;

    public UILabel UserName;

    public NumberUISprite ScoreNum;
    public NumberUISprite CashNum;

    public UISprite IsSelect;

    public UISprite IsTaped;

    public UISprite WorldIcon;

    public UISprite IsGet;


    /// <summary>
    /// The position passed by the controller. IDs 0–2 get a background sprite, and higher IDs
    /// display ID + 1 as their rank number.
    /// </summary>
    public int ID;
    /// <summary>
    /// 1 while this player occupies a selection slot, 0 otherwise. SetSelectItem sets it and
    /// ButtonOnClick branches on it.
    /// </summary>
    public int ButtonState = 0;


    public MyFriends nMyFriends;

    public GameFlashWorldRankSelectControler myGameFlashWorldRankSelectControler;

    private GameGUIControler myGameGUIControler;
    // Use this for initialization
    void Start () {
        // Runs after the controller's synchronous Init call; myGameGUIControler is needed only on
        // click.
        ButtonOnClickListener.onClick = ButtonOnClick;
        myGameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
    }


    /// <summary>
    /// 初始化排行榜
    /// </summary>
    /// <param name="_id">Position排序</param>
    /// <param name="_friend">int[] MyFlashComboList;//连击分值
    /// int[] MyFlashLineList;//消除行数分值
    /// int[] MyFlashSpeedList;//速度分值</param>
    public void Init(int _id, MyFriends _friend, GameFlashWorldRankSelectControler _gameFlashWorldRankSelectControler)
    {
        ID = _id;
        nMyFriends = _friend;
        myGameFlashWorldRankSelectControler = _gameFlashWorldRankSelectControler;
     
        RefrashItem();
        SetSelectItem();
    }

    void RefrashItem()
    {
        if (ID <3)
        {
            BK.gameObject.SetActive(true);
            PaiMingNum.gameObject.SetActive(false);
            // IDs 0, 1 and 2 map to "zb-52a", "zb-53a" and "zb-54a".
            BK.spriteName = "zb-" + (52 + ID) + "a";
        }
        else
        {
            BK.gameObject.SetActive(false);
            PaiMingNum.gameObject.SetActive(true);
            PaiMingNum.SetNumber(ID + 1);
        }
        
        PaiHangBang.spriteName = "GameSet_Head" + nMyFriends.UserHead;
        UserName.text = nMyFriends.playername;
        ScoreNum.SetNumber(nMyFriends.flash);
        // Reward is rewardSilverPer10000 per full 10000 points by integer division; a score of 25000 pays
        // 2 × rewardSilverPer10000, and anything under 10000 pays nothing.
        CashNum.SetNumber(GameFlashRankControler.rewardSilverPer10000 * (nMyFriends.flash / 10000));

        int MyFriendID = GameFlashWorldRankSelectControler.CheckSelectMyFriend(nMyFriends.userid);

        IsSelect.gameObject.SetActive(false);
        CashNum.transform.parent.gameObject.SetActive(false);
        IsTaped.gameObject.SetActive(false);
        IsGet.gameObject.SetActive(false);

        // The player's own row shows only IsTaped and no reward or select mark, so clicking it
        // falls through to the add-friend branch.
        if (nMyFriends.userid.Equals((string)GlobalGameDate.PlayerID))
        {
            IsTaped.gameObject.SetActive(true);
        }
        else {
            CashNum.transform.parent.gameObject.SetActive(true);
            // A selected slot whose claim state is above zero shows IsGet instead of IsSelect,
            // which also takes the row out of selection clicks.
            if (MyFriendID >= 0 && (int)GlobalGameDate.FlashSelectMyFriendState[MyFriendID] > 0)
            {
                IsGet.gameObject.SetActive(true);
            }
            else {
                IsSelect.gameObject.SetActive(true);
            }
            
        }
    }


    void SetSelectItem()
    {
                // Reads the global slots instead of ButtonState, so the row matches the slots even
                // after other rows have changed them.
                if (GameFlashWorldRankSelectControler.CheckSelectMyFriend(nMyFriends.userid) >= 0)
                {
                    
                    ButtonState = 1;
                    IsSelect.spriteName = "phb-11a";
                    WorldIcon.spriteName = "phb-1a";
            }
                else
                {
                    ButtonState = 0;
                    IsSelect.spriteName = "phb-12a";
                    WorldIcon.spriteName = "phb-2a";
                }

        // Every init or toggle refreshes the controller's remaining-count label.
        myGameFlashWorldRankSelectControler.RefreshSelectNum();
    }

    void ButtonOnClick(GameObject go)
    {
        // Only rows of other, unclaimed players have IsSelect active.
        if (nMyFriends != null && IsSelect.gameObject.activeSelf)
        {
            int MyFriendCurrentID = GameFlashWorldRankSelectControler.CheckSelectMyFriend(nMyFriends.userid);
            if (ButtonState == 1)//从已经选定变成推荐
            {
                // A claimed slot, with state above zero, is not freed, and the click does nothing.
                if ((int)GlobalGameDate.FlashSelectMyFriendState[MyFriendCurrentID] > 0)
                {

                }
                else {
                    // The claim state is already 0 on this branch, so it is left as is.
                    GlobalGameDate.SelectMyFriendList[MyFriendCurrentID] = null;
                    GlobalGameDate.SelectMyFriendNameList[MyFriendCurrentID] = null;
                    GlobalGameDate.SelectMyFriendHeadList[MyFriendCurrentID] = 0;
                    GlobalGameDate.SelectMyFriendScoreList[MyFriendCurrentID] = 0;
                    SetSelectItem();
                }
            }
            else
            {

                // Takes the first empty slot; when all are full (-1), the click is ignored.
                MyFriendCurrentID = GameFlashWorldRankSelectControler.CheckCanAddSelectMyFriend();
                if (MyFriendCurrentID >= 0)
                {
                    GlobalGameDate.SelectMyFriendList[MyFriendCurrentID] = nMyFriends.userid;
                    GlobalGameDate.SelectMyFriendNameList[MyFriendCurrentID] = nMyFriends.playername;
                    GlobalGameDate.SelectMyFriendHeadList[MyFriendCurrentID] = nMyFriends.UserHead;
                    GlobalGameDate.SelectMyFriendScoreList[MyFriendCurrentID] = nMyFriends.flash;
                    SetSelectItem();

                }


            }

        }
        else {
            GameObject go1 = myGameGUIControler.ShowGameAddFriend();
            // The picker is made unclickable while the add-friend dialog is open; setting
            // FriendObj hands it back to that dialog.
            CTools.SetButtonCanOnClick(myGameFlashWorldRankSelectControler.gameObject, false);
            GameAddFriendControler myGameAddFriendControler = go1.GetComponent<GameAddFriendControler>();
            myGameAddFriendControler.RankClass = null;
            myGameAddFriendControler.SettingClass = null;
            myGameAddFriendControler.FriendClass = null;
            myGameAddFriendControler.FriendObj = myGameFlashWorldRankSelectControler.gameObject;
        }
    }

    void Update () {

    }
}
