/*
 * Drives one prop tile on the game-ready screen. Init binds the tile to a prop index, an open flag
 * and the parent GameReadyControler, and SetButtonState picks its look. Clicking the tile toggles
 * the prop's selection in GlobalGameDate, then has the parent rebuild its bar and save. The help
 * button opens a lock dialog prefab wired to the parent.
 */
using UnityEngine;

public class GameReadyGoodsItem : MonoBehaviour {
	
	/// <summary>
	/// Indexed by InitId, so InitId must stay within 0 to 5.
	/// </summary>
	static string[] allGoodsIconName = {
		"zbdj-3a", 
		"zbdj-2a", 
		"zbdj-7a", 
		"zbdj-5a", 
		"zbdj-4a", 
		"zbdj-6a"
	};
	
	public UIEventListener GoodsItemHelp;
	public UIEventListener GoodsItemGoods;
	public UISprite GoodsItemIcon;
	public UISprite GoodsNameIcon;
	public NumberUISprite GoodsNumber;
	public UISprite GoodsBar;
	public UISprite GoodsButtonSprite;
	public UILabel GoodsPrice;
	public UILabel GoodsPriceGet;
	public UISprite GoodsButtonTitle;
	public UISprite GoodsButtonGet;
	public int InitId;
	
	bool bIsOpen;
	
	//父级游戏准备界面
	GameReadyControler father;
	GameGUIControler gameGUI;
	
	void Start () {
		gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		GoodsItemGoods.onClick = OnClickItemButton;
		GoodsItemHelp.onClick = OnClickHelpButton;
	}
	
	void OnSelectItem(){
		// A result of -1 means InitId is not selected. Any other result is the entry cleared in
		// GlobalGameDate.epp to deselect it.
		int SelectId = GlobalGameDate.CheckGoodsUse(InitId);
		if (SelectId == -1) {
			//如果道具大于最大使用数量 //提示道具最多可同时携带三种道具
			if(GlobalGameDate.CheckGoodsUseNum()>=3){
				CTools.SetBoxCollider(father.gameObject, false);
				CTools.SetButtonCanOnClick(father.gameObject, false);
				gameGUI.UI_SureBuy(gameObject, 28, "最多可同时携带三种道具方块", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
			}
			GlobalGameDate.AddGoodsUse(InitId);
			SetButtonState();
		} else {
			GlobalGameDate.epp[SelectId]=0;
			SetButtonState();
		}
		father.InitGameGoodsBar();
		father.SaveGoodsSelect();
	}
	
	/// <summary>
	/// Both callbacks are reached by name from that dialog. OK also opens the gold-not-enough
	/// screen for the parent.
	/// </summary>
	void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(father.gameObject, true);
		CTools.SetButtonCanOnClick(father.gameObject, true);
		CTools.SetBoxCollider(gameObject, true);
		gameGUI.ShowGameGoldNotEnough(father.gameObject);
	}
	
	void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(father.gameObject, true);
		CTools.SetButtonCanOnClick(father.gameObject, true);
		CTools.SetBoxCollider(gameObject, true);
	}
	
	void OnClickItemButton(GameObject go){
		//先检查此道具是否已经拥有，如果有，那么直接选择使用或不使用
		if(GlobalGameDate.array_GoodsCount[InitId]>0){
			OnSelectItem();
		}else{
			//如果不能免费获得，并且这个道具被锁住了，直接返回
			if(GlobalGameDate.ࢂ[InitId]<=0 && !bIsOpen) {
				
			} else {
				//如果不被锁住，直接使用
				OnSelectItem();
			}
		}
	}
	
	void OnClickHelpButton(GameObject go){
		//将按钮设置成不可点击，并打开道具锁定菜单界面
		CTools.SetButtonCanOnClick(father.gameObject,false);
		GameObject child = gameGUI.CreateGUIPrefab(47);
		GameGoodsLockControler inst = child.GetComponent<GameGoodsLockControler>();
		inst.LockOKObj = father.gameObject;
		inst.GoodsIndex = GameReadyControler.GetGoodsIndex(InitId);
	}
	
	//声明这是第几个道具
	//声明此东西是否开启
	//声明父结点是谁
	public void Init(int id, bool open, GameReadyControler inFather) {
		InitId = id;
		bIsOpen = open;
		father = inFather;
		GoodsItemIcon.spriteName = allGoodsIconName[InitId];
		GoodsNameIcon.spriteName = GameReadyControler.gameShopBuyGoodBg[InitId];
		GoodsNumber.SetNumber((int)GlobalGameDate.array_GoodsCount[InitId]);
		SetButtonState();
	}
	
	/// <summary>
	/// Hides the optional widgets and resets the art, then shows one state in priority order:
	/// equipped, owned, buyable (price from btnGoodsPirce), or else the btnGoodsWorth label.
	/// </summary>
	void SetButtonState() {
		GoodsPriceGet.gameObject.SetActive(false);
		GoodsBar.gameObject.SetActive(false);
		GoodsPrice.gameObject.SetActive(false);
		GoodsButtonSprite.gameObject.SetActive(false);
		GoodsButtonGet.spriteName = "cw-36a";
		if (GlobalGameDate.CheckGoodsUse(InitId) >= 0) {
			//当前已装备状态
			GoodsButtonSprite.gameObject.SetActive(true);
			GoodsButtonTitle.spriteName = "zbdj-16a";
			GoodsButtonGet.spriteName = "cw-35a";
		} else if((int)GlobalGameDate.array_GoodsCount[InitId] > 0) {
			//当前为未装备，但是个数已经拥有状态
			GoodsPriceGet.gameObject.SetActive(true);
			GoodsButtonTitle.spriteName = "zbdj-10a";
			GoodsPriceGet.text=GameReadyControler.btnGoodsWorth[InitId].ToString();
		} else if((int)GlobalGameDate.ࢂ[InitId] <= 0 && !bIsOpen) {
			//当前状态 ： 没拥有，但是可以购买状态
			GoodsBar.gameObject.SetActive(true);
			GoodsButtonTitle.spriteName = "zbdj-19a";
			GoodsPrice.gameObject.SetActive(true);
			GoodsPrice.text=GameReadyControler.btnGoodsPirce[InitId].ToString();
		} else {
			GoodsPriceGet.gameObject.SetActive(true);
			GoodsButtonTitle.spriteName = "zbdj-10a";
			GoodsPriceGet.text=GameReadyControler.btnGoodsWorth[InitId].ToString();
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	}
}
