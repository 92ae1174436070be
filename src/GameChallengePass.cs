/*
 * Shows the level-clear panel: on start it clears the counters, sends the run's totals to the
 * server as an SQL update and plays a coin sound. When the opening animation ends, StartAnimOver
 * counts up the score and rewards. Leaving by click, Escape or Home runs SaveData, which moves the
 * pending rewards held in GameWinControler's static fields into GlobalGameDate and zeroes them,
 * then saves. The panel then loads the next scene and destroys itself one frame later.
 * StartAnimOver and SaveData both read those static reward fields, so the display has to happen
 * before the save clears them.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameChallengePass : MonoBehaviour
{
	private const int CloseStart = 0;
	private const int CloseRestart = 1;
	private const int OnClickOnce = 2;
	private const int OnClickDouble = 3;
	private const int OnClickcancel = 4;
	public int IsClick;
	public UIEventListener Listener_Cancel;
	public UIEventListener Listener_Once;
	public GameObject _RankingBut;
	public UIAnimationButton AchievementButton;
	public NumberShow[] _NumberShow;
	public NumberShow GetCupNumber;
	public GameRunControler GameRun;
	static public bool achievement;
	private GameGUIControler GameGUI;//加载GUI贴图
	private Animator Anim;
	private int CloseState;
	private int AnimState;
	private bool isFrist;


	//--------------**程序的开始**-----------------
	void Start ()
	{
		GameGUI = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		Anim = GetComponent<Animator> ();
		Listener_Once.onClick = ExitOnClick;
		Listener_Cancel.onClick = ExitOnClick;

		InitStart ();
	}
	
	public void InitStart ()
	{
		CloseState = 0;
		AnimState = 0;
		isFrist = false;

		// The achievement button stays hidden until StartAnimOver finds the achievement flag set.
		AchievementButton.gameObject.SetActive (false);
		
		
		for (int i=0; i<_NumberShow.Length; i++) { 
			
			// Each counter is reset to zero and hidden, so nothing shows before the opening
			// animation finishes.
			_NumberShow [i].lenghtNum = 0;
			_NumberShow [i].Init ();
			_NumberShow[i].gameObject.SetActive(false);
		}		
	
		// The score is sent divided by 10000, and the player ID goes through EscapeSql before it
		// is put between single quotes.
		string ssql ="update pro set Count_Score = "+ GlobalGameDate._ScoreNum/10000+",Count_Line = " + GlobalGameDate._RemovalNum + 
					 ",Count_Combo = " + GlobalGameDate.Count_Combo + 
					",GameTime = " + (int)GlobalGameDate._GameRunTime + ",sliver = "
					 + GlobalGameDate.mTotalUpgrADE + ",coins = " + GlobalGameDate.TempGold + ",demond = " + GlobalGameDate._DemindNum
					 + ",winCount = " + GlobalGameDate._VictoryCount + " where UserID ='" + EscapeSql ((string)GlobalGameDate.PlayerID) + "'";
		
		StartCoroutine (Server_Player.UpdateGameDate (ssql));



		//播放过关音效
		if (GameGUI != null) {
			GameGUI.mGameMusicAudioContronler.PlayEffectSound (GameMusicAudioContronler.mSeCoin);		
		}

	}

	/// <summary>
	/// Doubles every single quote so the value stays inside its quoted literal, e.g. a'b becomes
	/// a''b; null is returned as null.
	/// </summary>
	private static string EscapeSql (string value)
	{
		if (value == null) {
			return null;
		}
		return value.Replace ("'", "''");
	}
	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home)) {//判断普通行为
			// Escape or Home exits only when CTools reports that Listener_Once can be clicked.
			if (CTools.GetCanOnClick (Listener_Once)) {//判断按键是否符合
				ExitOnClick (null);
			}
		}
	}

	private void ExitOnClick (GameObject game)
	{
		// Clicks are ignored while AnimState is non-zero.
		if (AnimState != 0) {
			return;
		}
		// Both buttons and the key path set CloseState to 1, so Close takes the LoadGame branch.
		CloseState = 1;//重新游戏
		Close (null);

	}
	
	//--------------**开关子类界面 开始动画结束事件**-----------------

	private IEnumerator LoadGame ()
	{
		// Waits for the end of the frame, then ends the game run, flags loading, sets load type 2,
		// shows the loading screen and spawns _RankingBut under GUIParent.
		yield return new WaitForEndOfFrame ();
		GameRun.GameOverCancel (null);
		GameGUIControler.bIsLoad = true;
		GameLoadGameRun.LoadGuanKaType=2;
		GameGUI.ShowGameLoad ();
		CTools.CreatObj (_RankingBut, 0f, 0f, 1100f, GameGUI.GUIParent);
		
		
	}



	public void StartAnimOver (GameObject game)
	{
		//成就完成够显示按钮
		if (achievement) {
			achievement=false;
			AchievementButton.gameObject.SetActive(true);
			AchievementButton.setPressState();
		}
	


		for (int i=0; i<_NumberShow.Length; i++) {
			_NumberShow [i].gameObject.SetActive ( true );
		}
		
		// Both reward values are split into a pet part and a base part. The pet index is ࡼ minus
		// 1, so ࡼ must be at least 1. For example, with coin_add 100 and a call result of 0.2,
		// ExpNum is 20 and ExpAddNum is 80.
		int ExpNum = (int)((int)GameWinControler.coin_add * GamePetsControler.GetPetsCurLevelAddPro (1, (int)GlobalGameDate.ࡼ - 1, 1, (int)GlobalGameDate.PetsLevel [(int)GlobalGameDate.ࡼ - 1]));
		int SilverNum = (int)((int)GameWinControler.silver_add * GamePetsControler.GetPetsCurLevelAddPro (1, (int)GlobalGameDate.ࡼ - 1, 0, (int)GlobalGameDate.PetsLevel [(int)GlobalGameDate.ࡼ - 1]));
		
		int ExpAddNum = (int)GameWinControler.coin_add - ExpNum;
		int SilverAddNum = (int)GameWinControler.silver_add - SilverNum;
		
		// Slot 0 shows the score, slots 1 and 2 the base silver and exp, and slots 3 and 4 the pet
		// parts.
		_NumberShow [0].SetSlowAdd ((int)GameRun.gameManager.showScore);
		_NumberShow [1].SetSlowAdd (SilverAddNum);
		_NumberShow [2].SetSlowAdd (ExpAddNum);
		_NumberShow [3].SetSlowAdd (SilverNum);
		_NumberShow [4].SetSlowAdd (ExpNum);
		
		GameGUI.mGameMusicAudioContronler.PlayEffectSound (GameMusicAudioContronler.mSeClickBarPhone);
		
		if(isFirstGameOver){
			isFirstGameOver=false;
		}
	}

	static public bool isFirstGameOver;
	
	//--------------**保存数据**-----------------
	private void SaveData ()
	{
		if (GameWinControler.silver_add > 0) {
			int getSilverNum = GameWinControler.silver_add;
			GlobalGameDate.Silver += GameWinControler.silver_add;
			GlobalGameDate.mTotalUpgrADE += GameWinControler.silver_add;
			// Each pending reward is zeroed after it is added, so a second SaveData call adds
			// nothing.
			GameWinControler.silver_add = 0;
			
			// The event is logged only while gold or silver is at or below a limit scaled by
			// WeeklyType+1, e.g. 1000 gold or 250000 silver when WeeklyType is 0.
			if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1)) {
				GameTalkingData.getInstance ().OnEvent ("GetSilver", "SilverNum", getSilverNum, "SilverType", "过关获得");
			}
		}
		
		if (GameWinControler.coin_add > 0) {//添加经验
			GlobalGameDate.curExPlayer += GameWinControler.coin_add;
			GameWinControler.coin_add = 0;
			
			// The loop lets one large gain pass several levels, and it ends only when SetLevel
			// changes the rank or the exp.
			while (GlobalGameDate.curExPlayer >= GlobalGameDate.GetMaxExp (GlobalGameDate._MyRank)) {
				GlobalGameDate.SetLevel ();
			}
		}//添加人物经验
		
		if (GameWinControler.ani_add > 0) {//添加宝石
			GlobalGameDate.ࡢ += GameWinControler.ani_add;
			// ࡢ is capped at 40.
			if (GlobalGameDate.ࡢ >= 40) {
				GlobalGameDate.ࡢ = 40;
			}
			GameWinControler.ani_add = 0;

		}
		
		if (GameWinControler.dintegral_add > 0) {
			GlobalGameDate._Cup +=GameWinControler.dintegral_add ;
			// The cup gain is also reported to TaskCount under id 15.
			GlobalGameDate.TaskCount (15, GameWinControler.dintegral_add);		
			GameWinControler.dintegral_add = 0;
		}

		
		GlobalGameDate.SaveGold ();
		GlobalGameDate.SaveLevel ();
		GlobalGameDate.SaveOnlineValue (GlobalGameDate.OnlineTime);
		
		StartCoroutine (Server_Player.UpdatePlayerDate ());


	}//**保存数据完毕**
	
	//--------------**关闭界面 按钮事件**-----------------
	public void Close (GameObject go)
	{
		// Rewards are saved before any branch, whichever way the panel closes. CloseState 2 moves
		// to a new level and any value other than 1 or 2 restarts.
		SaveData ();
		if (CloseState == 1) {
			StartCoroutine (LoadGame ());
		} else if (CloseState == 2) {
			GameRun.SetNewLevel (GlobalGameDate.eor, 2);
		}else {
			GameRun.GameOverReStart (null);
		}
		// Destruction waits until the end of the frame.
		StartCoroutine ("CloseGameObject");
		
	}//**关闭界面 按钮事件**
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame ();
		Destroy(this.gameObject);

	}
	
}//**--------------结束----------------**
