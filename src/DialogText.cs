/*
 * A yes/no dialog that sends the player's choice to m_parentGameObject and then destroys itself.
 * Start wires the buttons, and Update watches for Escape or Home once 0.5 seconds have passed.
 * Each answer calls SendMessage on the parent, using the method name stored in onClickYesStr or
 * onClickNoStr. Close works the same way, but animeEnteredId decides which name it sends.
 */
using UnityEngine;
using System.Collections;
public class DialogText : MonoBehaviour
{
	public UIEventListener btnClose;
	public UIEventListener btnYes;
	public UIEventListener btnNo;
	public UILabel content;

	public GameObject m_parentGameObject;
	public string onClickYesStr;
	public string onClickNoStr;
	public int status;
	
	Animator _animator;	
	GameGUIControler gameGUIControler;	
	/// <summary>
	/// In Close, 1 sends the yes name and any other value sends the no name.
	/// </summary>
	int animeEnteredId = 0;
	float noticeTimeDelta;

	void init()
	{
		// Needs an active object named GameGUI; if Find returns null, this line throws.
		gameGUIControler = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		// The close and no buttons share one handler, so both count as declining.
		if (btnClose != null)
			btnClose.onClick = onclick_no;
		if (btnYes != null)
			btnYes.onClick = onclick_yes;
		if (btnNo != null)
			btnNo.onClick = onclick_no;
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
		// For example, a dialog reset by InitStart ignores Escape until about 0.5 s of frames have
		// passed.
		if (noticeTimeDelta >= 0.5f)
		{
			if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home))
			{
				// The no button is preferred. Close is used only when no is missing or
				// CTools.GetCanOnClick rejects it, and if neither passes, the key does nothing.
				if(btnNo!= null && CTools .GetCanOnClick (btnNo))
					onclick_no(null);
				else if(btnClose!= null && CTools .GetCanOnClick (btnClose))
					onclick_no(null);
			}
		}
	}
	
	public void onclick_yes(GameObject obj)
	{	
		// A status of -2 ignores the answer and leaves the dialog open.
		if(status == -2)
			return;		
		
		GameGUIControler.isShowSureBuy = false;
		
		if (!string.IsNullOrEmpty (onClickYesStr))
		{
			// With DontRequireReceiver, a name the parent has no method for is skipped silently.
			// The dialog's GameObject is passed as the argument.
			m_parentGameObject.SendMessage (onClickYesStr, (object)this.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		
		// The dialog is destroyed even when onClickYesStr is empty and no message was sent.
		Destroy (this.gameObject);
	}
	
	void onclick_no(GameObject obj)
	{	
		if(status == -2)
			return;		
		
		GameGUIControler.isShowSureBuy = false;
		
		if (!string.IsNullOrEmpty (onClickNoStr))
		{
			m_parentGameObject.SendMessage (onClickNoStr, (object)this.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		
		Destroy (this.gameObject);			
	}	

	public void StartAnimOver()
	{
	}
	
	void DialogDisabled()
	{
	}	

	public void Close(GameObject item)
	{	
		// The coroutine waits for the end of the frame, so the messages below are sent before the
		// destroy.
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
		yield return new WaitForEndOfFrame();
		GlobalGameDate.SaveOnlineValue (GlobalGameDate.OnlineTime);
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
