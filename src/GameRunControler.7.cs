using UnityEngine;

public partial class GameRunControler : MonoBehaviour
{
    public GameGUIControler mGameGUIControl;

    /// <summary>
    /// Type 0 highlights all four skill tiles. Type 1 leaves out tile 1, type 2 leaves out tile 2,
    /// and any other value highlights none.
    /// </summary>
    void SetYuSheTeach(int type)
    {
        switch (type)
        {
            case 0:
                tileShowSkill1.SetAnimationYuSheTeach();
                tileShowSkill2.SetAnimationYuSheTeach();
                tileShowSkill3.SetAnimationYuSheTeach();
                tileShowSkill4.SetAnimationYuSheTeach();
                break;
            case 1:
                tileShowSkill2.SetAnimationYuSheTeach();
                tileShowSkill3.SetAnimationYuSheTeach();
                tileShowSkill4.SetAnimationYuSheTeach();
                break;
            case 2:
                tileShowSkill1.SetAnimationYuSheTeach();
                tileShowSkill3.SetAnimationYuSheTeach();
                tileShowSkill4.SetAnimationYuSheTeach();
                break;
        }
    }

    public void UpdateVidioSkill()
    {
        if (timerModeZuizhongguankaxingshi == 2)
        {
            if (skillPool.Count > usedSkill)
            {
                // Hints fire in recorded order: the next one plays once the level timer reaches
                // its time, and at most one hint is consumed per call.
                if (mGameManager.nTimertotal >= skillPool[usedSkill].time)
                {
                    tileShowShuDu.SetTileVisible(false);
                    ClearYushe();
                    isYusheFuHuo = true;
                    lastYusheSkill = skillPool[usedSkill].skillType;
                    // Skill type 4 shows a reward animation chosen by game mode. In any other mode
                    // it creates nothing and leaves lockButtonGoFireShow as it was.
                    if (skillPool[usedSkill].skillType == 4)
                    {
                        if (mGameManager.gameMode == 1)
                        {
                            GameObject tmpGo = CreatObj(mResManager.GetObj(skillAnNames[30]), 0, 50, 1100, mGameGUIControl.videoSkillParent);
                            lockButtonGoFireShow = tmpGo;
                        }
                        else if (mGameManager.gameMode == 2)
                        {
                            GameObject tmpGo = CreatObj(mResManager.GetObj(skillAnNames[31]), 0, 50, 1100, mGameGUIControl.videoSkillParent);
                            lockButtonGoFireShow = tmpGo;
                        }
                    }
                    else
                    {
                        GameObject tmpGo = CreatObj(mResManager.GetObj(skillAnNames[CONS_LOCK_BUTTON]), 250, -750, 0, parentObj);
                        lockButtonGo01 = tmpGo;
                        UIAnimationLockButton aniLock = tmpGo.GetComponent<UIAnimationLockButton>();
                        // The lock button's index is one above the recorded skill type, so skill
                        // type 0 gives index 1.
                        aniLock.index = lastYusheSkill + 1;
                        aniLock.setPressState();
                    }
                    // Advancing past this hint lets the next recorded entry be checked on a later
                    // call. Once every entry is used, the Count check stops all further playback.
                    usedSkill++;
                }
            }
        }
    }

    void GameRunComboJiangliMove(GameObject a)
    {
        MoveObject move = jinDuTiao.GetComponent<MoveObject>();
        move.isFinish = true;
        move.SetVector(CTools.getVector3(20, -490, 1100));
    }

    void GameRunComboJiangliOverOK(GameObject a)
    {
        a.gameObject.SetActive(false);

        // The step only moves from 110 to 150 when no tile has been touched, with both coordinates
        // at -1.
        if (GlobalGameDate.lastTouchingX == -1 && GlobalGameDate.lastTouchingY == -1 && GlobalGameDate.nStep == 110)
        {
            GlobalGameDate.nStep = 150;
            return;
        }
    }

    void AddTimeOrStep(int addValue)
    {
        // Bonus time or steps apply only while levelOverKind is 0, and only in modes 1 and 2.
        // Otherwise the call does nothing.
        if (levelOverKind == 0)
        {
            if (mGameManager.gameMode == 1 || mGameManager.gameMode == 2)
            {
                CreatComboJiangli(mGameManager.gameMode, addValue);
            }
        }
    }

    void AddTimeOrStepNoShow(int addValue)
    {
        if (levelOverKind == 0)
        {
            if (mGameManager.gameMode == 1 || mGameManager.gameMode == 2)
            {
                mGameManager.nTimeOrStepTotal += addValue;
            }
        }
    }
}
