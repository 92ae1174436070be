/*
 * A gold purchase panel with one product, for itemtype 0. Start wires the buttons, and Shop_Buy
 * starts a MiPay payment with code "BP00000018". MiPayOK grants the bundle only when that code
 * comes back, then closes. Close re-enables whatever object the opener stored in m_ButtonExit,
 * along with the top bar. Leaving through the exit button or key with itemtype 0 also reopens
 * gold/silver shop view 3.
 */
using UnityEngine;
using System.Collections;

public class GameBuyGoldControler : MonoBehaviour {
	
	public int itemtype;
	public UIEventListener m_ExitButton;
	public UIEventListener[] m_BuyButtons;
	
	/// <summary>
	/// Set by the opener, e.g. GameBigLevelLockControler stores itself here after disabling its own
	/// clicks.
	/// </summary>
	public GameObject m_ButtonExit;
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
			if( GameGoldSliverShopControler.mIsLock == 0)
			{
				 uib.setPressState();
			}
			else
			{
				 uib.setPressState1();
			}
			
		}
	}
	
	public void Close(GameObject ID) {
		this.StartCoroutine("CloseGameObject");
		if(m_ButtonExit!=null)
		{
			CTools.SetButtonCanOnClick(m_ButtonExit, true);
			CTools.SetBoxCollider(m_ButtonExit, true);
		}
		itemGameGUIControler.gameShowTopData.SetButtonCanOnClick(true);
		// Only the exit button and the Escape/Home path pass a non-null ID. The payment close
		// passes null, so the shop is not reopened.
		if(ID != null)
		{
			switch(itemtype)
			{
				case 0:
					itemGameGUIControler.ShowGameGlodSliverShop (3);
					break;
			}
		}
	}
	IEnumerator CloseGameObject() {
		yield return new WaitForEndOfFrame();	
		Destroy(this.gameObject);
	}


	private void Shop_Exit(GameObject obj)
	{
		Close(obj);
	}
	
	
	private void MiPayOK(string payCode)
    {
		// Any other code closes the panel without reward. A match also marks the first payment and
		// mPayGoods[6], then saves goods and gold.
		if(payCode.Equals("BP00000018"))
		{
			Debug.Log("payCode18 首充礼包成功");
        		
			GlobalGameDate.Gold += 588;
			GlobalGameDate.TempGold += 588;
			GlobalGameDate.Silver += 88888;
			GlobalGameDate.mTotalUpgrADE += 88888;
			
			GlobalGameDate.CrudeOilPacks[1] += 18;
			GlobalGameDate.array_GoodsCount[5] += 8;
			GlobalGameDate.mFirstPayAmount++; 
			GlobalGameDate.mFirstPayed = true;
			
			GlobalGameDate.mPayGoods[6] = 1;
			GlobalGameDate.SaveGoods();
			GlobalGameDate.SaveGold();
		}
		Close(null);
    }
	
	private void MiPayFail(string payCode)
    {
		// On failure the panel stays open and gets back the collider disabled in Shop_Buy.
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
	
	private void Shop_Buy(GameObject ID)
	{
		if(MiPayControler.isFree){
			itemGameGUIControler.UI_SureBuy(this.gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！",100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel" );
			return;
		}
		switch(itemtype)
        {
            case 0:
			
				CTools.SetBoxCollider(this.gameObject, false);
                itemGameGUIControler.mMiPayControler.MiPay(new string[]{"BP00000018", MiPayControler.actionPoint[17].ToString(), MiPayControler.eventStringname[17],"588"}, this.gameObject, "MiPayOK", "MiPayFail");
                break;
        }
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
}
