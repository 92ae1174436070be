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
    }

}
