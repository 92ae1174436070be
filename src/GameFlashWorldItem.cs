/*
 * Fills one row of the world flash ranking. Init stores the rank position, the friend and the
 * owning GameFlashWorldRankControler, and RefrashItem draws the rank, head, name, score, own-row
 * marking and level. Start wires the optional add button, which opens the add-friend dialog and
 * points it back at the rank screen.
 */
using UnityEngine;

public class GameFlashWorldItem : MonoBehaviour
{
	public UIEventListener addButton;
	
	public UISprite rankSprite;
	public NumberUISprite rankNumber;
	public UISprite headSprite;
	public UILabel nameLabel;
	public NumberUISprite scoreNumber;
	public UISprite selfSprite;
	public UISprite backgroundSprite;
	public UISprite levelSprite;
	public UISprite levelNameSprite;
	
	public int rankIndex;
	public MyFriends friend;
	public GameFlashWorldRankControler rankControler;
	private GameGUIControler guiControler;
	
	void InitButton ()
	{
		
		// The add button is optional; rows without it only display data.
		if (addButton != null) {
			addButton.onClick = new UIEventListener.VoidDelegate (ButtonOnClick);
		}
		
		guiControler = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
	}
	
	public void Init (int index, MyFriends tempfriend, GameFlashWorldRankControler act)
	{
		rankIndex = index;
		friend = tempfriend;
		rankControler = act;
		
		RefrashItem ();
	}

	void RefrashItem ()
	{
		
		// Indices 0 to 2 show medal sprites zb-52a to zb-54a. From index 3 on, the rank is shown
		// one-based, so index 5 shows 6.
		if (rankIndex < 3) {
			rankSprite.gameObject.SetActive (true);
			rankNumber.gameObject.SetActive (false);
			rankSprite.spriteName = "zb-" + (52 + rankIndex) + "a";
		} else {
			rankSprite.gameObject.SetActive (false);
			rankNumber.gameObject.SetActive (true);
			rankNumber.SetNumber (rankIndex + 1);
		}
		
		headSprite.spriteName = "GameSet_Head" + friend.UserHead;
		
		nameLabel.text = friend.playername;
		
		scoreNumber.SetNumber (friend.flash);
		int checkIndex = GameFlashWorldRankSelectControler.CheckSelectMyFriend (friend.userid);
		
		selfSprite.gameObject.SetActive (false);
		// The row matching GlobalGameDate.PlayerID is marked as the player's own with a different
		// background.
		if (friend.userid.Equals ((string)GlobalGameDate.PlayerID)) {
			selfSprite.gameObject.SetActive (true);
			backgroundSprite.spriteName = "phb-1a";
		} else {
			backgroundSprite.spriteName = "phb-2a";
		}
		
		// CheckFriendLevelNum turns the score into an index into bzz. For a nonzero level the name
		// sprite counts down from dw-47a, so level 1 gives dw-47a and level 3 gives dw-45a. Level
		// 0 gets an empty name.
		int levelcunt = GameFlashRankControler.CheckFriendLevelNum (friend.flash);
		levelSprite.spriteName = GameFlashRankControler.bzz [levelcunt];
		
		if (levelcunt > 0) {
			levelNameSprite.spriteName = "dw-" + (47 - levelcunt + 1) + "a";
		} else {
			levelNameSprite.spriteName = string.Empty;
		}
	}
	

	
	void ButtonOnClick (GameObject obj)
	{
		
		
		GameObject tmpObj = guiControler.ShowGameAddFriend ();

		// The ranking screen stops taking clicks while the add-friend dialog is open; FriendObj points the
		// dialog back to it.
		CTools.SetButtonCanOnClick (rankControler.gameObject, false);

		GameAddFriendControler tmpCanvas = tmpObj.GetComponent<GameAddFriendControler> ();
		
		// The other owner references are cleared, so FriendObj is the only one set for this
		// caller.
		tmpCanvas.RankClass = null;
		tmpCanvas.SettingClass = null;
		tmpCanvas.FriendClass = null;
		tmpCanvas.FriendObj = rankControler.gameObject;
	}
	
	void Update ()
	{
		
	}
	
	void Start ()
	{
		InitButton ();
	}
}
