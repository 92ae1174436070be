/*
 * Drives a Spine skeleton as a two-state button, normal (0) and press (1), where each state plays
 * one clip on track 0 and Update runs the matching handler every frame. A click or a set* call
 * goes through setAnimation, which records the state and clip name. ai_press then waits until that
 * clip completes and, depending on btnType, notifies the scene object named by scriptName through
 * SendMessage, destroys or hides sender, or falls back to a normal clip. Spine events raised by
 * the clips reach Event, which forwards most of them the same way.
 */
using System.Collections;
using UnityEngine;

using Spine;
using System.Collections.Generic;
public class UIAnimationButton : MonoBehaviour
{
    #region public 

    /// <summary>
    /// State indices kept in index: 0 makes Update run ai_normal, 1 makes it run ai_press.
    /// </summary>
    private const int index_normal = 0;
    private const int index_press = 1;

    public delegate void AnimOverDelegate(GameObject evn);

    public SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// Selects what ai_press does once the press clip finishes. The handled values are 1 to 5, 7
    /// and -1 to -4, and any other value takes the default branch back to a normal clip; Start also
    /// skips choosing an opening clip when it is 6.
    /// </summary>
    public int btnType = 0;
    /// <summary>
    /// When true, Start and OnDisable leave whatever clip is playing, and type 4 stays on its press
    /// clip after sending.
    /// </summary>
    public bool keep = false;
    /// <summary>
    /// Number of end-of-frame waits Start makes before choosing the first clip; 0 means none.
    /// </summary>
    public int frame = 0;
    public bool destroySelf = false;

    /// <summary>
    /// isLoop picks the opening clip: true starts in the normal state on normalAnim, false starts
    /// pressed on presAnim. loopAnim is the loop flag given to every clip.
    /// </summary>
    public bool isLoop = false;
    public bool loopAnim = true;
    /// <summary>
    /// With random set, the normal state alternates: after normalAnim completes, disableAnim plays,
    /// and after a pause drawn between randomTimeMin and randomTimeMax, normalAnim plays again.
    /// </summary>
    public bool random = false;
    public float randomTimeMin = 0;
    public float randomTimeMax = 0;
    /// <summary>
    /// Parallel arrays used by btnType 7: the position of the finished press clip in arrAnimPress
    /// selects the normal clip at the same position in randomAnim. btnType -2 also reads
    /// arrAnimPress[0].
    /// </summary>
    public string[] randomAnim;
    public string[] arrAnimPress;
    /// <summary>
    /// Set to 1 by setNormalState1 so that Start, if it is still waiting, does not overwrite that
    /// clip with normalAnim; OnDisable clears it.
    /// </summary>
    private int randomIndex = 0;
    /// <summary>
    /// Name given to the latest setAnimation; testPlayerOver counts a clip as finished only when
    /// the playing clip has this name.
    /// </summary>
    public string lastAnimName;
    /// <summary>
    /// Length of the current random pause and the seconds counted toward it.
    /// </summary>
    private float randomTime = 0f;
    private float randomTimeLast = 0f;
    private int index = 0;
    /// <summary>
    /// Optional callback given this object after a btnType -4 press clip completes.
    /// </summary>
    public AnimOverDelegate animOverdControl;
    public string scriptName;
    /// <summary>
    /// Found by scriptName on the first Send or SendEvent and reused afterwards.
    /// </summary>
    private GameObject sripyObject;
    public string methedName;
    public string evoluStr;
    public GameObject sender;
    /// <summary>
    /// Makes Send fire once; only OnDisable clears it, so later press clips before a disable send
    /// nothing.
    /// </summary>
    private bool isSend1 = false;
    private bool isSendRemoveSelf = false;
    public string normalAnim = "Stand";
    public string presAnim = "Show";
    public string disableAnim = "stand";
    public string presAnim2 = "Show";
    public string presAnim3 = "go";

    /// <summary>
    /// The state the button is in (index_normal or index_press), and the pressed state to compare
    /// it with.
    /// </summary>
    public int mCurState { get { return index; } }
    public int mPressState { get { return index_press; } }

    /// <summary>
    /// The playing clip's time, held at its end once it has played through, and its length.
    /// </summary>
    public float currentTime
    {
        get
        {
            TrackEntry entry = skeletonAnimation.state.GetCurrent(0);
            return entry == null ? 0f : Mathf.Min(entry.time, entry.animation.duration);
        }
    }
    public float animTime
    {
        get
        {
            TrackEntry entry = skeletonAnimation.state.GetCurrent(0);
            return entry == null ? 0f : entry.animation.duration;
        }
    }

    #endregion

    #region logic

    private IEnumerator Start()
    {
        if (skeletonAnimation != null)
        {
            // Kept disabled during the wait, so isNormal and isPress return false until a clip has
            // been chosen.
            skeletonAnimation.enabled = false;
            skeletonAnimation.update = true;
            // Start runs once per component, so the handler is added once even if the object is
            // disabled and enabled again.
            skeletonAnimation.state.Event += Event;

            for (int i = 0; i < frame; i++)
                yield return new WaitForEndOfFrame();

            if (!keep)
            {
                if (btnType != 6)
                {
                    if (isLoop)
                    {
                        // Skipped when setNormalState1 already chose disableAnim during the wait.
                        if (randomIndex == 0)
                            setAnimation(0, normalAnim, loopAnim, true);
                    }
                    else
                        setAnimation(1, presAnim, loopAnim, true);
                }
            }

            // Reads track 0 even when keep or btnType 6 skipped setAnimation. In that case it
            // takes whatever clip is already playing, if any.
            TrackEntry current = skeletonAnimation.state.GetCurrent(0);
            if (current != null)
                lastAnimName = current.animation.name;

            skeletonAnimation.enabled = true;
            skeletonAnimation.update = false;
        }

    }
    void OnDisable()
    {
        // Clears the one-shot flags and restores the same opening clip Start would choose, so the
        // button starts over when enabled again. Unlike Start, btnType 6 is not excluded here.
        isSend1 = false;
        isSendRemoveSelf = false;
        randomIndex = 0;
        if (skeletonAnimation != null)
        {
            if (keep)
            {
                
            }
            else if (isLoop)
            {
                setAnimation(0, normalAnim, loopAnim, true);
            }
            else
            {
                setAnimation(1, presAnim, loopAnim, true);
            }
            skeletonAnimation.enabled = true;
            skeletonAnimation.update = false;
        }
    }
	
	public void SetSkin(string skin){
		// An unknown skin name is ignored.
		if(skeletonAnimation.skeleton.data.FindSkin(skin)!=null) {
			skeletonAnimation.skeleton.SetSkin(skin);
			skeletonAnimation.skeleton.SetToSetupPose();
		}
	}

    private void Update()
    {
        switch (index)
        {
            case 0:
                ai_normal();
                break;
            case 1:
                ai_press();
                break;
        }
    }

    void Onclick(GameObject go)
    {
        // Records the clicked object so Send, SendEvent and the destroy or hide branches act on
        // it; a click while already in the press state is ignored.
        sender = go;
        if (index == 0)
        {
            setAnimation(1, (isLoop ? presAnim : presAnim), loopAnim, true);
        }
    }

    void ai_normal()
    {
        if (random && testPlayerOver())
        {
            // Normal clip finished: draw the pause length, reset the timer and show disableAnim
            // until the pause is over.
            if (lastAnimName == normalAnim)
            {
                randomTimeLast = 0;
                randomTime = Random.Range(randomTimeMin, randomTimeMax);
                setAnimation(0, disableAnim, loopAnim, true);
            }
            else
            {
                // The timer only advances on frames where testPlayerOver holds for disableAnim.
                // Example: a draw of 3.2 between 2 and 5 brings normalAnim back once 3.2 seconds
                // of such frames have added up.
                randomTimeLast += Time.deltaTime;
                if (randomTimeLast >= randomTime)
                {
                    setAnimation(0, normalAnim, loopAnim, true);
                }
            }
        }
    }

    void ai_press()
    {
        // Types 1 to 3 end by destroying sender when the clip completes; type 1 sends 0.8 seconds
        // before the end, type 2 at the end, type 3 not at all. The one-shot flag in Send stops
        // repeats on later frames.
        if (btnType == 1 || btnType == 2 || btnType == 3)
        {
            if (btnType == 1 && testPlayerTime(0.8f))
            {
                Send();
            }
            if (testPlayerOver())
            {
                if (btnType == 2)
                {
                    Send();
                }
                GameObject.Destroy(sender);
            }
        }
        else if (btnType == 4)
        {
            // Sends, returns to normalAnim unless keep is set, and with destroySelf removes this
            // button's own GameObject.
            if (testPlayerOver())
            {
                Send();
                if (keep)
                {

                }
                else
                {
                    setAnimation(0, normalAnim, loopAnim, true);
                }
                if (destroySelf)
                {
                    GameObject.Destroy(this.gameObject);
                }
            }
        }
        else if (btnType == 5)
        {
            if (testPlayerOver())
            {
                // Hides sender instead of destroying it, so Onclick must have set sender before
                // the clip ends.
                setAnimation(0, normalAnim, loopAnim, true);
                sender.SetActive(false);
            }
        }
        else if (btnType == -3)
        {
            if (testPlayerOver())
            {
                // A presAnim2 press reports through Send and stays in the press state; any other
                // press reports through SendEvent with this object and returns to normal.
                if (lastAnimName == presAnim2)
                {
                    Send();
                }
                else
                {
                    SendEvent(this.gameObject);
                    setAnimation(0, normalAnim, loopAnim, true);
                }

            }
        }
        else if (btnType == -1)
        {
            if (testPlayerOver())
            {
                setAnimation(0, disableAnim, loopAnim, true);
            }
        }
        else if (btnType == -2)
        {
            if (testPlayerOver())
            {
                // arrAnimPress[0] is only read when the clip was not presAnim, so that case needs
                // a non-empty arrAnimPress.
                if (lastAnimName == presAnim || lastAnimName == arrAnimPress[0])
                {
                    setAnimation(0, normalAnim, loopAnim, true);
                }
                else
                {
                    setAnimation(0, disableAnim, loopAnim, true);
                }
            }
        }
        else if (btnType == -4)
        {
            if (testPlayerOver())
            {
                // Notifies both the named object and animOverdControl, then rests on disableAnim
                // after presAnim2 or presAnim3 and on normalAnim otherwise.
                Send();
                if (animOverdControl != null)
                    animOverdControl(this.gameObject);
                if (lastAnimName == presAnim2)
                {
                    setAnimation(0, disableAnim, loopAnim, true);
                }
                else if (lastAnimName == presAnim3)
                {
                    setAnimation(0, disableAnim, loopAnim, true);
                }
                else
                {
                    setAnimation(0, normalAnim, loopAnim, true);
                }
            }
        }
        else if (btnType == 7)
        {
            if (testPlayerOver())
            {
                // Example: arrAnimPress {"a","b"} and randomAnim {"x","y"} with "b" just played
                // give index 1, so "y" becomes the normal clip; randomAnim must be at least as
                // long as arrAnimPress.
                int a = GetArrayPressIndex();
                setAnimation(0, randomAnim[a], loopAnim, true);
            }
        }
        else
        {
            if (testPlayerOver())
            {
                // The default branch also serves type 0 and type 6: with random set, a presAnim2
                // press rests on disableAnim, and every other case returns to normalAnim.
                if (random)
                {
                    if (lastAnimName == presAnim2)
                    {
                        setAnimation(0, disableAnim, loopAnim, true);
                    }
                    else
                    {
                        setAnimation(0, normalAnim, loopAnim, true);
                    }
                }
                else
                {
                    setAnimation(0, normalAnim, loopAnim, true);
                }
            }
        }
    }

    /// <summary>
    /// Linear search by name; a name not in the array maps to position 0.
    /// </summary>
    int GetArrayPressIndex()
    {
        for (int i = 0; i < arrAnimPress.Length; i++)
        {
            if (lastAnimName == arrAnimPress[i])
            {
                return i;
            }
        }
        return 0;
    }

    #endregion

    public bool isNormal()
    {
        return index == 0 && skeletonAnimation.enabled == true;
    }

    public bool isPress()
    {
        return index == 1 && skeletonAnimation.enabled == true;
    }

    public void setNormalState()
    {
        setAnimation(0, normalAnim, loopAnim, true);
    }

    public void setNormalState1()
    {
        // Marks the random flag before switching, so a Start that is still waiting keeps this
        // clip.
        randomIndex = 1;
        setAnimation(0, disableAnim, loopAnim, true);
    }

    public void setPressState()
    {
        // For btnType 3 the press state plays normalAnim instead of presAnim; the overload below
        // lets the caller skip the setup-pose reset.
        if (btnType == 3)
        {
            setAnimation(1, normalAnim, loopAnim, true);
        }
        else
        {
            setAnimation(1, presAnim, loopAnim, true);
        }
    }

    public void setPressState(bool resetToSetupPose)
    {
        if (btnType == 3)
        {
            setAnimation(1, normalAnim, loopAnim, resetToSetupPose);
        }
        else
        {
            setAnimation(1, presAnim, loopAnim, resetToSetupPose);
        }
    }

    public void setPressState1()
    {
        // Press states for presAnim2 and presAnim3, the names that types -3, -4 and the default
        // branch check when the clip ends.
        setAnimation(1, presAnim2, loopAnim, true);
    }
    public void setPressState2()
    {
        setAnimation(1, presAnim3, loopAnim, true);
    }

    public void setPressArrayState(string ss)
    {
        // Caller-chosen clip in the press or normal state; when a press clip ends, the branch for
        // btnType still applies.
        setAnimation(1, ss, loopAnim, true);
    }
    public void setNormalArrayState(string ss)
    {
        setAnimation(0, ss, loopAnim, true);
    }

    void Send()
    {
        if (isSend1)
        {
            return;
        }
        // The flag is set before the methedName check, so a press with no method name still uses
        // up the single send.
        isSend1 = true;
        if (string.IsNullOrEmpty(methedName)) return;
        if (sripyObject == null)
            sripyObject = GameObject.Find(scriptName);
        if (sripyObject != null)
            sripyObject.SendMessage(methedName, sender, SendMessageOptions.DontRequireReceiver);
    }
    void SendEvent(object tempObject)
    {
        // No one-shot guard here, and the caller chooses the argument: this object, sender,
        // sender's name or a fixed string.
        isSendRemoveSelf = true;
        if (string.IsNullOrEmpty(evoluStr)) return;
        if (sripyObject == null)
            sripyObject = GameObject.Find(scriptName);
        if (sripyObject != null)
            sripyObject.SendMessage(evoluStr, tempObject, SendMessageOptions.DontRequireReceiver);
    }

    public void setAnimation(int i, string str, bool isF, bool resetToSetupPose)
    {
        // A missing skeleton leaves the state untouched. Otherwise the state index and name are
        // recorded before the clip starts, and the clip always goes to track 0, the only track the
        // checks read.
        if (skeletonAnimation == null || skeletonAnimation.skeleton == null) return;
        index = i;
        lastAnimName = str;
        if (resetToSetupPose)
            skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.SetAnimation(0, str, isF);
    }

    bool testPlayerOver()
    {
        // Reports done when there is nothing to wait for (no component, state or clip), so
        // handlers move on instead of stalling; otherwise the playing clip must be the one last
        // requested and complete.
        if (skeletonAnimation == null) return true;
        if (skeletonAnimation.state == null) return true;
        if (skeletonAnimation.state.GetCurrent(0) == null)
        {
            return true;
        }
        if (skeletonAnimation.state.GetCurrent(0).animation.name == lastAnimName &&
            skeletonAnimation.state.GetCurrent(0).IsComplete())
        {
            return true;
        }
        return false;
    }
    bool testPlayerTime(float time)
    {
        if (skeletonAnimation.state.GetCurrent(0) == null)
        {
            return true;
        }
        if (skeletonAnimation.state.GetCurrent(0).animation.name == lastAnimName &&
            ChechTime(time))
        {
            return true;
        }
        return false;
    }

    bool ChechTime(float c_time)
    {
        // True once playback reaches c_time seconds before the clip's end. Example: a 2.0 second
        // clip with 0.8 gives true from 1.2 seconds.
        float time = skeletonAnimation.state.GetCurrent(0).animation.duration - c_time;
        if (skeletonAnimation.state.GetCurrent(0).animation == null || skeletonAnimation.state.GetCurrent(0).time >= time)
        {
            return true;
        }
        return false;
    }

    public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Dispatch on the event's string form. "move" flags the parent's MoveObject and, only if
        // one exists, its ScaleCObject. "Romove" clears the static BlockTile.isLocked, "Bomb" uses
        // the one-shot Send, and "ShowNum" passes sender's name, so it needs sender. "PlayEffect"
        // passes that string, and every other name, including "die" and "SendEvent", passes sender
        // through SendEvent.
        switch (e.ToString())
        {
            case "move":
                MoveObject move = this.gameObject.transform.parent.GetComponent<MoveObject>();
                if (move != null)
                {
                    move.ObjectMovebool = true;
                    ScaleCObject scaleC = this.gameObject.transform.parent.GetComponent<ScaleCObject>();
                    if (scaleC != null)
                    {
                        scaleC.scale = true;
                    }
                }
                break;
            case "Romove":
                BlockTile.isLocked = false;
                break;
            case "die":
                SendEvent(sender);
                break;
            case "ShowNum":
                SendEvent(sender.name);
                break;
            case "PlayEffect":
                SendEvent("PlayEffect");
                break;
            case "Bomb":
                Send();
                break;
            case "SendEvent":
                SendEvent(sender);
                break;
            default:
                SendEvent(sender);
                break;
        }
    }
}
