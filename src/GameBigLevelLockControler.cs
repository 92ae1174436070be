/*
 * A popup that offers to unlock a locked big level for 40 gold. Start wires the exit and open
 * buttons, then InitStart fills the labels with the badge count against itemMaxBadge and picks the
 * description and logo by itemtype. In free mode, Open shows a notice dialog. Otherwise, if there
 * is enough gold it deducts 40 and runs MiPayOK, which sets a goods flag and closes with result 2,
 * so Close calls itemRoot.UnLockBigLevel. If gold is short, the popup blocks its own clicks and
 * opens the gold purchase panel, which points back to it. Close defers destruction to the end of
 * the frame.
 */
using UnityEngine;
using System.Collections;

public class GameBigLevelLockControler : MonoBehaviour {
	
	public int itemtype;
	public UIEventListener m_ExitButton;
	public UIEventListener m_OpenButton;
	public UILabel m_LabelGift;
	public UILabel m_LabelGift1;
	public UILabel m_LabelDec;
	
	public UISprite m_Logo;
	public GameMapControler itemRoot;
	private GameGUIControler itemGUIRoot;
	
	private Animator itemAnim;
	/// <summary>
	/// 0 while open, 1 after exit, 2 after unlocking; only 2 makes Close unlock a level.
	/// </summary>
	private int itemResultType;
	public int itemMaxBadge;
	
	void Start () {
		itemGUIRoot = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		itemAnim = GetComponent<Animator>();
		m_ExitButton.onClick = ExitOnClick;
		m_OpenButton.onClick = OpenNowOnClick;
		
		InitStart();
	}
	
	public void InitStart()
	{
		itemResultType = 0;
		if(itemRoot!=null)
		{
			m_LabelGift.text = GlobalGameDate.jxsl + "/" + itemMaxBadge;
			// Remaining badges are itemMaxBadge minus the current count, e.g. 30 and 12 show 18.
			m_LabelGift1.text = "还需" + (itemMaxBadge - GlobalGameDate.jxsl) + "颗徽章解锁新关卡";
			if( itemtype==0 )
			{
				m_LabelDec.text="永远玩下去，不要停止。然后和小伙伴一起比比分数。";
				m_Logo.spriteName = "GoodLock_24";
			}
			else
			{
				m_LabelDec.text="极速挑战，最纯粹、最操作向的经典俄罗斯！技术流玩家的认证战场。";
				m_Logo.spriteName = "GoodLock_25";
			}
			
			if(itemGUIRoot != null)
			{
				itemGUIRoot.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeCoin);
			}
		}
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home) )
	  	{
			// Escape and Home exit only while the exit button accepts clicks, so the key is
			// blocked while a child panel has disabled it.
			if( CTools.GetCanOnClick(m_ExitButton))
			{
	            ExitOnClick(null);
			}
	  	}			
	}
	
	void ExitOnClick(GameObject ID ) {
		itemResultType = 1;
		Close(null);
	}
	
	
	private void MiPayOK(string code)
    {
		// itemtype 0 sets mGoods[1] and any other value sets mGoods[2], matching UnLockBigLevel(1)
		// and (2) in Close.
		if( itemtype==0){
					GlobalGameDate.mGoods[1] = 1;
			Debug.Log("payCode1解锁挑战关半解锁");
		}
		else{
			GlobalGameDate.mGoods[2] = 1;
			Debug.Log("payCode1解锁挑战关解锁");
		}
		
		if(itemRoot!=null)
		{
			// The result must be set before Close, which reads it to decide whether to unlock.
			// Destruction is deferred, so SaveLevel still runs afterwards.
			itemResultType = 2;
			Close(null);
			GlobalGameDate.SaveLevel();
		}
		CTools.SetBoxCollider(this.gameObject, true);
    }
	private void MiPayFail(string payCode)
    {
		Debug.Log("payCode1失败");
		CTools.SetBoxCollider(this.gameObject, true);
    }
	
	private void UI_SureDialog_ResultOK()
    {
		CTools.SetBoxCollider(this.gameObject, true);
	}
	
	private void UI_SureDialog_ResultCancel()
    {
		CTools.SetBoxCollider(this.gameObject, true);
	}
	
	void OpenNowOnClick(GameObject ID ) {
		if(MiPayControler.isFree){
			itemGUIRoot.UI_SureBuy(this.gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！",100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel" );
			return;
		}
		
		// A fixed price of 40 is taken before MiPayOK, and SaveGold runs after it so the deduction
		// persists; e.g. 55 gold leaves 15.
		if(GlobalGameDate.Gold >= 40 )
		{
			GlobalGameDate.Gold -= 40;
			MiPayOK("");
			GlobalGameDate.SaveGold();
		}
		else
		{
			// Clicks stay disabled while the gold panel is open; GameBuyGoldControler.Close
			// re-enables them through m_ButtonExit.
			CTools.SetButtonCanOnClick(this.gameObject, false);
			GameObject obj = itemGUIRoot.CreateGUIPrefab(10);
			GameBuyGoldControler sc = obj.GetComponent<GameBuyGoldControler>();
			sc.m_ButtonExit = this.gameObject;
		}
	}
	
	public void StartAnimOver(GameObject ID) {
		
	}
	public void Close(GameObject ID) {
		// Destroying at end of frame lets the rest of Close and the caller's following lines run
		// on a live object.
		this.StartCoroutine("CloseGameObject");
		if(itemRoot!=null)
		{
			itemRoot.InitSize();
			if(itemResultType == 2)
			{
				if( itemtype==0 )
				{
					itemRoot.UnLockBigLevel(1);
				}
				else
				{
					itemRoot.UnLockBigLevel(2);
				}
			}
		}
	}
	IEnumerator CloseGameObject() {
		yield return new WaitForEndOfFrame();	
		Destroy(this.gameObject);
	}
}
