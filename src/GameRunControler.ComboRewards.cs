/*
 * Fires queued skill videos once the show speed reaches each one's threshold, and grants combo
 * rewards that raise the fail limit. UpdateVidioSkill walks skillVideos in order through the
 * usedSkill cursor, clearing the preset and spawning a lock-button or GUI effect for each entry it
 * fires. AddTimeOrStep and AddTimeOrStepNoShow both raise gameManager.failBelow, gated by
 * levelOverKind and failType; only the first also shows the reward through CreatComboJiangli.
 */
using UnityEngine;

public partial class GameRunControler : MonoBehaviour
{
    public GameGUIControler mGameGUIControl;

    public GameObject jinDuTiao;

    /// <summary>
    /// Cursor into skillVideos for the next entry to fire; it only ever increases, so each entry
    /// fires at most once and in list order.
    /// </summary>
    private int usedSkill;

    private bool isYusheFuHuo;

    private int lastYusheSkill;

    private GameObject lockButtonGoFireShow;

    private GameObject lockButtonGo01;

    /// <summary>
    /// Only value 0 lets AddTimeOrStep and AddTimeOrStepNoShow change the limit.
    /// </summary>
    private int levelOverKind;

    /// <summary>
    /// Type 0 animates the current tile and all three check items, 1 leaves out the tile, 2 leaves
    /// out mCheckItem1; any other value does nothing.
    /// </summary>
    void SetYuSheTeach(int type)
    {
        switch (type)
        {
            case 0:
                mCurTileFlash.SetAnimationYuSheTeach();
                mCheckItem1.SetAnimationYuSheTeach();
                mCheckItem2.SetAnimationYuSheTeach();
                mCheckItem3.SetAnimationYuSheTeach();
                break;
            case 1:
                mCheckItem1.SetAnimationYuSheTeach();
                mCheckItem2.SetAnimationYuSheTeach();
                mCheckItem3.SetAnimationYuSheTeach();
                break;
            case 2:
                mCurTileFlash.SetAnimationYuSheTeach();
                mCheckItem2.SetAnimationYuSheTeach();
                mCheckItem3.SetAnimationYuSheTeach();
                break;
        }
    }

    /// <summary>
    /// Fires at most one entry per call. Example: two entries with usedSkill 1 and showSpeed &gt;=
    /// skillVideos[1].ࠒ fires entry 1 and sets usedSkill to 2, after which the Count check stops
    /// all further firing.
    /// </summary>
    public void UpdateVidioSkill()
    {
        if (ࢪ == 2)
        {
            if (skillVideos.Count > usedSkill)
            {
                if (gameManager.showSpeed >= skillVideos[usedSkill].ࠒ)
                {
                    mCurTile.SetTileVisible(false);
                    ClearYushe();
                    isYusheFuHuo = true;
                    lastYusheSkill = skillVideos[usedSkill].skillType;
                    // Type 4 picks its effect by failType (1 gives effectNames[30], 2 gives [31]);
                    // any other failType creates nothing, yet the entry is still consumed below.
                    if (skillVideos[usedSkill].skillType == 4)
                    {
                        if (gameManager.failType == 1)
                        {
                            GameObject tmpGo = CreatObj(resourcesManager.GetObj(effectNames[30]), 0, 50, 1100, mGameGUIControl.GUIParent);
                            lockButtonGoFireShow = tmpGo;
                        }
                        else if (gameManager.failType == 2)
                        {
                            GameObject tmpGo = CreatObj(resourcesManager.GetObj(effectNames[31]), 0, 50, 1100, mGameGUIControl.GUIParent);
                            lockButtonGoFireShow = tmpGo;
                        }
                    }
                    else
                    {
                        GameObject tmpGo = CreatObj(resourcesManager.GetObj(effectNames[ࡾ]), 250, -750, 0, mMainUILayerObj);
                        lockButtonGo01 = tmpGo;
                        UIAnimationLockButton aniLock = tmpGo.GetComponent<UIAnimationLockButton>();
                        // The index is one more than the skill type, so skillType 2 gives index 3.
                        aniLock.index = lastYusheSkill + 1;
                        aniLock.setPressState();
                    }
                    usedSkill++;
                }
            }
        }
    }

    void GameRunComboJiangliMove(GameObject a)
    {
        MoveObject move = jinDuTiao.GetComponent<MoveObject>();
        move.TimeBool = true;
        move.SetVector(CTools.getVector3(20, -490, 1100));
    }

    void GameRunComboJiangliOverOK(GameObject a)
    {
        a.gameObject.SetActive(false);

        // Only this exact combination of the three values is changed, moving enx from 110 to 150.
        if (GlobalGameDate.eor == -1 && GlobalGameDate.eny == -1 && GlobalGameDate.enx == 110)
        {
            GlobalGameDate.enx = 150;
            return;
        }
    }

    /// <summary>
    /// Same gate as AddTimeOrStepNoShow, but the limit rise goes through CreatComboJiangli so it is
    /// also shown.
    /// </summary>
    void AddTimeOrStep(int addValue)
    {
        if (levelOverKind == 0)
        {
            if (gameManager.failType == 1 || gameManager.failType == 2)
            {
                CreatComboJiangli(gameManager.failType, addValue);
            }
        }
    }

    void AddTimeOrStepNoShow(int addValue)
    {
        if (levelOverKind == 0)
        {
            if (gameManager.failType == 1 || gameManager.failType == 2)
            {
                gameManager.failBelow += addValue;
            }
        }
    }

    /// <summary>
    /// A reward of addValue seconds (mode 1) or steps (mode 2): the limit grows and the reward is
    /// shown; its number flies to the time bar.
    /// </summary>
    void CreatComboJiangli(int mode, int addValue)
    {
        // The limit is raised before any effect is created, so the reward applies even when the
        // null checks below skip the display.
        gameManager.failBelow += addValue;
        GameObject show = CreatObj(resourcesManager.GetObj(effectNames[33]), 0, 0, 1100, mGameGUIControl.GUIParent);
        if (show != null)
        {
            UIAnimationButton anim = show.GetComponentInChildren<UIAnimationButton>();
            if (anim != null)
            {
                // The skin name is the mode number as text, such as "1" or "2".
                anim.SetSkin(mode.ToString());
            }
        }
        GameObject number = CreatObj(resourcesManager.GetObj(effectNames[32]), 0, 0, 1100, mGameGUIControl.GUIParent);
        if (number != null)
        {
            NumberShow num = number.GetComponentInChildren<NumberShow>();
            if (num != null)
            {
                num.lenghtNum = addValue;
                num.Init();
            }
        }
        // The sound plays whether or not the effect objects were created.
        mGameGUIControl.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeSureLevel);
    }
}
