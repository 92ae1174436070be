using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Serialization;

public class GameManager : MonoBehaviour {

    [System.Serializable]
    public class Hang
    {
        public int num;
        public int goal;
        public int hang;
    }

    /// <summary>
    /// 冰块数
    /// </summary>
    public ObscuredInt iceCount
    {
        get { return _iceCount; }
        set { _iceCount = value; }
    }
    /// <summary>
    /// 锁头数
    /// </summary>
    public ObscuredInt lockCount
    {
        get { return _lockCount; }
        set { _lockCount = value; }
    }
    public ObscuredInt diCount
    {
        get { return _diCount; }
        set { _diCount = value; }
    }
    /// <summary>
    /// 关卡显示3，显示积分计数。
    /// </summary>
    public ObscuredInt showScore
    {
        get { return _showScore; }
        set { _showScore = value; }
    }
    public ObscuredInt failStep
    {
        get { return _failStep; }
        set { _failStep = value; }
    }
    /// <summary>
    /// 关卡显示2，显示速度计数。
    /// </summary>
    public ObscuredFloat showSpeed
    {
        get { return _showSpeed; }
        set { _showSpeed = value; }
    }
    /// <summary>
    /// 关卡显示2，显示步数计数。
    /// </summary>
    public ObscuredInt showStep
    {
        get { return _showStep; }
        set { _showStep = value; }
    }

    public bool isShowPic;
    public bool isBaseGame;
    public bool stoneColorVisible;
    public int randomType;
    public bool isShowGood;
    public bool isShowStone;
    public int randomCount;
    public int courtType;
    public int initType = 0;
    public int showType;
    public int showClear;
    /// <summary>
    /// 砸冰块数
    /// </summary>
    public int targetIce;
    /// <summary>
    /// 解锁锁头数
    /// </summary>
    public int targetLock;
    /// <summary>
    /// 低齿数
    /// </summary>
    public int targetDi;
    public Hang[] rowHang;
    public int failType;
    public int failBelow;
    public int failTime;
    public bool isTimeLevel;
    public int moveType;
    public int moveSpeed;
    public bool isRandomStone;
    public int[] courtInitType;
    public int levelParam1;
    public int levelParam2;
    public int levelParam3;
    public int levelParam4;
    public int levelParam5;
    public int levelParam6;
    public int levelParam7;
    public int levelParam8;
    public int levelParam9;
    public int levelParam10;
    public int levelParam11;
    public int levelParam12;
    public int levelParam13;
    public float levelTime;
    public int levelValue1;
    public int levelValue2;
    public int levelValue3;
    public int levelValue4;
    public int levelValue5;
    public int levelValue6;
    public int levelValue7;
    public int levelValue8;
    public int levelValue9;
    public int levelValue10;

    public int courtNum = 6;
    public bool isBombMix = true;
    public bool isLockedBlock = true;
    public bool isIceBlock = true;
    public bool isMoveLevel = false;
    public int moveNumber = 100;
    public int iceNumber = 100;
    public int lockedNumber = 100;
    public int initFenshu = 100;
    public int baseScore = 100;
    public int comboScore = 100;
    public int bonusScore = 100;
    /// <summary>
    /// The level has a scripted tutorial (its teach dialogs run only when this is set).
    /// </summary>
    public bool ࡵ;
    /// <summary>
    /// Pieces locked so far, the step counter that failType 2 measures against failBelow. It
    /// shares its value with failStep.
    /// </summary>
    public uint usedSteps
    {
        get { return (uint)(int)_failStep; }
        set { _failStep = (int)value; }
    }
    /// <summary>
    /// Stage view moves: with ViewMoveCountType 0 ࢴ counts seconds, with ViewMoveCountType 1 viewMoveLockCount counts locked pieces; when
    /// the counter reaches ࢷ the view moves by ViewMoveStep rows (moveType picks up, left or
    /// right) over ViewMoveTime seconds.
    /// </summary>
    [FormerlySerializedAs("cxt")]
    public int ViewMoveCountType;
    public float ࢴ;
    [FormerlySerializedAs("ࢳ")]
    public int viewMoveLockCount;
    public float ࢷ = 10f;
    public int ViewMoveStep = 1;
    public float ViewMoveTime = 0.5f;
    /// <summary>
    /// Chest levels: ChestTypeCount rows of crates are laid out under this object. With IsChestRefill the
    /// court is refilled from those rows whenever the stack is low, until cxe rows are in (hasChestRowsLeft
    /// stays true while rows are left to bring in).
    /// </summary>
    public bool IsChestBlockState;
    public int ChestTypeCount;
    public bool IsSlideBlock;
    [FormerlySerializedAs("cxb")]
    public bool IsChestRefill;
    [FormerlySerializedAs("ࢠ")]
    public bool hasChestRowsLeft = true;
    public int cxe;
    /// <summary>
    /// Steel crates come from the separate "InitSteel" view of the same level number.
    /// </summary>
    public bool IsSteelCrate;
    /// <summary>
    /// Crazy mode: rows of rubble rise from the bottom while bDrainEnergyOnNoClear drains energy on empty locks.
    /// </summary>
    public bool isCrazyModel;
    [FormerlySerializedAs("ࡸ")]
    public bool bDrainEnergyOnNoClear;
    /// <summary>
    /// Goal value of the line goal (initType 4: lines per reward) or the piece goal (initType 5:
    /// the piece type whose clears count).
    /// </summary>
    public int ࢹ;
    /// <summary>
    /// Energy is granted for cleared rows, and a row is added to eliminate after too many
    /// pieces without a clear.
    /// </summary>
    public bool bEveryThreeGift;
    public bool bIsAddWhenNoEliminate;
    /// <summary>
    /// Score lines of one, two and three stars on the score bar.
    /// </summary>
    public int cutWhiteLineTotalNum = 1000;
    public int cutGoldLineTotalNum = 5000;
    public int cutDiamondLineTotalNum = 10000;
    /// <summary>
    /// Preset pieces dealt before random ones (shape numbers, type * 4 + rotation).
    /// </summary>
    public bool cutHasWildlValue;
    public int[] mWildlValueList;
    public bool mShowTouchModle;
    public int cutRotationCourtScaleDown;
    public int cutRotationCourtScaleUp;
    public int cutSpecialNum;
    public int cutOtherSpecialNum;
    public int cutCloseTileIndex;
    public int cutGuaiWuNum;
    /// <summary>
    /// 1 starts the level with the challenge countdown, 2 with the magic one.
    /// </summary>
    public int mModleCount;
    /// <summary>
    /// Play counters, reset when a level starts: pieces dealt and locked, lines cleared in all,
    /// clears of one, two and three lines, blocks destroyed, and the current combo.
    /// </summary>
    public ObscuredInt cutCurReadTileIndex;
    public ObscuredInt cutCurWriteTileIndex;
    public ObscuredInt cutCurCutNum;
    public ObscuredInt cutCurOnceCutNum;
    public ObscuredInt cutCurTwiceCutNum;
    public ObscuredInt cutCurThreeCutNum;
    public ObscuredInt gameAI_DestroyBlock;
    public int cutCurComboNum;
    public float cutCurComboTime;

    // 判定更改过关条件和方式
    public int CheckGamePass(Court myCourt)
    {
        switch (initType)
        {
            case 0:
                // Type 0 needs all three targets met; a target of 0 is met from the start.
                if (targetIce <= (int)_iceCount && targetLock <= (int)_lockCount
                   && targetDi <= (int)_diCount)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }


            case 1:
                // 再次判定，目标是否达到
                if (showType <= (int)_showScore)
                {
                    return 1;
                }
                return 0;

            case 2:
                // 再次判定，目标是否达到
                if (showType <= (float)_showSpeed) 
                {
                    return 1;
                }
                return 0;
            case 3:
                // 再次判定，目标是否达到
                if (myCourt.CheckInitOver())
                {
                    return 1;
                }
                return 0;

            case 4:
                // 再次判定，目标是否达到
                if (showType <= (int)_showStep) 
                {
                    
                    return 1;
                }
                return 0;
            case 5:
                // 再次判定，目标是否达到
                if (showType <= (int)_showStep) 
                {
                    
                    return 1;
                }
                return 0;
            case 6:
                // 再次判定，目标是否达到
                int hasHang = GetHangNum();
                for(int i =0;i<rowHang.Length;i++)
                {
                    if(i<hasHang && rowHang[i].goal > 0)
                    {
                        return 0;
                    }
                }
                return 1;
            case 7:
                if (showType <= (int)_showStep) 
                {
                    
                    return 1;
                }
                return 0;
        }
        return 0;
    }
    /// <summary>
    /// Progress on a 0 to 10 scale; ice 3, lock 1, di 0 against targets 5, 2, 1 gives 10 * 4 / 8 =
    /// 5.
    /// </summary>
    public float CheckGameFailProgress()
    {
        float issuccess = 0f;
        switch (initType)
        {
            case 0:
                issuccess = 10.0f * ((int)_iceCount + (int)_lockCount + (int)_diCount) / (targetIce + targetLock + targetDi);
                break;
            case 1:
                issuccess = 10.0f * (int)_showScore / showType;
                break;
            case 2:
                issuccess = 10.0f * (float)_showSpeed / showType;
                break;
            case 3:
                // Type 3 has no counter, so it always reports 0.
                break;

            case 4:
                issuccess = 10.0f * (int)_showStep / showType;
                break;
            case 5:
                issuccess = 10.0f * (int)_showStep / showType;
                break;
            case 6:
                
                int hasHang = GetHangNum();
                int zongHangTarget = 0;
                for(int i =0;i<rowHang.Length;i++)
                {
                    if(i<hasHang && rowHang[i].goal > 0)
                    {
                        zongHangTarget += rowHang[i].goal;
                    }
                }
                // Goals done out of the starting total from Start; total 12 with 3 left gives 10 *
                // 9 / 12 = 7.5.
                issuccess = 10.0f * (_zongHangTarget - zongHangTarget)/_zongHangTarget;
                break;
            case 7:
                issuccess = 10.0f * (int)_showStep / showType;
                break;
        }
        return issuccess;
    }

    /// <summary>
    /// 获取当前行数
    /// </summary>
    /// <returns></returns>
    public int GetHangNum()
    {
        int hasHang =0;
        for(int i =0;i<rowHang.Length;i++)
        {
            if(rowHang[i].hang > hasHang)
            {
                hasHang = rowHang[i].hang;
            }
        }
        return hasHang+1;
    }
    /// <summary>
    /// Returns -1 when the fail limit is reached, otherwise 0; failType 0 never fails.
    /// </summary>
    public int CheckGameOver()
    {
        switch (failType)
        {
            case 0:
                return 0;
            case 1:
                // Type 1 fails when speed reaches failBelow; type 2 fails when the step count
                // reaches it.
                if (failBelow <= (float)_showSpeed)
                {
                    return -1;
                }
                return 0;
            case 2:
                // 再次判定，目标是否达到
                if (failBelow <= (int)_failStep)
                {
                    return -1;
                }
                return 0;
        }
        return 0;
    }

    public void UpdateStar()
    {
        // Guarantees at least one row and one court type, so the loops and indexing elsewhere
        // always have an element.
        if (rowHang == null || rowHang.Length == 0)
        {
            rowHang = new Hang[]{ new Hang() };
        }
        if (courtInitType == null || courtInitType.Length == 0)
        {
            courtInitType = new int[1];
        }

    }
    /// <summary>
    /// 重置游戏配置。
    /// </summary>
    void Reset()
    {
        UpdateStar();
    }
    private int _zongHangTarget = 0;
    /// <summary>
    /// The starting goal total is summed once, before any goal goes down, so progress has a fixed
    /// base to measure against.
    /// </summary>
    void Start()
    {
        int hasHang = GetHangNum();
        for(int i =0;i<rowHang.Length;i++)
        {
            if(i<hasHang)
            {
                _zongHangTarget += rowHang[i].goal;
            }
        }
    }
    /// <summary>
    /// Runs before Start, so rowHang is filled in before Start loops over it.
    /// </summary>
    void OnEnable()
    {
       UpdateStar();
    }


    private ObscuredInt _iceCount;
    private ObscuredInt _lockCount;
    private ObscuredInt _diCount;
    private ObscuredInt _showScore;
    private ObscuredInt _failStep;
    private ObscuredFloat _showSpeed;
    private ObscuredInt _showStep;

    void Update()
    {
    }
}
