/*
 * Plays a Spine energy meter that climbs one step per clip. A press walks energyPos up through the
 * clips in arrAnim2; once it reaches type, the object named by scriptName receives methedName and
 * the meter rests on arrAnim[type]. Update runs ai_press only in the press state (1), since the
 * normal state (0) has no per-frame work. Start and OnDisable reset energyPos to 0 and, in the
 * normal state, reload the resting clip.
 */
using System.Collections;
using UnityEngine;
using Spine;

public class UIAnimationEnergy : MonoBehaviour
{

    #region public 
    private const int index_normal = 0;
    private const int index_press = 1;
    public SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// type is both the number of steps to climb and the resting clip's index, so arrAnim needs
    /// type+1 entries; step n plays arrAnim2[n-1].
    /// </summary>
    public int type = 0;
    public int energyPos = 0;
    public string[] arrAnim;
    public string[] arrAnim2;

    private int index = 0;
    private string lastAnimName;

    public string scriptName;
    private GameObject sripyObject;
    public string methedName;
    public GameObject sender;

    private bool isSend1 = false;

    #endregion


    #region logic

    private IEnumerator Start()
    {
        // The component stays disabled through three end-of-frame waits before the first clip is
        // chosen.
        skeletonAnimation.enabled = false;
        skeletonAnimation.update = true;

        skeletonAnimation.state.Event += Event;

        for (int i = 0; i < 3; i++)
            yield return new WaitForEndOfFrame();

        energyPos = 0;
        isSend1 = false;
        if (skeletonAnimation != null)
        {
            if (index == 0)
            {
                setAnimation(0, arrAnim[type], true);
            }
            skeletonAnimation.enabled = true;
            skeletonAnimation.update = false;
        }
    }

    void OnDisable()
    {
        energyPos = 0;
        isSend1 = false;
        if (skeletonAnimation != null)
        {
            if (index == 0)
            {
                setAnimation(0, arrAnim[type], true);
            }

            skeletonAnimation.enabled = true;
            skeletonAnimation.update = false;
        }
    }

    public void SetSkin(string skin)
    {
        if (skeletonAnimation.skeleton.data.FindSkin(skin) != null)
        {
            skeletonAnimation.skeleton.SetSkin(skin);
            skeletonAnimation.skeleton.SetToSetupPose();
        }
    }

    private void Update()
    {
        switch (index)
        {
            case index_normal:
                ai_normal();
                break;
            case index_press:
                ai_press();
                break;
        }
    }

    void ai_normal()
    {
    }

    void ai_press()
    {
        // Example with type 3 after one press (energyPos 1): successive completions play
        // arrAnim2[1] and arrAnim2[2], then Send runs and arrAnim[3] plays.
        if (testPlayerOver())
        {
            if (energyPos < type)
            {
                energyPos++;
                setAnimation(1, arrAnim2[energyPos - 1], true);
            }
            else
            {
                Send();
                setAnimation(0, arrAnim[type], true);
            }
        }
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
        // Marks the meter as full, so the next press plays one step clip and then sends when it
        // completes.
        energyPos = type;
        setAnimation(0, arrAnim[type], true);
    }

    public void setPressState()
    {
        // Only starts from the normal state. energyPos is capped at 5, so arrAnim2 needs five
        // entries when presses can reach the cap; after setNormalState this press plays
        // arrAnim2[type] or, past the cap, arrAnim2[4].
        if (index == 0)
        {
            energyPos++;
            if (energyPos >= 6)
            {
                energyPos = 5;
            }
            setAnimation(1, arrAnim2[energyPos - 1], true);
        }
    }

    void Send()
    {
        // There is no one-shot guard here, so each climb that reaches type sends again.
        isSend1 = true;
        if (string.IsNullOrEmpty(methedName)) return;
        if (sripyObject == null)
            sripyObject = GameObject.Find(scriptName);
        if (sripyObject != null)
            sripyObject.SendMessage(methedName, sender, SendMessageOptions.DontRequireReceiver);
    }

    public void setAnimation(int i, string str, bool isF)
    {
        if (skeletonAnimation == null)
        {
            return;
        }
        index = i;
        lastAnimName = str;
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.SetAnimation(0, str, isF);
    }

    bool testPlayerOver()
    {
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
        // True once playback reaches c_time seconds before the clip's end.
        float time = skeletonAnimation.state.GetCurrent(0).animation.duration - c_time;
        if (skeletonAnimation.state.GetCurrent(0).animation == null || skeletonAnimation.state.GetCurrent(0).time >= time)
        {
            return true;
        }
        return false;
    }

    public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Only "move" is handled; it flags the MoveObject on the parent.
        if (e.ToString() == "move")
        {
            MoveObject move = this.gameObject.transform.parent.GetComponent<MoveObject>();
            move.ObjectMovebool = true;
        }
    }
}
