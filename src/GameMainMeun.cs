/*
 * Drives the main menu after loading. Start finds the GameGUI controler, wires the level,
 * challenge, flash and show buttons, plays the menu music and fetches mail. Each click opens a
 * panel through that controler, usually turning this menu's clicks or colliders off first so the
 * panel can turn them back on. Update waits while the level button is not clickable, then gives a
 * first-time name and reward after one second, and afterwards keeps the sign-in and mail tips
 * current and opens the sign-in and month reward panels when their flags are set.
 */
using UnityEngine;

public class GameMainMeun : MonoBehaviour
{
	private const int SIGN_NONE = 0;
	private const int SIGN_SHOW = 1;
	private const int BUTTON_GOLD = 0;
	private const int BUTTON_REGISTRATION = 1;
	private const int BUTTON_LETTERS = 2;

	public UIEventListener LevelButton;
	public UIEventListener ChallengeButton;
	public UIEventListener FlashButton;
	public UIEventListener[] ShowButtons;
	public UILabel myMailCountLabel;
	public GameObject[] myTipsObjects;
	public GameObject myTeachPrefab;

	GameGUIControler myGameGUIControler;
	float showTimeCount;

	/// <summary>
	/// Static, so the automatic sign-in pop-up appears once per run of the app, not each time this
	/// menu is shown.
	/// </summary>
	static bool isShowSignIn = false;

	void Start()
	{
		myGameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		LevelButton.onClick = LevelOnClick;
		ChallengeButton.onClick = ChallengeOnClick;
		FlashButton.onClick = FlashOnClick;
		for (int i = 0; i < ShowButtons.Length; i++)
		{
			// All show buttons share one handler, which tells them apart by GameObject name.
			ShowButtons[i].onClick = ButtonShowClick;
		}

		if (myGameGUIControler != null)
		{
			myGameGUIControler.mGameMusicAudioContronler.BGMusicPlay(0);
		}
		myGameGUIControler.gameShowTopData.SetTopDataVisible(0, true);
		StartCoroutine(Server_Player.GetMails());
	}

	void ButtonShowClick(GameObject obj)
	{
		switch (obj.name)
		{
			case "GoldButton":
				myGameGUIControler.ShowGameGlodSliverShop(3);
				break;
			case "RegistrationButton":
				// Turns off this menu's clicks and gives the sign-in panel this object as
				// FreeRefreshBtn, with no map controler.
				CTools.SetButtonCanOnClick(this.gameObject, false);
				GameObject emptyGo = myGameGUIControler.ShowGameSignIn();
				GameSignInControler myGameSignInControler = emptyGo.GetComponent<GameSignInControler>();
				myGameSignInControler.mMapControler = null;
				myGameSignInControler.FreeRefreshBtn = this.gameObject;
				break;
			case "LettersButton":
				myGameGUIControler.gameShowTopData.SetTopDataVisible(0, false);
				myGameGUIControler.ShowGameMail();
				break;
		}
	}

	void LevelOnClick(GameObject obj)
	{
		GameTalkingData.getInstance().OnEvent("MainMeunOnClick", "ButtonIndex", "1");
		// currentLevel 0 is treated as a first play: the player goes straight into level 125, mode
		// 1, with the teaching prefab on top, and SaveTeach records it; otherwise the map opens at
		// page 0.
		if (GlobalGameDate.currentLevel == 0)
		{
			CTools.InitArray(ref GlobalGameDate.levelStarArray, 0);
			GlobalGameDate.currentLevel = 125;
			GlobalGameDate.gameMode = 1;
			GlobalGameDate.gameSubMode = 0;
			GlobalGameDate.selectLevel = 125;
			GlobalGameDate.levelStar = 3;
			GlobalGameDate.levelCount = 160;
			myGameGUIControler.gameShowTopData.SetTopDataVisible(0, false);
			myGameGUIControler.mGameMusicAudioContronler.BGMusicPause();
			GameLoadGameRun.LoadGuanKaType = 0;
			myGameGUIControler.ShowGameLoad();

			GameObject teachGo = CTools.CreatObj(myTeachPrefab, 0, 0, 1100, myGameGUIControler.GUIParent);
			UIAnimationButton[] animationButtons = teachGo.GetComponents<UIAnimationButton>();
			// The teaching prefab's animation buttons and particle handlers are given this
			// object's name as their target.
			for (int i = 0; i < animationButtons.Length; i++)
			{
				animationButtons[i].scriptName = this.gameObject.name;
			}
			ParticleOver[] particleOvers = teachGo.GetComponents<ParticleOver>();
			for (int i = 0; i < particleOvers.Length; i++)
			{
				particleOvers[i].objname = this.gameObject.name;
			}
			GlobalGameDate.SaveTeach();
		}
		else
		{
			GlobalGameDate.mapPage = 0;
			myGameGUIControler.ShowGameMap(true, true);
		}
	}

	void GameRunShowOK(GameObject obj)
	{
		Debug.Log("GameFlashRankControler GameRunShowOK");
	}

	void GameRunLoad(GameObject obj)
	{
		Debug.Log("GameFlashRankControler GameRunLoad");
	}

	void ChallengeOnClick(GameObject obj)
	{
		// Colliders stay off until the dialog calls UI_SureDialog_ResultOK or
		// UI_SureDialog_ResultCancel by name, both of which turn them back on.
		CTools.SetBoxCollider(this.gameObject, false);
		myGameGUIControler.UI_SureBuy(this.gameObject, 28, "竞技场将在近期开启，敬请期待~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
	}

	void FlashOnClick(GameObject obj)
	{
		GameTalkingData.getInstance().OnEvent("MainMeunOnClick", "ButtonIndex", "2");
		// A negative flashOpenLevel keeps the mode locked, so only a message is shown.
		if (GlobalGameDate.flashOpenLevel < 0)
		{
			CTools.SetBoxCollider(this.gameObject, false);
			myGameGUIControler.UI_SureBuy(this.gameObject, 28, "闪电战将在闯关模式第10关之后开启，加油哦~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
		}
		else
		{
			GameFlashRankControler.ࢢ = 0.5f;
			myGameGUIControler.ShowGameFlashRank(0);
		}
	}

	void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(this.gameObject, true);
	}

	void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(this.gameObject, true);
	}

	void Update()
	{
		// Nothing below runs, not even the one-second timer, while the level button can't be
		// clicked.
		if (!CTools.GetCanOnClick(LevelButton))
		{
			return;
		}

		// For the first second only the timer runs; at the one-second mark a player with no name
		// and no new-player reward gets a random name, saved at once, and the reward panel from
		// prefab 51.
		if (showTimeCount < 1f)
		{
			showTimeCount += Time.deltaTime;
			if (showTimeCount >= 1f && CTools.GetCanOnClick(LevelButton) && !GlobalGameDate.isGetNewPlayerReward && string.IsNullOrEmpty(GlobalGameDate.PlayerName))
			{
				myGameGUIControler.gameShowTopData.SetButtonCanOnClick(false);
				CTools.SetButtonCanOnClick(this.gameObject, false);
				GlobalGameDate.PlayerName = GlobalGameDate.getRandomName();
				GlobalGameDate.SavePlayer();
				GameObject emptyGo = myGameGUIControler.CreateGUIPrefab(51);
				GameGoodsLockOKControler myGameGoodsLockOKControler = emptyGo.GetComponent<GameGoodsLockOKControler>();
				myGameGoodsLockOKControler.Init(this.gameObject, 2, false, new int[]{10, 14}, new int[]{10, 600});
				myGameGoodsLockOKControler.GoodsDesc.text = "新手奖励";
			}
			return;
		}

		// Past the first second, each frame refreshes the sign-in and mail tips and may open the
		// sign-in or month reward panels, each of which turns this menu's clicks off first.
		if (GlobalGameDate.bIsSignInToday)
		{
			myTipsObjects[0].SetActive(true);
			if (!isShowSignIn && CTools.GetCanOnClick(LevelButton))
			{
				isShowSignIn = true;
				myGameGUIControler.gameShowTopData.SetButtonCanOnClick(false);
				CTools.SetButtonCanOnClick(this.gameObject, false);
				GameObject emptyGo = myGameGUIControler.ShowGameSignIn();
				GameSignInControler myGameSignInControler = emptyGo.GetComponent<GameSignInControler>();
				myGameSignInControler.mMapControler = null;
				myGameSignInControler.FreeRefreshBtn = this.gameObject;
			}
		}
		else
		{
			myTipsObjects[0].SetActive(false);
		}

		// Opens the month reward on any frame where mSignDate is above 0 and the menu is
		// clickable.
		if (GlobalGameDate.mSignDate > 0 && CTools.GetCanOnClick(LevelButton))
		{
			CTools.SetButtonCanOnClick(this.gameObject, false);
			GameBuyGiftControler.ShowMonthDayReward(this.gameObject, myGameGUIControler);
		}

		if (GlobalGameDate.mailCount > 0)
		{
			myMailCountLabel.text = GlobalGameDate.mailCount.ToString();
			myTipsObjects[1].SetActive(true);
		}
		else
		{
			myTipsObjects[1].SetActive(false);
		}

		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
		{
			MiPayControler.instence.GameSureExit();
		}
	}
}
