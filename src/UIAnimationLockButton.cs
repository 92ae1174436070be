/*
 * Drives a Spine skeleton as a two-state button, normal and press, with each state playing one
 * animation on track 0. Callers choose the animation through the setNormalState and setPressState
 * variants, and showType picks which configured name pair is used. On every frame, Update runs the
 * handler for the current state. In the press state, once the animation finishes, the button
 * returns to its normal animation and sends clickFunction to the target found by name if Onclick
 * stored a click. Spine events named SendEvent forward eventFunction to the same target.
 */
using Spine;
using System.Collections;
using UnityEngine;
public class UIAnimationLockButton : MonoBehaviour
{
	/// <summary>
	/// currentState holds one of these two values, and UpdateState dispatches on it.
	/// </summary>
	private const int STATE_NORMAL = 0;
	private const int STATE_PRESS = 1;
	public string normalLock = "Lock";
	public string pressLock = "Lock";
	public string normalStand = "Stand";
	public string pressShow = "Show";
	public string normal2 = "animation8";
	public string press2 = "animation6";
	public string normal3 = "animation8";
	public string press3 = "animation6";
	public string normal4 = "animation8";
	public string press4 = "animation6";
	public string normal5 = "animation8";
	public string press5 = "animation6";
	public string normalNo = "animation111";
	public string defaultAnimation = "animation";
	public SkeletonAnimation skeletonAnimation;
	public int index;
	/// <summary>
	/// Picks the pair used by setNormalState and setPressState: 0 is the lock pair, 1 is
	/// stand/show, and 2 to 5 are the numbered fields. Any other value makes those calls do
	/// nothing.
	/// </summary>
	public int showType;
	private int currentState;
	private string currentAnimation;
	private bool pressFlag;
	public NumberShow numberShow;
	public string targetName;
	/// <summary>
	/// Resolved with GameObject.Find(targetName) on the first send and reused afterwards, so
	/// changing targetName has no effect once this is set.
	/// </summary>
	private GameObject target;
	public string clickFunction;
	public string eventFunction;
	public GameObject clickObject;
	/// <summary>
	/// Filled in by the four-argument press overloads and read by Send1.
	/// </summary>
	private string target1Name;
	private GameObject target1;
	private string function1;
	private GameObject clickObject1;
	private bool isSent;
	private void EnableAnimation()
	{
		if(skeletonAnimation != null)
		{
			skeletonAnimation.enabled = true;
			skeletonAnimation.freeze = false;
		}
	}
	public void SetSkin(string value)
	{
		if(skeletonAnimation != null && skeletonAnimation.skeleton.Data.FindSkin(value) != null)
		{
			skeletonAnimation.skeleton.SetSkin(value);
			skeletonAnimation.skeleton.SetToSetupPose();
		}
	}
	private void UpdateState()
	{
		switch(currentState)
		{
		case STATE_NORMAL:
			ai_normal();
			break;
		case STATE_PRESS:
			ai_press();
			break;
		}
	}
	/// <summary>
	/// Stores the clicked object for ai_press to send when the press animation ends. A click that
	/// arrives while already pressed only replaces the stored object.
	/// </summary>
	private void Onclick(GameObject clickgameObj)
	{
		clickObject = clickgameObj;
		if(currentState == STATE_NORMAL)
		{
			setAnimation(STATE_PRESS, pressShow, true);
		}
	}
	private void ai_normal()
	{
	}
	private void ai_press()
	{
		// Restores the normal animation before sending, then clears clickObject so each click is
		// sent at most once.
		if(testPlayerOver())
		{
			setNormalState();
			if(clickObject != null)
			{
				Send();
			}
			clickObject = null;
		}
	}
	public void setLockNormalState()
	{
		setAnimation(STATE_NORMAL, normalLock, true);
	}
	public void setNormalState()
	{
		switch(showType)
		{
		case 0:
			setAnimation(STATE_NORMAL, normalLock, true);
			break;
		case 1:
			setAnimation(STATE_NORMAL, normalStand, true);
			break;
		case 2:
			setAnimation(STATE_NORMAL, normal2, true);
			break;
		case 3:
			setAnimation(STATE_NORMAL, normal3, true);
			break;
		case 4:
			setAnimation(STATE_NORMAL, normal4, true);
			break;
		case 5:
			setAnimation(STATE_NORMAL, normal5, true);
			break;
		}
	}
	public void setNormalState(bool isLoop)
	{
		switch(showType)
		{
		case 0:
			setAnimation(STATE_NORMAL, normalLock, isLoop);
			break;
		case 1:
			setAnimation(STATE_NORMAL, normalStand, isLoop);
			break;
		case 2:
			setAnimation(STATE_NORMAL, normal2, isLoop);
			break;
		case 3:
			setAnimation(STATE_NORMAL, normal3, isLoop);
			break;
		case 4:
			setAnimation(STATE_NORMAL, normal4, isLoop);
			break;
		case 5:
			setAnimation(STATE_NORMAL, normal5, isLoop);
			break;
		}
	}
	public void setPressState()
	{
		// Ignored unless the button is currently normal, so repeated presses do not restart a
		// running press animation.
		if(currentState != STATE_NORMAL)
		{
			return;
		}
		switch(showType)
		{
		case 0:
			setAnimation(STATE_PRESS, pressLock, true);
			break;
		case 1:
			setAnimation(STATE_PRESS, pressShow, true);
			break;
		case 2:
			setAnimation(STATE_PRESS, press2, true);
			break;
		case 3:
			setAnimation(STATE_PRESS, press3, true);
			break;
		case 4:
			setAnimation(STATE_PRESS, press4, true);
			break;
		case 5:
			setAnimation(STATE_PRESS, press5, true);
			break;
		}
	}
	/// <summary>
	/// Unlike the other press setters, this one does not check the state, so it restarts even a
	/// running press.
	/// </summary>
	public void setPressState(string mode)
	{
		setAnimation(STATE_PRESS, mode, true);
	}
	public void setPressState1()
	{
		if(currentState == STATE_NORMAL)
		{
			setAnimation(STATE_PRESS, press2, true);
		}
	}
	public void setNormalNo()
	{
		setAnimation(STATE_NORMAL, normalNo, true);
	}
	public bool IsNormal()
	{
		return currentState == STATE_NORMAL;
	}
	public bool IsNormal(bool b)
	{
		return currentState == STATE_NORMAL && currentAnimation == normalStand;
	}
	public bool IsPress()
	{
		return currentState == STATE_PRESS;
	}
	/// <summary>
	/// Only acts from the normal state. Records the second target name, function and object for
	/// Send1, then plays pressShow.
	/// </summary>
	public void setPressState(bool b, GameObject go, string fun, string fun1)
	{
		if(currentState != STATE_NORMAL)
		{
			return;
		}
		pressFlag = b;
		target1Name = fun;
		function1 = fun1;
		clickObject1 = go;
		setAnimation(STATE_PRESS, pressShow, true);
	}
	public void setPressState1(bool b, GameObject go, string fun, string fun1)
	{
		if(currentState != STATE_NORMAL)
		{
			return;
		}
		pressFlag = b;
		target1Name = fun;
		function1 = fun1;
		clickObject1 = go;
		setAnimation(STATE_PRESS, press2, true);
	}
	private void Send()
	{
		if(string.IsNullOrEmpty(clickFunction))
		{
			return;
		}
		if(target == null)
		{
			target = GameObject.Find(targetName);
		}
		target.SendMessage(clickFunction, clickObject, SendMessageOptions.DontRequireReceiver);
	}
	private void Send1()
	{
		if(string.IsNullOrEmpty(function1))
		{
			return;
		}
		if(target1 == null)
		{
			target1 = GameObject.Find(target1Name);
		}
		target1.SendMessage(function1, clickObject1, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Sets isSent before checking eventFunction, so the flag is raised even when nothing is sent.
	/// </summary>
	private void SendEventMessage(object obj)
	{
		isSent = true;
		if(string.IsNullOrEmpty(eventFunction))
		{
			return;
		}
		if(target == null)
		{
			target = GameObject.Find(targetName);
		}
		target.SendMessage(eventFunction, obj, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Resetting to setup pose first stops bones keyed by the previous animation from carrying over
	/// into the new one.
	/// </summary>
	public void setAnimation(int ig_index, string key, bool isloop)
	{
		if(skeletonAnimation == null)
		{
			return;
		}
		currentState = ig_index;
		currentAnimation = key;
		if(skeletonAnimation.skeleton != null)
		{
			skeletonAnimation.skeleton.SetToSetupPose();
			skeletonAnimation.state.SetAnimation(0, key, isloop);
		}
	}
	/// <summary>
	/// An empty track 0 counts as finished. Otherwise the entry must still be currentAnimation and
	/// reported complete by Spine, so an animation replaced from elsewhere keeps the press state
	/// waiting.
	/// </summary>
	private bool testPlayerOver()
	{
		if(skeletonAnimation.state.GetCurrent(0) == null)
		{
			return true;
		}
		if(skeletonAnimation.state.GetCurrent(0).Animation.Name == currentAnimation && skeletonAnimation.state.GetCurrent(0).IsComplete())
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Spine event callback registered in Start. It matches on the event's string form.
	/// </summary>
	public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		Debug.Log("UIAnimationLock");
		switch(e.ToString())
		{
		case "SendEvent":
			SendEventMessage(clickObject);
			break;
		}
	}
	/// <summary>
	/// Runs as a coroutine: registers Event, keeps the skeleton disabled and frozen through three
	/// end-of-frame waits, then turns it back on.
	/// </summary>
	private IEnumerator Start()
	{
		skeletonAnimation.enabled = false;
		skeletonAnimation.freeze = true;
		skeletonAnimation.state.Event += new Spine.AnimationState.EventDelegate(Event);
		for(int i = 0; i < 3; i++)
		{
			yield return new WaitForEndOfFrame();
		}
		skeletonAnimation.enabled = true;
		skeletonAnimation.freeze = false;
	}
	/// <summary>
	/// Leaves the skeleton enabled and unfrozen if the object is disabled during the Start delay.
	/// </summary>
	private void OnDisable()
	{
		EnableAnimation();
	}
	private void Update()
	{
		UpdateState();
	}
	private void SendEvent(object obj)
	{
		SendEventMessage(obj);
	}
}
