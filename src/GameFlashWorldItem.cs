using UnityEngine;

/// <summary>
/// One world ranking row with rank, player, score and grade.
/// </summary>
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
		
		if (addButton != null) {
			addButton.aud = new UIEventListener.VoidDelegate (ButtonOnClick);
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
		
		// The first three ranks use medal sprites; later ranks show the number rankIndex + 1, so
		// index 3 shows 4.
		if (rankIndex < 3) {
			rankSprite.gameObject.SetActive (true);
			rankNumber.gameObject.SetActive (false);
			rankSprite.hmq = "zb-" + (52 + rankIndex) + "a";
		} else {
			rankSprite.gameObject.SetActive (false);
			rankNumber.gameObject.SetActive (true);
			rankNumber.SetNumber (rankIndex + 1);
		}
		
		headSprite.hmq = "GameSet_Head" + friend.ࡕ;
		
		nameLabel.hlc = friend.exz;
		
		scoreNumber.SetNumber (friend.eyb);
		int checkIndex = GameFlashWorldRankSelectControler.CheckSelectMyFriend (friend.ࡿ);
		
		selfSprite.gameObject.SetActive (false);
		// The row matching GlobalGameDate.ࢬ is marked as the player's own with a different
		// background.
		if (friend.ࡿ.Equals ((string)GlobalGameDate.ࢬ)) {
			selfSprite.gameObject.SetActive (true);
			backgroundSprite.hmq = "phb-1a";
		} else {
			backgroundSprite.hmq = "phb-2a";
		}
		
		// The grade index selects the grade sprite from bzz; grade 0 shows no name sprite.
		int levelcunt = GameFlashRankControler.CheckFriendLevelNum (friend.eyb);
		levelSprite.hmq = GameFlashRankControler.bzz [levelcunt];
		
		if (levelcunt > 0) {
			// Grade names count down from dw-47a: grade 1 is dw-47a, grade 3 is dw-45a.
			levelNameSprite.hmq = "dw-" + (47 - levelcunt + 1) + "a";
		} else {
			levelNameSprite.hmq = string.Empty;
		}
	}
	

	
	void ButtonOnClick (GameObject obj)
	{
		
		
		GameObject tmpObj = guiControler.ShowGameAddFriend ();

		// The ranking screen stops taking clicks while the add-friend dialog is open; ࡢ points the
		// dialog back to it.
		CTools.SetButtonCanOnClick (rankControler.gameObject, false);

		GameAddFriendControler tmpCanvas = tmpObj.GetComponent<GameAddFriendControler> ();
		
		tmpCanvas.ࡥ = null;
		tmpCanvas.ࡰ = null;
		tmpCanvas.ࢯ = null;
		tmpCanvas.ࡢ = rankControler.gameObject;
	}
	
	void Update ()
	{
		
	}
	
	void Start ()
	{
		InitButton ();
	}
}
