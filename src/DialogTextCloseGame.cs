/*
 * A quit-confirmation dialog. Yes saves online time and then calls JDExit on the GUI controller's
 * mMiPayControler. No, the close button, or Escape/Home after 0.5 s saves online time and destroys
 * the dialog at the end of the frame. Close also tells m_parentGameObject the result, by the same
 * yes/no name choice keyed on animeEnteredId.
 */
using UnityEngine;
using System.Collections;

public class DialogTextCloseGame : MonoBehaviour
{

	public UIEventListener buttonClose;
	public UIEventListener buttonYes;
	public UIEventListener buttonNo;
	public UILabel content;
	private GameGUIControler gameGUIControler;

	public GameObject m_parentGameObject;
	public string onClickYesStr;
	public string onClickNoStr;
	public int status;
	
	private Animator _animator;	
	private int animeEnteredId = 0;
	private float noticeTimeDelta;

	void init()
	{
		if (buttonClose != null)
			buttonClose .onClick = onclick_no;
		if (buttonYes != null)
			buttonYes .onClick = onclick_yes;
		if (buttonNo != null)
			buttonNo .onClick = onclick_no;
		// The controller is looked up only if it is not already set, and onclick_yes needs it.
		if (gameGUIControler == null) {
		
			gameGUIControler = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		}
		_animator = GetComponent<Animator> ();
		InitStart ();
	}

	public void InitStart()
	{
		noticeTimeDelta = 0f;
		animeEnteredId = 0;
	}
	
	void CheckKey()
	{	
		noticeTimeDelta += Time.deltaTime;
		// Same half-second guard as the key check, counted from InitStart.
		if (noticeTimeDelta >= 0.5f)
		{
			if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home))
			{
				// Prefers the no button, then the close button; either one only dismisses the
				// dialog.
				if(buttonNo!= null && CTools .GetCanOnClick (buttonNo))
					onclick_no(null);
				else if(buttonClose!= null && CTools .GetCanOnClick (buttonClose))
					onclick_no(null);
			}
		}
	}

	public void onclick_yes(GameObject obj)
	{
		// The time is saved before the pay controller's exit call runs.
		GlobalGameDate.SaveOnlineValue (GlobalGameDate.OnlineTime);
		gameGUIControler.mMiPayControler.JDExit ();
	}
	
	void onclick_no(GameObject obj)
	{
		// Declining sends nothing to the parent; it only saves and removes the dialog.
		StartCoroutine (CloseGameObject ());
	}
	
	public void StartAnimOver()
	{
	}
	
	void DialogDisabled()
	{
	}	
	
	public void Close(GameObject item)
	{	
		// Needs an Animator on this object, fetched in init.
		_animator.SetBool ("Close", false);
		StartCoroutine (CloseGameObject ());
		if (animeEnteredId == 1)
		{
			if (!string.IsNullOrEmpty (onClickYesStr))
			{
				m_parentGameObject .SendMessage (onClickYesStr, (object)this.gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			if (!string.IsNullOrEmpty (onClickNoStr))
			{
				m_parentGameObject .SendMessage (onClickNoStr, (object)this.gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	IEnumerator CloseGameObject()
	{		
		// Saving happens before the frame wait, so the value is stored even if destruction
		// follows.
		GlobalGameDate.SaveOnlineValue (GlobalGameDate.OnlineTime);
		yield return new WaitForEndOfFrame();
		Destroy (this.gameObject);
	}
	
	// Use this for initialization
	void Start () {
		init();
	}
	
	// Update is called once per frame
	void Update () {
		CheckKey();
	}
	
	void OnDisable()
	{
		DialogDisabled();
	}
}
