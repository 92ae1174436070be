/*
 * Shows a reward popup for up to three goods and credits them to the saved player data when it is
 * closed. The creator calls Init to pass the return object, the count, and the goods index and
 * amount for each slot. Start then runs InitStart, which lays the slots out and fills their
 * pictures and numbers, so Init must come before Start. Closing by button or by the Back/Menu key
 * runs ExitOnClick. ExitOnClick credits each slot unless IsCheckNewbie is set, reports the first
 * slot to the controller on LockOKObj, restores button clicks and destroys the popup at the end of
 * the frame.
 */
using UnityEngine;
using System.Collections;

public class GameGoodsLockOKControler : MonoBehaviour {
	public int GoodsNum;
	
	public UIEventListener ExitButton;
	public UISprite[] GoodsPic;
	public NumberShow[] GoodsNumShow;
	public UILabel GoodsDesc;

	public GameObject[] CommonGoodsItem;
	
	public GameObject LockOKObj;
	public bool IsCheckNewbie;

	private GameGUIControler gameGUIControler;
	private Animator SelfAnim;
	private int isopenGoodsOK;
	private int[] allShowGoodsIndex=new int[3];
	private int[] allShowGoodsNum=new int[3];
	
	private string[] allGoodDesc=new string[]{"效果：积分倍击增加1。","效果：可使上下2行方块分离掉落。", "效果：随机掉落10个方块。","效果：随机消除三行。","效果：使得下面3个方块都是I方块。","效果：消除产生额外积分。","效果：可使全屏方块分离掉落。","效果：随机产生5个道具并立即生效。","效果：产生3波大雪崩。","效果：增加25步或者25秒。","效果：使用后增加1点精力。","效果：使用后增加5点精力。","效果：使用后增加40点精力。","可以在商城中购买各种道具。","可以在准备界面购买道具。","效果：提升游戏中获得的积分、银币和经验。","大幅提升获得的经验，同时“积分爆裂”道具效果*2。","大幅提升获得的积分，同时符文关卡需求降低。"};

	void Start () {
		gameGUIControler=GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		SelfAnim=gameObject.GetComponent<Animator>();
		ExitButton.onClick=ExitOnClick;
		InitStart();
	}
	
	private void InitStart(){
		isopenGoodsOK=0;

		if(gameGUIControler!=null) gameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeReady2);
		for(int i=0;i<CommonGoodsItem.Length;i++){
			CommonGoodsItem[i].SetActive(false);
		}
		int i2;		
		float startX=0f;
		// Centres the row with slots 200 apart. GoodsNum 3 gives startX -200 and slots at -200, 0
		// and 200; GoodsNum 2 gives -100 and 100; GoodsNum 1 gives 0.
		startX=-200*(GoodsNum-1)/2;
		// GoodsNum may not exceed 3, the size of the slot arrays, nor the lengths of the bound UI
		// arrays.
		for(i2=0;i2<GoodsNum;i2++){
			CommonGoodsItem[i2].SetActive(true);
			CommonGoodsItem[i2].transform.localPosition=CTools.getVector3(startX+200*i2,-69,0);
			GoodsPic[i2].spriteName=GameReadyControler.gameShopBuyGoodBg[allShowGoodsIndex[i2]];
			GoodsNumShow[i2].SetNumber(allShowGoodsNum[i2]);
		}
	}

	public void Init(GameObject backObj,int num,bool isautocloseok,int[] index,int[] num2){
		LockOKObj = backObj;
		GoodsNum =num;
		IsCheckNewbie=isautocloseok;
		if(allShowGoodsIndex==null) {
			allShowGoodsIndex=new int[3];
			allShowGoodsNum=new int[3];
		}		
		CTools.ArrayCopy(allShowGoodsIndex,index);
		CTools.ArrayCopy(allShowGoodsNum,num2);
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)){
			if(CTools.GetCanOnClick(ExitButton)){
				ExitOnClick(null);
			}
		}
	}
	
	private void ExitOnClick(GameObject go){
		
		// When IsCheckNewbie is set, nothing is credited here; only the notifications and the
		// closing below run.
		if(!IsCheckNewbie){
			for(int i=0;i<GoodsNum;i++){
				// The goods index picks where the amount goes: 0-5 item counts, 6-9
				// miPlayerGoodNum from slot 0, 10-12 CrudeOilPacks from slot 0, 13 gold, 14
				// silver, 15-17 havePetCount from slot 0. An index of 18 or more credits nothing.
				if(allShowGoodsIndex[i]<=5) {
					GlobalGameDate.array_GoodsCount[allShowGoodsIndex[i]]+= allShowGoodsNum[i];
					GlobalGameDate.SaveGoods();
				}
				else if(allShowGoodsIndex[i]<=9) GlobalGameDate.miPlayerGoodNum[allShowGoodsIndex[i]-6]+= allShowGoodsNum[i];
				else if(allShowGoodsIndex[i]<=12){
					GlobalGameDate.CrudeOilPacks[allShowGoodsIndex[i]-10]+= allShowGoodsNum[i];
					GlobalGameDate.SaveGoods();
				}
				else if(allShowGoodsIndex[i]==13){
					GlobalGameDate.Gold+= allShowGoodsNum[i];
					GlobalGameDate.TempGold+= allShowGoodsNum[i];
					GlobalGameDate.SaveGoods();
					// Analytics are sent only while gold is at most 1000*(WeeklyType+1) or silver
					// is at most 250000*(WeeklyType+1), which gives 1000 and 250000 at WeeklyType
					// 0. The source label depends on whether LockOKObj carries a lottery
					// controller or a day-task controller.
					if(GlobalGameDate.Gold<=1000*(GlobalGameDate.WeeklyType+1)||GlobalGameDate.Silver <=250000*(GlobalGameDate.WeeklyType+1)){
						if(LockOKObj!=null){
							GameLotteryControler lotteryControler = LockOKObj.GetComponent<GameLotteryControler>();
							if(lotteryControler!=null)GameTalkingData.getInstance().OnReward(allShowGoodsNum[i],"抽奖获得");
							GameDayTaskControler dayTaskControler = LockOKObj.GetComponent<GameDayTaskControler>();
							if(dayTaskControler!=null) GameTalkingData.getInstance().OnReward(allShowGoodsNum[i],"任务获得");
						}
					}
				}				
				else if(allShowGoodsIndex[i]==14){
					GlobalGameDate.Silver+= allShowGoodsNum[i];
					GlobalGameDate.mTotalUpgrADE+= allShowGoodsNum[i];
					GlobalGameDate.SaveGoods();

					if(GlobalGameDate.Gold<=1000*(GlobalGameDate.WeeklyType+1)||GlobalGameDate.Silver <=250000*(GlobalGameDate.WeeklyType+1)){
						if(LockOKObj!=null){
							GameLotteryControler lotteryControler = LockOKObj.GetComponent<GameLotteryControler>();
							if(lotteryControler!=null)GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", allShowGoodsNum[i], "SilverType","抽奖获得");
							GameDayTaskControler dayTaskControler = LockOKObj.GetComponent<GameDayTaskControler>();
							if(dayTaskControler!=null)GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", allShowGoodsNum[i], "SilverType","任务获得");
						}
					}
				}else if(allShowGoodsIndex[i]<=17){
					// A pet is either owned or not, so its slot is set to 1 and the amount is
					// ignored; index 15 marks slot 0.
					GlobalGameDate.havePetCount[allShowGoodsIndex[i]-15]=1;
					GlobalGameDate.SaveGoods();
				}
				GlobalGameDate.SaveGold();
			}
		}
		IsCheckNewbie=false;
		if(LockOKObj!=null){
			GameLotteryControler lotteryControler = LockOKObj.GetComponent<GameLotteryControler>();
			// Only the first slot is reported back to the lottery.
			if(lotteryControler!=null)lotteryControler.GetOver(allShowGoodsIndex[0],allShowGoodsNum[0]);

			GameRunControler runControler = LockOKObj.GetComponent<GameRunControler>();
			// The index is shifted by 6, as with miPlayerGoodNum, so goods 6 becomes 0.
			if(runControler!=null)runControler.GetMoneyGoods(allShowGoodsIndex[0]-6,allShowGoodsNum[0]);

			CTools.SetButtonCanOnClick(LockOKObj,true);
		}
		GameTeachLogic.CheckGameTeachConditionID(2);
		gameGUIControler.gameShowTopData.SetButtonCanOnClick(true);
		StartCoroutine(CloseGameObject());
	}
	
	#region 关闭界面
	public void StartAnimOver(GameObject go){
		
	}	

	public void Close(GameObject go){
		StartCoroutine("CloseGameObject");
	}
	IEnumerator CloseGameObject() {
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
	#endregion
}
