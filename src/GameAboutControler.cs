/*
 * An about panel. The close button starts the animator's Close state, and Close then resets the
 * flag, re-enables the parent's buttons and destroys the panel at the end of the frame.
 */
using UnityEngine;
using System.Collections;

public class GameAboutControler : MonoBehaviour
{
	public UIEventListener buttonClose;
	public UILabel label_explain;
	private Animator _animator;
	public GameObject parentObject;

	void init()
	{
		// buttonClose must be assigned; it is used without a check.
		buttonClose.onClick = ExitOnClick;
		_animator = GetComponent<Animator> ();
		InitStart ();
	}
	
	public void InitStart()
	{
	}

	void ExitOnClick(GameObject obj)
	{
		// Only starts the closing animation; removal happens in Close.
		_animator.SetBool ("Close", true);
	}
	
	public void Close(GameObject item)
	{	
		_animator.SetBool ("Close", false);
		StartCoroutine (CloseGameObject ());
		if (parentObject != null)
			CTools.SetButtonCanOnClick(parentObject, true);
	}
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		Destroy (this.gameObject);
	}	
	
	// Update is called once per frame
	void Update () {

	}
	
	// Use this for initialization
	void Start () {
		init();
	}
}
