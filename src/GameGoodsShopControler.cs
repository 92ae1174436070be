/*
 * Runs a shop of four gold packs that are bought through a payment controller. Start wires the
 * exit button and each BackGets button to Shop_Buy, and draws each pack's label and price from
 * allGoodsNum and allGoodsMoney. A press starts one payment at a time through butGoodPay. The
 * controller answers by calling MiPayOK or MiPayFail by name, and nowBuyCode carries the pack
 * number between the request and that answer. The first purchase of a pack pays double gold and
 * changes its label.
 */
using UnityEngine;
using System.Collections;

public class GameGoodsShopControler : MonoBehaviour {
	public UIEventListener ExitButton;
	private GameGUIControler gameGUIControler;
	public UIEventListener[] BackGets;
	public UILabel[] ShowGoodsNum;
	public UILabel[] ShowGoodsNum2;
	public UILabel[] ShowGoodsMoney;
	public UISprite[] allBackLockSprite;
	public GameObject BackStartObj;

	private int[] allGoodsMoney=new int[]{6,8,10,15};
	/// <summary>
	/// Rows follow pack order and hold gold then silver, with each price in allGoodsMoney at the
	/// same index. BackGets may not be longer than these four rows.
	/// </summary>
	private int[,] allGoodsNum=new int[,]{{140,0},{240,0},{400,0},{700,0}};
	/// <summary>
	/// 0 means no payment is pending; otherwise it holds the 1-based number of the pack being paid
	/// for. Shop_Buy ignores presses until a callback resets it to 0.
	/// </summary>
	private int nowBuyCode;
		
	// Use this for initialization
	
	void Start () {
		gameGUIControler=GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		InitStart();
	}
	
	public void InitStart()
	{
		addListionHandle();
	}
	
	private void addListionHandle()
	{
		ExitButton.onClick = Shop_Exit;
		for(int i=0;i<BackGets.Length;i++)
		{
			BackGets[i].onClick = Shop_Buy;
			int numshow01 =allGoodsNum[i,0];
			int numshow02 =allGoodsNum[i,1];
			int numshow03 =allGoodsMoney[i];	
			showGoodsInfo(i,numshow01,numshow02,numshow03);

		}
	}
	
	public void openGoldShop(GameObject go)
	{

	}
	
	private void Shop_Buy(GameObject go)
	{
		for(int i=1;i<=6;i++)
		{
			// Packs are matched by button name, so Button_Get2 is pack 2.
			if(go.name == "Button_Get"+i&&nowBuyCode==0)
			{
				nowBuyCode=i;
				butGoodPay(i);
			}
		}
	}
	
	private void MiPayOK()//购买成功
	{
		Debug.Log("payCode11  payCode12 payCode13 payCode14 成功");

		int numshow01 =allGoodsNum[nowBuyCode-1,0];
		int numshow02 =allGoodsNum[nowBuyCode-1,1];
		int numshow03 =allGoodsMoney[nowBuyCode-1];	
		if(GlobalGameDate.AllFirstBuyFlag[nowBuyCode-1]==0){
			GlobalGameDate.AllFirstBuyFlag[nowBuyCode-1]=1;
			showGoodsInfo(nowBuyCode-1,numshow01,numshow02,numshow03);
			// The first purchase doubles the gold, so pack 1 gives 280 instead of 140. The flag is
			// set before the label refresh so that the first-buy badge is hidden.
			numshow01*=2;
		}
		buyGood(numshow01,numshow02);
		nowBuyCode=0;
	}
	
	private void MiPayFail()//购买失败
	{
		
		Debug.Log("payCode11  payCode12 payCode13 payCode14 失败");
		nowBuyCode = 0;
	}
	
	private void butGoodPay(int point)
	{
		// The payment entries are not in button order: pack 2 uses entry 13 and pack 3 uses entry
		// 11. MiPayOK and MiPayFail are passed as names, so renaming those methods would break the
		// callbacks.
		if(point==1)
		{
			gameGUIControler.mMiPayControler.MiPay(new string[]{"BP00000011",MiPayControler.actionPoint[10].ToString(),MiPayControler.eventStringname[10],"0"},base.gameObject,"MiPayOK","MiPayFail");
		}
		if(point==2)
		{
			gameGUIControler.mMiPayControler.MiPay(new string[]{"BP00000014",MiPayControler.actionPoint[13].ToString(),MiPayControler.eventStringname[13],"0"},base.gameObject,"MiPayOK","MiPayFail");
		}
		if(point==3)
		{
			gameGUIControler.mMiPayControler.MiPay(new string[]{"BP00000012",MiPayControler.actionPoint[11].ToString(),MiPayControler.eventStringname[11],"0"},base.gameObject,"MiPayOK","MiPayFail");
		}
		if(point==4)
		{
			gameGUIControler.mMiPayControler.MiPay(new string[]{"BP00000015",MiPayControler.actionPoint[14].ToString(),MiPayControler.eventStringname[14],"0"},base.gameObject,"MiPayOK","MiPayFail");
		}
	}

	private void buyGood(int num1,int num2){
		GlobalGameDate.Gold+= num1;
		GlobalGameDate.Silver+= num2;
		GlobalGameDate.SaveGold();
	}
	
	private void showGoodsInfo(int point,int numshow01,int numshow02,int numshow03){

		if(point==0){
			allBackLockSprite[point].spriteName="GameShop_Gold1";
		}else if(point==1){
			allBackLockSprite[point].spriteName="GameShop_Gold2";
		}else if(point==2){
			allBackLockSprite[point].spriteName="GameShop_Gold3";
		}else if(point==3){
			allBackLockSprite[point].spriteName="GameShop_Gold4";
		}
		if(numshow02==0){
			ShowGoodsNum[point].text = "金币"+numshow01;
		}else{
			ShowGoodsNum[point].text = "金币"+numshow01+"+银币"+numshow02;
		}
		// Until a pack's first purchase, its amount label sits 14 higher and ShowGoodsNum2 is
		// shown with it.
		if(GlobalGameDate.AllFirstBuyFlag[point]==0){
			ShowGoodsNum[point].transform.localPosition=CTools.getVector3(-77.2f,14,0);
			ShowGoodsNum2[point].gameObject.SetActive(true);
		}else{
			ShowGoodsNum[point].transform.localPosition=CTools.getVector3(-77.2f,0,0);
			ShowGoodsNum2[point].gameObject.SetActive(false);
		}
		ShowGoodsMoney[point].text = numshow03+"¥";
	}
	
	#region 关闭界面
	
	public void StartAnimOver(GameObject go)
	{
		
	}	
	
	public void Shop_Exit(GameObject go){ 
		if(BackStartObj!=null){
			CTools.SetButtonCanOnClick(BackStartObj,true);
		}
		StartCoroutine(CloseGameObject());
	}

	IEnumerator CloseGameObject() {
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
	#endregion
	
	void Update () {
	}


}
