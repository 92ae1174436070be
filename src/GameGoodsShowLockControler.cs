/*
 * Announces a goods item that has just been unlocked. CheckShowGameGoodsLock finds the first
 * pending entry in the saved lock states and marks it as shown. It then opens this popup with that
 * index and the object to return to. Start shows the item's pictures and a hint about the next
 * unlock. Closing re-enables the return object, and passes the index to its ready controller's
 * UnLockGoods or refreshes its flash-rank controller's goods view; a GoodsIndex of -1 shows the
 * main menu instead.
 */
using UnityEngine;
using System.Collections;

public class GameGoodsShowLockControler : MonoBehaviour {
	public UIEventListener ExitButton;

	public UISprite GoodsPic;
	public UISprite GoodsPic2;
	public UILabel GoodsDesc;
	
	public GameObject LockOKObj;

	public int GoodsIndex;
	
	private GameGUIControler gameGUIControler;
	private Animator SelfAnim;
	private int isopenGoodsOK;

	/// <summary>
	/// Indexed by GoodsIndex, so any index that is shown must be 0 to 5.
	/// </summary>
	private string[] allGoodDesc=new string[]{"[ffffff]下一线索：可在[-][ffff00]45关[-][ffffff]解锁激光三行道具。[-]","[ffffff]恭喜您，所有道具都已解锁。[-]","[ffffff]下一线索：可在[-][ffff00]35关[-][ffffff]解锁积分倍增道具。[-]","[ffffff]下一线索：可在[-][ffff00]55关[-][ffffff]解锁地动碎裂道具。[-]","[ffffff]下一线索：可在[-][ffff00]25关[-][ffffff]解锁方块流星道具。[-]","[ffffff]下一线索：可在[-][ffff00]10关[-][ffffff]解锁新玩法，经典闪电战。[-]"};

	void Start () {
		gameGUIControler=GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		SelfAnim=gameObject.GetComponent<Animator>();
		ExitButton.onClick=ExitOnClick;
		InitStart();
	}

	private void InitStart(){
		isopenGoodsOK=0;

		if(gameGUIControler!=null) gameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeReady2);
		// A GoodsIndex of -1 skips the pictures and the text.
		if(GoodsIndex>=0){
			GoodsPic.spriteName=GameReadyControler.gameShopBuyGoodBg[GoodsIndex];
			GoodsPic2.spriteName="GoodsTeach"+(GameReadyControler.GetGoodsIndex(GoodsIndex)+1);
			GoodsDesc.text=allGoodDesc[GoodsIndex];
		}		
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)){
			if(CTools.GetCanOnClick(ExitButton)){
				ExitOnClick(null);
			}
		}
	}
	
	private void ExitOnClick(GameObject go){
		
		if(LockOKObj!=null){
			CTools.SetButtonCanOnClick(LockOKObj,true);
			GameReadyControler readyControler = LockOKObj.GetComponent<GameReadyControler>();
			if(readyControler!=null&&GoodsIndex>=0){
				readyControler.UnLockGoods(GoodsIndex);
			}
			GameFlashRankControler flashRankControler = LockOKObj.GetComponent<GameFlashRankControler>();
			if(flashRankControler!=null&&GoodsIndex>=0){
				flashRankControler.RefrashGoodsView();
			}
		}
		if(GoodsIndex==-1){
			gameGUIControler.ShowGameMainMeun();
		}
		Close(go);
	}
	#region 关闭界面
	public void StartAnimOver(GameObject go){
		
	}	
	
	public void Close(GameObject go){
		// Index 5 and index -1 each complete a different tutorial condition.
		if(GoodsIndex==5){
			GameTeachLogic.CheckGameTeachConditionID(4);
		}else if(GoodsIndex==-1){
			GameTeachLogic.CheckGameTeachConditionID(5);
		}
		StartCoroutine("CloseGameObject");
	}
	IEnumerator CloseGameObject() {
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
	#endregion

	public static bool CheckShowGameGoodsLock(GameObject backObj){
		for(int i=0;i<GlobalGameDate.AllGoodsLockState.Length;i++){
			// Any value of -1 or less counts as pending. It is set to 1 and saved before
			// returning, so each unlock is shown once and one call opens at most one popup.
			if(GlobalGameDate.AllGoodsLockState[i]<=-1){
				CTools.SetButtonCanOnClick(backObj,false);
				GameGUIControler local_gameGUIControler=GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
				GameObject go = local_gameGUIControler.CreateGUIPrefab(132);
				GameGoodsShowLockControler lock1Controler=go.GetComponent<GameGoodsShowLockControler>();
				// These fields are set right after the prefab is created, so they are in place
				// when Start reads them.
				lock1Controler.GoodsIndex=i;
				lock1Controler.LockOKObj=backObj;
				GlobalGameDate.AllGoodsLockState[i]=1;
				GlobalGameDate.SaveGoods();
				return true;
			}
		}
		return false;
	}
}
