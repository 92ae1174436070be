/*
 * Shows a value as the playback position of a Spine clip: the clip runs until its time reaches
 * targetExp/maxExp of its duration and is then pinned there. Callers set the value through
 * SetLength, SetLengthNormal or SetLengthFengmian, and ai_press fills toward it each frame.
 * controlerType chooses a levelled bar with labels (0), an opening clip followed by a fill (1), or
 * a clip that only reports when it completes (2). Types 1 and 2 report through SendMessage to the
 * object named by scriptName, and EndPlay exposes isFinal once a fill reaches the end.
 */
using UnityEngine;
using Spine;

public class UIAnimationControler : MonoBehaviour
{
    #region public 
    private const int index_normal = 0;
    private const int index_press = 1;
    public SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// 0, 1 and 2 select the behaviour described above; any other value behaves as 0 in ai_press.
    /// </summary>
    public int controlerType = 0;
    /// <summary>
    /// Optional labels; type 0 writes "current/levelMax" to labExp and lblHead followed by the
    /// level to labNo.
    /// </summary>
    public UILabel labExp;
    public UILabel labNo;
    private int index = 0;
    private string lastAnimName;
    /// <summary>
    /// Set by every SetLength variant so Start does not override a value given before it ran.
    /// </summary>
    private bool isSend = false;
    /// <summary>
    /// Cleared by setAnimation, so type 2 sends at most once per clip.
    /// </summary>
    private bool isSendOnce = false;
    /// <summary>
    /// Set when a given value reaches maxExp; type 0 then waits for the clip to finish and carries
    /// the excess into the next level.
    /// </summary>
    private bool isOnce = false;
    private bool isFinal = false;
    /// <summary>
    /// Asks ai_normal to restart presAnim on the next frame.
    /// </summary>
    private bool isReplay = false;
    public string scriptName;
    private GameObject sripyObject;
    public string methedName;
    public GameObject sender;
    /// <summary>
    /// Index given to GlobalGameDate.GetMaxExp; set by SetLevel and raised by type 0 on overflow.
    /// </summary>
    private int level = 0;

    public int maxExp = 100;
    public int exp = 100;
    public string lblHead = string.Empty;
    public string normalAnim = "Stand";
    public string presAnim = "Show";
    public string presAnim2 = "Show";
    public bool Is_Have_gp;

    /// <summary>
    /// Value the fill heads for; exp keeps the full amount, which can exceed maxExp.
    /// </summary>
    private int targetExp = 100;
    #endregion 


    #region logic

    private void Start()
    {
        // All types start in the press state, so ai_press runs from the first frame; type 1 opens
        // with presAnim2, type 2 with normalAnim and the rest with presAnim.
        if (!isSend)
        {
            targetExp = exp;
            if (controlerType == 2)
            {
                skeletonAnimation.update = true;
                setAnimation(1, normalAnim, true);
            }
            else if (controlerType == 1)
            {
                setAnimation(1, presAnim2, true);
            }
            else
            {
                skeletonAnimation.update = true;
                setAnimation(1, presAnim, true);
            }
        }
    }

    void OnDisable()
    {
        // Type 2 keeps its clip; the others reload targetExp from exp and restart their opening
        // clip.
        if (skeletonAnimation != null && controlerType != 2)
        {
            targetExp = exp;
            if (controlerType == 1)
            {
                skeletonAnimation.update = false;
                setAnimation(1, presAnim2, true);
            }
            else
            {
                setAnimation(1, presAnim, true);
            }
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
            default:
                break;
        }
    }

    void ai_normal()
    {
        // Type 2 never replays here, so a reset leaves it in the normal state.
        if (isReplay && controlerType != 2)
        {
            isReplay = false;
            setAnimation(1, presAnim, true);
        }
    }

    void ai_press()
    {
        if (controlerType == 1 || controlerType == 2)
        {

            // Type 1 opening clip: once presAnim2 completes, report through Send and switch to
            // presAnim for the fill.
            if (controlerType == 1 && lastAnimName == presAnim2)
            {
                skeletonAnimation.update = false;
                if (testPlayerOver())
                {
                    skeletonAnimation.update = true;
                    Send();
                    setAnimation(1, presAnim, true);
                }
                return;
            }
            else if (controlerType == 2)
            {
                // Type 2 sends once when normalAnim or presAnim2 completes and stays on that clip.
                if (lastAnimName == normalAnim || lastAnimName == presAnim2)
                {
                    if (!isSendOnce && testPlayerOver())
                    {
                        Send();
                    }
                }
                return;
            }
            else
            {
                if (!skeletonAnimation.update)
                {
                    // Example: targetExp 40, maxExp 100 and a 2.0 second clip give timeLength 0.8,
                    // so playback is pinned at 0.8 seconds. A completed clip instead sets isFinal
                    // and parks 0.05 seconds before the end.
                    float timeLength = targetExp * skeletonAnimation.state.GetCurrent(0).animation.duration / maxExp;
                    if (testPlayerOver())
                    {
                        isFinal = true;
                        skeletonAnimation.state.GetCurrent(0).time = skeletonAnimation.state.GetCurrent(0).animation.duration - 0.05f;
                        skeletonAnimation.update = true;
                    }
                    else if (testPlayerTime(timeLength))
                    {
                        skeletonAnimation.state.GetCurrent(0).time = timeLength;
                        skeletonAnimation.update = true;
                    }
                }
                else
                {
                    // A later rise in exp restarts the fill from the pinned position toward the
                    // new value.
                    if (targetExp < exp)
                    {
                        skeletonAnimation.update = false;
                        targetExp = exp;
                    }
                }
            }
        }
        else
        {
            if (!skeletonAnimation.update)
            {
                float timeLength = targetExp * skeletonAnimation.state.GetCurrent(0).animation.duration / maxExp;
                int t = 0;
                // The guard avoids dividing by zero when targetExp is 0; the label then shows 0.
                // Example: targetExp 40, timeLength 0.8 and playback at 0.4 give t = 20.
                if (timeLength > 0.0001)
                {
                    t = (int)(skeletonAnimation.state.GetCurrent(0).time * targetExp / timeLength);
                }
                if (labExp != null)
                {
                    labExp.text = t + "/" + GlobalGameDate.GetMaxExp(level);
                }        

                // Overflow: with a level maximum of 100, SetLength(130) pins targetExp at 100;
                // when the clip ends, exp becomes 30, the level rises, and SetLength(30) starts
                // the next level's fill against its own maximum.
                if (isOnce)
                {
                    if (testPlayerOver())
                    {
                        isOnce = false;
                        if (exp >= GlobalGameDate.GetMaxExp(level))
                        {
                            exp = exp - GlobalGameDate.GetMaxExp(level);
                            level++;
                        }
  
                        SetLength(exp);
                        isReplay = true;
                        setAnimation(0, normalAnim, true);
                    }
                }
                else if (testPlayerTime(timeLength))
                {
                    skeletonAnimation.state.GetCurrent(0).time = timeLength;
                    skeletonAnimation.update = true;
                }
            }
            else
            {
                // While pinned, the label shows the full exp rather than the interpolated value.
                if (targetExp < exp)
                {
                    skeletonAnimation.update = false;
                    targetExp = exp;
                }
                if (labExp != null)
                {
                    labExp.text = exp + "/" + GlobalGameDate.GetMaxExp(level);
                }
            }
            if (labNo != null)
            {
                labNo.text = lblHead + level;
            }
        }
    }

    void Send()
    {
        // The flag is set before the methedName check, so the once-per-clip limit applies even
        // with no method name.
        isSendOnce = true;
        if (string.IsNullOrEmpty(methedName)) return;
        if (sripyObject == null)
            sripyObject = GameObject.Find(scriptName);
        if (sripyObject != null)
            sripyObject.SendMessage(methedName, sender, SendMessageOptions.DontRequireReceiver);
    }

    #endregion
    public bool EndPlay()
    {
        return isFinal;
    }
    public bool GetPress()
    {
        return lastAnimName == presAnim;
    }
    public void SetLevel()
    {

        // Takes the level from GlobalGameDate._MyRank, truncated to int.
        level = (int)GlobalGameDate._MyRank;
   
    }

    public void SetLength(int count)
    {
        // With count above 0, type 0 first refreshes maxExp from the level table, then the fill
        // starts toward count, capped at maxExp with isOnce set for the carry-over. A count of 0
        // or less only sets update, with no fill.
        isSend = true;
        if (count > 0)
        {
            if (controlerType == 0)
            {
                maxExp = GlobalGameDate.GetMaxExp(level);
            }
            targetExp = count;
            exp = count;
            if (targetExp >= maxExp)
            {
                isOnce = true;
                targetExp = maxExp;          
            }
            skeletonAnimation.update = false;       
        }
        else
        {
            skeletonAnimation.update = true;     
        }      
    }
    public void SetLengthFengmian(int count)
    {
        // Jumps the clip straight to the matching position with no fill. Example: count 50, maxExp
        // 100 and a 2.0 second clip put playback at 1.0 seconds; count at or above maxExp sets
        // isFinal.
        isSend = true;
        skeletonAnimation.update = true;
        float timeLength = count * skeletonAnimation.state.GetCurrent(0).animation.duration / maxExp;
        skeletonAnimation.state.GetCurrent(0).time = timeLength;
        if (count >= maxExp)
        {
            isFinal = true;
        }
    }
    public void SetLengthNormal(int count)
    {
        // Like SetLength but jumps the clip to the position for count at once and keeps the
        // current maxExp rather than reading the level table.
        isSend = true;
        if (count > 0)
        {
            float timeLength = count * skeletonAnimation.state.GetCurrent(0).animation.duration / maxExp;
            skeletonAnimation.state.GetCurrent(0).time = timeLength;
            skeletonAnimation.update = false;
            targetExp = count;
            exp = count;
            if (targetExp >= maxExp)
            {
                isOnce = true;
                targetExp = maxExp;
            }
        }
        else
        {
            float timeLength = count * skeletonAnimation.state.GetCurrent(0).animation.duration / maxExp;
            skeletonAnimation.state.GetCurrent(0).time = timeLength;
            targetExp = count;
            exp = count;
            skeletonAnimation.update = true;
        }
    }

    public void SetReset()
    {
        // Clears the value and switches to the normal state, so for types other than 2 ai_normal
        // replays presAnim on the next frame.
        isOnce = false;
        isReplay = true;
        targetExp = 0;
        exp = 0;
        skeletonAnimation.update = true;
        setAnimation(0, normalAnim, true);
    }

    public void SetAnimPress(string anim)
    {
        // Starts a press clip chosen by the caller and clears isFinal so EndPlay reports the new
        // run.
        isFinal = false;
        skeletonAnimation.update = false;
        setAnimation(1, anim, true);
    }

    public void setAnimation(int i, string str, bool isF)
    {
        // The i argument only selects ai_normal or ai_press; the clip always goes to track 0 after
        // a setup-pose reset.
        if (skeletonAnimation == null)
        {
            return;
        }
        index = i;
        lastAnimName = str;
        isSendOnce = false;
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.SetAnimation(0, str, isF);
    }

    bool testPlayerOver()
    {
        // No clip counts as done; otherwise the playing clip must be the one last requested and
        // complete.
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
    bool testPlayerTime(float c_time)
    {
        if (skeletonAnimation.state.GetCurrent(0) == null)
        {
            return true;
        }
        if (skeletonAnimation.state.GetCurrent(0).animation.name == lastAnimName &&
            ChechTime(c_time))
        {
            return true;
        }
        return false; 
    }

    bool ChechTime(float c_time1)
    {
        // Unlike the other classes, c_time1 here is an absolute position: true once playback
        // reaches it.
        float time = c_time1;
        if (skeletonAnimation.state.GetCurrent(0).animation == null || skeletonAnimation.state.GetCurrent(0).time >= time)
        {
            return true;
        }
        return false;
    }
}
