/*
 * Drives one goods slot on the flash-rank screen. Init stores the slot's index, dance flag and
 * owning GameFlashRankControler, then fills the icon, name and count from static tables, and
 * SetButtonState picks the slot's look. Start wires the item and help buttons. Clicking the item
 * moves the goods into or out of GlobalGameDate's in-use list through OnSelectItem, then asks the
 * rank screen to rebuild its goods bar. When three goods are already carried, a confirm dialog
 * opens, and its OK and Cancel replies come back here to re-enable the rank screen's colliders and
 * buttons.
 */
using UnityEngine;

public class GameFlashRankGoodsItem : MonoBehaviour
{
	
	public UIEventListener helpButton;
	public UIEventListener itemButton;
	
	public UISprite goodsIcon;
	public UISprite goodsNameSprite;
	public NumberUISprite goodsCountNumber;
	public UISprite lockSprite;
	public UISprite buttonSprite;
	public UILabel priceLabel;
	public UILabel unlockLabel;
	public UISprite selectedSprite;
	public UISprite backgroundSprite;
	
	public int goodsIndex = 0;
	bool isDance = false;
	private GameFlashRankControler rankControler;
	private GameGUIControler guiControler;
	
	/// <summary>
	/// Icon sprite for each goods index. Init indexes this array with goodsIndex, so the index must
	/// fall within these six entries.
	/// </summary>
	private static string[] goodsIconNames = {
		"zbdj-3a",
		"zbdj-2a",
		"zbdj-7a",
		"zbdj-5a",
		"zbdj-4a",
		"zbdj-6a"
	};
	
	void InitButtons ()
	{
		// guiControler is found in Start, not in Init, so the dialogs and prefabs that the click
		// handlers create depend on Start having run.
		guiControler = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		
		//按键事件
		itemButton.onClick = new UIEventListener.VoidDelegate (OnClickItemButton);
		helpButton.onClick = new UIEventListener.VoidDelegate (OnClickHelpButton);
	}
	
	void OnSureOK ()
	{
		CTools.SetBoxCollider (rankControler.gameObject, true);
		CTools.SetButtonCanOnClick (rankControler.gameObject, true);
		CTools.SetBoxCollider (this.gameObject, true);
		
		// Only the OK reply goes on to the gold-not-enough screen; Cancel only restores input.
		guiControler.ShowGameGoldNotEnough (rankControler.gameObject);

	}

	void OnSureCancel ()
	{
		CTools.SetBoxCollider (rankControler.gameObject, true);
		CTools.SetButtonCanOnClick (rankControler.gameObject, true);
		CTools.SetBoxCollider (this.gameObject, true);
		
	}


	void OnSelectItem ()
	{
		// CheckGoodsUse gives -1 when this goods is not in use, otherwise the slot of
		// GlobalGameDate.epp that holds it. That slot is set to 0 below to deselect it.
		int goodIndex = GlobalGameDate.CheckGoodsUse (goodsIndex);

		if (goodIndex == -1) {

			// With three or more goods carried, the rank screen's colliders and buttons are turned
			// off and a confirm dialog opens. The two method names passed as strings match the
			// reply handlers at the end of this class, which turn input back on.
			if (GlobalGameDate.CheckGoodsUseNum () >= 3) {
				CTools.SetBoxCollider (rankControler.gameObject, false);
				CTools.SetButtonCanOnClick (rankControler.gameObject, false);

				guiControler.UI_SureBuy (this.gameObject, 28, "最多可同时携带三种道具方块", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
			}
			int isOk = GlobalGameDate.AddGoodsUse (goodsIndex);
		
			SetButtonState ();
		
			if (isOk == -1) {
				
			}

		} else {
			GlobalGameDate.epp [goodIndex] = 0;
			SetButtonState ();
		}
		
		// Runs after either branch, so the rank screen's goods bar shows the new selection before
		// epc and epp are synced.
		rankControler.InitGameGoodsBar ();
		CTools.ArrayCopy (GlobalGameDate.epc, GlobalGameDate.epp);
	}
	
	void OnClickItemButton (GameObject obj)
	{
		// A click selects when the player owns some of this goods, when the ࢂ entry for it is
		// positive, or in dance mode. Otherwise the click does nothing.
		if (GlobalGameDate.array_GoodsCount [goodsIndex] > 0) {
			OnSelectItem ();
		} else if (GlobalGameDate.ࢂ [goodsIndex] > 0 || isDance) {
			OnSelectItem ();
		} else {
			
		}
		
	}
	
	void OnClickHelpButton (GameObject obj)
	{
		// The rank screen stops taking clicks while the help prefab is open. LockOKObj hands that
		// prefab the rank screen's object, and the goods index is converted through
		// GameReadyControler.GetGoodsIndex.
		CTools.SetButtonCanOnClick (rankControler.gameObject, false);
		
		GameObject tmpGO = guiControler.CreateGUIPrefab (47);
		
		GameGoodsLockControler tmpSrcipt = tmpGO.GetComponent<GameGoodsLockControler> ();
		
		tmpSrcipt.LockOKObj = rankControler.gameObject;
		tmpSrcipt.GoodsIndex = GameReadyControler.GetGoodsIndex (goodsIndex);
	}
	
	public void Init (int goodIndex, bool dance, GameFlashRankControler act)
	{
		goodsIndex = goodIndex;
		isDance = dance;
		rankControler = act;
		
		goodsIcon.spriteName = goodsIconNames [goodsIndex];
		goodsNameSprite.spriteName = GameReadyControler.gameShopBuyGoodBg [goodsIndex];
		goodsCountNumber.SetNumber (GlobalGameDate.array_GoodsCount [goodsIndex]);

		
		SetButtonState ();
		
	}
	
	/// <summary>
	/// Every optional element is hidden and the background reset first, so each branch only turns
	/// on what its state needs. Checks run in order: in use, then owned, then ࢂ or dance (both show
	/// the btnGoodsWorth price), and otherwise locked, which shows btnGoodsPirce.
	/// </summary>
	void SetButtonState ()
	{
		priceLabel.gameObject.SetActive (false);
		unlockLabel.gameObject.SetActive (false);
		selectedSprite.gameObject.SetActive (false);
		lockSprite.gameObject.SetActive (false);
		
		backgroundSprite.spriteName = "cw-36a";
		
		if (GlobalGameDate.CheckGoodsUse (goodsIndex) >= 0) {
			selectedSprite.gameObject.SetActive (true);
			buttonSprite.spriteName = "zbdj-16a";
			backgroundSprite.spriteName = "cw-35a";
		} else if (GlobalGameDate.array_GoodsCount [goodsIndex] > 0) {
			priceLabel.gameObject.SetActive (true);
			buttonSprite.spriteName = "zbdj-10a";
			priceLabel.text = GameReadyControler.btnGoodsWorth [goodsIndex].ToString ();
		} else if (GlobalGameDate.ࢂ [goodsIndex] > 0 || isDance) {
			priceLabel.gameObject.SetActive (true);
			buttonSprite.spriteName = "zbdj-10a";
			priceLabel.text = GameReadyControler.btnGoodsWorth [goodsIndex].ToString ();
		} else {
			lockSprite.gameObject.SetActive (true);
			buttonSprite.spriteName = "zbdj-19a";
			unlockLabel.gameObject.SetActive (true);
			unlockLabel.text = GameReadyControler.btnGoodsPirce [goodsIndex].ToString ();
		}
	}
	
	void Update ()
	{
		
	}
	
	// Use this for initialization
	
	void Start ()
	{
		InitButtons ();
	}
	
	void UI_SureDialog_ResultOK ()
	{
		OnSureOK ();
	}

	void UI_SureDialog_ResultCancel(){
		OnSureCancel ();
	}


	

}
