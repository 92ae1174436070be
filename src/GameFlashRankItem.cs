/*
 * Shows one friend's row in the flash score ranking and lets the player claim a silver reward from
 * it once. Init stores the friend, rank position and owning GameFlashRankControler, fills name,
 * head, score and reward, and tints the top three rows. RefrashButton then sets the button from
 * GlobalGameDate.FlashSelectMyFriendState. Start wires the button. A click on a row in state 1
 * moves it to state 2, adds the silver, saves, and opens a result prefab.
 */
using UnityEngine;

public class GameFlashRankItem : MonoBehaviour
{
	
	public UILabel nameLabel;
	public UISprite headSprite;
	public UILabel scoreLabel;
	public UILabel rewardLabel;
	public UISprite buttonSprite;
	public UISprite stateSprite;
	public UISprite rankSprite;
	public UISprite rankColorSprite;
	
	public UIEventListener getButton;
	private MyFriends friend;
	private int rankIndex;
	private GameGUIControler guiControler;
	private GameFlashRankControler rankControler;
	
	void InitButton ()
	{
		guiControler = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		getButton.onClick = new UIEventListener.VoidDelegate (getButtonOnClick);
	}
	
	void getButtonOnClick (GameObject obj)
	{
		
		// A userid of "me" marks the player's own row, which has nothing to claim.
		if (friend.userid == "me") {
			return;
		}

		int checkfriendindex = GameFlashWorldRankSelectControler.CheckSelectMyFriend (friend.userid);

		// State becomes 2 before the silver is granted and saved, so later clicks on the same row
		// fail this check.
		if (GlobalGameDate.FlashSelectMyFriendState [checkfriendindex] == 1) {
			//判断之前是否领取
			GlobalGameDate.FlashSelectMyFriendState [checkfriendindex] = 2;
			
			// Integer division: a score of 25000 gives rewardSilverPer10000 * 2; scores below 10000 give no gold.
			GlobalGameDate.Silver = GlobalGameDate.Silver + GameFlashRankControler.rewardSilverPer10000 * (friend.flash / 10000);
			GlobalGameDate.SaveGold ();
			GlobalGameDate.SaveFlashRank ();
			
			CTools.SetButtonCanOnClick (rankControler.gameObject, false);
			
			GameObject tmpGO = guiControler.CreateGUIPrefab (51);
			
			GameGoodsLockOKControler tmpScript = tmpGO.GetComponent<GameGoodsLockOKControler> ();
			
			// The result prefab gets the rank screen's object and the same silver amount added
			// above. The rank screen's buttons were turned off just before it was created.
			tmpScript.Init (rankControler.gameObject, 1, true, new int[]{ 14 }, new int[]{ GameFlashRankControler.rewardSilverPer10000 * (friend.flash / 10000) });
		
			RefrashButton ();
		}

	}
	
	void RefrashButton ()
	{
		
		int checkfriendindex = GameFlashWorldRankSelectControler.CheckSelectMyFriend (friend.userid);
		
		// The player's own row and rows in state 2 share the claimed look and hide the reward.
		// State 1 shows the reward on an active button. Any other state shows the reward on a
		// third button sprite.
		if (friend.userid == "me") {
			buttonSprite.spriteName = "zb-71a";
			stateSprite.gameObject.SetActive (true);
			stateSprite.spriteName = "zb-73a";
			rewardLabel.gameObject.SetActive (false);
		} else if (GlobalGameDate.FlashSelectMyFriendState [checkfriendindex] == 2) {
			buttonSprite.spriteName = "zb-71a";
			stateSprite.gameObject.SetActive (true);
			stateSprite.spriteName = "zb-72a";
			rewardLabel.gameObject.SetActive (false);
		} else if (GlobalGameDate.FlashSelectMyFriendState [checkfriendindex] == 1) {
			buttonSprite.spriteName = "zb-50a";
			stateSprite.gameObject.SetActive (false);
			rewardLabel.gameObject.SetActive (true);
		} else {
			buttonSprite.spriteName = "zb-70a";
			stateSprite.gameObject.SetActive (false);
			rewardLabel.gameObject.SetActive (true);
		}
	}
	
	public void Init (MyFriends myfriend, int index, GameFlashRankControler act)
	{
		friend = myfriend;
		rankIndex = index;
		rankControler = act;
		
		nameLabel.text = myfriend.playername;
		headSprite.spriteName = "GameSet_Head" + myfriend.UserHead;
		scoreLabel.text = myfriend.flash.ToString ();
		// Same formula as the grant on click. If rewardSilverPer10000 were 50, a score of 34000
		// would give 50 * 3 = 150.
		rewardLabel.text = (GameFlashRankControler.rewardSilverPer10000 * (myfriend.flash / 10000)).ToString ();
		
		// The top three rows get a medal sprite, from zb-52a for index 0 up to zb-54a for index 2,
		// plus a tint. Lower rows hide the medal and leave rankColorSprite at whatever color it
		// already has.
		if (rankIndex < 3) {
			rankSprite.gameObject.SetActive (true);
			rankSprite.spriteName = "zb-" + (52 + rankIndex) + "a";
			rankColorSprite.gameObject.SetActive (true);
			switch (rankIndex) {
			
			case 0:
				rankColorSprite.color = new Color (254f / 255f, 241f / 255f, 25f / 255f);
				break;
			
			case 1:
				// 256/256 is 1, so second place is tinted white.
				rankColorSprite.color = new Color ((256f) / 256f, (256f) / 256f, (256f) / 256f);
				break;
			
			case 2:
				rankColorSprite.color = new Color (237f / 255f, 166f / 255f, 28f / 255f);
				break;
			}
		} else {
			rankSprite.gameObject.SetActive (false);
			rankColorSprite.gameObject.SetActive (true);
		}
		
		RefrashButton ();
	}
	
	void Update ()
	{
		
	}
	
	// Use this for initialization
	
	void Start ()
	{
		InitButton ();
	}
}
