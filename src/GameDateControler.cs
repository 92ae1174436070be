/*
 * Fills 18 labels with the player's totals from GlobalGameDate, each with its unit suffix. It
 * closes on a click or on Escape/Home. Closing re-enables BundleLook and destroys the panel one
 * frame later.
 */
using UnityEngine;
using System.Collections;

public class GameDateControler : MonoBehaviour {
	public UIEventListener _UIEventListener;
	public UILabel[] GameDateText;
	public GameObject BundleLook;
	private Animator Anim;
	private GameGUIControler GameGUI;//加载GUI贴图
	
	void Start () {
		_UIEventListener.onClick=ExitOnClick;

		GameGUI =GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		Anim =GetComponent<Animator>();
		InitStart();
	}

	public void InitStart(){
		
		// GameGUI is looked up again here as well as in Start.
		GameGUI =GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		GameDateText[0].text=GlobalGameDate._RemovalNum  +" 行";
		GameDateText[1].text=GlobalGameDate._RemovalAddValueNum  +" 次";
		// Run time is divided by 60 and cut to whole minutes, e.g. 150 shows 2 分.
		GameDateText[2].text=(int)(GlobalGameDate._GameRunTime/60d) +" 分";
		GameDateText[3].text=GlobalGameDate._RemovalComboNum +" 个";
		GameDateText[4].text=GlobalGameDate.TempGold +"";
		// Label 5 shows GetCountExp for the current rank, not the raw exp.
		GameDateText[5].text=GlobalGameDate.GetCountExp ((int)GlobalGameDate._MyRank)+"";
		GameDateText[6].text=GlobalGameDate.mTotalUpgrADE+"";
		GameDateText[7].text=GlobalGameDate._DemindNum+"";
		GameDateText[8].text=GlobalGameDate._ThreePuzzlesNum+"";
		GameDateText[9].text=GlobalGameDate._Cup+"";
		GameDateText[10].text=GlobalGameDate._FreeMineCount+" 次";
		GameDateText[11].text=GlobalGameDate._VictoryCount+" 次";
		GameDateText[12].text=GlobalGameDate._HinneyNum+" 次";
		GameDateText[13].text=GlobalGameDate._BombNum+" 次";
		GameDateText[14].text=GlobalGameDate._DiamondsToPickNum+" 次";
		GameDateText[15].text=GlobalGameDate._GameAddRunTime[0]+" 分";
		GameDateText[16].text=GlobalGameDate._GameAddRunTime[1]+" 分";
		GameDateText[17].text=GlobalGameDate._GameAddRunTime[2]+" 秒";
	}

	void ExitOnClick(GameObject game)
	{		
		Close(null);
	}

	public void StartAnimOver(GameObject game){
	}
	
	public void Close(GameObject go)
	{
		// Clears the animator's Close flag before the deferred destroy.
		Anim.SetBool("Close", false);
		StartCoroutine(CloseGameObject());
		if(BundleLook!=null){
			CTools.SetButtonCanOnClick(BundleLook,true);
		}
	}
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame ();
		Destroy(this.gameObject);
	}
	
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape)  ||Input.GetKeyDown(KeyCode.Home))//判断普通行为
		{
			// The key exit follows the same clickability check as the button.
			if (CTools.GetCanOnClick(_UIEventListener))//判断按键是否符合
			{
				ExitOnClick(null);
			}
		}	

	}
}
