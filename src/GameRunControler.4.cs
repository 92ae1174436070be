using UnityEngine;
using LitJson;


public partial class GameRunControler : MonoBehaviour
{
	/// <summary>
	/// Advances the tutorial by at most one step per call. Each level branch is a chain of else-ifs
	/// keyed on GlobalGameDate.miTeachState, so one call moves through one state at most. Most
	/// steps wait for the talk bubble or sprite to report isNormal, for GetMove to be false, or for
	/// GetTeachType to return 0 before moving on. Other code sets the intermediate states that are
	/// not handled here (for example 25, 45 and 75), which is why the numbers skip.
	/// </summary>
	private void DoNewTeach()
	{
        // Nothing runs, not even paintGame, while the step counter is -100 or above 10, or before
        // the game has started.
        if (miCarryOutStep == -100 || miCarryOutStep > 10 || !mbStartGame)
		{
			return;
		}

        // The mid-level tutorial runs alongside the level branches below. It only shuts itself
        // down at state 3, and it only does so after its teach type has returned to 0.
        if (GlobalGameDate.mbGuide && mbReturnFromMiddle)
        {
            if (miMiddleTeachStep == 1 && mGameTeachControler.mGO_Talk.isNormal())
            {
                miMiddleTeachStep = 2;
            }
            else if (miMiddleTeachStep == 3 && mGameTeachControler.GetTeachType() == 0)
            {
                mbCanPasue = false;
                GlobalGameDate.mbGuide = false;
                miMiddleTeachStep = 4;
                // Destroy takes effect at the end of the frame. The field is cleared as well, so
                // later frames do not act on the dying object.
                Destroy(mGameTeachControler.gameObject);
                mGameTeachControler = null;
            }
        }

        // PlayLevel and Level both -1 marks the standalone tutorial stage, not a numbered level.
        if (GlobalGameDate.mCur_PlayLevel == -1 && GlobalGameDate.mCur_Level == -1)
        {
            if (GlobalGameDate.miTeachState == 122)
            {
                if (mGameTileTeachControler.mUISprite.isNormal())
                {
                    mGameTileTeachControler.mUISprite.gameObject.SetActive(false);
                }

                // The sprite is hidden above once it is back to normal. The step then waits for
                // that and for the movement to end before pausing.
                if (!mGameTileTeachControler.GetMove() && !mGameTileTeachControler.mUISprite.gameObject.activeSelf)
                {
                    GlobalGameDate.miTeachState = 123;
                    mGameTileTeachControler.gameObject.SetActive(false);
                    Button_Pause(null);
                }
                // States 122 and 154 return before paintGame. State 122 always does; the screen is
                // redrawn by the pause call or on a later frame.
                return;
            }
            else if (GlobalGameDate.miTeachState == 154)
            {
                if (!mGameTileTeachControler.GetMove() && mGameTileTeachControler.GetTeachType() == 0)
                {
                    GlobalGameDate.miTeachState = 156;
                    mGameTileTeachControler.gameObject.SetActive(false);
                    mbCanPasue = false;
                    GlobalGameDate.mbGuide = false;
                    GlobalGameDate.miLevelState = 0;
                    initModleState(GlobalGameDate.miLevelState);
                    // miLevelState was just set to 0, so on this pass only the first check can
                    // match. The loop hides the menus only for game types other than 2 and 3.
                    for (int i = 0; i < many_image_menu.Length; i++)
                    {
                        if (GlobalGameDate.miLevelState == 0 && GlobalGameDate.mCur_Game_Type != 2 && GlobalGameDate.mCur_Game_Type != 3)
                        {
                            many_image_menu[i].gameObject.SetActive(false);
                            miniGame.SetActive(false);
                        }
                        if (GlobalGameDate.miLevelState == 1)
                        {
                            many_image_menu[i].gameObject.SetActive(true);
                            miniGame.SetActive(true);
                        }
                        if (GlobalGameDate.miLevelState == 2)
                        {
                            miniGame.SetActive(false);
                            miniGame.SetActive(false);
                        }
                    }

                    // The current tile is rebuilt only if none is visible, so a tile already on
                    // screen is kept. CheckYuShe then runs against that tile. The same pair
                    // appears wherever a tutorial hands control back to play.
                    if (!mTileControler.CheckTileVisible())
                    {
                        InitCurrentTile();
                    }

                    CheckYuShe();
                }
            }
            else if (GlobalGameDate.miTeachState == 160)
            {
                if (!mGameTileTeachControler.GetMove() && mGameTileTeachControler.GetTeachType() == 0)
                {
                    GlobalGameDate.miTeachState = 162;
                    mGameTileTeachControler.gameObject.SetActive(false);
                    mbCanPasue = false;
                    Destroy(mGameTileTeachControler.gameObject);
                    // Unlike the other endings, state 160 keeps mbGuide set and shows the pause
                    // screen.
                    ShowPause();
                }
            }
        }
        else if (GlobalGameDate.mCur_PlayLevel == 2 && GlobalGameDate.mCur_Level == 5)
        {
            if (GlobalGameDate.miTeachState == 10 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 20;
                mGameTileTeachControler.SetTeachDisAppear();
                mGameTileTeachControler.mGO_Hand.gameObject.SetActive(false);
            }
            else if (GlobalGameDate.miTeachState == miTeachStepNext && mGameTileTeachControler.GetTeachType() == 0)
            {
                GlobalGameDate.miTeachState = 20;
                mGameTileTeachControler.mGO_Hand.gameObject.SetActive(true);
            }
            else if (GlobalGameDate.miTeachState == 35 && mGameTileTeachControler.GetTeachType() == 0)
            {
                GlobalGameDate.miTeachState = 40;
                mGameTileTeachControler.SetAnimShowText(2);
                mGameTileTeachControler.mGO_Talk.gameObject.SetActive(true);

                mGameTileTeachControler.mGO_Talk.setPressState();
                // Analytics event marking tutorial step 13 as reached.
                GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "13");
            }
            else if (GlobalGameDate.miTeachState == 45 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 50;
                mGameTileTeachControler.SetTeachDisAppear();
            }
            else if (GlobalGameDate.miTeachState == 50 && mGameTileTeachControler.GetTeachType() == 0)
            {
                GlobalGameDate.miTeachState = miTeachStepEnd;
                Destroy(mGameTileTeachControler.gameObject);
                mbCanPasue = false;
                GlobalGameDate.mbGuide = false;
                // Finishing a level's tutorial writes the key of the next tutorial level into
                // mCur_Level before saving. That value selects which branch of this method runs
                // later. Level 5 leads to 6, level 0 leads to 5, and so on.
                GlobalGameDate.mCur_Level = 6;
                GlobalGameDate.SaveTeach();
            }
        }
        else if (GlobalGameDate.mCur_PlayLevel == 1 && GlobalGameDate.mCur_Level == 0)
        {
            if (GlobalGameDate.miTeachState == miTeachStepNext && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 20;
                mGameTileTeachControler.SetAnimPetClose();
                mGameTileTeachControler.SetAnimPressClose();
                mGameTileTeachControler.mGO_Image.gameObject.SetActive(false);
                mGameTileTeachControler.mGO_Talk.gameObject.SetActive(false);
                // Sets how long the pointing hand stays shown, 6 seconds.
                mfTimeShowHandTime = 6.0f;
                mGO_HandImage.gameObject.SetActive(true);
                // The hand points at goods slot 3, offset by +84 on x and -158 on y. With the slot
                // at (100, 0) the hand sits at (184, -158). mGoodItems must have at least four
                // entries.
                mGO_HandImage.transform.localPosition = CTools.getVector3(mGoodsBar.mGoodItems[3].transform.localPosition.x + 84, mGoodsBar.mGoodItems[3].transform.localPosition.y - 158, 0);
            }
            else if (GlobalGameDate.miTeachState == 40 && mGameTileTeachControler.GetTeachType() == 0)
            {
                GlobalGameDate.miTeachState = miTeachStepUse;
                mGameTileTeachControler.SetAnimShowText(3);
                mGameTileTeachControler.mGO_Talk.gameObject.SetActive(true);
                mGameTileTeachControler.mGO_Talk.setPressState();
            }
            else if (GlobalGameDate.miTeachState == miTeachStepBack && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 45;
            }
            else if (GlobalGameDate.miTeachState == 50 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = miTeachStepEnd;
                mbCanPasue = false;
                GlobalGameDate.mbGuide = false;
                Destroy(mGameTileTeachControler.gameObject);
                if (!mTileControler.CheckTileVisible())
                {
                    InitCurrentTile();
                }
                CheckYuShe();
                // mGameTeachState is set together with the saved level, so both are persisted in
                // the SaveTeach that follows.
                GlobalGameDate.mGameTeachState = 2;
                GlobalGameDate.mCur_Level = 5;
                GlobalGameDate.SaveTeach();
            }
        }
        else if (GlobalGameDate.mCur_PlayLevel == 17 && GlobalGameDate.mCur_Level == 1)
        {
            if (GlobalGameDate.miTeachState == 10 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = miTeachStepNext;
                Destroy(mGameTileTeachControler.gameObject);
                mbCanPasue = false;
                GlobalGameDate.mbGuide = false;
                GlobalGameDate.mCur_Level = 110;
                GlobalGameDate.SaveTeach();
            }
        }
        else if (GlobalGameDate.mCur_PlayLevel == 3 && GlobalGameDate.mCur_Level == 6 && userInfo.mbRequestOK)
        {
            if (GlobalGameDate.miTeachState == 11)
            {
                if (mGameTileTeachControler.mUISprite.isNormal())
                {
                    mGameTileTeachControler.mUISprite.gameObject.SetActive(false);
                }

                if (mGameTileTeachControler.mGO_Talk.isNormal() && !mGameTileTeachControler.mUISprite.gameObject.activeSelf)
                {
                    GlobalGameDate.miTeachState = 12;
                    // The old controller is replaced by a fresh prefab (index 38) for the hint
                    // step. Both the old one and the new one are held in the same field.
                    Destroy(mGameTileTeachControler.gameObject);
                    mGameTileTeachControler = null;
                    GameObject g = UIManager.Instance.CreateGUIPrefabNoInList(38);
                    mGameTileTeachControler = g.GetComponent<GameTileTeachControler>();
                    // Hint text in rich-text colour markup. It is kept hidden until state 12
                    // finishes, when the hint is shown.
                    mGameTileTeachControler.miu.mlMessage = "[520f0f]小提示：点击这里可以看到本任务的[-][ff0000]技巧说明！[-]";
                    mGameTileTeachControler.miu.gameObject.SetActive(false);
                    // The sprite slides in from y 700 to y -700 at speed 1500. The second leg goes
                    // from y 620 to y 450 at speed 3000.
                    mGameTileTeachControler.SetMoveUISprite(CTools.getVector3(0, 700, 0), CTools.getVector3(0, -700, 0), 1500.0f, CTools.getVector3(0, 620, 0), CTools.getVector3(0, 450, 0.0f), 3000.0f);
                    GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "15");
                }
                // State 11 always returns, so paintGame is skipped for this frame.
                return;
            }
            else if (GlobalGameDate.miTeachState == 12 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = miTeachStepNext;
                mGameTileTeachControler.miu.gameObject.SetActive(true);
            }
            else if (GlobalGameDate.miTeachState == 16 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 17;
                Destroy(mGameTileTeachControler.gameObject);
                mGameTileTeachControler = null;
                Button_TaskShow(null);
            }
            else if (GlobalGameDate.miTeachState == 31)
            {
                if (mGameTileTeachControler.mUISprite.isNormal())
                {
                    mGameTileTeachControler.mUISprite.gameObject.SetActive(false);
                }

                if (mGameTileTeachControler.mGO_Talk.isNormal() && !mGameTileTeachControler.mUISprite.gameObject.activeSelf)
                {
                    GlobalGameDate.miTeachState = 35;
                    mGameTileTeachControler.mGO_Hand.gameObject.SetActive(false);
                    if (!mTileControler.CheckTileVisible())
                    {
                        InitCurrentTile();
                    }
                    CheckYuShe();
                    mGameTileTeachControler.mGO_Talk.gameObject.SetActive(false);
                    mGameTileTeachControler.mGO_RungDouble.gameObject.SetActive(false);
                    // The coroutine is started before the controller is destroyed, so it is not
                    // tied to that object's lifetime.
                    StartCoroutine(chuckTeachIsSection());
                    Destroy(mGameTileTeachControler.gameObject);
                }
            }
            else if (GlobalGameDate.miTeachState == 61)
            {
                if (mGameTileTeachControler.mUISprite.isNormal())
                {
                    mGameTileTeachControler.mUISprite.gameObject.SetActive(false);
                }

                if (mGameTileTeachControler.mGO_Talk.isNormal() && !mGameTileTeachControler.mUISprite.gameObject.activeSelf)
                {
                    GlobalGameDate.miTeachState = 65;
                    // Before saving, the next tutorial level is set to 8 and the guide is turned
                    // off. A new guide tile prefab is then spawned at the direct-power button,
                    // placed at z 1100.
                    GlobalGameDate.mCur_Level = 8;
                    GlobalGameDate.mbGuide = false;
                    mbCanPasue = false;
                    Destroy(mGameTileTeachControler.gameObject);
                    mGameTileTeachControler = null;
                    if (!mTileControler.CheckTileVisible())
                    {
                        InitCurrentTile();
                    }
                    CheckYuShe();
                    GlobalGameDate.SaveTeach();
                    GameObject obj = UIManager.Instance.CreateGUIPrefab(miGuidePrefabIndex);
                    GameTileControler gt = obj.GetComponent<GameTileControler>();
                    gt.mbIsGuide = true;
                    obj.transform.localPosition = CTools.getVector3(mGO_directPower.transform.position.x, mGO_directPower.transform.position.y, 1100);
                }
                // State 61 always returns without redrawing.
                return;
            }
        }
        else if (GlobalGameDate.mCur_PlayLevel == 7 && GlobalGameDate.mCur_Level == 7)
        {
            if (GlobalGameDate.miTeachState == 4 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 5;
                mGameTileTeachControler.mGO_Talk.gameObject.SetActive(false);
                mGameTileTeachControler.mUISprite.setPressState1();
                // The sprite moves off from y 800 to y -700 at speed 1500, after a delay argument
                // of 1500. The same call recurs in each "dismiss the sprite" step.
                mGameTileTeachControler.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
            }
            else if (GlobalGameDate.miTeachState == 5)
            {
                if (mGameTileTeachControler.mUISprite.isNormal())
                {
                    mGameTileTeachControler.mUISprite.gameObject.SetActive(false);
                }

                if (!mGameTileTeachControler.GetMove() && !mGameTileTeachControler.mUISprite.gameObject.activeSelf)
                {
                    GlobalGameDate.miTeachState = 6;
                    mGameTileTeachControler.gameObject.SetActive(false);
                    mbCanPasue = false;
                    GlobalGameDate.mbGuide = false;
                    Destroy(mGameTileTeachControler.gameObject);
                    if (!mTileControler.CheckTileVisible())
                    {
                        InitCurrentTile();
                    }
                    CheckYuShe();
                    GlobalGameDate.mCur_Level = 120;
                    GlobalGameDate.SaveTeach();
                }
                // State 5 always returns without redrawing.
                return;
            }
        }
        else if (GlobalGameDate.mCur_Game_Type == 1 && GlobalGameDate.mCur_ZJ == 35)
        {
            if (GlobalGameDate.miTeachState == 6 && !mGameTileTeachControler.GetMove())
            {
                GlobalGameDate.miTeachState = 7;
                mGameTileTeachControler.mGO_Talk.gameObject.SetActive(true);
                mGameTileTeachControler.mGO_RungDouble.gameObject.SetActive(true);
            }
            else if (GlobalGameDate.miTeachState == 7 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 10;
                mGameTileTeachControler.miu.gameObject.SetActive(true);
            }
            else if (GlobalGameDate.miTeachState == 20 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 21;
                mGameTileTeachControler.mUISprite.gameObject.SetActive(true);
                mGameTileTeachControler.mUISprite.setPressState();
            }
            else if (GlobalGameDate.miTeachState == 25 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 30;
                mGameTileTeachControler.mGO_Talk.gameObject.SetActive(false);
                mGameTileTeachControler.mUISprite.setPressState1();
                mGameTileTeachControler.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
            }
            else if (GlobalGameDate.miTeachState == 30)
            {
                if (mGameTileTeachControler.mUISprite.isNormal())
                {
                    mGameTileTeachControler.mUISprite.gameObject.SetActive(false);
                }

                if (!mGameTileTeachControler.GetMove() && !mGameTileTeachControler.mUISprite.gameObject.activeSelf)
                {
                    GlobalGameDate.miTeachState = 35;
                    mGO_HandImage.gameObject.SetActive(true);
                    mGO_HandImage.transform.localPosition = CTools.getVector3(mGoodsBar.mGoodItems[3].transform.localPosition.x + 84, mGoodsBar.mGoodItems[3].transform.localPosition.y - 158, 0);
                }
            }
            else if (GlobalGameDate.miTeachState == 65 && !mGameTileTeachControler.GetMove())
            {
                GlobalGameDate.miTeachState = 70;
                mGameTileTeachControler.mGO_Talk.gameObject.SetActive(true);
                mGameTileTeachControler.mGO_Talk.setPressState();
                mGameTileTeachControler.mGO_RungDouble.gameObject.SetActive(true);
                mGameTileTeachControler.mGO_RungDouble.setPressState();
            }
            else if (GlobalGameDate.miTeachState == 70 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 75;
            }
            else if (GlobalGameDate.miTeachState == 85 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 90;
                mGameTileTeachControler.SetTeachDisAppear();
            }
            else if (GlobalGameDate.miTeachState == 90 && mGameTileTeachControler.GetTeachType() == 0)
            {
                GlobalGameDate.miTeachState = 95;
                Destroy(mGameTileTeachControler.gameObject);
                mbCanPasue = false;
                GlobalGameDate.mbGuide = false;
                // Ending this chapter tutorial moves mCur_ZJ to 125 and sets miZhaoJiTzeq to 1.
                // That arms the next branch, which matches on miZhaoJiTzeq == 1.
                GlobalGameDate.mCur_ZJ = 125;
                GlobalGameDate.miZhaoJiTzeq = 1;
                CheckYuShe();
                GlobalGameDate.SaveTeach();
            }
        }
        else if (GlobalGameDate.mCur_Game_Type == 1 && GlobalGameDate.miZhaoJiTzeq == 1)
        {
            if (GlobalGameDate.miTeachState == 205 && !mGameTileTeachControler.GetMove())
            {
                GlobalGameDate.miTeachState = 210;
                mGameTileTeachControler.mGO_Talk.gameObject.SetActive(true);
                mGameTileTeachControler.mGO_RungDouble.gameObject.SetActive(true);
            }
            else if (GlobalGameDate.miTeachState == 210 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 215;
            }
            else if (GlobalGameDate.miTeachState == 225 && mGameTileTeachControler.mGO_Talk.isNormal())
            {
                GlobalGameDate.miTeachState = 230;
                mGameTileTeachControler.SetTeachDisAppear();
            }
            else if (GlobalGameDate.miTeachState == 230 && mGameTileTeachControler.GetTeachType() == 0)
            {
                GlobalGameDate.miTeachState = 235;
                Destroy(mGameTileTeachControler.gameObject);
                mbCanPasue = false;
                GlobalGameDate.mbGuide = false;
                // miZhaoJiTzeq becomes 2, so this branch no longer matches after the save.
                GlobalGameDate.miZhaoJiTzeq = 2;
                GlobalGameDate.SaveTeach();
            }
        }
        else if (GlobalGameDate.mCur_PlayLevel == 11 && GlobalGameDate.mCur_Level == 85 || GlobalGameDate.mCur_PlayLevel == miSecondTeachLevel && GlobalGameDate.mCur_Level == 100 ||
            GlobalGameDate.mCur_PlayLevel == 18 && GlobalGameDate.mCur_Level == 110 || GlobalGameDate.mCur_PlayLevel == 24 && GlobalGameDate.mCur_Level == 130
            || GlobalGameDate.mCur_PlayLevel == 28 && GlobalGameDate.mCur_Level == 140
            || GlobalGameDate.mCur_PlayLevel == 33 && GlobalGameDate.mCur_Level == 150)
        {
			if (GlobalGameDate.miTeachState == 5 && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 10;
				mGameTileTeachControler.SetAnimShowText(0);
				mGameTileTeachControler.mGO_RungDouble.gameObject.SetActive(true);
                mGameTileTeachControler.mGO_Talk.gameObject.SetActive(true);
            }
			else if (GlobalGameDate.miTeachState == miTeachStepNext && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = 20;
                mGameTileTeachControler.SetTeachDisAppear();
            }
			else if (GlobalGameDate.miTeachState == 20 && mGameTileTeachControler.GetTeachType() == 0)
			{
				GlobalGameDate.miTeachState = 25;
				mfTimeShowHandTime = 6.0f;
                mGO_HandImage.gameObject.SetActive(true);
                mGO_HandImage.transform.localPosition = CTools.getVector3(mGoodsBar.mGoodItems[3].transform.localPosition.x + 84, mGoodsBar.mGoodItems[3].transform.localPosition.y - 158, 0);
                // Marks the preset pieces for the first tutorial phase.
                SetYuSheTeach(1);
            }
			else if (GlobalGameDate.miTeachState == 40 && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 45;
				mGameTileTeachControler.SetAnimShowText(1);
				mGameTileTeachControler.mGO_RungDouble.gameObject.SetActive(true);
				mGameTileTeachControler.mGO_Talk.gameObject.SetActive(true);
                mGameTileTeachControler.mUISprite.gameObject.SetActive(true);
                mGameTileTeachControler.mUISprite.setPressState();
            }
			else if (GlobalGameDate.miTeachState == 50 && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = miTeachStepEnd;
                mGameTileTeachControler.SetTeachDisAppear();
            }
			else if (GlobalGameDate.miTeachState == miTeachStepEnd && mGameTileTeachControler.GetTeachType() == 0)
			{
				GlobalGameDate.miTeachState = 60;
				mbCanPasue = false;
				GlobalGameDate.mbGuide = false;
				Destroy(mGameTileTeachControler.gameObject);
                mGameTileTeachControler = null;
                // Maps each finished tutorial level to the next one. 85 leads to 105, 100 to 115,
                // 110 to 125, 130 to 140, 140 to 145 and 150 to 155. Any other value is left
                // unchanged and then saved.
                if (GlobalGameDate.mCur_Level == 85)
				{
					GlobalGameDate.mCur_Level = 105;
				}
				else if (GlobalGameDate.mCur_Level == 100)
				{
					GlobalGameDate.mCur_Level = 115;
				}
				else if (GlobalGameDate.mCur_Level == 110)
				{
					GlobalGameDate.mCur_Level = 125;
				}
				else if (GlobalGameDate.mCur_Level == 130)
				{
					GlobalGameDate.mCur_Level = 140;
				}
                else if (GlobalGameDate.mCur_Level == 75)
                {
                    GlobalGameDate.mCur_Level = 80;
                }
                else if (GlobalGameDate.mCur_Level == 140)
                {
                    GlobalGameDate.mCur_Level = 145;
                }
                else if (GlobalGameDate.mCur_Level == 150)
                {
                    GlobalGameDate.mCur_Level = 155;
                }
                GlobalGameDate.SaveTeach();
			}
		}
		else if (GlobalGameDate.mCur_PlayLevel == 13 && GlobalGameDate.mCur_Level == 95 || GlobalGameDate.mCur_PlayLevel == 12 && GlobalGameDate.mCur_Level == 105 ||
			GlobalGameDate.mCur_PlayLevel == 8 && GlobalGameDate.mCur_Level == 120 || GlobalGameDate.mCur_PlayLevel == 6 && GlobalGameDate.mCur_Level == 135)
		{
			if (GlobalGameDate.miTeachState == 5 && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 6;
                mGameTileTeachControler.mGO_Talk.gameObject.SetActive(true);
                mGameTileTeachControler.mGO_RungDouble.gameObject.SetActive(true);
            }
			else if (GlobalGameDate.miTeachState == 6 && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = 10;
                mGameTileTeachControler.miu.gameObject.SetActive(true);
            }
			else if (GlobalGameDate.miTeachState == miTeachStepNext && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = 16;
				mGameTileTeachControler.mGO_Talk.gameObject.SetActive(false);
				mGameTileTeachControler.mUISprite.setPressState1();
				mGameTileTeachControler.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
			}
			else if (GlobalGameDate.miTeachState == 16)
			{
				if (mGameTileTeachControler.mUISprite.isNormal())
				{
					mGameTileTeachControler.mUISprite.gameObject.SetActive(false);
				}

				if (!mGameTileTeachControler.GetMove() && !mGameTileTeachControler.mUISprite.gameObject.activeSelf)
				{
					GlobalGameDate.miTeachState = 20;
					mGameTileTeachControler.gameObject.SetActive(false);
					// The buttons on this object are disabled while the goods-lock popup is open.
					CTools.SetButtonCanOnClick(gameObject, false);

					GameObject obj = UIManager.Instance.CreateGUIPrefab(miGoodsLockPrefabId);
					GameGoodsLockOKControler gglc = obj.GetComponent<GameGoodsLockOKControler>();

                    if (GlobalGameDate.mCur_PlayLevel == 13 && GlobalGameDate.mCur_Level == 95)
					{
                        // Grants one item with id 6 through the lock popup.
                        gglc.Init(gameObject, 1, false, new int[]{ 6 }, new int[] { 1 });

                        // miReaderGoodTime only advances when it equals this level's position in
                        // the sequence 0, 1, 2, 3. Each grant is therefore counted once, and only
                        // in that order; replaying a level does not count it again.
                        if (GlobalGameDate.miReaderGoodTime == 0)
						{
							GlobalGameDate.miReaderGoodTime++;
							GlobalGameDate.SaveFreeMoneyGood();
						}
					}
					else if (GlobalGameDate.mCur_PlayLevel == 12 && GlobalGameDate.mCur_Level == 105)
					{
                        gglc.Init(gameObject, 1, false, new int[] { 7 }, new int[] { 1 });

                        if (GlobalGameDate.miReaderGoodTime == 1)
						{
							GlobalGameDate.miReaderGoodTime++;
							GlobalGameDate.SaveFreeMoneyGood();
						}
					}
					else if (GlobalGameDate.mCur_PlayLevel == 8 && GlobalGameDate.mCur_Level == 120)
					{
                        gglc.Init(gameObject, 1, false, new int[] { 8 }, new int[] { 1 });

                        if (GlobalGameDate.miReaderGoodTime == 2)
						{
							GlobalGameDate.miReaderGoodTime++;
							GlobalGameDate.SaveFreeMoneyGood();
						}
					}
					else if (GlobalGameDate.mCur_PlayLevel == 6 && GlobalGameDate.mCur_Level == 135)
					{
                        gglc.Init(gameObject, 1, false, new int[] { 9 }, new int[] { 1 });

                        if (GlobalGameDate.miReaderGoodTime == 3)
						{
							GlobalGameDate.miReaderGoodTime++;
							GlobalGameDate.SaveFreeMoneyGood();
						}
					}

				}
			}
			else if (GlobalGameDate.miTeachState == 30 && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 31;
				mGameTileTeachControler.mGO_Talk.gameObject.SetActive(true);
			}
			else if (GlobalGameDate.miTeachState == 31 && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = 35;
				mGameTileTeachControler.miu.gameObject.SetActive(true);
                mGameTileTeachControler.mGO_Hand.gameObject.SetActive(true);
            }
			else if (GlobalGameDate.miTeachState == 40 && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = miTeachStepUse;
				mGameTileTeachControler.mGO_Talk.gameObject.SetActive(false);
				mGameTileTeachControler.mUISprite.setPressState1();
				mGameTileTeachControler.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
			}
			else if (GlobalGameDate.miTeachState == miTeachStepUse)
			{
				if (mGameTileTeachControler.mUISprite.isNormal())
				{
					mGameTileTeachControler.mUISprite.gameObject.SetActive(false);
				}

				if (!mGameTileTeachControler.GetMove() && !mGameTileTeachControler.mUISprite.gameObject.activeSelf)
				{
					GlobalGameDate.miTeachState = 45;
					mGameTileTeachControler.gameObject.SetActive(false);
					mbCanPasue = false;

					if (GlobalGameDate.mCur_PlayLevel == 13 && GlobalGameDate.mCur_Level == 95)
					{
						// The item is used only if the player still holds one. With a count of
						// zero nothing is spent and no effect is spawned, but the state still
						// moves to 45.
						if (GlobalGameDate.miPlayerGoodNum[0] > 0)
						{
                            GlobalGameDate.miPlayerGoodNum[0]--;


                            // The use is reported to analytics only for players within the limits.
                            // With miNewPlayerType 0 the limits are 1000 first plays or 250000
                            // spent; with type 1 they are 2000 or 500000.
                            if (GlobalGameDate.miFirstPlayGameNum <= 1000 * (GlobalGameDate.miNewPlayerType + 1) || GlobalGameDate.miConsumeMoneyNum <= 250000 * (GlobalGameDate.miNewPlayerType + 1))
                            {
                                GameTalkingData.getInstance().OnUse(GameReadyControler.gameGoodNameString[6], 1);
                            }

                            miUseGoodType = 1;
							// The item effect is created at (250, -750) under the GUI root.
							// goodType on the button ties it to the slot used, which is the slot
							// index plus 2.
							GameObject gt = CreatObj(dataRes.GetObj(gameGoodPrefab[miGuidePrefabIndex]), 250, -750, 0, mGUIRoot);
							mGameGoodObjTrans = gt;
							UIAnimationLockButton ul = gt.GetComponent<UIAnimationLockButton>();
							ul.goodType = 2;
							ul.setPressState();

							// The reduced count is saved before the on-screen counter is refreshed
							// from it.
							GlobalGameDate.SaveGoods();
							miArrayShowGetGoodNum[0].pai = GlobalGameDate.miPlayerGoodNum[0];
							miArrayShowGetGoodNum[0].Init();
							UIManager.Instance.mSoundsManager.PlayEffectSound(23);

							// The tile is hidden and the presets cleared so the item effect plays
							// on an empty board.
							mTileControler.SetTileVisible(false);
							ClearYushe();
						}
					}
					else if (GlobalGameDate.mCur_PlayLevel == 12 && GlobalGameDate.mCur_Level == 105)
					{
						if (GlobalGameDate.miPlayerGoodNum[1] > 0)
						{
                            GlobalGameDate.miPlayerGoodNum[1]--;


                            if (GlobalGameDate.miFirstPlayGameNum <= 1000 * (GlobalGameDate.miNewPlayerType + 1) || GlobalGameDate.miConsumeMoneyNum <= 250000 * (GlobalGameDate.miNewPlayerType + 1))
                            {
                                GameTalkingData.getInstance().OnUse(GameReadyControler.gameGoodNameString[7], 1);
                            }

                            miUseGoodType = 2;
							GameObject gt = CreatObj(dataRes.GetObj(gameGoodPrefab[miGuidePrefabIndex]), 250, -750, 0, mGUIRoot);
							mGameGoodObjTrans = gt;
							UIAnimationLockButton ul = gt.GetComponent<UIAnimationLockButton>();
							ul.goodType = 3;
							ul.setPressState();

							GlobalGameDate.SaveGoods();
							miArrayShowGetGoodNum[1].pai = GlobalGameDate.miPlayerGoodNum[1];
							miArrayShowGetGoodNum[1].Init();
							UIManager.Instance.mSoundsManager.PlayEffectSound(23);

							mTileControler.SetTileVisible(false);
							ClearYushe();
						}
					}
					else if (GlobalGameDate.mCur_PlayLevel == 8 && GlobalGameDate.mCur_Level == 120)
					{
						if (GlobalGameDate.miPlayerGoodNum[2] > 0)
						{
                            GlobalGameDate.miPlayerGoodNum[2]--;


                            if (GlobalGameDate.miFirstPlayGameNum <= 1000 * (GlobalGameDate.miNewPlayerType + 1) || GlobalGameDate.miConsumeMoneyNum <= 250000 * (GlobalGameDate.miNewPlayerType + 1))
                            {
                                GameTalkingData.getInstance().OnUse(GameReadyControler.gameGoodNameString[8], 1);
                            }

                            miUseGoodType = 3;
							GameObject gt = CreatObj(dataRes.GetObj(gameGoodPrefab[miGuidePrefabIndex]), 250, -750, 0, mGUIRoot);
							mGameGoodObjTrans = gt;
							UIAnimationLockButton ul = gt.GetComponent<UIAnimationLockButton>();
							ul.goodType = 4;
							ul.setPressState();

							GlobalGameDate.SaveGoods();
							miArrayShowGetGoodNum[2].pai = GlobalGameDate.miPlayerGoodNum[2];
							miArrayShowGetGoodNum[2].Init();
							UIManager.Instance.mSoundsManager.PlayEffectSound(23);

							mTileControler.SetTileVisible(false);
							ClearYushe();
						}
					}
					else if (GlobalGameDate.mCur_PlayLevel == 6 && GlobalGameDate.mCur_Level == 135)
					{
						if (GlobalGameDate.miPlayerGoodNum[3] > 0)
						{
                            GlobalGameDate.miPlayerGoodNum[3]--;


                            if (GlobalGameDate.miFirstPlayGameNum <= 1000 * (GlobalGameDate.miNewPlayerType + 1) || GlobalGameDate.miConsumeMoneyNum <= 250000 * (GlobalGameDate.miNewPlayerType + 1))
                            {
                                GameTalkingData.getInstance().OnUse(GameReadyControler.gameGoodNameString[9], 1);
                            }

                            miUseGoodType = 4;
							// The effect prefab depends on OS_TYPE, 30 for type 1 and 31 for type
							// 2. For any other OS_TYPE no effect object is created, but the count
							// is still reduced and saved.
							if (userInfo.OS_TYPE==1)
							{
								GameObject gt = CreatObj(dataRes.GetObj(gameGoodPrefab[30]), 0, 50, 1100, UIManager.Instance.mGUISearchGood);
								mGameGoodObjTrans1 = gt;
							}
							else if (userInfo.OS_TYPE==2)
							{
								GameObject gt = CreatObj(dataRes.GetObj(gameGoodPrefab[31]), 0, 50, 1100, UIManager.Instance.mGUISearchGood);
								mGameGoodObjTrans1 = gt;
							}

							GlobalGameDate.SaveGoods();
							miArrayShowGetGoodNum[3].pai = GlobalGameDate.miPlayerGoodNum[3];
							miArrayShowGetGoodNum[3].Init();
							UIManager.Instance.mSoundsManager.PlayEffectSound(23);

							mTileControler.SetTileVisible(false);
							ClearYushe();
						}
					}
				}
			}
			else if (GlobalGameDate.miTeachState == miTeachStepEnd && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 56;
				mGameTileTeachControler.mGO_Talk.gameObject.SetActive(true);
				mGameTileTeachControler.mGO_RungDouble.gameObject.SetActive(true);
            }
			else if (GlobalGameDate.miTeachState == 56 && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = 60;
				// Bonus selection is reset to the first bonus before the bonus sprite is shown.
				miWhichBonus = 0;
				mGameTileTeachControler.mUISprite.gameObject.SetActive(true);
				mGameTileTeachControler.mUISprite.setPressState();
				mGameTileTeachControler.miu.gameObject.SetActive(true);

            }
			else if (GlobalGameDate.miTeachState == 65 && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = 66;
				mGameTileTeachControler.mGO_Talk.gameObject.SetActive(false);
				mGameTileTeachControler.mUISprite.setPressState1();
				mGameTileTeachControler.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
			}
			else if (GlobalGameDate.miTeachState == 66)
			{
				if (mGameTileTeachControler.mUISprite.isNormal())
				{
					mGameTileTeachControler.mUISprite.gameObject.SetActive(false);
				}

				if (!mGameTileTeachControler.GetMove() && !mGameTileTeachControler.mUISprite.gameObject.activeSelf)
				{
					// Here the tutorial ends without writing mCur_Level or calling SaveTeach.
					GlobalGameDate.miTeachState = 70;

                    Destroy(mGameTileTeachControler.gameObject);
                    mGameTileTeachControler = null;

                    mbCanPasue = false;
					GlobalGameDate.mbGuide = false;
				}
			}
		}
		else if (GlobalGameDate.mCur_PlayLevel == 4 && GlobalGameDate.mCur_Level == 8)
		{
			if (GlobalGameDate.miTeachState == 5 && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 6;
				mGameTileTeachControler.mGO_Talk.gameObject.SetActive(true);
			}
			else if (GlobalGameDate.miTeachState == 6 && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = miTeachStepNext;
				mGameTileTeachControler.mGO_Hand.gameObject.SetActive(true);
				// The hand is flipped 180 degrees about y and animated from the origin to (250,
				// 160) at speed 350.
				mGameTileTeachControler.mGO_Hand.transform.localPosition = CTools.getVector3(0.0f, 0.0f, 0.0f);
				mGameTileTeachControler.mGO_Hand.transform.localRotation = Quaternion.Euler(CTools.getVector3(0.0f, 180.0f, 0.0f));
				mGameTileTeachControler.setAnimMove(CTools.getVector3(250.0f, 160.0f, 0.0f), 350.0f);
				mGameTileTeachControler.miu.gameObject.SetActive(true);
			}
			else if (GlobalGameDate.miTeachState == 20 && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = 25;
			}
			else if (GlobalGameDate.miTeachState == 75 && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = 76;
				mGameTileTeachControler.mGO_Talk.gameObject.SetActive(false);
				mGameTileTeachControler.mUISprite.setPressState1();
				mGameTileTeachControler.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
			}
			else if (GlobalGameDate.miTeachState == 76)
			{
				if (mGameTileTeachControler.mUISprite.isNormal())
				{
					mGameTileTeachControler.mUISprite.gameObject.SetActive(false);
				}

				if (!mGameTileTeachControler.GetMove() && !mGameTileTeachControler.mUISprite.gameObject.activeSelf)
				{
					GlobalGameDate.miTeachState = 80;
					mGameTileTeachControler.mGO_Hand.gameObject.SetActive(true);
					mGameTileTeachControler.mGO_Hand.transform.localRotation = Quaternion.Euler(CTools.getVector3(0.0f, 180.0f, 0.0f));
					mGameTileTeachControler.mGO_Hand.transform.localPosition = CTools.getVector3(250.0f, 160.0f, 0.0f);
					mbCanPasue = false;
				}
			}
			else if (GlobalGameDate.miTeachState == 90 && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 91;
				mGameTileTeachControler.mGO_Talk.gameObject.SetActive(true);
				mGameTileTeachControler.mGO_RungDouble.gameObject.SetActive(true);
			}
			else if (GlobalGameDate.miTeachState == 91 && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = 95;
				mGameTileTeachControler.miu.gameObject.SetActive(true);
			}
			else if (GlobalGameDate.miTeachState == 100 && mGameTileTeachControler.mGO_Talk.isNormal())
			{
				GlobalGameDate.miTeachState = 101;
				mGameTileTeachControler.mGO_Talk.gameObject.SetActive(false);
				mGameTileTeachControler.mUISprite.setPressState1();
				mGameTileTeachControler.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
			}
			else if (GlobalGameDate.miTeachState == 101)
			{
				if (mGameTileTeachControler.mUISprite.isNormal())
				{
					mGameTileTeachControler.mUISprite.gameObject.SetActive(false);
				}

				if (!mGameTileTeachControler.GetMove() && !mGameTileTeachControler.mUISprite.gameObject.activeSelf)
				{
					// Both the state 76 and state 101 exits return to state 80 with the hand at
					// (250, 160). State 101 also restores the tile and presets.
					GlobalGameDate.miTeachState = 80;
					mGameTileTeachControler.mGO_Hand.gameObject.SetActive(true);
					mGameTileTeachControler.mGO_Hand.transform.localRotation = Quaternion.Euler(CTools.getVector3(0.0f, 180.0f, 0.0f));
					mGameTileTeachControler.mGO_Hand.transform.localPosition = CTools.getVector3(250.0f, 160.0f, 0.0f);
					mbCanPasue = false;
					if (!mTileControler.CheckTileVisible())
					{
						InitCurrentTile();
					}
					CheckYuShe();
				}
			}
			else if (GlobalGameDate.miTeachState == 105 && mGameTileTeachControler.GetTeachType() == 0)
			{
				GlobalGameDate.miTeachState = 110;
			}
			else if (GlobalGameDate.miTeachState == 115 && mGameTileTeachControler.GetTeachType() == 0)
			{
				GlobalGameDate.miTeachState = 120;
				mGameTileTeachControler.gameObject.SetActive(false);
				Destroy(mGameTileTeachControler.gameObject);
				mGameTileTeachControler = null;
				GlobalGameDate.mbGuide = false;
				mbCanPasue = false;
				// Ending this tutorial saves 90 as the next tutorial level.
				GlobalGameDate.mCur_Level = 90;
				GlobalGameDate.SaveTeach();
			}
		}
		else if (GlobalGameDate.mCur_PlayLevel == 23 && GlobalGameDate.mCur_Level == 125)
		{
			if (GlobalGameDate.miTeachState == 5 && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 6;
				mGameTileTeachControler.SetTeachAppear();
			}
			else if (GlobalGameDate.miTeachState == 6 && mGameTileTeachControler.GetTeachType() == 0)
			{
				GlobalGameDate.miTeachState = 10;
			}
			else if (GlobalGameDate.miTeachState == 20 && mGameTileTeachControler.GetTeachType() == 0)
			{
				GlobalGameDate.miTeachState = 21;
				// This dismissal uses 3000 both for the delay and for the speed, twice the usual
				// 1500.
				mGameTileTeachControler.SetMoveUISprite(3000, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 3000.0f);
			}
			else if (GlobalGameDate.miTeachState == 21 && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 25;
				mGameTileTeachControler.gameObject.SetActive(false);
				Destroy(mGameTileTeachControler.gameObject);
				mGameTileTeachControler = null;
				GlobalGameDate.mbGuide = false;
				mbCanPasue = false;
				// The next tutorial level is set to 130 before saving.
				GlobalGameDate.mCur_Level = 130;
				GlobalGameDate.SaveTeach();
			}
		}
		else if (GlobalGameDate.mCur_PlayLevel == 31 && GlobalGameDate.mCur_Level == 145)
		{
			if (GlobalGameDate.miTeachState == 5 && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 6;
				mGameTileTeachControler.SetTeachAppear();
			}
			else if (GlobalGameDate.miTeachState == 6 && mGameTileTeachControler.GetTeachType() == 0)
			{
				GlobalGameDate.miTeachState = 10;
			}
			else if (GlobalGameDate.miTeachState == 20 && mGameTileTeachControler.GetTeachType() == 0)
			{
				GlobalGameDate.miTeachState = 21;
				mGameTileTeachControler.SetMoveUISprite(3000, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 3000.0f);
			}
			else if (GlobalGameDate.miTeachState == 21 && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 25;
				mGameTileTeachControler.gameObject.SetActive(false);
				Destroy(mGameTileTeachControler.gameObject);
				mGameTileTeachControler = null;
				GlobalGameDate.mbGuide = false;
				mbCanPasue = false;
				// The next tutorial level is set to 150 before saving.
				GlobalGameDate.mCur_Level = 150;
				GlobalGameDate.SaveTeach();
			}
		}
		else if (GlobalGameDate.mCur_PlayLevel == 38 && GlobalGameDate.mCur_Level == 155)
		{
			if (GlobalGameDate.miTeachState == 5 && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 6;
				mGameTileTeachControler.SetTeachAppear();
			}
			else if (GlobalGameDate.miTeachState == 6 && mGameTileTeachControler.GetTeachType() == 0)
			{
				GlobalGameDate.miTeachState = 10;
			}
			else if (GlobalGameDate.miTeachState == 20 && mGameTileTeachControler.GetTeachType() == 0)
			{
				GlobalGameDate.miTeachState = 21;
				mGameTileTeachControler.SetMoveUISprite(3000, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 3000.0f);
			}
			else if (GlobalGameDate.miTeachState == 21 && !mGameTileTeachControler.GetMove())
			{
				GlobalGameDate.miTeachState = 25;
				mGameTileTeachControler.gameObject.SetActive(false);
				Destroy(mGameTileTeachControler.gameObject);
				mGameTileTeachControler = null;
				GlobalGameDate.mbGuide = false;
				mbCanPasue = false;
				// The next tutorial level is set to 160 before saving.
				GlobalGameDate.mCur_Level = 160;
				GlobalGameDate.SaveTeach();
			}
		}
			
		// Redraws every call except when an earlier return skipped it.
		paintGame();
	}
}
