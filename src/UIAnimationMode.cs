/*
 * Runs a Spine character through chains of animations on track 0, switching to the next one each
 * time the current one finishes. Start plays appear, which leads to retract and then to the idle1
 * loop. While idling, a random 2 to 10 second timer now and then plays remind, after which
 * ai_press returns to idle1. Press and drop setters start other chains that end in idle3, drop44,
 * drop66 or idle1. Spine events move the parent MoveObject, clear BlockTile.isLocked, or send
 * eventFunction once to a target found by name.
 */
using Spine;
using System;
using System.Collections;
using UnityEngine;
public class UIAnimationMode : MonoBehaviour
{
	private const int STATE_NORMAL = 0;
	private const int STATE_PRESS = 1;
	public string idle1 = "chixu1";
	public string idle2 = "chixu2";
	public string remind = "tixing";
	public string idle3 = "chixu3";
	public string appear = "chuxian";
	public string retract = "huishou";
	public string drop = "xiala";
	public string drop3 = "xiala3";
	public string drop4 = "xiala4";
	public string drop44 = "xiala44";
	public string drop5 = "xiala5";
	public string drop6 = "xiala6";
	public string drop66 = "xiala66";
	public string drop7 = "xiala7";
	public string appear2 = "chuxian2";
	public string retract2 = "huishou2";
	public string remind2 = "tixing2";
	public SkeletonAnimation skeletonAnimation;
	private int currentState;
	private string currentAnimation;
	private float idleTimer;
	private int pressFlag;
	public string targetName;
	private GameObject target;
	public string sendFunction;
	public string eventFunction;
	public GameObject sendObject;
	private bool isSent;
	private bool isEventSent;
	/// <summary>
	/// Puts the character back on appear in the press state and clears isSent so Send can fire
	/// again.
	/// </summary>
	private void ResetOnDisable()
	{
		isSent = false;
		pressFlag = 0;
		if(skeletonAnimation != null)
		{
			setAnimation(STATE_PRESS, appear, true);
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
	private void ai_normal()
	{
		// Only idle1 and idle3 have timed behaviour. The timer counts down every frame but is
		// checked only when a loop ends. For example, if 3 s remain at a loop end, idle1 restarts;
		// at the first loop end after the timer goes negative, remind plays and a new timer is
		// drawn.
		if(currentAnimation == idle1)
		{
			idleTimer -= Time.deltaTime;
			if(testPlayerOver())
			{
				if(idleTimer < 0f)
				{
					idleTimer = UnityEngine.Random.Range(2f, 10f);
					// Remind is played in the press state so that, once finished, ai_press sends
					// it back to idle1 through its final fallback.
					setAnimation(STATE_PRESS, remind, true);
				}
				else
				{
					setAnimation(STATE_NORMAL, idle1, true);
				}
			}
		}
		else if(currentAnimation == idle3)
		{
			idleTimer -= Time.deltaTime;
			if(testPlayerOver())
			{
				if(idleTimer < 0f)
				{
					idleTimer = UnityEngine.Random.Range(2f, 10f);
					setAnimation(STATE_PRESS, remind2, true);
				}
				else
				{
					setAnimation(STATE_NORMAL, idle3, true);
				}
			}
		}
	}
	/// <summary>
	/// Maps each finished animation to its successor. Anything not listed, such as remind, drop,
	/// drop3 or drop7, falls through to idle1. drop44 and drop66 are entered in the normal state,
	/// where ai_normal has no rule for them, so they keep looping until a setter changes them.
	/// </summary>
	private void ai_press()
	{
		if(!testPlayerOver())
		{
			return;
		}
		if(currentAnimation == appear)
		{
			setAnimation(STATE_PRESS, retract, true);
			return;
		}
		if(currentAnimation == retract)
		{
			setAnimation(STATE_NORMAL, idle1, true);
			return;
		}
		if(currentAnimation == drop5)
		{
			setAnimation(STATE_NORMAL, idle3, true);
			return;
		}
		if(currentAnimation == drop4)
		{
			setAnimation(STATE_NORMAL, drop44, true);
			return;
		}
		if(currentAnimation == drop6)
		{
			setAnimation(STATE_NORMAL, drop66, true);
			return;
		}
		if(currentAnimation == appear2)
		{
			setAnimation(STATE_PRESS, retract2, true);
			return;
		}
		if(currentAnimation == retract2)
		{
			setAnimation(STATE_NORMAL, idle3, true);
			return;
		}
		if(currentAnimation == remind2)
		{
			setAnimation(STATE_NORMAL, idle3, true);
			return;
		}
		setAnimation(STATE_NORMAL, idle1, true);
	}
	/// <summary>
	/// Also requires the skeleton to be enabled, so it returns false during the Start delay.
	/// </summary>
	public bool isNormal()
	{
		if(currentState == STATE_NORMAL && skeletonAnimation.enabled)
		{
			return true;
		}
		return false;
	}
	public bool isNormal(string _animationname)
	{
		if(currentState == STATE_NORMAL && skeletonAnimation.enabled && currentAnimation == _animationname)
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
	/// <summary>
	/// Acts without checking the state. Setting pressFlag before Start's delay ends stops Start
	/// from replacing this animation with appear.
	/// </summary>
	public void setPressState()
	{
		pressFlag = 1;
		setAnimation(STATE_PRESS, appear2, true);
	}
	public void setPressState_Down()
	{
		if(currentState == STATE_NORMAL)
		{
			setAnimation(STATE_PRESS, drop5, true);
		}
	}
	public void setPressState_Up()
	{
		if(currentState == STATE_NORMAL)
		{
			setAnimation(STATE_PRESS, drop7, true);
		}
	}
	public void setPressState(string value)
	{
		if(currentState == STATE_NORMAL)
		{
			setAnimation(STATE_PRESS, value, true);
		}
	}
	public void setNormalState(string value)
	{
		setAnimation(STATE_NORMAL, value, true);
	}
	/// <summary>
	/// Sends at most once until ResetOnDisable clears isSent.
	/// </summary>
	private void Send()
	{
		if(!isSent)
		{
			isSent = true;
			if(!string.IsNullOrEmpty(sendFunction))
			{
				if(target == null)
				{
					target = GameObject.Find(targetName);
				}
				target.SendMessage(sendFunction, sendObject, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	/// <summary>
	/// isEventSent is never cleared in this class, so this sends at most once per component.
	/// </summary>
	private void SendEventMessage()
	{
		if(!isEventSent)
		{
			isEventSent = true;
			if(!string.IsNullOrEmpty(eventFunction))
			{
				if(target == null)
				{
					target = GameObject.Find(targetName);
				}
				target.SendMessage(eventFunction, sendObject, SendMessageOptions.DontRequireReceiver);
			}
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
		if(skeletonAnimation == null)
		{
			return true;
		}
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
	/// True when the current entry is currentAnimation and within checkTime seconds of its end. For
	/// example, with duration 2 and checkTime 0.5, it passes once Time reaches 1.5.
	/// </summary>
	private bool testPlayerTime(float checkTime)
	{
		if(skeletonAnimation.state.GetCurrent(0) == null)
		{
			return true;
		}
		if(skeletonAnimation.state.GetCurrent(0).Animation.Name == currentAnimation && ChechTime(checkTime))
		{
			return true;
		}
		return false;
	}
	private bool ChechTime(float time)
	{
		float num = skeletonAnimation.state.GetCurrent(0).Animation.Duration - time;
		if(skeletonAnimation.state.GetCurrent(0).Animation == null || skeletonAnimation.state.GetCurrent(0).Time >= num)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Spine event callback. The move case expects a MoveObject on the parent transform.
	/// </summary>
	public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		MoveObject component;
		switch(e.ToString())
		{
		case "move":
			component = transform.parent.GetComponent<MoveObject>();
			component.ObjectMovebool = true;
			break;
		case "Romove":
			BlockTile.isLocked = false;
			break;
		case "die":
			SendEventMessage();
			break;
		}
	}
	/// <summary>
	/// Coroutine: registers Event, draws the first idle timer, and after three end-of-frame waits
	/// plays appear unless setPressState has already run.
	/// </summary>
	private IEnumerator Start()
	{
		skeletonAnimation.enabled = false;
		skeletonAnimation.freeze = true;
		skeletonAnimation.state.Event += new Spine.AnimationState.EventDelegate(Event);
		idleTimer = UnityEngine.Random.Range(2f, 10f);
		for(int i = 0; i < 3; i++)
		{
			yield return new WaitForEndOfFrame();
		}
		if(pressFlag == 0)
		{
			setAnimation(STATE_PRESS, appear, true);
		}
		skeletonAnimation.enabled = true;
		skeletonAnimation.freeze = false;
	}
	private void OnDisable()
	{
		ResetOnDisable();
	}
	private void Update()
	{
		UpdateState();
	}
	private void SendEvent()
	{
		SendEventMessage();
	}
}
