/*
 * Drives a Spine SkeletonAnimation through two modes that Update picks from state_normalortouch,
 * which only setAnimation sets. Mode 0 counts time and, once intervalTime reaches lastPlayTime,
 * plays a random presshanim clip and enters mode 1. Mode 1 waits for that clip to finish, draws a
 * new wait between minPlayTime and maxPlayTime, and returns to the stand clip in mode 0. Send and
 * SendEvent pass results by SendMessage to a GameObject found by the name in sourceCaller and
 * cached in target.
 */
using UnityEngine;
using System.Collections;
using Spine;

public class SpineAnimControler : MonoBehaviour
{

    private const int AI_NORMAL = 0;
    private const int AI_PRESS = 1;
    public int adjustFrame = 0;
    public float minPlayTime;
    public float maxPlayTime;
    public string[] presshanim;
    int state_normalortouch;
    public string currentsha;
    private float lastPlayTime;
    private float intervalTime;
    public string callback1;
    private GameObject target;
    public string callback2;
    public string sourceCaller;
    public GameObject callbackParam;
    public SkeletonAnimation playerAtlasani;
    public string standani = "Stand";
    public bool autowalk = true;
    private bool hasSendNormal;
    private bool hasSendWin;

    // Use this for initialization
    IEnumerator Start ()
	{
        // The skeleton stays disabled during the adjustFrame waits, but Update already runs;
        // because lastPlayTime starts at 0, the first ai_normal call plays a press clip, which the
        // stand call below then replaces.
        playerAtlasani.enabled = false;
        playerAtlasani.autoReset = true;
	    for (var index = 0; index < adjustFrame; index++)
	    {
            yield return new WaitForEndOfFrame();
        }

        setAnimation(0, standani, autowalk, true);
        currentsha = playerAtlasani.state.GetCurrent(0).animation.name;

        playerAtlasani.enabled = true;
        playerAtlasani.autoReset = false;
    }

    void OnDisable()
    {
        // Clearing both flags lets Send fire again after the object is re-enabled.
        hasSendNormal = false;
        hasSendWin = false;
        if (playerAtlasani != null)
        {
            setAnimation(0, standani, autowalk, true);
            playerAtlasani.enabled = true;
            playerAtlasani.autoReset = false;
        }
    }

    public void SetSkin(string skin)
    {
        if (playerAtlasani.skeleton.data.FindSkin(skin) != null)
        {
            playerAtlasani.skeleton.SetSkin(skin);
            playerAtlasani.skeleton.SetToSetupPose();
        }
    }

    void Update()
    {

	    switch (state_normalortouch)
	    {
            case AI_NORMAL:
                ai_normal();
	            break;
            case AI_PRESS:
                ai_press();
	            break;
	    }
    }

    /// <summary>
    /// 非触摸下的AI
    /// </summary>
    private void ai_normal()
    {
        intervalTime += Time.deltaTime;
        // Reaching the wait switches to mode 1 through setAnimation, so ai_normal stops until
        // ai_press resets intervalTime; presshanim must be non-empty, or the index is out of
        // range.
        if (intervalTime >= lastPlayTime)
        {
            int rand = Random.Range(0, presshanim.Length);
            setAnimation(1,presshanim[rand], autowalk, true);
        }
    }

    /// <summary>
    /// 触摸下的AI
    /// </summary>
    private void ai_press()
    {
        if (testPlayerOver())
        { 
            //打开待机动作
            intervalTime = 0;
            // For example, minPlayTime 2 and maxPlayTime 5 give a float between 2 and 5 seconds
            // before ai_normal plays the next clip.
            lastPlayTime = Random.Range(minPlayTime, maxPlayTime);
            setAnimation(0, standani, autowalk, true);
            
        }

    }

    /// <summary>
    /// 设置重置状态
    /// </summary>
    public void setNormalState()
    {
        // Does not reset intervalTime, so if the wait has already elapsed, the next frame picks a
        // press clip again.
        setAnimation(0, standani, autowalk, true);
    }
    /// <summary>
    /// 设置按压状态
    /// </summary>
    public void setPressState(string aniname)
    {
        // Ignored while in mode 1, so a press clip already playing is not interrupted.
        if (state_normalortouch == AI_NORMAL)
        {
            setAnimation(1, aniname, autowalk, true);
        }
    }
    /// <summary>
    /// 点击完成,调用回调
    /// </summary>
    void Send()
    {
        if (hasSendNormal)
        { return; }
        // The flag is set before the callback check, so even with no callback1, only the first
        // Send counts until OnDisable clears it.
        hasSendNormal = true;

        if (string.IsNullOrEmpty(callback1))
        { return; }
        if (target == null)
        {
            target = GameObject.Find(sourceCaller);
        }
        target.SendMessage(callback1, callbackParam, SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 选中完成,调用回调
    /// </summary>
    void SendEvent(object go)
    {
        // Unlike Send, this has no one-shot guard and fires on every call.
        hasSendWin = true;

        if (string.IsNullOrEmpty(callback2))
        { return; }
        if (target == null)
        {
            target = GameObject.Find(sourceCaller);
        }
        target.SendMessage(callback2, go, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// spine 播放动画的函数
    /// </summary>
    /// <param name="trackKey">track的key</param>
    /// <param name="animationName"></param>
    /// <param name="autowalk"></param>
    public void setAnimation(int trackKey, string animationName, bool autowalk, bool poseReset)
    {
        // trackKey only selects the mode for Update; every clip is set on Spine track 0 and
        // replaces whatever plays there.
        state_normalortouch = trackKey;
        currentsha = animationName;
        if (poseReset)
        {
            playerAtlasani.skeleton.SetToSetupPose();
        }
        playerAtlasani.state.SetAnimation(0, animationName, autowalk);
    }
    /// <summary>
    /// 测试是否播放完成
    /// </summary>
    /// <returns></returns>
    private bool testPlayerOver()
    {
        TrackEntry cur = playerAtlasani.state.GetCurrent(0);
        if (cur == null)
        {
            return true;
        }
        else
        {
            // True only when the current entry is the clip last requested and has completed; any
            // other clip on track 0 counts as still playing.
            if (cur.animation.name == currentsha && cur.IsComplete())
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 测试是否播放时间
    /// </summary>
    /// <returns></returns>
    private bool testPlayerTime(float hpothistime)
    {
        TrackEntry cur = playerAtlasani.state.GetCurrent(0);
        if (cur == null)
        {
            return true;
        }
        if (cur.animation.name == currentsha && ChechTime(hpothistime))
        {
            return true;
        }
        return false;
    }
    bool ChechTime(float hpothistime)
    {
        // True once the remaining time is at most hpothistime; for example, duration 2.0 and
        // hpothistime 0.5 give true from time 1.5 onward.
        float devttime = playerAtlasani.state.GetCurrent(0).animation.duration - hpothistime;
        //不在状态返回true
        if (playerAtlasani.state.GetCurrent(0).animation == null ||playerAtlasani.state.GetCurrent(0).time >= devttime )
        {
            return true;
        }
        return false;
    }
}
