/*
 * Runs the startup screen. On start it wires the buttons, hides the start button and at once
 * begins loading the "uiscene" scene in the background. StartLoad and LoadingLevel run side by
 * side: LoadingLevel holds the loaded scene back from activating, while StartLoad feeds a progress
 * bar from SetLoadingPercentage each frame. When the bar reaches 100, StartLoad sets isZuoBi to 5
 * and isLoadOver, and Update lets the scene activate 0.2 seconds later. Update also handles the
 * exit keys and the update and notice pop-ups.
 */
using UnityEngine;
using System.Collections;

public class GameMainMenuControler : MonoBehaviour
{

	
	public UIEventListener StartButton;
	public UIEventListener moreButton;
	public UIEventListener aboutButton;
	public GameMusicAudioContronler myGameMusicAudioContronler;

	bool isStartInit;
	bool isOver;



    //启动按钮
	public UISprite InitButton;
	public GameObject QuitButton;
	/// <summary>
	/// Set by LoadingLevel and null until that coroutine runs, which SetLoadingPercentage checks
	/// before reading progress.
	/// </summary>
	AsyncOperation async;
	/// <summary>
	/// Stage counter shared by Start, StartLoad, GameAnimOver and Update: 5 means the bar is full
	/// and the scene should be activated, 6 means that has been done.
	/// </summary>
	private int isZuoBi = 0;
	public UIAnimationControler myLoadingAnimationControler;
	public UILabel myLoadingLabel;
	public UILabel myLblVersion;

	public static bool isShowUpdate;


	//分享相关
	int fenxiangCount = 0;
	int fenxiangNotOk = 0;
	bool isShowFenXiang = false;
	float addTimeCount = 0;

	//每日通知
	public static bool isShowNotice;
	bool isLoadOver;
	float quitCount = 0;
	int loadingPercent = 0;
	int fenxiangYuZhi;
	/// <summary>
	/// visualValue is the shown percent, which climbs by one per frame toward progressValue, the
	/// real load progress.
	/// </summary>
	int visualValue = 0;
	int progressValue = 0;
	int old_visualValue = 0;
	string[] tipsTexts = new string[]{"没有倍击时1万分，五倍倍击时5万分！", "连击能够获得更多能量哦！", "方块被冰黏住啦，需优先消除它！", "“步数限制”的关卡慢慢思考再下手。", "联网挑战，让全国玩家看到你的战绩。", "使用合适的道具得分会更高哦！"};
	int[] todayTime =new int[6];

	public static string lastLevelName = string.Empty;
	

	public static string LastLevelName = "InitMainMeun";
	public static string InitGameCGName = "InitGameCG";
	public static string LoadingName = "Loading";
	public static string uiscene = "uiscene";
	public static string GameRunName = "GameRun";

	public static string myGameDateSaveNoticeName = "SaveNotice";
	public static string myGameDateSaveNoticeTodayName = "SaveNoticeToday";


	// Use this for initialization
	void Awake ()
	{
		GameTalkingData.getInstance ().OnStart ();
		
		StartCoroutine (Server_Player.Get_MyIP(this));//获取IP
	}

    IEnumerator Start()
    {
		StartButton.onClick = InitGameOnClick;
		if (moreButton != null)
		{
			moreButton.onClick = MoreGameOnClick;
			moreButton.gameObject.SetActive(false);
		}

		if (aboutButton != null)
		{
			aboutButton.onClick = AboutGameOnClick;
			aboutButton.gameObject.SetActive(false);
		}

		InitStart();// 开始初始化

        myLoadingAnimationControler.gameObject.SetActive(false);
        myLblVersion.gameObject.SetActive(true);

        StartButton.gameObject.SetActive(false);

		yield return new WaitForEndOfFrame();

		fenxiangYuZhi = 1;
		isZuoBi = 1;

		StartButton.gameObject.SetActive(false);

		if (MiPayControler.ChoosePayType == 4)
		{
			if (moreButton != null)
			{
				moreButton.gameObject.SetActive(true);
			}
			if (aboutButton != null)
			{
				aboutButton.gameObject.SetActive(true);
			}

		}
		GameGUIControler.isShowUI = true;
		// Starts loading with no click from the player; the start button stays hidden.
		InitGameOnClick(null);
			
		yield break;



	}


	

	public void InitStart()
	{
		isStartInit = false;
		
		if (GlobalGameDate.eoa)
		{
			myGameMusicAudioContronler.mBGMusic.Play();
		}
	}
	void InitGameOnClick(GameObject obj)
	{
		// StartLoad runs first and on its first frame async is still null, so the bar stays at 0
		// until LoadingLevel has created the operation.
		StartCoroutine(StartLoad());
		
		lastLevelName = "uiscene";

		StartCoroutine(LoadingLevel());

	}
	void MoreGameOnClick(GameObject obj)
	{
		MiPayControler.instence.MoreGame();
	}

	void AboutGameOnClick(GameObject obj)
	{
		// Opens the about panel only while the start button is shown and clickable; this menu's
		// clicks are turned off and the panel gets this object as parentObject.
		if (StartButton.gameObject.activeSelf && CTools.GetCanOnClick(StartButton))
		{
			CTools.SetButtonCanOnClick(this.gameObject, false);
			GameObject emptyGo = CreateGUIPrefab("GameAbout");
			GameAboutControler myGameAboutControler = emptyGo.GetComponent<GameAboutControler>();
			myGameAboutControler.parentObject = this.gameObject;

			
		}
	}

	public IEnumerator InitServer()
	{
		// Counts launches under the "SaveNotice" key; Update shows the notice only when this count
		// is above 1.
		if (PlayerPrefsX.HasKey(myGameDateSaveNoticeName))
		{
			fenxiangCount = PlayerPrefsX.GetInt(myGameDateSaveNoticeName);
		}
		fenxiangCount++;

		PlayerPrefsX.SetInt(myGameDateSaveNoticeName, fenxiangCount);

		bool isSameToday = false;
		if (PlayerPrefsX.HasKey(myGameDateSaveNoticeTodayName))
		{
		todayTime = PlayerPrefsX.GetIntArray(myGameDateSaveNoticeTodayName);
		        
			isSameToday = CTools.CompareTimeDay(todayTime,System.DateTime.Now);
		}

		yield return new WaitForEndOfFrame();
		StartCoroutine(Server_Player.CheckGameUpdate ());
		GlobalGameDate.ReadPlayerId ();
		
		yield break;
	}

	IEnumerator StartLoad()
	{
		isLoadOver = false;
		StartButton.gameObject.SetActive(false);
		myGameMusicAudioContronler.mBGMusic.Pause();
		
		myLoadingAnimationControler.gameObject.SetActive(true);
		myLoadingAnimationControler.SetLengthFengmian(0);
		
		// Ends only when the shown percent reaches 100, which takes at least 100 frames because it
		// rises by one per frame; only values 1 to 99 move the bar.
		while (loadingPercent < 100)
		{
			SetLoadingPercentage();
			if (loadingPercent > 0 && loadingPercent <= 99)
			{
				myLoadingAnimationControler.SetLengthFengmian(loadingPercent);
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		
		// Hands over to Update, which activates the held scene.
		isZuoBi = 5;
		isLoadOver = true;

		
	}
	/// <param name="name">预制体名</param>
	public  GameObject CreateGUIPrefab(string name)
	{
		// The copy is placed under this object's parent at local z 1100 with unit scale.
		GameObject myGameObject = Instantiate(ResourcesManager.instance.GetObj(name)) as GameObject;  
		myGameObject.name = name;
		myGameObject.transform.parent = this.transform.parent;
		myGameObject.transform.localPosition = CTools.getVector3(0,0,1100);
		myGameObject.transform.localScale = Vector3.one;
		
		return myGameObject;
	}


	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
		{
			MiPayControler.instence.GameSureExit();
		}


		if (StartButton.gameObject.activeSelf && isShowUpdate && CTools.GetCanOnClick(StartButton))
		{
			isShowUpdate = false;
			CTools.SetButtonCanOnClick(this.gameObject, false);
			GameObject emptyGo = CreateGUIPrefab("GameUpdate");
			GameUpdateControler myGameUpdateControler = emptyGo.GetComponent<GameUpdateControler>();
			myGameUpdateControler.popBtn = this.gameObject;
		
			
		}


		// The notice opens once per run (isShowFenXiang), after isShowNotice has been set for 0.5
		// seconds and only while the start button is shown and clickable; it then stores the
		// current time under "SaveNoticeToday".
		if (!isShowFenXiang && isShowNotice)
		{
				addTimeCount = addTimeCount + Time.deltaTime;

			if (addTimeCount >= 0.5f)
			{
				if (fenxiangCount > 1 && StartButton.gameObject.activeSelf && CTools.GetCanOnClick(StartButton))
				{
					isShowFenXiang = true;
					
					CTools.SetButtonCanOnClick(this.gameObject, false);
					GameObject emptyGo = CreateGUIPrefab("GameNotice");
					GameNoticeControler myGameNoticeControler = emptyGo.GetComponent<GameNoticeControler>();
					myGameNoticeControler.obj = this.gameObject;



					// 重新赋值当前时间
					PlayerPrefsX.SetIntArray(myGameDateSaveNoticeTodayName, CTools.GetTime(todayTime, System.DateTime.Now));
				}
			}
		}

		if (!isLoadOver)
		{
			return;

		}
		if (isZuoBi == 5)
		{

			quitCount = quitCount + Time.deltaTime;

			// Waits 0.2 seconds after the bar fills, pins it at 99 and lets the scene activate;
			// setting isZuoBi to 6 makes this happen once.
			if (quitCount > 0.2f)
			{
				myLoadingAnimationControler.SetLengthFengmian(99);

				async.allowSceneActivation = true;
				isZuoBi = 6;
			}

		}


	}



	void GameAnimOver(GameObject go)
	{
		// Acts only at isZuoBi 2: shows the loading label, plays the press animation and moves the
		// stage to 3.
		if (isZuoBi == 2)
		{
			myLoadingLabel.gameObject.SetActive(true);
			myLoadingAnimationControler.SetAnimPress (myLoadingAnimationControler.presAnim);
			
			isZuoBi = 3;


		}
	}
	void SetLoadingPercentage()
	{
		
		old_visualValue = visualValue;
		if (async != null)
		{
			// With allowSceneActivation off, progress stops at 0.9, so 0.9 or more counts as 100.
			// Example: progress 0.45 gives progressValue 45, and a shown value of 10 becomes 11
			// this frame.
			if (async.progress < 0.9f)
			{
				progressValue = (int)(async.progress * 100);
				
			}
			else
			{
				progressValue = 100;
			}
			
			if (visualValue < progressValue)
			{
				visualValue++;
			}
		}

		// visualValue never falls, so loadingPercent ends up as the new visualValue.
		if (old_visualValue < visualValue)
		{
			old_visualValue = visualValue;
		}
		
		loadingPercent = old_visualValue;

      
	} 
	IEnumerator LoadingLevel()
	{
		
		async = Application.LoadLevelAsync(lastLevelName);
		// Keeps the loaded scene from switching in until Update sets this back to true.
		async.allowSceneActivation = false;
		
		yield return async;
		Debug.Log("Loading complete");
	}

}
