/*
 * Runs the in-game pause panel. Close resumes play, exit goes to the load screen, restart asks for
 * confirmation, and two buttons toggle the music and sound-effect flags in GlobalGameDate. Each
 * button only records a choice in Index and sets the Animator's State to 1; the chosen action runs
 * later in Close, which then destroys the panel after the frame. While GlobalGameDate.OpenAction
 * is set the buttons are blocked, and a tutorial advances GlobalGameDate.enx from 162 through 165,
 * 170 and 175 to 180 via StartAnimOver, touch release and LateUpdate.
 */
using UnityEngine;
using System.Collections;

public class GamePauseControler : MonoBehaviour {
	public UIEventListener CloseButton;//关闭
	public UIEventListener ExitButton;//退出
	public UIEventListener ContinueButton;//重新开始
	public UIEventListener MusicButton;//音乐
	public UIEventListener EffectButton;//音效

	public GameObject ResultPrefab;

	public UISprite MusicOnSprite;
	public UISprite EffectOnSprite;

	public GameRunControler mGameRunControler;
	private GameGUIControler GameGUI;
	private Animator anim;
	/// <summary>
	/// Pending action for Close: 0 resumes, 1 exits to loading and 2 restarts. It is set by the
	/// buttons and by the confirm dialog.
	/// </summary>
	private int Index=0;
	/// <summary>
	/// Tutorial overlay created in StartAnimOver when the tutorial step is 162.
	/// </summary>
	private GameTileTeachControler JixuTeachClose;
	private GameObject ZhongTingTrans;
	/// <summary>
	/// Holds the restart choice while the confirm dialog is open; it is copied into Index on OK and
	/// reset to 0 on either answer.
	/// </summary>
	private int ExitIndex;
	void InitAwake()
	{
		GameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler> ();
		anim = gameObject.GetComponent<Animator>();
		CloseButton.onClick = ExitOnClick;
		ExitButton.onClick = BackOnClick;
		ContinueButton.onClick = ReStartOnClick;

		MusicButton.onClick = MusicOnClick;
		EffectButton.onClick = EffectOnClick;
		InitStart();
	}
	public void InitStart()
	{
		Index = 0;
		MusicControl ();
		if (GameGUI != null)
		{
			GameGUI.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeCoin);
		}
	}
	private void MusicControl()
	{
		// The 'on' sprites are shown when their flag is false and hidden when it is true, and they
		// are refreshed after every toggle.
		if (GlobalGameDate.eoa == true) {
			MusicOnSprite.gameObject.SetActive(false);
		}
		else
		{
			MusicOnSprite.gameObject.SetActive(true);			
		}
		if (GlobalGameDate.isEffectMusic == true) {
			EffectOnSprite.gameObject.SetActive(false);
		}
		else
		{
			EffectOnSprite.gameObject.SetActive(true);			
		}
	}
	private void GameTeachExit()
	{
		// Polled every LateUpdate. At step 165, once the overlay's GetMove is false, it shows the
		// text and pointer and moves to 170. At 175 with teach type 0 it sets the step to 180,
		// clears OpenAction so the buttons work again, removes the overlay and takes the resume
		// path.
		if (GlobalGameDate.eor == -1 && GlobalGameDate.enx == 165 && !JixuTeachClose.GetMove() && GlobalGameDate.eny == -1) {
			GlobalGameDate.enx = 170;
					JixuTeachClose.bgText0.gameObject.SetActive(true);
					JixuTeachClose.mp.gameObject.SetActive(true);
		} else if (GlobalGameDate.eor == -1 && GlobalGameDate.enx == 175 && JixuTeachClose.GetTeachType() == 0 && GlobalGameDate.eny == -1) {
			GlobalGameDate.enx = 180;
			GlobalGameDate.OpenAction = false;
			Destroy(JixuTeachClose.gameObject);
			ExitOnClick(null);
		}
	}

	void QuitGame()
	{
		// Back or Menu keys act like the close button, but only when CTools.GetCanOnClick allows
		// the close button.
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)) {
			if(CTools.GetCanOnClick(CloseButton))
			{
				ExitOnClick(null);		
			}
		}

		TouchMove ();
	}
	void TouchMove()
	{
		// Any ended or cancelled touch advances the tutorial through PressMove; other phases do
		// nothing.
		foreach(Touch var in Input.touches)
		{
			switch(var.phase)
			{
			case TouchPhase.Began:
				break;
			case TouchPhase.Moved:
				break;
			case TouchPhase.Stationary:
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				PressMove();
				break;
			}
			
		}
	}
	private void PressMove()
	{
		// Only acts at tutorial step 170: it moves to 175 and hides the overlay and its pointer.
		if (GlobalGameDate.eor == -1 && GlobalGameDate.enx == 170 && GlobalGameDate.eny == -1) {
			GlobalGameDate.enx = 175;
			JixuTeachClose.bgText0.setPressState1();
			JixuTeachClose.SetTeachDisAppear ();
			JixuTeachClose.mp.gameObject.SetActive(false);		
		}
	}
	private void ExitOnClick (GameObject obj)
	{
		// While OpenAction is set, the button only returns a pressed tutorial pointer to its
		// normal state. The same guard opens BackOnClick and ReStartOnClick.
		if (GlobalGameDate.OpenAction) {
			if(JixuTeachClose != null && JixuTeachClose.mp.mCurState == JixuTeachClose.mp.mPressState)
			{
				JixuTeachClose.mp.setNormalState1();
			}
			return;
		}
		Index=0;
		anim.SetInteger("State",1);
	}

	private void BackOnClick (GameObject obj)
	{
		if (GlobalGameDate.OpenAction) {
			if(JixuTeachClose != null && JixuTeachClose.mp.mCurState == JixuTeachClose.mp.mPressState)
			{
				JixuTeachClose.mp.setNormalState1();
			}
			return;
		}
		Index=1;
		anim.SetInteger("State",1);
	}
	
	private void ReStartOnClick (GameObject obj)
	{
		if (GlobalGameDate.OpenAction) {
			if(JixuTeachClose != null && JixuTeachClose.mp.mCurState == JixuTeachClose.mp.mPressState)
			{
				JixuTeachClose.mp.setNormalState1();
			}
			return;
		}
		// Restart is not applied directly. ExitIndex holds 2 until the dialog answers through the
		// two methods whose names are passed to UI_SureBuy.
		ExitIndex = 2;
		GameGUI.UI_SureBuy (gameObject, 65, "重新开始后，本关道具将消耗掉。不可退回哦~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
	}
	
	private void MusicOnClick (GameObject obj)
	{
		if(GlobalGameDate.eoa)
		{
			GlobalGameDate.eoa = false;
			GameGUI.mGameMusicAudioContronler.BGMusicPause();
		}
		else
		{
			GlobalGameDate.eoa = true;
			// Checks run in order when music is turned back on: mRoleStatic 2 first, then TestGame
			// 1, then eos 0 with a set of three tracks, else track 1.
			if(GameRunControler.mRoleStatic == 2)
			{
				GameGUI.mGameMusicAudioContronler.BGMusicPlay(2);
			}
			else if(GlobalGameDate.TestGame == 1)
			{
				GameGUI.mGameMusicAudioContronler.BGMusicPlay(4);
			}
			else if(GlobalGameDate.eos == 0)
			{
				GameGUI.mGameMusicAudioContronler.SetArrayBGMusicPlay(5,6,11);
			}
			else
			{
				GameGUI.mGameMusicAudioContronler.BGMusicPlay(1);
			}
		}
		MusicControl ();
	}
	private void EffectOnClick (GameObject obj)
	{
		if(GlobalGameDate.isEffectMusic)
		{
			GlobalGameDate.isEffectMusic = false;
		}
		else
		{
			GlobalGameDate.isEffectMusic = true;			
		}
		// The new flag is passed to NGUITools.SetSoundOpen before the sprites are refreshed.
		NGUITools.SetSoundOpen(GlobalGameDate.isEffectMusic);

		MusicControl ();
	}
	private void TouchSetOnClick(GameObject obj)
	{
	}
	public  void StartAnimOver(GameObject obj)
	{
		// At step 162 it creates GUI prefab 98 as the overlay, advances to 165 and starts the
		// overlay's two sprite movements.
		if (GlobalGameDate.eor == -1 && GlobalGameDate.enx == 162 && GlobalGameDate.eny == -1) {
			GameObject tempObj = GameGUI.CreateGUIPrefabNoInList (98);			
			JixuTeachClose = tempObj.GetComponent<GameTileTeachControler>();
			GlobalGameDate.enx = 165;
			JixuTeachClose.SetMoveUISprite(CTools.getVector3(0,700,0),CTools.getVector3(0,-700,0),1500,CTools.getVector3(0,-116,0),CTools.getVector3(0,-233,0),1500);
		}
	}
	private void UI_SureDialog_ResultOK()
	{
		// Both answers re-enable this panel's box collider. OK copies ExitIndex into Index and
		// starts the closing animation, so Close then restarts.
		CTools.SetBoxCollider(gameObject,true);
		Index = ExitIndex;
		anim.SetInteger("State",1);
		ExitIndex = 0;
	}
	
	private void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(gameObject,true);
		ExitIndex = 0;
	}
	public void Close(GameObject obj)
	{

		// Index 1 exits: CheckGameExit runs, then LoadGame with type 2 when eos is 1 and type 1
		// otherwise.
		if(Index==1)
		{
			mGameRunControler.CheckGameExit();
			if(GlobalGameDate.eos==1)
			{
				StartCoroutine( LoadGame(2));
			}
			else
			{
				StartCoroutine( LoadGame(1));
			}
			// Quit events are sent only when Gold or Silver is at or below a limit scaled by
			// WeeklyType+1. For example, WeeklyType 0 gives 1000 gold or 250000 silver, and
			// WeeklyType 1 gives 2000 or 500000. The first matching mode wins, so eos 0 is checked
			// before eot.
			if (GlobalGameDate.Gold <= 1000 *(GlobalGameDate.WeeklyType+1) || GlobalGameDate.Silver <= 250000 *(GlobalGameDate.WeeklyType+1)) {
						if (GlobalGameDate.eos == 0) {
								GameTalkingData.getInstance ().OnFailed ("第" + GlobalGameDate.eor + "关", "中途退出");
						} else if (GlobalGameDate.eot > 0) {
								GameTalkingData.getInstance ().OnFailed ("宝石周赛", "中途退出");
						} else if (GlobalGameDate.eos == 1) {
								GameTalkingData.getInstance ().OnFailed ("闪电战", "中途退出");
						} else if (GlobalGameDate.eos == 2) {
								GameTalkingData.getInstance ().OnFailed ("经典俄罗斯", "中途退出");
						} else if (GlobalGameDate.eos == 3) {
								GameTalkingData.getInstance ().OnFailed ("超速俄罗斯", "中途退出");
						}
				}
		}
		else if(Index==2)
		{
			// Index 2 restarts with the same limits and a restart reason. For eos 1 it reloads
			// through LoadGame(2); other modes destroy and rebuild level eor in place.
			if(GlobalGameDate.Gold <= 1000 *(GlobalGameDate.WeeklyType+1) || GlobalGameDate.Silver <= 250000 *(GlobalGameDate.WeeklyType+1))
			{
				if(GlobalGameDate.eos==0)
				{
					GameTalkingData.getInstance().OnFailed("第"+GlobalGameDate.eor+"关", "暂停重新开始");
				}
				else if(GlobalGameDate.eot > 0)
				{
					GameTalkingData.getInstance().OnFailed("宝石周赛", "暂停重新开始");
				}
				else if(GlobalGameDate.eos==1)
				{
					GameTalkingData.getInstance().OnFailed("闪电战", "暂停重新开始");
				}
				else if(GlobalGameDate.eos==2)
				{
					GameTalkingData.getInstance().OnFailed("经典俄罗斯", "暂停重新开始");
				}
				else if(GlobalGameDate.eos==3)
				{
					GameTalkingData.getInstance().OnFailed("超速俄罗斯", "暂停重新开始");
				}
			}
			mGameRunControler.CheckGameExit();
			if(GlobalGameDate.eos==1)
			{
				StartCoroutine( LoadGame(2));
			}
			else
			{
				mGameRunControler.DestroyLevel(GlobalGameDate.eor);
				mGameRunControler.SetNewLevel(GlobalGameDate.eor,1);
			}
		}
		else
		{
			// Any other Index, including 0 from the close button, resumes the game.
			mGameRunControler.GameRusume();
		}
		StartCoroutine("CloseGameObject");
	}
	IEnumerator LoadGame (int Index)
	{
		// After the frame ends, it cancels game over, marks loading, stores Index as
		// LoadGuanKaType, shows the load screen and creates ResultPrefab under GameGUI.GUIParent.
		yield return new WaitForEndOfFrame ();
		
		mGameRunControler.GameOverCancel(null);
		GameGUIControler.bIsLoad=true;
		GameLoadGameRun.LoadGuanKaType = Index;
		GameGUI.ShowGameLoad ();
		CTools.CreatObj (ResultPrefab, 0, 0, 1100f, GameGUI.GUIParent);
	}
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame ();
		Destroy (gameObject);
	}
	void Start () {
		InitAwake ();
	}
	void LateUpdate ()
	{
		GameTeachExit ();
	}
	// Update is called once per frame
	void Update () {
		QuitGame ();
	}
}
