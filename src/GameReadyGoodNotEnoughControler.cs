/*
 * Shows a dialog listing up to three locked props chosen by the 1-based indices First, Second and
 * Third, totals their silver cost, and lets the player exit, pay to unlock them, or start anyway.
 * InitStart fills the slots from the shared GameReadyControler tables and GlobalGameDate counts,
 * then lays out the icons by how many indices are positive. Each button sets isCloseClick before
 * calling CloseExitOnClick. That method destroys the dialog at the end of the frame, re-enables
 * the parent's buttons and, for codes 2 and 3, makes the parent start the game. When silver is
 * short, a confirm dialog calls back by name into UI_SureDialog_ResultOK or
 * UI_SureDialog_ResultCancel.
 */
using UnityEngine;
using System.Collections;

public class GameReadyGoodNotEnoughControler : MonoBehaviour {
	
	public UIEventListener GoodNotEnough_Exit;
	public UIEventListener GoodNotEnough_OpenNow;
	public UIEventListener GoodNotEnough_Start;
	public UILabel GoodNotEnough_Money;
	public UILabel OpenPropDate;	//开启消费银币数量
	//解锁道具
	public UISprite[] UnLockPropIcon;
	public UILabel[] UnLockPropNameLabel;
	public UILabel[] UnLockPropNumLabel;
	
	//父级游戏准备界面
	public GameReadyControler father;
	public GameObject mygui;
	//要解锁的道具编号，从1开始，0表示不需要
	public int First;
	public int Second;
	public int Third;
	
	//开启道具所需银币总数
	int OpenNowTemp;
	GameGUIControler gamegui;
	Animator animator;
	//关闭界面的方式：1退出，2开启道具，3开始游戏
	int isCloseClick;
	
	void Start () {
		Init();
	}
	
	void Init() {
		gamegui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		animator = gameObject.GetComponent<Animator>();
		GoodNotEnough_Exit.onClick = ExitOnClick;
		GoodNotEnough_OpenNow.onClick = OpenNowOnClick;
		GoodNotEnough_Start.onClick = StartOnClick;
		InitStart();
	}
	
	/// <summary>
	/// With father null, nothing is filled: no sound, no slots and no price label.
	/// </summary>
	public void InitStart() {
		gamegui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		isCloseClick = 0;
		if (father != null)
		{
			//未解锁的道具播放音效
			if(gamegui!=null)
			{
				gamegui.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeCoin);
			}
			OpenNowTemp=0;
			//获取要开启的道具显示在道具框
			if(First>0)
			{
				UnLockPropNameLabel[0].text=GlobalGameDate.array_GoodsCount[First - 1].ToString();
				UnLockPropNumLabel[0].text=GameReadyControler.btnGoodsName[First - 1];
				UnLockPropIcon[0].spriteName=GameReadyControler.gameShopBuyGoodBg[First - 1];
				OpenNowTemp+=GameReadyControler.btnGoodsWorth[First - 1];
			}
			if(Second>0)
			{
				UnLockPropNameLabel[1].text=GlobalGameDate.array_GoodsCount[Second - 1].ToString();
				UnLockPropNumLabel[1].text=GameReadyControler.btnGoodsName[Second - 1];
				UnLockPropIcon[1].spriteName=GameReadyControler.gameShopBuyGoodBg[Second - 1];
				OpenNowTemp+=GameReadyControler.btnGoodsWorth[Second - 1];
			}
			if(Third>0)
			{
				UnLockPropNameLabel[2].text=GlobalGameDate.array_GoodsCount[Third - 1].ToString();
				UnLockPropNumLabel[2].text=GameReadyControler.btnGoodsName[Third - 1];
				UnLockPropIcon[2].spriteName=GameReadyControler.gameShopBuyGoodBg[Third - 1];
				OpenNowTemp+=GameReadyControler.btnGoodsWorth[Third - 1];
			}
			
			//获取当前的开启总金额
			OpenPropDate.text=OpenNowTemp.ToString();
		
		
			// Icons sit at y=303, centred on x=0 and spaced 170 apart: -170, 0, 170 for three;
			// -85, 85 for two; 0 for one. A count of 0 also falls to the single-slot branch.
			if(GetBuyNum()==3)	//解锁三个道具
			{
				//进行调整位置
				UnLockPropIcon[0].transform.localPosition=CTools.getVector3(-170,303,0);
				UnLockPropIcon[1].transform.localPosition=CTools.getVector3(0,303,0);
				UnLockPropIcon[2].transform.localPosition=CTools.getVector3(170,303,0);
				//设置道具为显示
				UnLockPropIcon[0].gameObject.SetActive(true);
				UnLockPropIcon[1].gameObject.SetActive(true);
				UnLockPropIcon[2].gameObject.SetActive(true);
			}
			else if(GetBuyNum()==2)	//解锁两个道具
			{
				//进行调整位置
				UnLockPropIcon[0].transform.localPosition=CTools.getVector3(-85,303,0);
				UnLockPropIcon[1].transform.localPosition=CTools.getVector3(85,303,0);
				
				UnLockPropIcon[0].gameObject.SetActive(true);
				UnLockPropIcon[1].gameObject.SetActive(true);
				UnLockPropIcon[2].gameObject.SetActive(false);
			}
			else									//解锁一个道具
			{
				//进行调整位置
				UnLockPropIcon[0].transform.localPosition=CTools.getVector3(-0,303,0);
				UnLockPropIcon[0].gameObject.SetActive(true);
				UnLockPropIcon[1].gameObject.SetActive(false);
				UnLockPropIcon[2].gameObject.SetActive(false);
			}
		}
	}
	
	int GetBuyNum()
	{
		int num = 0;
		if(First>0)
		{
			num++;
		}
		if(Second>0)
		{
			num++;
		}
		if(Third>0)
		{
			num++;
		}
		return num;
	}
	
	// Update is called once per frame
	void Update () {
		// Escape or Home acts as the exit button only while CTools.GetCanOnClick allows the exit
		// listener.
		if(Input.GetKeyDown (KeyCode.Escape)||Input.GetKeyDown (KeyCode.Home)) 
		{
			//如果脚本处理可以操作范围内
			if(CTools.GetCanOnClick(GoodNotEnough_Exit))
			{
				//执行PC或Android按退出键
				ExitOnClick(null);
			}
		}
		//刷新银币数量显示
		GoodNotEnough_Money.text="我的银币："+GlobalGameDate.Silver.ToString();
	}
	
	void ExitOnClick(GameObject go) {
		//设置这个变量为1表示是不可开启的时候点击退出的
		isCloseClick=1;
		CloseExitOnClick(null);
	}
	
	/// <summary>
	/// Reached by name from the confirm dialog raised in OpenNowOnClick. It leaves isCloseClick
	/// unchanged, closes this dialog, makes the parent exit and opens the shop.
	/// </summary>
	void UI_SureDialog_ResultOK() {
		CTools.SetBoxCollider(this.gameObject, true);
		if (father != null) {
			CloseExitOnClick(null);
			//强制道具准备界面退出时启动
			father.ExitNow();
			gamegui.ShowGameGlodSliverShop(1);
		}
	}
	
	void UI_SureDialog_ResultCancel() {
		CTools.SetBoxCollider(this.gameObject,true);
	}
	
	
	//开启道具
	void OpenNowOnClick(GameObject go){
		// Silver is cast to int for the check. On success the whole total is deducted once and
		// each listed prop count rises by one; for example, Silver 900 and OpenNowTemp 600 leave
		// 300.
		if ((int)GlobalGameDate.Silver>= OpenNowTemp)
		{
			GlobalGameDate.Silver=GlobalGameDate.Silver-OpenNowTemp;
			if(First>0)
			{
				GlobalGameDate.array_GoodsCount[First - 1]++;
				// Reported only while Gold is at most 1000×(WeeklyType+1) or Silver at most
				// 250000×(WeeklyType+1); with WeeklyType 0 that means 1000 gold or 250000 silver.
				if((int)GlobalGameDate.Gold<=1000*((int)GlobalGameDate.WeeklyType+1)||(int)GlobalGameDate.Silver<=250000*((int)GlobalGameDate.WeeklyType+1)) {
					GameTalkingData.getInstance().OnEvent("UseSilver", "SilverNum", OpenNowTemp, "SilverType",GameReadyControler.btnGoodsName[First - 1]);
				}
			}
			if(Second>0)
			{
				GlobalGameDate.array_GoodsCount[Second - 1]++;
				if((int)GlobalGameDate.Gold<=1000*((int)GlobalGameDate.WeeklyType+1)||(int)GlobalGameDate.Silver<=250000*((int)GlobalGameDate.WeeklyType+1)) {
					GameTalkingData.getInstance().OnEvent("UseSilver", "SilverNum", OpenNowTemp, "SilverType",GameReadyControler.btnGoodsName[Second - 1]);
				}
			}
			if(Third > 0)
			{
				GlobalGameDate.array_GoodsCount[Third - 1]++;
				if((int)GlobalGameDate.Gold<=1000*((int)GlobalGameDate.WeeklyType+1)||(int)GlobalGameDate.Silver<=250000*((int)GlobalGameDate.WeeklyType+1)) {
					GameTalkingData.getInstance().OnEvent("UseSilver", "SilverNum", OpenNowTemp, "SilverType",GameReadyControler.btnGoodsName[Third - 1]);
				}
			}
			isCloseClick=2;
			CloseExitOnClick(null);
		}
		else
		{
			gamegui.UI_SureBuy(gameObject, 50, "银币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
		}
	}
	
	//开始游戏
	void StartOnClick(GameObject go){
		isCloseClick = 3;
		CloseExitOnClick(null);
	}

	public void StartAnimOver(GameObject go)
	{
	}
	
	
	//关闭当前该界面
	public void CloseExitOnClick (GameObject go)
	{
		// CloseGameObject defers destruction to the end of the frame, so the rest of this method
		// still runs.
		StartCoroutine("CloseGameObject");
		if(father != null)
		{
			CTools.SetButtonCanOnClick(father.gameObject,true);
			gamegui.gameShowTopData.SetButtonCanOnClick(true);
			// Exit (1) and the confirm path only restore the parent's buttons. Unlock (2) and
			// start (3) also set father.mIsIndexUse and press the parent's start button.
			if(isCloseClick==3||isCloseClick==2)
			{
				father.mIsIndexUse = true;
				//模拟点击开始按钮
				father.StartOnClick(null);
			}
		}
	}
	
	public void Close(GameObject go) {
		CloseExitOnClick(go);
	}
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();  
		Destroy(gameObject);
	}
}
