/*
 * A month-card gift panel whose itemType selects two rows of silverGiftHeadPng: row itemType*2 is
 * the gold reward and row itemType*2+1 the bottle reward. In each row, column 0 is a type code and
 * column 1 a daily count. InitStart shows monthly totals and price texts. Shop_Buy starts a MiPay
 * payment with a per-type code and callbacks passed by name. MiPayOK grants the first day, records
 * the card, adds 31 days, saves, closes and shows reward popup 51. The static ShowMonthDayReward
 * grants one later day from the stored card type.
 */
using UnityEngine;
using System.Collections;

public class GameBuyGiftControler : MonoBehaviour {
	
	public int itemType;
	public UIEventListener m_ExitButton;
	public UIEventListener[] m_BuyButtons;
	
	public UISprite itemLogo;
	
	public NumberUISprite itemGiftCount;
	public NumberUISprite itemGiftCount2;
	public SkeletonAnimation jinglingBottle;
	
	public UILabel itemLabelGift;
	public UILabel itemLabelGift2;
	public UILabel itemLabelGiftdec;
	public UILabel itemLabelGiftdec2;
	public UILabel itemGoldBY;
	public UILabel itemLabelBGX;
	public UILabel itemLabelBGX2;
	
	public GameObject itemCaller;
	
	private Animator itemAnim;
	private GameGUIControler itemGameGUIControler;
	// Use this for initialization
	void Start () {
		m_ExitButton.onClick = Shop_Exit;
		for(int i=0;i<m_BuyButtons.Length;i++)
		{
			m_BuyButtons[i].onClick = Shop_Buy;
		}
		itemGameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		itemAnim = GetComponent<Animator>();
		InitStart();
	}
	
	public void InitStart()
	{
		itemGameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		
		for(int i=0;i<m_BuyButtons.Length;i++)
		{
			UIAnimationButton uib = m_BuyButtons[i].GetComponent<UIAnimationButton>();
			// Every buy button gets one of two press states depending on whether the shop's lock
			// flag is 0.
			if( GameGoldSliverShopControler.mIsLock == 0)
			{
				 uib.setPressState();
			}
			else
			{
				 uib.setPressState1();
			}
			
		}
		
		// The sprite name uses a 1-based index, e.g. itemType 2 gives "bylb-3a".
		itemLogo.spriteName = "bylb-" + (itemType + 1) + "a";
		// For itemType 1 this reads row 2 here and row 3 below.
		int date = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2,0];
		int count = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2,1];
		// Displayed totals are the daily count times 30, e.g. 5 per day shows 150. MiPayOK itself
		// grants only the daily count.
		itemGiftCount.SetNumber(count*30);
		itemLabelGift.text = "金币x" + count*30;
		itemLabelGiftdec.text = "（每日可领取" + count + "个）";
		
		date = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2 + 1,0];
		count = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2 + 1,1];
		
		itemGiftCount2.SetNumber(count*30);
		
		// Resetting to the setup pose before starting a looping track keeps an earlier animation's
		// pose from lingering.
		jinglingBottle.skeleton.SetToSetupPose();
		// Code 10 selects the small-bottle label and "animation", anything else the medium label
		// and "animation2". MiPayOK uses the same test to choose CrudeOilPacks[0] or [1].
		if(date == 10)
		{
			itemLabelGift2.text = "小精力瓶x" + count*30;
			jinglingBottle.state.SetAnimation(0,"animation", true);
			
		}
		else
		{
			itemLabelGift2.text = "中精力瓶x" + count*30;
			jinglingBottle.state.SetAnimation(0,"animation2", true);
		}
		itemLabelGiftdec2.text = "（每日可领取" + count + "个）";
		
		itemGoldBY.text = GameGoldSliverShopControler.silverGiftCount[itemType].ToString();
		itemLabelBGX.text = "原价" + GameGoldSliverShopControler.silverGiftWorthMoney[itemType] +"元";
		
		itemLabelBGX2.text = "您将通过短信购买此道具。信息费" + GameGoldSliverShopControler.silverGiftCount[itemType] + "元/月。退订后次月不计费，奖励停止发放。";
	}
	
	private void Shop_Buy(GameObject ID)
	{
		if(MiPayControler.isFree){
			itemGameGUIControler.UI_SureBuy(this.gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！",100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel" );
			return;
		}
		// Only types 0 to 3 start a payment. Each case disables the collider to block input while
		// paying; MiPayFail re-enables it and MiPayOK closes the panel.
		switch(itemType)
        {
            case 0:
				CTools.SetBoxCollider(this.gameObject, false);
                itemGameGUIControler.mMiPayControler.MiPay(new string[]{"BP00000020", MiPayControler.actionPoint[19].ToString(), MiPayControler.eventStringname[19],"150"}, this.gameObject, "MiPayOK", "MiPayFail");
                break;
            case 1:
                CTools.SetBoxCollider(this.gameObject, false);
                itemGameGUIControler.mMiPayControler.MiPay(new string[]{"BP00000021", MiPayControler.actionPoint[20].ToString(), MiPayControler.eventStringname[20],"210"}, this.gameObject, "MiPayOK", "MiPayFail");
                break;
            case 2:
                CTools.SetBoxCollider(this.gameObject, false);
                itemGameGUIControler.mMiPayControler.MiPay(new string[]{"BP00000022", MiPayControler.actionPoint[21].ToString(), MiPayControler.eventStringname[21],"390"}, this.gameObject, "MiPayOK", "MiPayFail");
                break;
            case 3:
				CTools.SetBoxCollider(this.gameObject, false);
                itemGameGUIControler.mMiPayControler.MiPay(new string[]{"BP00000023", MiPayControler.actionPoint[22].ToString(), MiPayControler.eventStringname[22],"480"}, this.gameObject, "MiPayOK", "MiPayFail");
                break;
        }
	}
	
	private void Shop_Exit(GameObject ID)
	{
		Close(ID);
	}
	
	private void MiPayOK(string payCode)
    {
		Debug.Log("payCode " + payCode);
		
		// The first day's reward is granted at purchase: the gold row's count goes to both Gold
		// and TempGold.
		int date = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2,0];
		int count = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2,1];
		GlobalGameDate.Gold += count;
		GlobalGameDate.TempGold += count;
		
		date = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2 + 1,0];
		count = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2 + 1,1];
		if(date == 10)
		{
			GlobalGameDate.CrudeOilPacks[0] += count;
		}
		else
		{
			GlobalGameDate.CrudeOilPacks[1] += count;
		}
		// The stored type tells ShowMonthDayReward which rows to read. The days stack, so 10
		// remaining become 41.
		GlobalGameDate.MonthCardType = itemType;
		GlobalGameDate.mSignDate = (int)0;
		GlobalGameDate.MonthsCardUsedTimeCount += 31;
		
		GlobalGameDate.SaveGold();
		GlobalGameDate.SaveGoods();
		
		// Close re-enables the caller and top bar, then the next lines disable them again for the
		// reward popup; swapping the order would leave them enabled.
		Close(null);
		itemGameGUIControler.gameShowTopData.SetButtonCanOnClick(false);
		CTools.SetButtonCanOnClick(itemCaller, false);
		
		GameObject obj = itemGameGUIControler.CreateGUIPrefab(51);
		GameGoodsLockOKControler sc = obj.GetComponent<GameGoodsLockOKControler>();
		
		int[] mGoldInfo = new int[2];
		mGoldInfo[0] = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2,0];
		mGoldInfo[1] = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2 + 1,0];
		int[] mGoldInfo2 = new int[2];
		mGoldInfo2[0] = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2,1];
		mGoldInfo2[1] = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2 + 1,1];
		
		// mGoldInfo carries column 0 of both rows and mGoldInfo2 their daily counts.
		sc.Init(itemCaller, 2, true, mGoldInfo, mGoldInfo2);
		sc.GoodsDesc.text = "月卡每日奖励";
	}
	
	private void MiPayFail(string payCode)
    {
		CTools.SetBoxCollider(this.gameObject, true);
		Debug.Log("payCode 失败:" + payCode);
    }
	
	private void UI_SureDialog_ResultOK()
    {
		CTools.SetBoxCollider(this.gameObject, true);
	}
	
	private void UI_SureDialog_ResultCancel()
    {
		CTools.SetBoxCollider(this.gameObject, true);
	}
	
	public void Close(GameObject ID) {
		if( itemCaller != null)
		{
			CTools.SetButtonCanOnClick(itemCaller, true);
			// A null ID means the close came from a purchase, since the exit paths pass a button
			// object; only then is the caller shop switched to view 3.
			if(ID == null)
			{
				GameGoldSliverShopControler sc = itemCaller.GetComponent<GameGoldSliverShopControler>();
				if(sc != null)
				{
					sc.SetViewID(3);
				}
			}
		}
		itemGameGUIControler.gameShowTopData.SetButtonCanOnClick(true);
		this.StartCoroutine(CloseGameObject());
	}
	IEnumerator CloseGameObject() {
		yield return new WaitForEndOfFrame();	
		Destroy(this.gameObject);
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home) )
	  	{
			if( CTools.GetCanOnClick(m_ExitButton))
			{
	            Shop_Exit(m_ExitButton.gameObject);
			}
	  	}
	}
	
	
	/// <summary>
	/// Needs MonthCardType to be set. Each call grants one day and decreases
	/// MonthsCardUsedTimeCount by 1 without reading it first, so callers decide whether a day is
	/// due.
	/// </summary>
	public static void ShowMonthDayReward(GameObject caller, GameGUIControler guiRoot)
	{
		int itemType = (int)GlobalGameDate.MonthCardType;
		int date = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2,0];
		int count = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2,1];
		GlobalGameDate.Gold += count;
		GlobalGameDate.TempGold += count;
		
		int date2 = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2 + 1,0];
		int count2 = GameGoldSliverShopControler.silverGiftHeadPng[itemType*2 + 1,1];
		if(date2 == 10)
		{
			GlobalGameDate.CrudeOilPacks[0] += count2;
		}
		else
		{
			GlobalGameDate.CrudeOilPacks[1] += count2;
		}
		
		GlobalGameDate.mSignDate = (int)0;
		GlobalGameDate.MonthsCardUsedTimeCount--;
		
		GlobalGameDate.SaveGold();
		GlobalGameDate.SaveGoods();
		
		// The top bar and caller stay disabled while the reward popup is shown.
		guiRoot.gameShowTopData.SetButtonCanOnClick(false);
		CTools.SetButtonCanOnClick(caller, false);
		
		GameObject obj = guiRoot.CreateGUIPrefab(51);
		GameGoodsLockOKControler sc = obj.GetComponent<GameGoodsLockOKControler>();
		
		int[] mGoldInfo = new int[2];
		mGoldInfo[0] = date;
		mGoldInfo[1] = date2;
		int[] mGoldInfo2 = new int[2];
		mGoldInfo2[0] = count;
		mGoldInfo2[1] = count2;
		
		sc.Init(caller, 2, true, mGoldInfo, mGoldInfo2);
		sc.GoodsDesc.text = "月卡每日奖励";
	}
}
