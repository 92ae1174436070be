/*
 * Runs the dialog for a locked map area: it shows the player's stars against the area's
 * requirement and up to three helping friends, then offers several ways out. Plain exit only
 * closes it. A full set of helpers, a gold payment or MiPayOK set Anim_State to 2 before Close,
 * and that state is what makes Close unlock the area's map button and clear the stored friend ids.
 * Sub-dialogs get this object and give input back through its named callbacks. Closing destroys
 * the object at the end of the frame.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using CoreUtils.Collections;
using SimpleJSON;
using LitJson;

public class GameLevelLockControler : MonoBehaviour
{
	public UIEventListener Key_ExitOnClick;
	public UIEventListener GetStars;
	public UIEventListener GetHelp;
	public UIEventListener OpenNow;

	public UILabel Star_Have;
	public UILabel Star_NeedText;

	public UISprite[] Headlog;
	public UILabel[] Name_Text;

	public UISprite LevelLockText;
	public GameMapControler mGameMapControler;

	public GameLockLevelControler mGameLockLevelControler;

	GameGUIControler mGameGUIControler;

	Animator mAnimator;

	/// <summary>
	/// 2 is also used here and marks an unlock; Close acts only on 2.
	/// </summary>
	int Anim_State ;//0 start,1 exit

	/// <summary>
	/// True only when all three friend slots resolve, which turns the help button into a direct
	/// unlock.
	/// </summary>
	bool Open_Friend;

	void Start()
	{
		mGameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		mAnimator = this.GetComponent<Animator>();

		Key_ExitOnClick.onClick = ExitOnClick;
		GetStars.onClick = GetStarsOnClick;
		GetHelp.onClick = GetHelpOnClick;
		OpenNow.onClick = OpenNowOnClick;

		InitStart();
	}

	/// <summary>
	/// Nothing is filled in unless mGameLockLevelControler is linked.
	/// </summary>
	public void InitStart()
	{
		Anim_State = 0;

		Open_Friend = false;

		if (mGameLockLevelControler != null) {
			if (mGameGUIControler != null) {
				mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound (GameMusicAudioContronler.mSeCoin);
			}
			// With jxsl 12 and needStar 30 the first label reads 12/30 and the second reports 18
			// more.
			Star_Have.text = GlobalGameDate.jxsl + "/" + mGameLockLevelControler.needStar;
			Star_NeedText.text = "还需" + (mGameLockLevelControler.needStar - GlobalGameDate.jxsl) + "颗星星解锁新关卡";

			int HaveCount = 0;

			// Three slots are read and Headlog and Name_Text are indexed the same way, so each
			// needs at least three entries; an empty or 0 id is an empty slot.
			for(int i = 0;i< 3;i++)
				if(string.IsNullOrEmpty(GlobalGameDate.jExsCommonFriends[i]) || GlobalGameDate.jExsCommonFriends[i].Equals("0"))
				{
					Headlog[i].gameObject.SetActive(false);
					Name_Text[i].text = "尚无帮助";
				}else
				{
					MyFriends mMyFriends = Server_Player.GetMyFriends(GlobalGameDate.jExsCommonFriends[i]);
					// An id that GetMyFriends cannot resolve leaves that slot as it was and is not
					// counted.
					if(mMyFriends != null)
					{
						HaveCount++;
						Headlog[i].gameObject.SetActive(true);
						Headlog[i].spriteName = "GameSet_Head" + mMyFriends.UserHead;
						Name_Text[i].text = mMyFriends.playername;
					}
				}

			if(HaveCount >= 3)
			{
				LevelLockText.spriteName = "LevelLock_14";
				Open_Friend = true;
			}else
			{
				LevelLockText.spriteName = "LevelLock_11";
				Open_Friend = false;
			}
		}
	}

	void Update ()
	{
		// Escape and Home act as the exit button only while CTools.GetCanOnClick reports it
		// clickable, so whatever disabled the button also blocks the keys.
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home)) {
			if(CTools.GetCanOnClick(Key_ExitOnClick))
				ExitOnClick(null);
		}
	}

	void ExitOnClick(GameObject mGameObject)
	{
		Anim_State = 1;
		Close (null);
	}

	/// <summary>
	/// Unity defers Destroy to the end of the frame, so the steps after it still run; the stored
	/// run level and map index are reset to 0 before the game-ready screen opens.
	/// </summary>
	public void ExitNow()
	{
		Anim_State = 2;
		Destroy(this.gameObject);

		GlobalGameDate.Store_RunGuanKa = 0;
		GlobalGameDate.Store_RunDataIndexMap = 0;
		
		GameObject mGameObject = mGameGUIControler.UI_GameReady();
		GameReadyControler mGameReadyControler = mGameObject.GetComponent<GameReadyControler>();
		mGameReadyControler.gameMapControler = mGameMapControler;
		mGameReadyControler.gameRunControler = null;
		mGameReadyControler.gameRoleShopStartScript = null;
		GameReadyControler.cls = 0;
		
		CTools.SetButtonCanOnClick(mGameMapControler.gameObject,false);
	}

	void GetStarsOnClick(GameObject mGameObject)
	{
		// Input is blocked until the opened dialog restores the collider on this object, which it
		// receives as LevelLock.
		CTools.SetBoxCollider (this.gameObject, false);
		GameObject mUI = mGameGUIControler.CreateGUIPrefab(48);
		GameGetFriendHelpControler mGameGetFriendHelpControler = mUI.GetComponent<GameGetFriendHelpControler>();
		// This opens prefab 48 with gfhind 2, where the help button uses prefab 46 with gfhind 1.
		mGameGetFriendHelpControler.gfhind = 2;
		mGameGetFriendHelpControler.LevelLock = this.gameObject;
	}

	//get help
	void GetHelpOnClick(GameObject mGameObject)
	{
		// With three helpers the area unlocks at once through a state-2 close; otherwise the
		// help-request dialog opens and input waits as above.
		if (Open_Friend) {
			Anim_State = 2;
			Close(null);
		} else {
			CTools.SetBoxCollider(this.gameObject,false);
			GameObject mUI = mGameGUIControler.CreateGUIPrefab(46);
			GameGetFriendHelpControler mGameGetFriendHelpControler = mUI.GetComponent<GameGetFriendHelpControler>();
			mGameGetFriendHelpControler.gfhind = 1;
			mGameGetFriendHelpControler.LevelLock = this.gameObject;
		}
	}

	
	/// <summary>
	/// State 2 makes Close release the area, and the collider comes back on in case a dialog had
	/// turned it off; the string is not read.
	/// </summary>
	void MiPayOK(string mString)
	{
		Debug.Log ("payCode4 解锁区域成功");
		Anim_State = 2;
		Close(null);
		
		CTools.SetBoxCollider(this.gameObject,true);
	}
	
	void MiPayFail(string mString)
	{
		CTools.SetBoxCollider(this.gameObject,true);
	}
	
	void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(this.gameObject,true);
	}
	
	void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(this.gameObject,true);
	}

	/// <summary>
	/// The free build only shows a notice whose OK and Cancel call back by handler name to restore
	/// the collider. Otherwise 40 gold unlocks at once: with 55 gold, 15 remain and are saved after
	/// the unlock. With less, buttons are disabled and the buy-gold screen opens.
	/// </summary>
	void OpenNowOnClick(GameObject mGameObject)
	{
		if(MiPayControler.isFree)
		{
			mGameGUIControler.UI_SureBuy(this.gameObject,28,"亲！此版本为免费体验版，暂不支持充值哦！",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
			return;
		}
		if (GlobalGameDate.Gold >= 40) {
			GlobalGameDate.Gold -= 40;
			
			MiPayOK (string.Empty);
			GlobalGameDate.SaveGold ();
		} else {

			CTools.SetButtonCanOnClick (this.gameObject, false);

			GameObject mUI = mGameGUIControler.CreateGUIPrefab (10);
			GameBuyGoldControler mGameBuyGoldControler = mUI.GetComponent<GameBuyGoldControler> ();
			mGameBuyGoldControler.m_ButtonExit = this.gameObject;
		}
	}

	public void StartAnimOver(GameObject mGameObject)
	{

	}
	
	/// <summary>
	/// The destroy starts first; the unlock also needs mGameLockLevelControler set, since state 2
	/// dereferences it.
	/// </summary>
	public void Close(GameObject mGameObject)
	{
		StartCoroutine("CloseGameObject");
		if(mGameMapControler != null)
		{
			mGameMapControler.InitSize();

			if(Anim_State == 2)
			{
				mGameLockLevelControler.mUIControler.SetIsLock(false);
				mGameLockLevelControler.mUIControler.setPressState();

				GlobalGameDate.ClearLevelLockFriendId();
			}
		}
	}
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		Destroy(this.gameObject);
	}
}
