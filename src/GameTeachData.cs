using UnityEngine;

public class GameTeachData {
    /// <summary>
    /// Global flags persist through SaveData and ReadData. Local flags are never saved and are only
    /// zeroed by InitGameTeach.
    /// </summary>
    public static int[] GlobalValues = new int[128];
    public static int[] LocalValues = new int[128];
    public static bool IsTeachStopped = false;//是否终止提示
    public static int CurTeachIndex = 0;//当前的提示指标
    public static int CurTeachValue = 0;//当前提示值
    public static int TeachFlag = 0;
    public static int TeachParam = 0;
    public const int InsertAfterUnfinished = 1;//插入在上一个未显示完成的提示后
    public const int MixedTeach = 2;//混合提示
    /// <summary>
    /// Set while a GameTeachLogic step waits (a touch, a delay, an animation or the play screen);
    /// the step that is waited for clears it, and the logic then goes on with its next step.
    /// </summary>
    public static bool TeachRunning = false;
    public static int runLevelID = 0;//教程条件比较的关卡ID
    public static int HelpExterDisplayID = 0;//帮助界面状态
    public static int TeachPlayTalkID = 0;//播放第几号对话
    public static int TeachPlayContextTalkID = 0;//播放身临其境语音答复
    /// <summary>
    /// 1 means the teaching starts the round itself, so the play screen does not start it after
    /// InitGameBlock.
    /// </summary>
    public static int mTeachType = 0;
    /// <summary>
    /// The teaching step that the play screen asks for next: 3 after a game over, 4 after an
    /// invincible-teaching rescue.
    /// </summary>
    public static int mNextTeach = 0;
    /// <summary>
    /// While above zero the play screen ignores touches.
    /// </summary>
    public static float mTimeWait = 0;
    /// <summary>
    /// Above zero the next piece is built as test tile type 2 + this value, once; it is zeroed
    /// when used.
    /// </summary>
    public static int _mTestTileType = 0;
    /// <summary>
    /// The play screen's round state: 0 round set up, 1 shown, 2 playing, 3 over, 5 few steps
    /// left, 6 little time left.
    /// </summary>
    public static int ࡺ = 0;
    /// <summary>
    /// 0 lets the back key pause the play screen, 1 keeps GameRunShowOK from starting the round, 2
    /// keeps the preset hint from being drawn.
    /// </summary>
    public static int ࡥ = 0;
    /// <summary>
    /// 1 while the flash game's first round is the teaching round: it starts with no items and
    /// plays the flash-teach level; the round's end clears it.
    /// </summary>
    public static int eey = 0;
    private static string saveKey = "SaveGlobalTeachData";

    public static void SaveData() {
        PlayerPrefsX.SetIntArray(saveKey, GlobalValues);
    }

    public static void ReadData() {
        // With no saved key, GlobalValues keeps its current contents.
        if(PlayerPrefsX.HasKey(saveKey)) {
            int[] savedValues = PlayerPrefsX.GetIntArray(saveKey);
            GlobalValues = CTools.ArrayCopy(GlobalValues, savedValues);
        }
    }

    public static void InitGameTeach() {
        CurTeachIndex = 0;
        CurTeachValue = 0;
        CTools.InitArray(ref LocalValues, 0);
        // A step that was still waiting when the last game ended does not hold up the next one.
        TeachRunning = false;
    }

}
