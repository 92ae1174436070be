/*
 * Handles an update prompt. Start wires the cancel and ok buttons. Ok opens the static Updateurl
 * with Application.OpenURL, so it must be assigned before the click. Both buttons then close the
 * prompt: they clear the Animator "Close" bool, destroy the object at frame end and re-enable
 * popBtn when set.
 */
using UnityEngine;
using System.Collections;

public class GameUpdateControler : MonoBehaviour 
{
	public UIEventListener cancelUpdate;
	public UIEventListener okUpdate;

	private Animator anim;
	public GameObject popBtn;
	public static string Updateurl;
	// Use this for initialization
	private void doStart()
	{
		cancelUpdate.onClick = new UIEventListener.VoidDelegate (ExitOnClick);
		okUpdate.onClick = new UIEventListener.VoidDelegate (UpdateOnClick);
		anim = this.GetComponent<Animator> ();
	}
	void ExitOnClick(GameObject go)
	{
		CloseToColseLearnControl(null);
	}

	void UpdateOnClick(GameObject a)
	{
		Application.OpenURL(Updateurl);
		CloseToColseLearnControl(null);
	}
	public void StartAnimOver(GameObject ss)
	{
	}
	
	public void CloseToColseLearnControl(GameObject go)
	{
		anim.SetBool ("Close", false);
		StartCoroutine (CloseGameObject());
		if(popBtn!=null){
			CTools.SetButtonCanOnClick(popBtn,true);
		}
	}
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame ();
		Destroy (this.gameObject);
	}


	
	// Update is called once per frame
	void Update () 
	{		
	}
	// Use this for initialization
	void Start () 
	{
		doStart ();
	}

	// Close action
	public void Close(GameObject ss)
	{
		CloseToColseLearnControl (ss);
	}

}
