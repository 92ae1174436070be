/*
 * Runs a reward popup over the flash-rank screen. InitStart fills its labels and colors two of
 * them by rewardType, and the exit button or the Escape or Home key closes it. Closing re-enables
 * the parent's collider, asks its GameFlashRankControler to refresh the reward animation for this
 * rewardType, and destroys the popup at the end of the frame.
 */
using UnityEngine;
using System.Collections;

public class GameFlashRankRewardControler : MonoBehaviour
{
	public UIEventListener exitButton;

	public UILabel[] showLabels;
	
	public GameObject parentObject;

	public int rewardType = 0;
	
	private Animator animator;
	private float timer;


	void InitControl ()
	{
		exitButton.onClick = new UIEventListener.VoidDelegate (ExitOnClick);

		animator = GetComponent<Animator> ();
		timer = 0;
	}

	public void InitStart(string[] showStr){
		
		for (int i = 0; i < showLabels.Length; i++) {
			// showStr needs at least as many entries as showLabels, and the coloring below needs
			// at least four labels.
			showLabels [i].text = showStr [i];
		}
		
		// Type 0 shows label 1 in red and label 3 in brown; any other type swaps them.
		if (rewardType == 0) {
			CTools.SetUILabelColor(showLabels[1],216,29,29,255);
			CTools.SetUILabelColor(showLabels[3],112,55,4,255);
		} else {
			CTools.SetUILabelColor(showLabels[3],216,29,29,255);
			CTools.SetUILabelColor(showLabels[1],112,55,4,255);
		}

	}


	private void ExitOnClick (GameObject ob)
	{
		CloseWindow (null);
	}
	
	// Update is called once per frame
	void CheckBackKey ()
	{
		timer = timer + Time.deltaTime;
		// Key presses in the first half second are ignored. timer only grows, so after that each
		// press counts as long as the exit button accepts clicks.
		if (timer >= 0.5f) {		
			if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home)) {
				if (exitButton != null && CTools.GetCanOnClick (exitButton))
					ExitOnClick (null);
			}
		}
	}



	public void CloseWindow (GameObject clickgo)
	{
		// With no parentObject, the popup is only destroyed.
		if (parentObject != null) {
			CTools.SetBoxCollider (parentObject, true);
			GameFlashRankControler tempScript = parentObject.GetComponent<GameFlashRankControler> ();
			tempScript.RefrashGetRewardAnim (rewardType);
		}

		StartCoroutine (DestroyAtEndOfFrame ());
	}
	
	IEnumerator DestroyAtEndOfFrame ()
	{
		
		yield return new WaitForEndOfFrame ();
		Destroy (this.gameObject);
	}




	void Start ()
	{
		InitControl ();
	}
	
	void Update ()
	{
		CheckBackKey ();
	}

	public void Close (GameObject clickgo)
	{
		CloseWindow (clickgo);
	}

	IEnumerator CloseGameObject ()
	{
		return DestroyAtEndOfFrame ();
	}
}
