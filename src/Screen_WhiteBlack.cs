/*
 * Plays one of three Spine animations on track 0, then destroys its own game object after a given
 * number of seconds. A caller picks the animation with setwhite, setblack or setred. Each stores
 * the lifetime in showTime and enters the NORMAL state, and Update then adds frame time in
 * ai_normal until it reaches showTime. PRESS has no per-frame behaviour. The testPlayer helpers
 * report whether the current track entry is the last requested animation and has finished, or is
 * within a given number of seconds of its end.
 */
using Spine;

using UnityEngine;
//动画状态 普通-->按下-->普通
public class Screen_WhiteBlack : MonoBehaviour
{
    const int NORMAL = 0;
    const int PRESS = 1;
    public SkeletonAnimation anim;
    private int pstatus;
    private string currentAnim;
    private float showTime = 0;
    private float Time1 = 0;
    public string idle = "Stand";
    public string show = "Show";
    public string show2 = "Show";
    void Start()
    {
    }

    void Anim_Shine()
    {
        switch (pstatus)
        {
            case NORMAL:
                ai_normal();
                break;
            case PRESS:
                ai_press();
                break;
        }
    }
    void ai_normal()
    {
        Time1 += Time.deltaTime;
        // showTime starts at 0 and pstatus at NORMAL, so if no setter runs first the object is
        // destroyed on its first Update.
        if (Time1 >= showTime)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    void ai_press()
    {
    }
    public bool isNormal()
    {
        return (this.pstatus == NORMAL && anim.enabled);
    }
    public bool isPress()
    {
        return (this.pstatus == PRESS && anim.enabled);
    }
    public void setwhite(float p)
    {
        this.showTime = p;
       setAnimation(NORMAL, this.idle, true);
    }
    public void setblack(float p)
    {
        this.showTime = p;
       setAnimation(NORMAL, this.show, true);
    }
    public void setred(float p)
    {
        this.showTime = p;
        this.setAnimation(NORMAL, this.show2, true);
    }
    public void setAnimation(int nStatus, string aniStr, bool loop)
    {
        this.pstatus = nStatus;
        this.currentAnim = aniStr;
        anim.skeleton.SetToSetupPose();
        anim.state.SetAnimation(0, aniStr, loop);
    }
    bool testPlayerOver()
    {
        if (anim.state.GetCurrent(0) == null)
        {
            return true;
        }
        if (anim.state.GetCurrent(0).animation.name == this.currentAnim && anim.state.GetCurrent(0).IsComplete())
        {
            return true;
        }
        return false;
    }
    bool testPlayerTime(float Time1)
    {
        if (anim.state.GetCurrent(0) == null)
        {
            return true;
        }
        if (anim.state.GetCurrent(0).animation.name == this.currentAnim && ChechTime(Time1))
        {
            return true;
        }
        return false;
    }
    bool ChechTime(float f)
    {
        // A 3-second animation checked with f = 0.5 counts as done once its track time reaches
        // 2.5.
        float animationDuration = (anim.state.GetCurrent(0).animation.duration - f);
        if (anim.state.GetCurrent(0).animation == null || anim.state.GetCurrent(0).time >= (animationDuration))
        {
            return true;
        }
        return false;
    }
    void Update()
    {
        Anim_Shine();
    }

}
