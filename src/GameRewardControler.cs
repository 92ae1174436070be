/*
 * Shows the stage-milestone reward panel for slot myrewardindex, read from three parallel 13-entry
 * tables. A claim is accepted only when the slot matches GlobalGameDate.myrewardindex and MapNewer
 * equals that slot's milestone. GetRewardOK credits the item, advances the global index, saves,
 * and previews the next slot before closing after three seconds. Each close path goes through
 * ForceCloseExitOnClick, which destroys the panel at frame end and, when allobjandrun is set,
 * opens the win screen.
 */
using UnityEngine;
using System.Collections;

public class GameRewardControler : MonoBehaviour {
	//当前要显示的关卡奖励索引
	public int myrewardindex;
	
	/// <summary>
	/// Milestone stage per slot: slot 0 is stage 1 and slot 12 is stage 81.
	/// </summary>
	public static int[] NextStageNum=new int[13]{1,3,6,9,12,18,24,31,39,48,59,70,81};
	
	int[] StageGetNumber = new int[13]{
			500, 2000,
			12, 17, 5000, 25, 8000, 38, 12000, 55, 16000, 78, 30000
	};
	
	/// <summary>
	/// Item code per slot as GetRewardOK sorts it: below 6 goods, 6–9 miPlayerGoodNum, 10–12
	/// CrudeOilPacks, 13 Gold, 14 Silver. For example, slot 0 grants 500 Silver and slot 2 grants
	/// 12 Gold.
	/// </summary>
	int[] StageGetProp=new int[13]{
			14, 14,
			13, 13, 14, 13, 14, 13, 14, 13, 14, 13, 14
	};
	
	public UIEventListener RewardGetClose;
	public UIEventListener RewardGetButton;
	public UILabel RewardDate;	//奖励提示文字
	public UISprite RewardIcon;	//奖励图标
	public UILabel RewardNum;
	public UILabel RewardExtend;//奖励额外数量图片
	public UISprite RewardButtonTitle;//按钮文字切换
	public UISprite RewardButtonBk;//按钮背景切换
	public GameObject allobjandrun;
	
	Animator animator;
	GameGUIControler gamegui;
	
	/// <summary>
	/// Set to 1 after a claim, so a later press closes the panel instead of doing nothing.
	/// </summary>
	int OnlyOneClickTemp;
	
	// Use this for initialization
	void Start () {
		Init();
	}
	
	//初始化关卡奖励界面
	void Init() {
		RewardGetClose.onClick = Shop_Exit;
		RewardGetButton.onClick = Shop_Get;
		gamegui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		animator = gameObject.GetComponent<Animator>();
		InitStart();
	}
	
	public void InitStart() {
		OnlyOneClickTemp=0;
		gamegui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		if(gamegui!=null)
		{
			gamegui.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeReady2);
		}  
		RewardGetClose.gameObject.SetActive(false);
		RewardButtonBk.spriteName="CommonButton2";
		RewardButtonTitle.spriteName="GameReward11";
		//初始化当前正在使用几号奖励界面
		RewardDate.text="这是完成第"+NextStageNum[myrewardindex].ToString()+"关奖励请您收下哦！";
		ResetReward(false);
	}
	
	
	//强制关闭当前界面
	public void ForceCloseExitOnClick (GameObject go)
	{
		StartCoroutine(CloseGameObject());
		if(allobjandrun!=null)
		{
			// allobjandrun must carry a GameRunControler. Its SetWinStars gets the new win
			// controller after that controller's animator object is activated.
			GameRunControler myrun=allobjandrun.GetComponent<GameRunControler>();
			GameObject gamewingui=gamegui.ShowGameWin();
			GameWinControler winctrl=gamewingui.GetComponent<GameWinControler>();
			winctrl.GameRunCont=myrun;
			//直接播放游戏胜利GUI动画
			winctrl.myAnimator.gameObject.SetActive(true);
			myrun.SetWinStars(winctrl);
		}
	}
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();  
		Destroy(gameObject);
	}

	
	void Shop_Exit(GameObject go) {
		ForceCloseExitOnClick(null);
	}
	
	void Shop_Get(GameObject go) {
		// After a claim both indexes point at the next slot, so unless MapNewer already equals
		// that milestone, a second press takes the close branch.
		if (myrewardindex == GlobalGameDate.myrewardindex && GlobalGameDate.MapNewer == NextStageNum[myrewardindex]) {
			//领取物品
			GetRewardOK();
			OnlyOneClickTemp=1;
		}else if(OnlyOneClickTemp>0){
			//防止连续点击快速退出
			OnlyOneClickTemp=0;
			ForceCloseExitOnClick(null);
		}
	}
	
	/// <summary>
	/// Fills the icon, amount text and "+amount" for the current slot. When sprchange is true it
	/// also shows the next milestone's text and schedules Shop_Exit after 3 seconds.
	/// </summary>
	void ResetReward(bool sprchange) {
		int tempprop=StageGetProp[myrewardindex];
		int tempget=StageGetNumber[myrewardindex];
		//奖励道具图片
		RewardIcon.spriteName=GameReadyControler.gameShopBuyGoodBg[tempprop];
		//奖励数量
		RewardNum.text=tempget+GameReadyControler.btnGoodsName[tempprop];
		RewardExtend.text="+"+tempget;
		//是否切换为下一档奖励
		if (sprchange) {
			//切换玩家提示文字
			RewardDate.text="继续加油完成第"+NextStageNum[myrewardindex].ToString()+"关将获得以下奖励哦！";
			//延时关闭界面
			StartCoroutine(delayClosePanel());
		}
	}
	
	public IEnumerator delayClosePanel()
	{
		yield return new WaitForSeconds(3f);
		Shop_Exit(null);
	}
	
	//领取物品
	void GetRewardOK() {
		//领取当前的奖励物品
		int tempprop=StageGetProp[myrewardindex];
		int tempget=StageGetNumber[myrewardindex];
		//判定金币还是道具
		if (tempprop < 6) {
			GlobalGameDate.array_GoodsCount[tempprop]=GlobalGameDate.array_GoodsCount[tempprop]+tempget;
		} else if (tempprop < 10) {
			GlobalGameDate.miPlayerGoodNum[tempprop-6]=GlobalGameDate.miPlayerGoodNum[tempprop-6]+tempget;
		} else if (tempprop < 13) {
			GlobalGameDate.CrudeOilPacks[tempprop-10]=GlobalGameDate.CrudeOilPacks[tempprop-10]+tempget;
		} else if (tempprop == 13) {
			GlobalGameDate.Gold=GlobalGameDate.Gold+tempget;
			
			//为新手奖励的话记录到talkingdata里
			GlobalGameDate.TempGold = GlobalGameDate.TempGold + tempget;
			if((int)GlobalGameDate.Gold<=1000*((int)GlobalGameDate.WeeklyType+1)||(int)GlobalGameDate.Silver<=250000*((int)GlobalGameDate.WeeklyType+1)) {
				GameTalkingData.getInstance().OnReward(tempget, "新手奖励");
			}
		} else if (tempprop == 14) {
			GlobalGameDate.Silver=GlobalGameDate.Silver+tempget;
			
			//为新手奖励的话记录到talkingdata里
			GlobalGameDate.mTotalUpgrADE = GlobalGameDate.mTotalUpgrADE + tempget;
			if((int)GlobalGameDate.Gold<=1000*((int)GlobalGameDate.WeeklyType+1)||(int)GlobalGameDate.Silver<=250000*((int)GlobalGameDate.WeeklyType+1)) {
				GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", tempget, "SilverType", "新手奖励");
			}
		}
		//继续按照顺序领取奖励完成一整局游戏
		GlobalGameDate.myrewardindex++;
		GlobalGameDate.SaveGold();
		GlobalGameDate.SaveGoods();
		RewardGetClose.gameObject.SetActive(true);
		RewardButtonBk.spriteName="GameReward10";
		RewardButtonTitle.spriteName="GameReward16";
		gamegui.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeLightning);
		//检测是不是最后一关
		if (myrewardindex < NextStageNum.Length - 1) {
			myrewardindex+=1;
			ResetReward(true);
		} else {
			Shop_Exit(null);
			RewardButtonTitle.spriteName="GameReward12";
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown (KeyCode.Escape)||Input.GetKeyDown (KeyCode.Home)) 
		{
			//如果脚本处理可以操作范围内
			if(CTools.GetCanOnClick(RewardGetClose))
			{
				//执行PC或Android按退出键
				Shop_Exit(null);
			}
		}
	}
	
	public void Close(GameObject go) {
		ForceCloseExitOnClick(go);
	}
}
