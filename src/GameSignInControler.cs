/*
 * Runs the daily sign-in panel. On Start it wires the exit and sign-in buttons and lays out the
 * seven-day reward row from GlobalGameDate.iSigninCount and bIsSignInToday. Pressing sign-in while
 * that flag is set starts UpdateSignIn, which posts the player's credentials, shows a waiting
 * dialog and polls an HTTPS helper. A reply of 1 calls SignIn, which grants the day's reward from
 * stGoodsInfo and saves it. After OpenStartAnimOver, Update lights the claimed days one by one,
 * and ExitHandle or Close destroys the panel at the end of the frame and re-enables the map and
 * top-bar buttons.
 */
using UnityEngine;
using System.Collections;
using System;
using WebStructManager;
using System.Collections.Generic;

public class GameSignInControler : MonoBehaviour 
{
	public UIEventListener ExitButton;
	public UIEventListener SignInButton;
	public UISprite[] GoodsInfo;
	public UIAnimationButton[] SignInButtonList;
	public UIAnimationButton SignInAnimButton;
	public GameMapControler	mMapControler;
	public GameObject	FreeRefreshBtn;
	private GameGUIControler	mGameGuiControler;
	private GameTileTeachControler	mTeachControler;
	public static bool	bIsInitGridOver = false;
	
	
	/// <summary>
	/// The 1-based day whose button mOpenStart lights next; 0 means the reveal is idle.
	/// </summary>
	private int	mOpenStartSeq;
	/// <summary>
	/// Seconds gathered since the last reveal step; a step fires once this passes 0.1.
	/// </summary>
	private float	mOpenStartTime;
	private Vector3	mStartPosition = Vector3.zero;
	//     [商品ID，数量]
	private int[,] stGoodsInfo = new int[7,2]{
		{ 10, 20 },
		{ 13, 58 },
		{ 14,8888 },
		{ 12,3 },
		{ 13,88 },
		{ 14,18888 },
		{ 13,188 },
		};
	public static bool	bIsSignInOpen = false;
	/**
	 * 初始化GUI
	 */
	private void mInitGUI()
	{
		// Needs a scene object named "GameGUI" carrying GameGUIControler, since every later dialog
		// and top-bar call goes through this controller.
		mGameGuiControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		
		ExitButton.onClick = ExitHandle;	
		SignInButton.onClick = ShowOnClick;
		// Runs after the listeners are wired so the reward row reflects the saved sign-in state
		// when the panel first shows.
		InitStart();
	}
	
	private   void  ShowOnClick( GameObject ptr ) 
	{
		int curDayOfyear = System.DateTime.Today.DayOfYear;
		
		// bIsSignInToday being true means today's reward can still be claimed: SignIn clears it
		// and a failed reply sets it again. When it is false, a press only closes the panel, and
		// only while the button is in its normal state.
		if (!GlobalGameDate.bIsSignInToday)
		{
			UIAnimationButton button = this.SignInButton.GetComponent<UIAnimationButton>();
			if ( button.isNormal() )
			{
				ExitHandle(null);
			}
			
			
		}
		else
		{
		    // Type 0 is the only type whose success grants a reward in the reply handler.
		    StartCoroutine(UpdateSignIn(0));	
		}
	}
	
		
		
	    /// <summary>
	    /// Sends the sign-in request and polls the helper every 0.1 s until isRun clears; type
	    /// 0 is the normal sign-in, and the reward is granted only when the reply parses to 1.
	    /// </summary>
	    private IEnumerator UpdateSignIn(int type)
		{
			// 等待服务器地址
			if( Application.internetReachability != NetworkReachability.NotReachable
				&& string.IsNullOrEmpty(Server_Player.URL)
				&& GameGUIControler.cntCheaterError == 1)
			{
				// Waits one second, once, only when the network is reachable, the server URL is
				// still empty and cntCheaterError equals 1, giving the address time to arrive.
				yield return new WaitForSeconds(1.0f);
			}
			if( string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
			{
				yield return 0;
			}
			WWWForm form = new WWWForm(); //post表单
			form.AddField( "UserID", (string)GlobalGameDate.PlayerID);
			form.AddField( "UserPassWord",(string)GlobalGameDate.loginPassWord);
			form.AddField( "Type", type.ToString());
			GameObject tmpGameObj ; 
			// The waiting dialog is kept so that both callbacks can hide and destroy it before
			// showing any result.
			tmpGameObj = mGameGuiControler.UI_SureBuy(this.gameObject,120,"签到中，请稍后。。。",-2, string.Empty,string.Empty );
			
			MyHttpsHelper httpsHelper = new MyHttpsHelper ();
			
			// The callbacks fire from httpsHelper.onUpdate inside the polling loop below, so this
			// coroutine must keep running until isRun clears.
			httpsHelper.WWW ( Server_Player.URL+Server_Player.SIGNIN ,form, delegate(string newVaule,MonoBehaviour mb) {
				GameGUIControler.isShowSureBuy = false;
				if( tmpGameObj != null)
				{
					tmpGameObj.SetActive(false);
					UnityEngine.Object.Destroy( tmpGameObj);
				}
				CTools.SetBoxCollider( this.gameObject,true );
				Server_Player.g_IsOffLine = true;
				Debug.Log("联网测试" + newVaule);
				// Only the reply "1" counts as success; any other integer restores the claimable
				// state and shows a retry message.
				if( int.Parse(newVaule) == 1)
				{
					if( type == 0)
					{
						SignIn(); // 普通签到
						GlobalGameDate.SaveSignDataHandle();
						// Sends the analytics event only below either limit. With WeeklyType 1 the
						// limits are 1000 * 2 = 2000 TempGold or 250000 * 2 = 500000
						// mTotalUpgrADE.
						if( (int)GlobalGameDate.TempGold <= 1000 * ((int)GlobalGameDate.WeeklyType + 1)
							|| (int)GlobalGameDate.mTotalUpgrADE <= 250000 * ((int)GlobalGameDate.WeeklyType + 1) )
						{
							GameTalkingData.getInstance().OnEvent("SignOKTimes","LoginDays", GlobalGameDate.loginDays.ToString(),"SignInDays", GlobalGameDate.signInDays.ToString() );
						}
					}
				}else 
				{
					// Setting the flag back keeps the button claimable so the player can press
					// again.
					GlobalGameDate.bIsSignInToday = true ; 
					SetSignInButtonState( true ); 
					mGameGuiControler.UI_SureBuy(this.gameObject,28,"签到失败，请稍后再试！", 100, "UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel" );
				}
			},delegate(string errString,MonoBehaviour mb) {
				GameGUIControler.isShowSureBuy = false;
				if( tmpGameObj != null)
				{
					tmpGameObj.SetActive(false);
					UnityEngine.Object.Destroy( tmpGameObj);
				}
				// A network failure leaves bIsSignInToday unchanged, so the reward stays
				// claimable.
				mGameGuiControler.UI_SureBuy(this.gameObject,28,"需要联网的哦,哼哧哼~~", 100, "UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel" );
				Server_Player.g_IsOffLine = false ;
				Debug.Log(errString);
        	});
			
			bool isWaiting = true;
			while( isWaiting)
			{
				// 等待进度条的结束
				yield return new WaitForSeconds (0.1f);
				httpsHelper.onUpdate( 0.1f) ;
				if( !httpsHelper.isRun)
				{
					isWaiting = false;
				}
			}
			httpsHelper = null ; 
			yield return 0 ;
		}
		
	private void SignIn()
	{
		// Cleared before the reward is granted, so the panel no longer treats today as claimable.
		GlobalGameDate.bIsSignInToday = false ; 
		int iGetGoodsID;
		int iGetGoodsCount;
		int lastDay ;
		// 保留今天的日期
		DateTime dt = (DateTime) System.DateTime.Today;
		GlobalGameDate.updateSignInDate = dt.DayOfYear;
		// 连续登陆
		lastDay = GlobalGameDate.iSigninCount % 7 ;
		iGetGoodsID = stGoodsInfo[lastDay,0];
		iGetGoodsCount = stGoodsInfo[lastDay,1];
		GlobalGameDate.iSigninCount += 1;
		lastDay = GlobalGameDate.iSigninCount % 7 ;
		// A count divisible by 7 maps to day 7, so the index used is 6 rather than -1.
		if(lastDay == 0)
			lastDay = 7;
		
		SignInButtonList[lastDay - 1 ].gameObject.SetActive(true);
		SignInButtonList[lastDay- 1  ].setPressState1();
		
		// Goods IDs are routed by range: 0–5 to array_GoodsCount, 6–9 to miPlayerGoodNum, 10–12 to
		// CrudeOilPacks, 13 to gold, 14 to silver, 15–17 to pets and 102 to a fixed gold and
		// silver bundle. Any other ID grants nothing.
		if( iGetGoodsID >= 0 && iGetGoodsID <= 5)
		{
			GlobalGameDate.array_GoodsCount[ iGetGoodsID ]	+= iGetGoodsCount;
		}
		if(iGetGoodsID > 5 && iGetGoodsID <= 9)
		{
			GlobalGameDate.miPlayerGoodNum[iGetGoodsID - 6] += iGetGoodsCount;
		}
		if(iGetGoodsID > 9 && iGetGoodsID <= 12)
		{
			// 道具
			GlobalGameDate.CrudeOilPacks[iGetGoodsID - 10] += iGetGoodsCount;
		
		}
		if(iGetGoodsID > 14 && iGetGoodsID <= 17)
		{
			// An already owned pet turns into gold: 150 for slot 1, 300 for slot 2 and nothing for
			// slot 0.
			if(GlobalGameDate.havePetCount[iGetGoodsID - 15] == 1)
			{
				if(iGetGoodsID - 15 == 1)
				{
					GlobalGameDate.Gold += 150;
				}else if( iGetGoodsID - 15 == 2)
				{
					GlobalGameDate.Gold += 300;
				}
					
			}else
			{
				GlobalGameDate.havePetCount[iGetGoodsID - 15] = 1 ;	
			}
			
		}
		if( iGetGoodsID == 13)
		{
			GlobalGameDate.TempGold += iGetGoodsCount;
			GlobalGameDate.Gold += iGetGoodsCount;
		}
		
		if( iGetGoodsID == 14)
		{
			GlobalGameDate.mTotalUpgrADE += iGetGoodsCount;
			GlobalGameDate.Silver += iGetGoodsCount;
		}
		if(iGetGoodsID == 102)
		{
			// 进入连续登陆的话
			GlobalGameDate.Gold += 80 ;
			GlobalGameDate.Silver += 8000;
		}
		// All three saves run on every sign-in, whether or not the ID matched a range.
		GlobalGameDate.SaveGold();
		GlobalGameDate.SaveGoods();
		GlobalGameDate.SaveSignIn();
	}
	
	
	/// <summary>
	/// Its name is passed to UI_SureBuy as the cancel handler of the failure dialog.
	/// </summary>
	private void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider( this.gameObject,true );
		// At teaching step 5, sub-step 2, this advances the tutorial to sub-step 3 and points the
		// player to the close button.
		if(GlobalGameDate.teachStepIndex == 5 && GlobalGameDate.teachIndex == 2)
		{
			GlobalGameDate.teachIndex = 3;
			mTeachControler.showLabel.text = "[520f0f]请点击[-][ff0000]“关闭”[-][520f0f]按钮！[-]";
			mTeachControler.showLabel.gameObject.SetActive( false );
			mTeachControler.mExitBtn.setPressState1() ;
		}
	}
	
	/**
	 * StartAnimOver
	 */
	public void StartAnimOver( GameObject ptr )
	{
		
	}
	/**
	 * OpenStartAnimOver
	 */
	public void OpenStartAnimOver( GameObject ptr )
	{
		// Starts the reveal that mOpenStart steps through from day 1.
		mOpenStartSeq = 1;
		mOpenStartTime = 0.0f;
	}
	/**
	 * UI_SureDialog_ResultOK
	 */
	private void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider( this.gameObject,true );
		// With diamonds it closes the panel and opens the gold shop. Otherwise it disables this
		// panel's buttons and opens GUI prefab 10, whose m_ButtonExit is pointed back at this
		// panel.
		if( (int)GlobalGameDate.diamondCount > 0)
		{
			ExitHandle(null);
			mGameGuiControler.GoldShophGame();
		}else
		{
			
			CTools.SetButtonCanOnClick( this.gameObject, false);
			GameObject go = mGameGuiControler.CreateGUIPrefab( 10 );
			GameBuyGoldControler  buygoldControler = go.GetComponent<GameBuyGoldControler>();
			buygoldControler.m_ButtonExit = this.gameObject;
		}
	}
	
	/**
	 * InitStart
	 */
	public void InitStart()
	{
		mOpenStartSeq = 0;
		mOpenStartTime = 0.0f;
		
		// Hides the animated button and every day marker first; showGoodsInfo then reactivates the
		// button on one slot.
		SignInAnimButton.gameObject.SetActive(false);
		int curDay = GlobalGameDate.iSigninCount % 7 ;
		for (int i = 0; i < SignInButtonList.Length; i++ ) 
		{
			SignInButtonList[i].gameObject.SetActive(false);
		}
		// While the reward is claimable, the highlight sits on count % 7. After claiming it sits
		// on the day just claimed, curDay - 1, with 0 mapped to 7. For example, a count of 7 gives
		// 0, then 7, so slot 6 is highlighted.
		if(GlobalGameDate.bIsSignInToday)
		{
			SetSignInButtonState( true ); 
			for (int i = 0; i < GoodsInfo.Length; i++ ) 
			{
				showGoodsInfo( i,curDay,true );
			}
		}else 
		{
			if( curDay == 0)
				curDay = 7;
			SetSignInButtonState( false ); 
			for (int i = 0; i < GoodsInfo.Length; i++ ) 
			{
				showGoodsInfo( i,curDay - 1 ,false );
			}
		}
	}
	
	
	
	/**
	 * OpenStart
	 */
	private void mOpenStart()
	{
		// Example: iSigninCount 10 gives curDay 3, so buttons 0, 1 and 2 light about 0.1 s apart,
		// and then mOpenStartSeq returns to 0.
		if( mOpenStartSeq >= 1)
		{
			mOpenStartTime += Time.deltaTime;
			if(mOpenStartTime > 0.1f)
			{
				mOpenStartTime = 0.0f;
				int curDay = GlobalGameDate.iSigninCount % 7 ;
				if(curDay >= mOpenStartSeq)
				{
					SignInButtonList[mOpenStartSeq -1].gameObject.SetActive(true);
					SignInButtonList[mOpenStartSeq- 1 ].setPressState();
					mOpenStartSeq ++;
				}else 
				{
					mOpenStartSeq = 0;
				}
			}
		}
	}
	/**
	 * 设置按钮的状态
	 */
	private void SetSignInButtonState( bool isOk)
	{
		// isOk true is the state used while the reward is claimable (InitStart and the failed
		// reply); false is used by InitStart after a claim and when the get animation ends.
		UIAnimationButton button = this.SignInButton.GetComponent<UIAnimationButton>();
		if( isOk)
		{
			button.setPressState();
		}else 
		{
			button.setPressState1();
		}
	}
	
	/**
	 * SignInGetAnimButtonOver
	 */
	private void SignInGetAnimButtonOver( GameObject ptr )
	{
		// Handler for the end of the get animation.
		SetSignInButtonState( false ); 
		
	}
	/**
	 * 关闭自己
	 */
	private IEnumerator CloseGameObject()
	{
		// Destruction waits for the end of the frame, so the caller's cleanup after StartCoroutine
		// runs while the panel still exists.
		yield return new WaitForEndOfFrame();
		UnityEngine.Object.Destroy(this.gameObject);
	}
	/**
	* 退出
	*/
	public  void  Close( GameObject ptr ) 
	{
		StartCoroutine(CloseGameObject());
		if(mMapControler != null)
		{
			mMapControler.InitSize();
			mMapControler.SetReadyAutoTime();
		}
		mGameGuiControler.gameShowTopData.SetButtonCanOnClick(true);
		if(FreeRefreshBtn != null)
		{
			CTools.SetButtonCanOnClick(FreeRefreshBtn,true);
		}
	}
	
	
	/**
	*显示物品信息
	*/
	private void showGoodsInfo(int curCount,int showDay,bool isAddEff)
	{
		// Only the matching slot gets "qd-11a" and hosts SignInAnimButton, centred under that
		// slot's parent. Other slots get "qd-" + (5 + index) + "a"; for example, slot 2 gets
		// "qd-7a".
		if(showDay == curCount)
		{
				GoodsInfo[curCount].spriteName = "qd-11a";
				SignInAnimButton.gameObject.SetActive(true);
				SignInAnimButton.transform.parent = GoodsInfo[curCount].transform.parent;
				SignInAnimButton.transform.localPosition = CTools.getVector3(0.0f,0.0f,0.0f);
		}else if((int)GlobalGameDate.iSigninCount < curCount)
		{
			GoodsInfo[curCount].spriteName = "qd-" + (5 + curCount) + "a";	
		}else 
		{
			GoodsInfo[curCount].spriteName = "qd-" + (5 + curCount) + "a";				
		}
		
	}
	
	/// <summary>
	/// Same steps as Close. It is wired to ExitButton and is also called before opening the shop
	/// and when a press can't claim.
	/// </summary>
	public void ExitHandle(GameObject ptr)
	{
		StartCoroutine(CloseGameObject());
		if(mMapControler != null)
		{
			mMapControler.InitSize();
			mMapControler.SetReadyAutoTime();
		}
		
		mGameGuiControler.gameShowTopData.SetButtonCanOnClick(true);
		if(FreeRefreshBtn != null)
		{
			CTools.SetButtonCanOnClick(FreeRefreshBtn,true);
		}
		
	}
	
	/**
	* @Method : Start()
	* @Description : 在游戏开始前，初始化游戏信息！
	*/
	void Start()
	{
		mInitGUI();
	}
	
	/**
	* @Method : Update()
	* @Description : 每帧调用，用于游戏逻辑！
	*/
	void Update()
	{
		// Runs every frame but does nothing until OpenStartAnimOver sets mOpenStartSeq to 1.
		mOpenStart() ;
	}
	
}
