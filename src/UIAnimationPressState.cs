/*
 * Plays Spine animations on track 0 in response to UI press events: pressing moves from the normal
 * animation to the pressed one, and releasing moves back. When pressInAnimation or
 * pressOutAnimation is set, it plays once as a transition in the press state, and ai_press
 * switches to the looping target when it completes. When the transition name is empty, the target
 * plays directly. Init runs once, takes normalAnimation as the starting name and falls back to the
 * SkeletonAnimation on the same object.
 */
using UnityEngine;
using Spine;
public class UIAnimationPressState : MonoBehaviour
{
	private const int STATE_NORMAL = 0;
	private const int STATE_PRESS = 1;
	public SkeletonAnimation skeletonAnimation;
	public string normalAnimation = string.Empty;
	public string pressAnimation = string.Empty;
	public string pressInAnimation = string.Empty;
	public string pressOutAnimation = string.Empty;
	private bool isInit;
	private int currentState;
	private string currentAnimation;
	private void Init()
	{
		if(!isInit)
		{
			isInit = true;
			currentAnimation = normalAnimation;
			if(skeletonAnimation == null)
			{
				skeletonAnimation = GetComponent<SkeletonAnimation>();
			}
		}
	}
	private void OnEnable()
	{
	}
	private void OnDisable()
	{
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
	}
	private void ai_press()
	{
		if(testPlayerOver())
		{
			if(currentAnimation == pressInAnimation)
			{
				setAnimation(STATE_NORMAL, pressAnimation, true, true);
			}
			else if(currentAnimation == pressOutAnimation)
			{
				setAnimation(STATE_NORMAL, normalAnimation, true, true);
			}
		}
	}
	/// <summary>
	/// isAni chooses whether to reset to setup pose first. Every call in this class passes true.
	/// </summary>
	public void setAnimation(int ig_type, string key, bool isloop, bool isAni)
	{
		if(!(skeletonAnimation == null) && skeletonAnimation.skeleton != null)
		{
			currentState = ig_type;
			currentAnimation = key;
			if(isAni)
			{
				skeletonAnimation.skeleton.SetToSetupPose();
			}
			skeletonAnimation.state.SetAnimation(0, key, isloop);
		}
	}
	/// <summary>
	/// A missing component, state or track entry counts as finished.
	/// </summary>
	private bool testPlayerOver()
	{
		if(skeletonAnimation == null)
		{
			return true;
		}
		if(skeletonAnimation.state == null)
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
	/// A press only acts from normal or pressOut, and a release only from pressed or pressIn. So a
	/// release during the in-transition starts the out-transition at once.
	/// </summary>
	private void HandlePress(bool isPressed)
	{
		if(!enabled)
		{
			return;
		}
		if(!isInit)
		{
			Init();
		}
		if(isPressed)
		{
			if(currentAnimation == normalAnimation || currentAnimation == pressOutAnimation)
			{
				if(string.IsNullOrEmpty(pressInAnimation))
				{
					setAnimation(STATE_NORMAL, pressAnimation, true, true);
				}
				else
				{
					setAnimation(STATE_PRESS, pressInAnimation, false, true);
				}
			}
		}
		else if(currentAnimation == pressAnimation || currentAnimation == pressInAnimation)
		{
			if(string.IsNullOrEmpty(pressOutAnimation))
			{
				setAnimation(STATE_NORMAL, normalAnimation, true, true);
			}
			else
			{
				setAnimation(STATE_PRESS, pressOutAnimation, false, true);
			}
		}
	}
	private void HandleHover(bool isOver)
	{
		if(enabled && !isInit)
		{
			Init();
		}
	}
	private void HandleSelect(bool selected)
	{
		if(!enabled)
		{
			return;
		}
		// Forwards to HandleHover on deselect, or on select under controller input.
		if(!selected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
		{
			HandleHover(selected);
		}
	}
	private void Start()
	{
		Init();
	}
	private void Update()
	{
		UpdateState();
	}
	private void OnPress(bool isPressed)
	{
		HandlePress(isPressed);
	}
	private void OnHover(bool isOver)
	{
		HandleHover(isOver);
	}
	private void OnSelect(bool selected)
	{
		HandleSelect(selected);
	}
}
