/*
 * A panel that only closes: the cancel click sets CloseState and calls Close. Close destroys the
 * panel at the end of the frame and, if BundleLook is assigned, makes it clickable again.
 */
using UnityEngine;
using System.Collections;

public class GameChallengePlayControler : MonoBehaviour {
	public UIEventListener Listener_Cancel;
	public GameObject BundleLook;
	private GameGUIControler GameGUI;//加载GUI贴图
	private Animator Anim;
	private int CloseState;
	/// <summary>
	/// QQ and Count start at -1.
	/// </summary>
	private int QQ=-1;
	private int Count=-1;

	void Start () {
		GameGUI =GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		Anim =GetComponent<Animator>();
		Listener_Cancel.onClick=ExitOnClick;
		InitStart();
	}

	public void InitStart(){
	}

	// Update is called once per frame
	void Update () {
	}


	void ExitOnClick(GameObject game){
		CloseState=1;
		Close(null);
	}

	public void StartAnimOver(GameObject game){
	}

	public void Close(GameObject go)
	{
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
}
