/*
 * Runs a lottery wheel whose marker walks 24 item positions. Starting costs one voucher
 * (daijinquan) or gold from a rising price table indexed by store_OpenLotteryCount.
 * GameLotteryStartOK draws the prize by weight and sets a random spin schedule, Update steps the
 * marker through slowing phases until it lands on the prize, then opens reward prefab 51, and
 * GetOver plays the effect and gives input back. Close picks what follows from ShowLevelType,
 * possibly creating a GameLoadGameRun, then destroys the wheel at the end of the frame. Anim_State
 * links these steps: 0 idle, -1 paid and waiting for start, -2 voucher start, 1 spinning.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using CoreUtils.Collections;
using SimpleJSON;
using LitJson;

public class GameLotteryControler : MonoBehaviour
{
	public UIEventListener Key_ExitOnClick;
	public UIEventListener Start_OnClick;

	public GameObject mLoadGameRun;
	
	public UILabel Num_Gold;
	public UILabel Num_DaiJinQuan;

	public GameLotteryItem[] mItems;

	int Anim_State;

	public GameObject MoveObj;
	
	/// <summary>
	/// Gold price by paid-spin count; counts past the end use the last price, 81.
	/// </summary>
	int[] mGetNeedGold = new int[]{9,12,16,23,34,52,81};

	public UISprite MoveSprite;

	public UIAnimationButton mStart_Button;

	public UISprite mStartCountLog;

	public UIAnimationButton mChouJiang;

	public GameObject[] Item0_6;

	public GameObject ShowText;

	public GameRunControler mGameRunControler;

	public GameObject ShowLevelOK_RunObj;

	public int ShowLevelType;

	GameGUIControler mGameGUIControler;

	Animator mAnimator;

	/// <summary>
	/// Spin timers: move_i counts time since the last step, move_js is the delay between steps and
	/// STimeJ is time since the spin began, compared against the phase limits below.
	/// </summary>
	float move_i;
	float move_js;
	float STimeJ;
	float ETimeJ_1;
	float ETimeJ_2;
	float STimeJ_1;
	float STimeJ_2;

	int CurrentIndex;

	bool GetLotterOK;

	bool free1time;

	float AnimOKTime;

	float LotterWaitTime;

	bool showClose;
	
	/// <summary>
	/// Index of the drawn prize in mItems; the spin stops when the marker reaches it.
	/// </summary>
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt mStore_CurrentIndex;

	void Start()
	{
		Key_ExitOnClick.onClick = ExitOnClick;
		Start_OnClick.onClick = StartOnClick;

		mGameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		mAnimator = this.GetComponent<Animator>();

		InitStart();


	}

	public void InitStart()
	{
		LotterWaitTime = 3.0f;
		showClose = false;

		ShowText.SetActive (true);

		mStart_Button.gameObject.SetActive (false);

		Anim_State = 0;

		CurrentIndex = 0;

		MoveSprite.spriteName = "GameLottery19";

		SetLotteryMoveObjPos(CurrentIndex);

		// Shows the price badge: count 0 gives GameLottery19, count 6 GameLottery25, and any
		// higher count also GameLottery25.
		if(GlobalGameDate.store_OpenLotteryCount < mGetNeedGold.Length)
			MoveSprite.spriteName = "GameLottery" + (19 + GlobalGameDate.store_OpenLotteryCount);
		else
			MoveSprite.spriteName = "GameLottery25";
		
		ShowText.transform.localPosition = CTools.getVector3 (0, 200, 0);
		// Reports a view event only for players low on gold or silver; with WeeklyType 0 that
		// means gold at most 1000 or silver at most 250000, with WeeklyType 1 twice those.
		if(GlobalGameDate.Gold <= 1000*(GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
		{	
			GameTalkingData.getInstance().OnEvent("ShowLotteryTimes",
			                                      "ShowLevel",
			                                      GlobalGameDate.eor.ToString());
			
		}

		if(mGameGUIControler != null)
		{
			mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound (GameMusicAudioContronler.mSePoint);
		}

		mGameGUIControler.mGameMusicAudioContronler.BGMusicPlay (3);

		// A voucher hides the gold price badge, since the next spin will use the voucher first.
		if (GlobalGameDate.daijinquan > 0) {
			mStartCountLog.spriteName = "GameLottery26";
			MoveSprite.gameObject.SetActive(false);
		} else {
			mStartCountLog.spriteName = "GameLottery17";
			MoveSprite.gameObject.SetActive(true);
		}

		mChouJiang.setNormalState ();

	}

	/// <summary>
	/// Reparents the marker under the item and zeroes its local position so it sits on that item.
	/// </summary>
	void SetLotteryMoveObjPos(int mIndex)
	{
		MoveObj.transform.parent = mItems [mIndex].transform;
		MoveObj.transform.localPosition = CTools.getVector3(0,0,0);
	}

	void ExitOnClick(GameObject mGameObject)
	{
		// Ignored while a spin is pending or running, so a paid spin can't be abandoned.
		if (Anim_State == 0) {
			Close (null);
		}
	}
	
	public void ExitNow()
	{
		Close (null);
	}
	
	public void GetOver(int mItemIDS,int mItemAdd)
	{
		Debug.Log ("GetOver");

		mChouJiang.setNormalState ();

		mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound (GameMusicAudioContronler.mSeLightning);

		// Chooses the effect by item id: 9 or less gives effect 0, 10 to 12 effect 1, anything
		// higher effect 2.
		if (mItemIDS <= 9)
			CTools.CreatObj (Item0_6 [0], 0, 0, 1100, mGameGUIControler.GUIParent);
		else if (mItemIDS <= 12)
			CTools.CreatObj (Item0_6 [1], 0, 0, 1100, mGameGUIControler.GUIParent);
		else
			CTools.CreatObj (Item0_6 [2], 0, 0, 1100, mGameGUIControler.GUIParent);
		
		CTools.SetButtonCanOnClick(this.gameObject,true);
	}

	int GetGlod(int CurrentValue)
	{
		if (CurrentValue < mGetNeedGold.Length)
			return mGetNeedGold [CurrentValue];
		else
			return mGetNeedGold [mGetNeedGold.Length - 1];
	}
	
	void StartOnClick(GameObject mGameObject)
	{
		if (Anim_State == 0) {

			// Vouchers take priority over gold even when gold suffices.
			if(GlobalGameDate.daijinquan > 0 || GlobalGameDate.Gold >= GetGlod(GlobalGameDate.store_OpenLotteryCount))
			{
				GetLotterOK = false;

				AnimOKTime = 0;

				if( GlobalGameDate.daijinquan > 0)
				{
					free1time = true;
					// The voucher path does not advance store_OpenLotteryCount, so the gold price
					// stays the same; it starts the spin at once.
					GlobalGameDate.daijinquan --;

					if(GlobalGameDate.daijinquan > 0)
					{
						mStartCountLog.spriteName = "GameLottery26";
						MoveSprite.gameObject.SetActive(false);
					}else
					{
						mStartCountLog.spriteName = "GameLottery17";
						MoveSprite.gameObject.SetActive(true);
					}

					Anim_State = -2;

					GlobalGameDate.CurrentLotteryValue++;
					GameLotteryStartOK(null);
				}else
				{
					free1time = false;

					Anim_State = -1;

					// With count 3 the price is 23, so 100 gold leaves 77 and the count becomes 4,
					// raising the next price to 34.
					GlobalGameDate.Gold = GlobalGameDate.Gold - GetGlod(GlobalGameDate.store_OpenLotteryCount);

					if(GlobalGameDate.Gold <= 1000*(GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
					{	
						
						GameTalkingData.getInstance().OnPurchase("抽奖",1,GetGlod(GlobalGameDate.store_OpenLotteryCount));
					}

					mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound (GameMusicAudioContronler.mSeLawyuerMusic);

					// The paid path only shows the pressed start button and waits in state -1 for
					// GameLotteryStartOK.
					mStart_Button.gameObject.SetActive(true);
					mStart_Button.setPressState();

					GlobalGameDate.store_OpenLotteryCount++;
				}

				GlobalGameDate.SaveGold ();
			}else
			{
				// Short of gold and vouchers, the buy-gold screen opens with this object as
				// m_ButtonExit while its buttons are disabled.
				CTools.SetButtonCanOnClick(this.gameObject,false);

				GameObject mUI = mGameGUIControler.CreateGUIPrefab(10);
				GameBuyGoldControler mGameBuyGoldControler = mUI.GetComponent<GameBuyGoldControler>();
				mGameBuyGoldControler.m_ButtonExit = this.gameObject;
			}
		}

	}

	void GameLotteryStartOK(GameObject mGameObject)
	{
		mStart_Button.gameObject.SetActive (false);

		// Only a pending start (-1 or -2) begins a spin, so repeat calls are ignored.
		if (Anim_State == -1 || Anim_State == -2) {
			
			Anim_State = 1;
			
			// The marker starts at a random position from 0 to 23 so the spin length varies.
			CurrentIndex = UnityEngine.Random.Range (0, 24);
			
			int aiAdd = 0;
			for (int i = 0; i < mItems.Length; i++) {
				aiAdd += mItems [i].mAdd;		//gailv zongjia
			}
			
			// Weighted draw: a roll from 1 to the weight total picks the first item whose running
			// sum reaches it. With weights 5,5 a roll of 1 to 5 gives item 0 and 6 to 10
			// gives item 1.
			int RandValue = UnityEngine.Random.Range (1, aiAdd + 1);
			aiAdd = 0;
			for (int i = 0; i < mItems.Length; i++) {
				aiAdd += mItems [i].mAdd;
				
				if (RandValue <= aiAdd) {
					mStore_CurrentIndex = i;	//get who index
					break;
				}
			}

			move_i = 0;
			
			mGameGUIControler.mGameMusicAudioContronler.PlaySpecialSound(1,11);
			
			STimeJ = 0;
			
			move_js = 0;
			
			// Phase limits in seconds from the spin start: fast phase ends at 1 to 2, the next two
			// phases each last 0.5 to 1 more.
			ETimeJ_2 = UnityEngine.Random.Range (1f,2f);
			
			STimeJ_1 = UnityEngine.Random.Range(ETimeJ_2 + 0.5f, ETimeJ_2 + 1f);
			
			STimeJ_2 = UnityEngine.Random.Range(STimeJ_1 + 0.5f, STimeJ_1 + 1f);
			
			ETimeJ_1 = UnityEngine.Random.Range(STimeJ_2 + 1f, STimeJ_2 + 3f);
			
		}
	}

	void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider (this.gameObject, true);

		CTools.SetButtonCanOnClick(this.gameObject,false);

		GameObject mUI = mGameGUIControler.CreateGUIPrefab(10);
		GameBuyGoldControler mGameBuyGoldControler = mUI.GetComponent<GameBuyGoldControler>();
		mGameBuyGoldControler.m_ButtonExit = this.gameObject;
	}

	void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider (this.gameObject, true);
	}

	void Update ()
	{

		// Same exit-key rule as the exit button, gated by its clickable state.
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home)) {
			if(CTools.GetCanOnClick(Key_ExitOnClick))
				ExitOnClick(null);
		}

		Num_Gold.text = GlobalGameDate.Gold + "";
		Num_DaiJinQuan.text = GlobalGameDate.daijinquan + "";
		
		// The intro text stays 3 seconds, then slides up.
		if(LotterWaitTime > 0)
		{
			LotterWaitTime -= Time.deltaTime;
			if(LotterWaitTime < 0.0f)
			{
				LotterWaitTime = 0.0f;
				showClose = true;
			}
		}

		if(showClose)
		{
			// Each frame covers 20 percent of the remaining gap; from y 200 the 600 gap falls
			// under 0.01 after about 50 frames, then the text hides.
			ShowText.transform.localPosition = Vector3.Lerp(ShowText.transform.localPosition,CTools.getVector3(0,800,0),0.2f);
			
			if(Mathf.Abs(ShowText.transform.localPosition.y - 800) <= 0.01f)
			{
				showClose = false;
				ShowText.SetActive(false);
			}
		}

		if (Anim_State == 1) {
			move_i += Time.deltaTime;
			STimeJ += Time.deltaTime;
			
			// In the first phase move_js is 0 and move_i is never reset, so the marker advances
			// every frame.
			if (move_i >= move_js) {
				if (STimeJ <= ETimeJ_2) {
					CurrentIndex++;

					mGameGUIControler.mGameMusicAudioContronler.PlaySpecialSound(1,11);

				} else if (STimeJ <= STimeJ_1) {

					CurrentIndex++;
					// Second phase: each step adds 0.001 seconds of delay and restarts the step
					// timer.
					move_js += 0.001f;

					move_i = 0;
					mGameGUIControler.mGameMusicAudioContronler.PlaySpecialSound(1,11);

				} else if (STimeJ <= STimeJ_2) {
					CurrentIndex++;

					mGameGUIControler.mGameMusicAudioContronler.PlaySpecialSound(1,11);

					// Third phase slows faster, 0.01 per step, capped at 2 seconds between steps.
					move_js += 0.01f;

					if(move_js >= 2.0f)
					    move_js = 2.0f;
					move_i = 0;
				} else if (CurrentIndex == mStore_CurrentIndex) {


					Debug.Log("LotterIndex OK");

					Anim_State = 0;

					mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound (GameMusicAudioContronler.mSeLawyuerSpell);

					GetLotterOK = true;

					if(GlobalGameDate.store_OpenLotteryCount < mGetNeedGold.Length)
						MoveSprite.spriteName = "GameLottery" + (19 + GlobalGameDate.store_OpenLotteryCount);
					else
						MoveSprite.spriteName = "GameLottery25";

				} else {
					CurrentIndex++;

					mGameGUIControler.mGameMusicAudioContronler.PlaySpecialSound(1,11);

					move_i = 0;
				}
				// Wraps after position 23, so a drawn index must be below 24 or the spin never
				// stops.
				if (CurrentIndex >= 24)
					CurrentIndex = 0;


				SetLotteryMoveObjPos(CurrentIndex);
			}
		}

		// Runs in the same frame the spin stops, so the reward opens with no delay and the wheel's
		// buttons stay disabled until GetOver.
		if(GetLotterOK)
		{
			AnimOKTime += Time.deltaTime;

			GetLotterOK = false;
			AnimOKTime = 0;
			mChouJiang.setNormalState1();
			CTools.SetButtonCanOnClick(this.gameObject,false);

			GameObject mUI = mGameGUIControler.CreateGUIPrefab(51);
			GameGoodsLockOKControler mGameGoodsLockOKControler = mUI.GetComponent<GameGoodsLockOKControler>();
			// The reward is read from the marker's position, which equals the drawn index at this
			// point.
			mGameGoodsLockOKControler.Init(this.gameObject,1,false,new int[]{mItems[CurrentIndex].mIDS},new int[]{mItems[CurrentIndex].mAddValue});

			Debug.Log("LotterIndex OK 1");
		}

	}

	public void StartAnimOver(GameObject mGameObject)
	{

	}

	/// <summary>
	/// Waits to the end of the frame, ends the game-over state, then creates the loading object
	/// that reads LoadGuanKaType: 1 reloads the map and 2 shows the flash rank.
	/// </summary>
	IEnumerator LoadGame(int mType)
	{
		yield return new WaitForEndOfFrame();
		
		mGameRunControler.GameOverCancel (null);

		GameGUIControler.bIsLoad = true;
		
		GameLoadGameRun.LoadGuanKaType = mType;
		
		mGameGUIControler.ShowGameLoad ();
		
		CTools.CreatObj (mLoadGameRun, 0, 0, 1100, mGameGUIControler.GUIParent);
	}

	public void Close(GameObject mGameObject)
	{
		if(ShowLevelType == 1)
		{
			StartCoroutine(LoadGame(1));
		}else if(ShowLevelType == 2)
		{
			mGameRunControler.SetNewLevel(GlobalGameDate.eor,2);
		}else if(ShowLevelType == 4)
		{
			StartCoroutine(LoadGame(2));
		}else if(ShowLevelType == 3)
		{
			int level = GlobalGameDate.eor;

			// At levels 10, 25, 40, 55 and 70, or with triple_stars_main_bag at 5 or more, play
			// returns to the map. Otherwise, below level 90 with Store_RunGuanKa 0, eor 24 becomes
			// 25 and that level starts; else the map reloads.
			if(level == 10 || level == 25 || level == 40 || level == 55 || level == 70 || GlobalGameDate.triple_stars_main_bag >= 5)
			{
				StartCoroutine(LoadGame(1));
			}else
			{
				if(GlobalGameDate.eor < 90 && GlobalGameDate.Store_RunGuanKa == 0)
				{
					GlobalGameDate.Store_RunDataIndex = 0;
					GlobalGameDate.guankaFriend = true;
					GlobalGameDate.eor++;
					mGameRunControler.SetNewLevel(GlobalGameDate.eor,2);
					
				}else
				{
					StartCoroutine(LoadGame(1));
				}
			}

		}else if(ShowLevelType == -1)
		{
			if(ShowLevelOK_RunObj != null)
			{
				GameMapControler mGameMapControler = ShowLevelOK_RunObj.GetComponent<GameMapControler>();
				if(mGameMapControler != null)
				{
					mGameMapControler.InitSize();
				}
			}
		}else
		{
			mGameRunControler.GameOverReStart(null);
		}

		// Every branch ends here, so the wheel is always destroyed at the end of the frame.
		StartCoroutine("CloseGameObject");
	}
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		Destroy(this.gameObject);
	}
}
