/*
 * Shows a paged help panel for one goods item at a time. Start wires the exit, left and right
 * buttons and calls InitStart, which plays a coin sound and draws the page at GoodsIndex. Paging
 * moves GoodsIndex by one within allGoods and redraws the page. Exit by button, or by the
 * Back/Menu key while the exit button is clickable, runs Close. Close re-enables clicks on
 * LockOKObj and the top bar and destroys the panel at the end of the frame.
 */
using UnityEngine;
using System.Collections;

public class GameGoodsLockControler : MonoBehaviour {
	public int GoodsIndex;

	public UIEventListener ExitButton;
	public UIEventListener LeftButton;
	public UIEventListener RightButton;

	public GameObject[] allGoods;
	public UISprite GoodsPic;
	public UILabel GoodsTip;

	public UILabel GoodsNum;

	public GameObject LockOKObj;
	
	private GameGUIControler gameGUIControler;
	private Animator SelfAnim;
	private int isopenGoodsOK;
	/// <summary>
	/// Per-page flag read by RefreshGood: a value above 0 shows the GoodsNum label, so pages 3 to 5
	/// show it and pages 0 to 2 hide it. Together with allInfoStr, this limits GoodsIndex to 0 to
	/// 5.
	/// </summary>
	private int[] allNeedBuyGoods=new int[]{0,0,0,1,1,1};
	private static string[] allInfoStr=new string[]{"一次获得大量得分，基础1050*倍击数","后续连续出现三个I形长条方块","下落数个方块随机填补空格处","消除得分=基础分*倍击数","随机消除场上三行方块","使得连接的方块碎裂掉落"};

	void Start () {
		gameGUIControler=GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		SelfAnim=gameObject.GetComponent<Animator>();
		ExitButton.onClick=ExitOnClick;
		LeftButton.onClick=LeftOnClick;
		RightButton.onClick=RightOnClick;
		InitStart();
	}

	public void InitStart(){
		gameGUIControler=GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		isopenGoodsOK=0;

		if(gameGUIControler!=null) gameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeCoin);
		RefreshGood(GoodsIndex);
	}

	private void RefreshGood(int intGood){
		if(allNeedBuyGoods[intGood]>0){
			GoodsNum.gameObject.SetActive(true);
		}else{
			GoodsNum.gameObject.SetActive(false);
		}
		// Sprite names are 1-based, so page 0 uses GoodsTeach1.
		GoodsPic.spriteName="GoodsTeach"+(intGood+1);
		GoodsTip.text=allInfoStr[intGood];
		// Exactly one entry of allGoods is left active: the one for the current page.
		for(int i=0;i<allGoods.Length;i++){
			if(i==intGood)
				allGoods[i].SetActive(true);
			else
				allGoods[i].SetActive(false);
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
		isopenGoodsOK=1;
		Close(null);
	}

	private void LeftOnClick(GameObject go){
		if(GoodsIndex>0){
			GoodsIndex--;
			RefreshGood(GoodsIndex);
		}
	}

	private void RightOnClick(GameObject go){
		// Paging stops at either end instead of wrapping round.
		if(GoodsIndex<allGoods.Length-1){
			GoodsIndex++;
			RefreshGood(GoodsIndex);
		}
	}
	
	#region 关闭界面
	public void Close(GameObject go){ 
		StartCoroutine("CloseGameObject");
		if(LockOKObj!=null){
			CTools.SetButtonCanOnClick(LockOKObj,true);
			GameTeachLogic.CheckGameTeachOver(LockOKObj,0);
		}
		gameGUIControler.gameShowTopData.SetButtonCanOnClick(true);
	}
	IEnumerator CloseGameObject() {
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
	#endregion
}
