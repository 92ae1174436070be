/*
 * Drives a Spine button whose animations depend on a lock flag. A press animation plays first, and
 * when it finishes the button settles into the normal animation for the current lock state. A
 * click stored by Onclick is sent to the named target only when unlocked and only after the press
 * animation completes. Start applies the skin named skin1 if it exists and delays playback by
 * three frames.
 */
using Spine;
using System.Collections;
using UnityEngine;
public class UIAnimationShowButton : MonoBehaviour
{
	private const int STATE_NORMAL = 0;
	private const int STATE_PRESS = 1;
	public string lockNormal = "Stand";
	public string lockPress = "Show";
	public string unlockNormal = "Stand";
	public string unlockPress = "Show";
	public SkeletonAnimation skeletonAnimation;
	private int currentState;
	/// <summary>
	/// Defaults to locked. SetIsLock only changes the flag, so the new state shows from the next
	/// animation switch.
	/// </summary>
	private bool isLock = true;
	private string currentAnimation;
	public string targetName;
	private GameObject target;
	public string clickFunction;
	public GameObject clickObject;
	private IEnumerator Start()
	{
		InitSkin();
		skeletonAnimation.enabled = false;
		skeletonAnimation.freeze = true;
		for(int i = 0; i < 3; i++)
		{
			yield return new WaitForEndOfFrame();
		}
		if(isLock)
		{
			setAnimation(STATE_PRESS, lockPress, true);
		}
		else
		{
			setAnimation(STATE_PRESS, unlockPress, true);
		}
		skeletonAnimation.enabled = true;
		skeletonAnimation.freeze = false;
	}
	private void ResetOnDisable()
	{
		if(skeletonAnimation != null)
		{
			if(isLock)
			{
				setAnimation(STATE_PRESS, lockPress, true);
			}
			else
			{
				setAnimation(STATE_PRESS, unlockPress, true);
			}
			skeletonAnimation.enabled = true;
			skeletonAnimation.freeze = false;
		}
	}
	/// <summary>
	/// Applies skin1 only if the skeleton data defines it, then resets to setup pose so attachments
	/// match the new skin.
	/// </summary>
	private void InitSkin()
	{
		if(skeletonAnimation.skeleton.Data.FindSkin("skin1") != null)
		{
			skeletonAnimation.skeleton.SetSkin("skin1");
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
	/// Only starts a press from the normal state, but the click object is stored either way.
	/// </summary>
	private void Onclick(GameObject clickgameObj)
	{
		clickObject = clickgameObj;
		if(currentState == STATE_NORMAL)
		{
			if(isLock)
			{
				setAnimation(STATE_PRESS, lockPress, true);
			}
			else
			{
				setAnimation(STATE_PRESS, unlockPress, true);
			}
		}
	}
	private void ai_normal()
	{
	}
	private void ai_press()
	{
		if(testPlayerOver())
		{
			// A locked button plays its press animation but never sends. clickObject is cleared in
			// both cases, so a later unlock does not resend an old click.
			if(clickObject != null && !isLock)
			{
				Send();
			}
			clickObject = null;
			if(isLock)
			{
				setAnimation(STATE_NORMAL, lockNormal, true);
			}
			else
			{
				setAnimation(STATE_NORMAL, unlockNormal, true);
			}
		}
	}
	public bool isNormal()
	{
		if(currentState == STATE_NORMAL && skeletonAnimation.enabled)
		{
			return true;
		}
		return false;
	}
	public bool isPress()
	{
		if(currentState == STATE_PRESS && skeletonAnimation.enabled)
		{
			return true;
		}
		return false;
	}
	public void SetIsLock(bool _islock)
	{
		isLock = _islock;
	}
	public void setNormalState()
	{
		if(isLock)
		{
			setAnimation(STATE_NORMAL, lockNormal, true);
		}
		else
		{
			setAnimation(STATE_NORMAL, unlockNormal, true);
		}
	}
	public void setPressState()
	{
		if(currentState == STATE_NORMAL)
		{
			if(isLock)
			{
				setAnimation(STATE_PRESS, lockPress, true);
			}
			else
			{
				setAnimation(STATE_PRESS, unlockPress, true);
			}
		}
	}
	private void Send()
	{
		if(!string.IsNullOrEmpty(clickFunction))
		{
			if(target == null)
			{
				target = GameObject.Find(targetName);
			}
			target.SendMessage(clickFunction, clickObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	public void setAnimation(int ig_index, string key, bool isloop)
	{
		if(skeletonAnimation != null)
		{
			currentState = ig_index;
			currentAnimation = key;
			skeletonAnimation.skeleton.SetToSetupPose();
			skeletonAnimation.state.SetAnimation(0, key, isloop);
		}
	}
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
	/// Restarts the press animation and leaves the skeleton running whenever the object is
	/// disabled.
	/// </summary>
	private void OnDisable()
	{
		ResetOnDisable();
	}
	private void Update()
	{
		UpdateState();
	}
}
