/*
 * Runs the in-game tutorial on GameRunControler as a state machine driven once a frame. LateUpdate
 * calls DoNewTeach, which picks at most one branch from GlobalGameDate.eor together with
 * GlobalGameDate.eny, and moves GlobalGameDate.enx on as the GameTileTeachControler in dwe
 * finishes its text, move or fade. When a branch is done it destroys dwe, clears mbCanPasue and
 * GlobalGameDate.ࢇ, writes the eny that a later branch tests and calls GlobalGameDate.SaveTeach.
 * Some steps spend one held item and create its effect; others bring the current piece back with
 * InitCurrentTile and CheckYuShe. A call that reaches the end without returning refreshes the
 * score through paintGame.
 */
using UnityEngine;
using LitJson;


public partial class GameRunControler : MonoBehaviour
{
	/// <summary>
	/// Shown or hidden in the loop of the enx 154 step, one element per pass, together with
	/// miniGame.
	/// </summary>
	public GameObject[] many_image_menu;

	/// <summary>
	/// Set in that same loop once per element of many_image_menu, so it is left unchanged when the
	/// array is empty.
	/// </summary>
	public GameObject miniGame;

	/// <summary>
	/// Its x and y place the guide prefab created when the eor 3 branch finishes at enx 61; z is
	/// fixed at 1100.
	/// </summary>
	public GameObject mGO_directPower;

	/// <summary>
	/// DoNewTeach runs only while this is at most 10 and not -100: 5 runs, while 11 or -100 stops
	/// the method before paintGame as well.
	/// </summary>
	private int miCarryOutStep;

	/// <summary>
	/// Until this is true DoNewTeach returns at once.
	/// </summary>
	private bool mbStartGame;

	/// <summary>
	/// Together with GlobalGameDate.ࢇ this lets the block driven by miMiddleTeachStep run.
	/// </summary>
	private bool mbReturnFromMiddle;

	/// <summary>
	/// DoNewTeach makes only two moves: 1 to 2 once bgText0 of mGameTeachControler is normal, and 3
	/// to 4 once its GetTeachType is 0; at 4 the controller is destroyed and the field set to null.
	/// </summary>
	private int miMiddleTeachStep;

	/// <summary>
	/// Kept apart from dwe. Steps 1 and 3 of the middle block read it with no null test, so it must
	/// be set while those steps are live.
	/// </summary>
	private GameTileTeachControler mGameTeachControler;

	/// <summary>
	/// Cleared whenever a tutorial hands play back, and again by chuckTeachIsSection; this file
	/// never sets it to true.
	/// </summary>
	private bool mbCanPasue;

	/// <summary>
	/// Serves two uses: the GUI prefab index of the guide made at the end of the eor 3 branch, and
	/// the index into effectNames for the effect of item slots 0 to 2. Both read 26.
	/// </summary>
	private int miGuidePrefabIndex = 26;

	/// <summary>
	/// GUI prefab index of the GameGoodsLockOKControler dialog opened when the item branch moves
	/// from enx 16 to 20.
	/// </summary>
	private int miGoodsLockPrefabId;

	/// <summary>
	/// Set to the slot number plus one when an item is spent at the enx ࡗ step, so slots 0 to 3
	/// give 1 to 4.
	/// </summary>
	private int miUseGoodType;

	/// <summary>
	/// Holds the effect object created for item slots 0 to 2; slot 3 uses mGameGoodObjTrans1
	/// instead.
	/// </summary>
	private GameObject mGameGoodObjTrans;

	/// <summary>
	/// Effect for slot 3, picked by gameManager.failType: 1 gives effectNames[30] and 2 gives
	/// effectNames[31]. Any other value creates nothing and leaves the field as it was.
	/// </summary>
	private GameObject mGameGoodObjTrans1;

	/// <summary>
	/// Reset to 0 when the item branch moves from enx 56 to 60.
	/// </summary>
	private int miWhichBonus;

	/// <summary>
	/// The tutorial steps of DoNewTeach run once a frame, after the frame's play and dialogs.
	/// </summary>
	void LateUpdate()
	{
		DoNewTeach();
	}

	/// <summary>
	/// Advances the tutorial by at most one step per call. Each level branch is a chain of else-ifs
	/// keyed on GlobalGameDate.enx, so one call moves through one state at most. Most
	/// steps wait for the talk bubble or sprite to report isNormal, for GetMove to be false, or for
	/// GetTeachType to return 0 before moving on. Other code sets the intermediate states that are
	/// not handled here (for example 25, 45 and 75), which is why the numbers skip.
	/// </summary>
	private void DoNewTeach()
	{
        // Returning here also skips paintGame, so this method does not refresh the score label
        // while the tutorial is off.
        if (miCarryOutStep == -100 || miCarryOutStep > 10 || !mbStartGame)
		{
			return;
		}

        // The invincibility hint of levels 1 to 5 (dwf, dtw 1): once it is up, a tap closes it
        // (onKeyDown at dtw 2); once it has gone, play goes on.
        if (dwf != null && dwf.GetTeachType() == 0 && (dtw == 1 || dtw == 3))
        {
            // dtw 1 only turns into 2 here. The cleanup needs dtw 3 and a GetTeachType of 0 in the
            // same call, after which dwf is null and this block stops matching.
            if (dtw == 3)
            {
                dwd = false;
                GlobalGameDate.ࢇ = false;
                Destroy(dwf.gameObject);
                dwf = null;
            }
            else dtw = 2;
        }

        // This block does not return, so the level branches below still run in the same call.
        if (GlobalGameDate.ࢇ && mbReturnFromMiddle)
        {
            if (miMiddleTeachStep == 1 && mGameTeachControler.bgText0.isNormal())
            {
                miMiddleTeachStep = 2;
            }
            else if (miMiddleTeachStep == 3 && mGameTeachControler.GetTeachType() == 0)
            {
                // Play is handed back before the controller is destroyed, and the field is nulled.
                // Only steps 1 and 3 are tested, so once the step is 4 this block does nothing.
                mbCanPasue = false;
                GlobalGameDate.ࢇ = false;
                miMiddleTeachStep = 4;
                Destroy(mGameTeachControler.gameObject);
                mGameTeachControler = null;
            }
        }

        // The branches below form one else-if chain, so at most one runs per call and the first
        // matching pair wins. The pairs link up: eor 1 with eny 0 saves 5, eor 2 with eny 5 saves
        // 6, and eor 3 with eny 6 saves 8, which eor 4 then tests.
        if (GlobalGameDate.eor == -1 && GlobalGameDate.eny == -1)
        {
            if (GlobalGameDate.enx == 122)
            {
                // Both checks run in the same call. bgText1 is hidden once it is normal, and the
                // step can end on that same frame if the sprite has already stopped moving.
                if (dwe.bgText1.isNormal())
                {
                    dwe.bgText1.gameObject.SetActive(false);
                }

                if (!dwe.GetMove() && !dwe.bgText1.gameObject.activeSelf)
                {
                    GlobalGameDate.enx = 123;
                    dwe.gameObject.SetActive(false);
                    Button_Pause(null);
                }
                // This return skips paintGame on every frame spent in step 122.
                return;
            }
            else if (GlobalGameDate.enx == 154)
            {
                // Waits until the sprite has stopped and GetTeachType is 0, then hands play back
                // and resets the menus.
                if (!dwe.GetMove() && dwe.GetTeachType() == 0)
                {
                    GlobalGameDate.enx = 156;
                    dwe.gameObject.SetActive(false);
                    mbCanPasue = false;
                    GlobalGameDate.ࢇ = false;
                    GlobalGameDate.ࢪ = 0;
                    initModleState(GlobalGameDate.ࢪ);
                    for (int i = 0; i < many_image_menu.Length; i++)
                    {
                        if (GlobalGameDate.ࢪ == 0 && GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3)
                        {
                            many_image_menu[i].gameObject.SetActive(false);
                            miniGame.SetActive(false);
                        }
                        if (GlobalGameDate.ࢪ == 1)
                        {
                            many_image_menu[i].gameObject.SetActive(true);
                            miniGame.SetActive(true);
                        }
                        if (GlobalGameDate.ࢪ == 2)
                        {
                            miniGame.SetActive(false);
                            miniGame.SetActive(false);
                        }
                    }

                    // The current piece is rebuilt only if it is not visible, while CheckYuShe
                    // runs either way; the same pair is repeated wherever a tutorial hands play
                    // back.
                    if (!mCurTile.CheckTileVisible())
                    {
                        InitCurrentTile();
                    }

                    CheckYuShe();
                }
            }
            else if (GlobalGameDate.enx == 160)
            {
                if (!dwe.GetMove() && dwe.GetTeachType() == 0)
                {
                    // Unlike step 154, this end step destroys dwe and calls ShowPause instead of
                    // bringing the piece back.
                    GlobalGameDate.enx = 162;
                    dwe.gameObject.SetActive(false);
                    mbCanPasue = false;
                    Destroy(dwe.gameObject);
                    ShowPause();
                }
            }
        }
        else if (GlobalGameDate.eor == 2 && GlobalGameDate.eny == 5)
        {
            // Steps 10 and ࡋ both lead to 20: step 10 hides dwe.mp and step ࡋ shows it again.
            if (GlobalGameDate.enx == 10 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 20;
                dwe.SetTeachDisAppear();
                dwe.mp.gameObject.SetActive(false);
            }
            else if (GlobalGameDate.enx == ࡋ && dwe.GetTeachType() == 0)
            {
                GlobalGameDate.enx = 20;
                dwe.mp.gameObject.SetActive(true);
            }
            else if (GlobalGameDate.enx == 35 && dwe.GetTeachType() == 0)
            {
                // Step 35 shows text 2, sets bgText0 to wait for a press and reports tutorial step
                // 13 through GameTalkingData.
                GlobalGameDate.enx = 40;
                dwe.SetAnimShowText(2);
                dwe.bgText0.gameObject.SetActive(true);

                dwe.bgText0.setPressState();
                GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "13");
            }
            else if (GlobalGameDate.enx == 45 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 50;
                dwe.SetTeachDisAppear();
            }
            else if (GlobalGameDate.enx == 50 && dwe.GetTeachType() == 0)
            {
                // Ends this tutorial: enx becomes ࡎ, dwe is destroyed and eny 6 is saved, which
                // the eor 3 branch tests.
                GlobalGameDate.enx = ࡎ;
                Destroy(dwe.gameObject);
                mbCanPasue = false;
                GlobalGameDate.ࢇ = false;
                GlobalGameDate.eny = 6;
                GlobalGameDate.SaveTeach();
            }
        }
        else if (GlobalGameDate.eor == 1 && GlobalGameDate.eny == 0)
        {
            // Step ࡋ closes the pet and press animations, hides the image and the text, and sets
            // dqs to 6. ࢴ is placed 84 right of and 158 below block 3 of mCurTileFlash, so a block
            // at (100, 200) puts it at (184, 42).
            if (GlobalGameDate.enx == ࡋ && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 20;
                dwe.SetAnimPetClose();
                dwe.SetAnimPressClose();
                dwe.mGO_Image.gameObject.SetActive(false);
                dwe.bgText0.gameObject.SetActive(false);
                dqs = 6.0f;
                ࢴ.gameObject.SetActive(true);
                ࢴ.transform.localPosition = CTools.getVector3(mCurTileFlash.mBlocks[3].transform.localPosition.x + 84, mCurTileFlash.mBlocks[3].transform.localPosition.y - 158, 0);
            }
            else if (GlobalGameDate.enx == 40 && dwe.GetTeachType() == 0)
            {
                // Step 40 moves to ࡗ and shows text 3 with bgText0 waiting for a press.
                GlobalGameDate.enx = ࡗ;
                dwe.SetAnimShowText(3);
                dwe.bgText0.gameObject.SetActive(true);
                dwe.bgText0.setPressState();
            }
            else if (GlobalGameDate.enx == ࢋ && dwe.bgText0.isNormal())
            {
                // Moves to 45 once bgText0 is normal; nothing else changes here.
                GlobalGameDate.enx = 45;
            }
            else if (GlobalGameDate.enx == 50 && dwe.bgText0.isNormal())
            {
                // Ends the tutorial and saves eny 5 with mGameTeachState 2; eny 5 is the value the
                // eor 2 branch tests.
                GlobalGameDate.enx = ࡎ;
                mbCanPasue = false;
                GlobalGameDate.ࢇ = false;
                // Lifts the hold that steps 35 and 42 put on play time and on taps on the
                // suggested places, as the other teachings do when they hand play back.
                dwd = false;
                Destroy(dwe.gameObject);
                if (!mCurTile.CheckTileVisible())
                {
                    InitCurrentTile();
                }
                CheckYuShe();
                GlobalGameDate.mGameTeachState = 2;
                GlobalGameDate.eny = 5;
                GlobalGameDate.SaveTeach();
            }
        }
        else if (GlobalGameDate.eor == 17 && GlobalGameDate.eny == 1)
        {
            // The only step: once bgText0 is normal the tutorial ends and eny 110 is saved, which
            // the shared branch tests with eor 18.
            if (GlobalGameDate.enx == 10 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = ࡋ;
                Destroy(dwe.gameObject);
                mbCanPasue = false;
                GlobalGameDate.ࢇ = false;
                GlobalGameDate.eny = 110;
                GlobalGameDate.SaveTeach();
            }
        }
        else if (GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && gameManager.ࡵ)
        {
            // Step 11 returns on every frame it lasts, so paintGame is skipped; step 61 does the
            // same.
            if (GlobalGameDate.enx == 11)
            {
                if (dwe.bgText1.isNormal())
                {
                    dwe.bgText1.gameObject.SetActive(false);
                }

                // When both bubbles are done, dwe is replaced. The old object is destroyed and a
                // new GameTileTeachControler is taken from GUI prefab 38, made with
                // CreateGUIPrefabNoInList.
                if (dwe.bgText0.isNormal() && !dwe.bgText1.gameObject.activeSelf)
                {
                    GlobalGameDate.enx = 12;
                    Destroy(dwe.gameObject);
                    dwe = null;
                    GameObject g = mGameGUIControler.CreateGUIPrefabNoInList(38);
                    dwe = g.GetComponent<GameTileTeachControler>();
                    // The label is filled now but kept hidden; step 12 shows it once bgText0 of
                    // the new dwe is normal.
                    dwe.showLabel.text = "[520f0f]小提示：点击这里可以看到本任务的[-][ff0000]技巧说明！[-]";
                    dwe.showLabel.gameObject.SetActive(false);
                    dwe.SetMoveUISprite(CTools.getVector3(0, 700, 0), CTools.getVector3(0, -700, 0), 1500.0f, CTools.getVector3(0, 620, 0), CTools.getVector3(0, 450, 0.0f), 3000.0f);
                    // Reports tutorial step 15 through GameTalkingData.
                    GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "15");
                }
                return;
            }
            else if (GlobalGameDate.enx == 12 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = ࡋ;
                dwe.showLabel.gameObject.SetActive(true);
            }
            else if (GlobalGameDate.enx == 16 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 17;
                // dwe is destroyed and nulled before Button_TaskShow runs with a null argument.
                Destroy(dwe.gameObject);
                dwe = null;
                Button_TaskShow(null);
            }
            else if (GlobalGameDate.enx == 31)
            {
                if (dwe.bgText1.isNormal())
                {
                    dwe.bgText1.gameObject.SetActive(false);
                }

                if (dwe.bgText0.isNormal() && !dwe.bgText1.gameObject.activeSelf)
                {
                    GlobalGameDate.enx = 35;
                    dwe.mp.gameObject.SetActive(false);
                    // The piece is brought back at once, and chuckTeachIsSection checks again
                    // after half a second. The coroutine runs on this component, so destroying
                    // dwe's object just after does not stop it.
                    if (!mCurTile.CheckTileVisible())
                    {
                        InitCurrentTile();
                    }
                    CheckYuShe();
                    dwe.bgText0.gameObject.SetActive(false);
                    dwe.btnClose.gameObject.SetActive(false);
                    StartCoroutine(chuckTeachIsSection());
                    Destroy(dwe.gameObject);
                }
            }
            else if (GlobalGameDate.enx == 61)
            {
                if (dwe.bgText1.isNormal())
                {
                    dwe.bgText1.gameObject.SetActive(false);
                }

                if (dwe.bgText0.isNormal() && !dwe.bgText1.gameObject.activeSelf)
                {
                    // Saves eny 8 for the eor 4 branch and gives play back with the piece
                    // restored. A guide prefab with mbIsGuide set is then created.
                    GlobalGameDate.enx = 65;
                    GlobalGameDate.eny = 8;
                    GlobalGameDate.ࢇ = false;
                    // Lifts the hold that step 50 put on taps on the suggested places.
                    dwd = false;
                    mbCanPasue = false;
                    Destroy(dwe.gameObject);
                    dwe = null;
                    if (!mCurTile.CheckTileVisible())
                    {
                        InitCurrentTile();
                    }
                    CheckYuShe();
                    GlobalGameDate.SaveTeach();
                    GameObject obj = mGameGUIControler.CreateGUIPrefab(miGuidePrefabIndex);
                    GameTileControler gt = obj.GetComponent<GameTileControler>();
                    gt.mbIsGuide = true;
                    obj.transform.localPosition = CTools.getVector3(mGO_directPower.transform.position.x, mGO_directPower.transform.position.y, 1100);
                }
                return;
            }
        }
        else if (GlobalGameDate.eor == 7 && GlobalGameDate.eny == 7)
        {
            if (GlobalGameDate.enx == 4 && dwe.bgText0.isNormal())
            {
                // Step 4 hides bgText0, puts bgText1 into setPressState1 and starts the slide.
                // Step 5 then waits until bgText1 is normal and the move has ended; several later
                // steps repeat this pattern.
                GlobalGameDate.enx = 5;
                dwe.bgText0.gameObject.SetActive(false);
                dwe.bgText1.setPressState1();
                dwe.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
            }
            else if (GlobalGameDate.enx == 5)
            {
                if (dwe.bgText1.isNormal())
                {
                    dwe.bgText1.gameObject.SetActive(false);
                }

                if (!dwe.GetMove() && !dwe.bgText1.gameObject.activeSelf)
                {
                    GlobalGameDate.enx = 6;
                    dwe.gameObject.SetActive(false);
                    mbCanPasue = false;
                    GlobalGameDate.ࢇ = false;
                    Destroy(dwe.gameObject);
                    if (!mCurTile.CheckTileVisible())
                    {
                        InitCurrentTile();
                    }
                    CheckYuShe();
                    // Saves eny 120, the value the item branch tests with eor 8.
                    GlobalGameDate.eny = 120;
                    GlobalGameDate.SaveTeach();
                }
                return;
            }
        }
        else if (GlobalGameDate.eos == 1 && GlobalGameDate.ࡔ == 35)
        {
            // This branch is keyed on eos and GlobalGameDate.ࡔ rather than on an eor and eny pair.
            if (GlobalGameDate.enx == 6 && !dwe.GetMove())
            {
                GlobalGameDate.enx = 7;
                dwe.bgText0.gameObject.SetActive(true);
                dwe.btnClose.gameObject.SetActive(true);
            }
            else if (GlobalGameDate.enx == 7 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 10;
                dwe.showLabel.gameObject.SetActive(true);
            }
            else if (GlobalGameDate.enx == 20 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 21;
                dwe.bgText1.gameObject.SetActive(true);
                dwe.bgText1.setPressState();
            }
            else if (GlobalGameDate.enx == 25 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 30;
                dwe.bgText0.gameObject.SetActive(false);
                dwe.bgText1.setPressState1();
                dwe.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
            }
            else if (GlobalGameDate.enx == 30)
            {
                if (dwe.bgText1.isNormal())
                {
                    dwe.bgText1.gameObject.SetActive(false);
                }

                if (!dwe.GetMove() && !dwe.bgText1.gameObject.activeSelf)
                {
                    // ࢴ is placed relative to block 3 in the same way as at step ࡋ of eor 1.
                    GlobalGameDate.enx = 35;
                    ࢴ.gameObject.SetActive(true);
                    ࢴ.transform.localPosition = CTools.getVector3(mCurTileFlash.mBlocks[3].transform.localPosition.x + 84, mCurTileFlash.mBlocks[3].transform.localPosition.y - 158, 0);
                }
            }
            else if (GlobalGameDate.enx == 65 && !dwe.GetMove())
            {
                GlobalGameDate.enx = 70;
                dwe.bgText0.gameObject.SetActive(true);
                dwe.bgText0.setPressState();
                dwe.btnClose.gameObject.SetActive(true);
                dwe.btnClose.setPressState();
            }
            else if (GlobalGameDate.enx == 70 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 75;
            }
            else if (GlobalGameDate.enx == 85 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 90;
                dwe.SetTeachDisAppear();
            }
            else if (GlobalGameDate.enx == 90 && dwe.GetTeachType() == 0)
            {
                GlobalGameDate.enx = 95;
                Destroy(dwe.gameObject);
                mbCanPasue = false;
                GlobalGameDate.ࢇ = false;
                // Lifts the hold that the dialog put on play time and on taps on the suggested
                // places, as the other teachings do when they hand play back.
                dwd = false;
                // ࡔ becomes 125, so this branch stops matching, and GlobalGameDate.ࢴ becomes 1, so
                // the next branch can match on later calls.
                GlobalGameDate.ࡔ = 125;
                GlobalGameDate.ࢴ = 1;
                CheckYuShe();
                GlobalGameDate.SaveTeach();
            }
        }
        else if (GlobalGameDate.eos == 1 && GlobalGameDate.ࢴ == 1)
        {
            // This branch starts at 205 and ends by setting GlobalGameDate.ࢴ to 2, after which it
            // no longer matches.
            if (GlobalGameDate.enx == 205 && !dwe.GetMove())
            {
                GlobalGameDate.enx = 210;
                dwe.bgText0.gameObject.SetActive(true);
                dwe.btnClose.gameObject.SetActive(true);
            }
            else if (GlobalGameDate.enx == 210 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 215;
            }
            else if (GlobalGameDate.enx == 225 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 230;
                dwe.SetTeachDisAppear();
            }
            else if (GlobalGameDate.enx == 230 && dwe.GetTeachType() == 0)
            {
                GlobalGameDate.enx = 235;
                Destroy(dwe.gameObject);
                mbCanPasue = false;
                GlobalGameDate.ࢇ = false;
                GlobalGameDate.ࢴ = 2;
                GlobalGameDate.SaveTeach();
            }
        }
        else if (GlobalGameDate.eor == 11 && GlobalGameDate.eny == 85 || GlobalGameDate.eor == ࡇ && GlobalGameDate.eny == 100 ||
            GlobalGameDate.eor == 18 && GlobalGameDate.eny == 110 || GlobalGameDate.eor == 24 && GlobalGameDate.eny == 130
            || GlobalGameDate.eor == 28 && GlobalGameDate.eny == 140
            || GlobalGameDate.eor == 33 && GlobalGameDate.eny == 150)
        {
			// Six levels share these steps and differ only in the eny written at the end.
			if (GlobalGameDate.enx == 5 && !dwe.GetMove())
			{
				GlobalGameDate.enx = 10;
				dwe.SetAnimShowText(0);
				dwe.btnClose.gameObject.SetActive(true);
                dwe.bgText0.gameObject.SetActive(true);
            }
			else if (GlobalGameDate.enx == ࡋ && dwe.bgText0.isNormal())
			{
				GlobalGameDate.enx = 20;
                dwe.SetTeachDisAppear();
            }
			else if (GlobalGameDate.enx == 20 && dwe.GetTeachType() == 0)
			{
				GlobalGameDate.enx = 25;
				// Step 20 sets dqs to 6, places ࢴ beside block 3 as eor 1 does, and calls
				// SetYuSheTeach(1).
				dqs = 6.0f;
                ࢴ.gameObject.SetActive(true);
                ࢴ.transform.localPosition = CTools.getVector3(mCurTileFlash.mBlocks[3].transform.localPosition.x + 84, mCurTileFlash.mBlocks[3].transform.localPosition.y - 158, 0);
                SetYuSheTeach(1);
            }
			else if (GlobalGameDate.enx == 40 && !dwe.GetMove())
			{
				GlobalGameDate.enx = 45;
				dwe.SetAnimShowText(1);
				dwe.btnClose.gameObject.SetActive(true);
				dwe.bgText0.gameObject.SetActive(true);
                dwe.bgText1.gameObject.SetActive(true);
                dwe.bgText1.setPressState();
            }
			else if (GlobalGameDate.enx == 50 && dwe.bgText0.isNormal())
			{
				GlobalGameDate.enx = ࡎ;
                dwe.SetTeachDisAppear();
            }
			else if (GlobalGameDate.enx == ࡎ && dwe.GetTeachType() == 0)
			{
				GlobalGameDate.enx = 60;
				mbCanPasue = false;
				GlobalGameDate.ࢇ = false;
				Destroy(dwe.gameObject);
                dwe = null;
                // Maps the starting eny to the next one: 85 to 105, 100 to 115, 110 to 125, 130 to
                // 140, 140 to 145 and 150 to 155. For example eor 24 starts at 130 and saves 140,
                // the value tested with eor 28.
                if (GlobalGameDate.eny == 85)
				{
					GlobalGameDate.eny = 105;
				}
				else if (GlobalGameDate.eny == 100)
				{
					GlobalGameDate.eny = 115;
				}
				else if (GlobalGameDate.eny == 110)
				{
					GlobalGameDate.eny = 125;
				}
				else if (GlobalGameDate.eny == 130)
				{
					GlobalGameDate.eny = 140;
				}
                else if (GlobalGameDate.eny == 75)
                {
                    GlobalGameDate.eny = 80;
                }
                else if (GlobalGameDate.eny == 140)
                {
                    GlobalGameDate.eny = 145;
                }
                else if (GlobalGameDate.eny == 150)
                {
                    GlobalGameDate.eny = 155;
                }
                GlobalGameDate.SaveTeach();
			}
		}
		else if (GlobalGameDate.eor == 13 && GlobalGameDate.eny == 95 || GlobalGameDate.eor == 12 && GlobalGameDate.eny == 105 ||
			GlobalGameDate.eor == 8 && GlobalGameDate.eny == 120 || GlobalGameDate.eor == 6 && GlobalGameDate.eny == 135)
		{
			// Four levels share this branch, one item slot each: eor 13 with eny 95 uses slot 0,
			// eor 12 with eny 105 slot 1, eor 8 with eny 120 slot 2, and eor 6 with eny 135 slot
			// 3.
			if (GlobalGameDate.enx == 5 && !dwe.GetMove())
			{
				GlobalGameDate.enx = 6;
                dwe.bgText0.gameObject.SetActive(true);
                dwe.btnClose.gameObject.SetActive(true);
            }
			else if (GlobalGameDate.enx == 6 && dwe.bgText0.isNormal())
			{
				GlobalGameDate.enx = 10;
                dwe.showLabel.gameObject.SetActive(true);
            }
			else if (GlobalGameDate.enx == ࡋ && dwe.bgText0.isNormal())
			{
				GlobalGameDate.enx = 16;
				dwe.bgText0.gameObject.SetActive(false);
				dwe.bgText1.setPressState1();
				dwe.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
			}
			else if (GlobalGameDate.enx == 16)
			{
				if (dwe.bgText1.isNormal())
				{
					dwe.bgText1.gameObject.SetActive(false);
				}

				if (!dwe.GetMove() && !dwe.bgText1.gameObject.activeSelf)
				{
					GlobalGameDate.enx = 20;
					dwe.gameObject.SetActive(false);
					// Clicks on this object are turned off before the GameGoodsLockOKControler
					// dialog is made and given gameObject.
					CTools.SetButtonCanOnClick(gameObject, false);

					GameObject obj = mGameGUIControler.CreateGUIPrefab(miGoodsLockPrefabId);
					GameGoodsLockOKControler gglc = obj.GetComponent<GameGoodsLockOKControler>();

                    if (GlobalGameDate.eor == 13 && GlobalGameDate.eny == 95)
					{
                        // The id passed to Init is the slot plus 6, the same index used later into
                        // GameReadyControler.btnGoodsName.
                        gglc.Init(gameObject, 1, false, new int[]{ 6 }, new int[] { 1 });

                        // miReaderGoodTime rises only when it equals this level's slot, so each
                        // level adds at most one, and only in order. At eor 12 a count of 0 stays
                        // 0, while a count of 1 becomes 2 and is saved.
                        if (GlobalGameDate.miReaderGoodTime == 0)
						{
							GlobalGameDate.miReaderGoodTime++;
							GlobalGameDate.SaveFreeMoneyGood();
						}
					}
					else if (GlobalGameDate.eor == 12 && GlobalGameDate.eny == 105)
					{
                        gglc.Init(gameObject, 1, false, new int[] { 7 }, new int[] { 1 });

                        if (GlobalGameDate.miReaderGoodTime == 1)
						{
							GlobalGameDate.miReaderGoodTime++;
							GlobalGameDate.SaveFreeMoneyGood();
						}
					}
					else if (GlobalGameDate.eor == 8 && GlobalGameDate.eny == 120)
					{
                        gglc.Init(gameObject, 1, false, new int[] { 8 }, new int[] { 1 });

                        if (GlobalGameDate.miReaderGoodTime == 2)
						{
							GlobalGameDate.miReaderGoodTime++;
							GlobalGameDate.SaveFreeMoneyGood();
						}
					}
					else if (GlobalGameDate.eor == 6 && GlobalGameDate.eny == 135)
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
			else if (GlobalGameDate.enx == 30 && !dwe.GetMove())
			{
				GlobalGameDate.enx = 31;
				dwe.bgText0.gameObject.SetActive(true);
			}
			else if (GlobalGameDate.enx == 31 && dwe.bgText0.isNormal())
			{
				GlobalGameDate.enx = 35;
				dwe.showLabel.gameObject.SetActive(true);
                dwe.mp.gameObject.SetActive(true);
            }
			else if (GlobalGameDate.enx == 40 && dwe.bgText0.isNormal())
			{
				GlobalGameDate.enx = ࡗ;
				dwe.bgText0.gameObject.SetActive(false);
				dwe.bgText1.setPressState1();
				dwe.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
			}
			else if (GlobalGameDate.enx == ࡗ)
			{
				if (dwe.bgText1.isNormal())
				{
					dwe.bgText1.gameObject.SetActive(false);
				}

				if (!dwe.GetMove() && !dwe.bgText1.gameObject.activeSelf)
				{
					// The step moves to 45 and hides dwe even when the slot count is 0; in that
					// case nothing is spent or saved.
					GlobalGameDate.enx = 45;
					dwe.gameObject.SetActive(false);
					mbCanPasue = false;

					if (GlobalGameDate.eor == 13 && GlobalGameDate.eny == 95)
					{
						if (GlobalGameDate.miPlayerGoodNum[0] > 0)
						{
                            // Spending takes one from the count and reports the use only under the
                            // weekly limit. The goods are then saved and the counter
                            // NumberValues[0] is redrawn.
                            GlobalGameDate.miPlayerGoodNum[0]--;


                            // Both limits scale with WeeklyType + 1: WeeklyType 0 gives 1000 Gold
                            // or 250000 Silver, and WeeklyType 2 gives 3000 or 750000. Either
                            // value at or under its limit reports the use.
                            if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                            {
                                GameTalkingData.getInstance().OnUse(GameReadyControler.btnGoodsName[6], 1);
                            }

                            miUseGoodType = 1;
							// The item effect is created at (250, -750) under the GUI root.
							// showType on the button ties it to the slot used, which is the slot
							// index plus 2.
							GameObject gt = CreatObj(resourcesManager.GetObj(effectNames[miGuidePrefabIndex]), 250, -750, 0, mMainUILayerObj);
							mGameGoodObjTrans = gt;
							UIAnimationLockButton ul = gt.GetComponent<UIAnimationLockButton>();
							ul.showType = 2;
							ul.setPressState();

							GlobalGameDate.SaveGoods();
							NumberValues[0].lenghtNum = GlobalGameDate.miPlayerGoodNum[0];
							NumberValues[0].Init();
							mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBlackPhoneGirl);

							// The current piece is hidden and ClearYushe is called while the item
							// takes effect.
							mCurTile.SetTileVisible(false);
							ClearYushe();
						}
					}
					else if (GlobalGameDate.eor == 12 && GlobalGameDate.eny == 105)
					{
						if (GlobalGameDate.miPlayerGoodNum[1] > 0)
						{
                            GlobalGameDate.miPlayerGoodNum[1]--;


                            if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                            {
                                GameTalkingData.getInstance().OnUse(GameReadyControler.btnGoodsName[7], 1);
                            }

                            miUseGoodType = 2;
							GameObject gt = CreatObj(resourcesManager.GetObj(effectNames[miGuidePrefabIndex]), 250, -750, 0, mMainUILayerObj);
							mGameGoodObjTrans = gt;
							UIAnimationLockButton ul = gt.GetComponent<UIAnimationLockButton>();
							ul.showType = 3;
							ul.setPressState();

							GlobalGameDate.SaveGoods();
							NumberValues[1].lenghtNum = GlobalGameDate.miPlayerGoodNum[1];
							NumberValues[1].Init();
							mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBlackPhoneGirl);

							mCurTile.SetTileVisible(false);
							ClearYushe();
						}
					}
					else if (GlobalGameDate.eor == 8 && GlobalGameDate.eny == 120)
					{
						if (GlobalGameDate.miPlayerGoodNum[2] > 0)
						{
                            GlobalGameDate.miPlayerGoodNum[2]--;


                            if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                            {
                                GameTalkingData.getInstance().OnUse(GameReadyControler.btnGoodsName[8], 1);
                            }

                            miUseGoodType = 3;
							GameObject gt = CreatObj(resourcesManager.GetObj(effectNames[miGuidePrefabIndex]), 250, -750, 0, mMainUILayerObj);
							mGameGoodObjTrans = gt;
							UIAnimationLockButton ul = gt.GetComponent<UIAnimationLockButton>();
							ul.showType = 4;
							ul.setPressState();

							GlobalGameDate.SaveGoods();
							NumberValues[2].lenghtNum = GlobalGameDate.miPlayerGoodNum[2];
							NumberValues[2].Init();
							mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBlackPhoneGirl);

							mCurTile.SetTileVisible(false);
							ClearYushe();
						}
					}
					else if (GlobalGameDate.eor == 6 && GlobalGameDate.eny == 135)
					{
						if (GlobalGameDate.miPlayerGoodNum[3] > 0)
						{
                            GlobalGameDate.miPlayerGoodNum[3]--;


                            if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                            {
                                GameTalkingData.getInstance().OnUse(GameReadyControler.btnGoodsName[9], 1);
                            }

                            miUseGoodType = 4;
							// Slot 3 creates no UIAnimationLockButton. Its effect goes under
							// mGameGUIControler.GUIParent at (0, 50, 1100).
							if (gameManager.failType==1)
							{
								GameObject gt = CreatObj(resourcesManager.GetObj(effectNames[30]), 0, 50, 1100, mGameGUIControler.GUIParent);
								mGameGoodObjTrans1 = gt;
							}
							else if (gameManager.failType==2)
							{
								GameObject gt = CreatObj(resourcesManager.GetObj(effectNames[31]), 0, 50, 1100, mGameGUIControler.GUIParent);
								mGameGoodObjTrans1 = gt;
							}

							GlobalGameDate.SaveGoods();
							NumberValues[3].lenghtNum = GlobalGameDate.miPlayerGoodNum[3];
							NumberValues[3].Init();
							mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBlackPhoneGirl);

							mCurTile.SetTileVisible(false);
							ClearYushe();
						}
					}
				}
			}
			else if (GlobalGameDate.enx == ࡎ && !dwe.GetMove())
			{
				GlobalGameDate.enx = 56;
				dwe.bgText0.gameObject.SetActive(true);
				dwe.btnClose.gameObject.SetActive(true);
            }
			else if (GlobalGameDate.enx == 56 && dwe.bgText0.isNormal())
			{
				GlobalGameDate.enx = 60;
				miWhichBonus = 0;
				dwe.bgText1.gameObject.SetActive(true);
				dwe.bgText1.setPressState();
				dwe.showLabel.gameObject.SetActive(true);

            }
			else if (GlobalGameDate.enx == 65 && dwe.bgText0.isNormal())
			{
				GlobalGameDate.enx = 66;
				dwe.bgText0.gameObject.SetActive(false);
				dwe.bgText1.setPressState1();
				dwe.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
			}
			else if (GlobalGameDate.enx == 66)
			{
				if (dwe.bgText1.isNormal())
				{
					dwe.bgText1.gameObject.SetActive(false);
				}

				if (!dwe.GetMove() && !dwe.bgText1.gameObject.activeSelf)
				{
					// Ends without saving a new eny, unlike the other branches that hand play
					// back.
					GlobalGameDate.enx = 70;

                    Destroy(dwe.gameObject);
                    dwe = null;

                    mbCanPasue = false;
					GlobalGameDate.ࢇ = false;
				}
			}
		}
		else if (GlobalGameDate.eor == 4 && GlobalGameDate.eny == 8)
		{
			if (GlobalGameDate.enx == 5 && !dwe.GetMove())
			{
				GlobalGameDate.enx = 6;
				dwe.bgText0.gameObject.SetActive(true);
			}
			else if (GlobalGameDate.enx == 6 && dwe.bgText0.isNormal())
			{
				// Step 6 shows dwe.mp at the origin, turned 180 degrees about y, and sends it to
				// (250, 160) at speed 350 with setAnimMove.
				GlobalGameDate.enx = ࡋ;
				dwe.mp.gameObject.SetActive(true);
				dwe.mp.transform.localPosition = CTools.getVector3(0.0f, 0.0f, 0.0f);
				dwe.mp.transform.localRotation = Quaternion.Euler(CTools.getVector3(0.0f, 180.0f, 0.0f));
				dwe.setAnimMove(CTools.getVector3(250.0f, 160.0f, 0.0f), 350.0f);
				dwe.showLabel.gameObject.SetActive(true);
			}
			else if (GlobalGameDate.enx == 20 && dwe.bgText0.isNormal())
			{
				GlobalGameDate.enx = 25;
			}
			else if (GlobalGameDate.enx == 75 && dwe.bgText0.isNormal())
			{
				GlobalGameDate.enx = 76;
				dwe.bgText0.gameObject.SetActive(false);
				dwe.bgText1.setPressState1();
				dwe.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
			}
			else if (GlobalGameDate.enx == 76)
			{
				if (dwe.bgText1.isNormal())
				{
					dwe.bgText1.gameObject.SetActive(false);
				}

				if (!dwe.GetMove() && !dwe.bgText1.gameObject.activeSelf)
				{
					// Step 76 leaves dwe.mp at (250, 160) with the same turn and goes to 80
					// without bringing the piece back.
					GlobalGameDate.enx = 80;
					dwe.mp.gameObject.SetActive(true);
					dwe.mp.transform.localRotation = Quaternion.Euler(CTools.getVector3(0.0f, 180.0f, 0.0f));
					dwe.mp.transform.localPosition = CTools.getVector3(250.0f, 160.0f, 0.0f);
					mbCanPasue = false;
				}
			}
			else if (GlobalGameDate.enx == 90 && !dwe.GetMove())
			{
				GlobalGameDate.enx = 91;
				dwe.bgText0.gameObject.SetActive(true);
				dwe.btnClose.gameObject.SetActive(true);
			}
			else if (GlobalGameDate.enx == 91 && dwe.bgText0.isNormal())
			{
				GlobalGameDate.enx = 95;
				dwe.showLabel.gameObject.SetActive(true);
			}
			else if (GlobalGameDate.enx == 100 && dwe.bgText0.isNormal())
			{
				GlobalGameDate.enx = 101;
				dwe.bgText0.gameObject.SetActive(false);
				dwe.bgText1.setPressState1();
				dwe.SetMoveUISprite(1500, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 1500.0f);
			}
			else if (GlobalGameDate.enx == 101)
			{
				if (dwe.bgText1.isNormal())
				{
					dwe.bgText1.gameObject.SetActive(false);
				}

				if (!dwe.GetMove() && !dwe.bgText1.gameObject.activeSelf)
				{
					// Step 101 also returns to 80, so the part from 80 to 101 can run again;
					// unlike step 76, this path restores the piece.
					GlobalGameDate.enx = 80;
					dwe.mp.gameObject.SetActive(true);
					dwe.mp.transform.localRotation = Quaternion.Euler(CTools.getVector3(0.0f, 180.0f, 0.0f));
					dwe.mp.transform.localPosition = CTools.getVector3(250.0f, 160.0f, 0.0f);
					mbCanPasue = false;
					if (!mCurTile.CheckTileVisible())
					{
						InitCurrentTile();
					}
					CheckYuShe();
				}
			}
			else if (GlobalGameDate.enx == 105 && dwe.GetTeachType() == 0)
			{
				// Moves from 105 to 110 and changes nothing else.
				GlobalGameDate.enx = 110;
			}
			else if (GlobalGameDate.enx == 115 && dwe.GetTeachType() == 0)
			{
				GlobalGameDate.enx = 120;
				dwe.gameObject.SetActive(false);
				Destroy(dwe.gameObject);
				dwe = null;
				GlobalGameDate.ࢇ = false;
				mbCanPasue = false;
				// Saves eny 90 once dwe is gone and play is handed back.
				GlobalGameDate.eny = 90;
				GlobalGameDate.SaveTeach();
			}
		}
		else if (GlobalGameDate.eor == 23 && GlobalGameDate.eny == 125)
		{
			// Branches eor 23, 31 and 38 share the same four steps: appear, wait for GetTeachType
			// 0, slide at 3000, and end once the move stops. They differ only in the eny saved.
			if (GlobalGameDate.enx == 5 && !dwe.GetMove())
			{
				GlobalGameDate.enx = 6;
				dwe.SetTeachAppear();
			}
			else if (GlobalGameDate.enx == 6 && dwe.GetTeachType() == 0)
			{
				GlobalGameDate.enx = 10;
			}
			else if (GlobalGameDate.enx == 20 && dwe.GetTeachType() == 0)
			{
				GlobalGameDate.enx = 21;
				dwe.SetMoveUISprite(3000, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 3000.0f);
			}
			else if (GlobalGameDate.enx == 21 && !dwe.GetMove())
			{
				GlobalGameDate.enx = 25;
				dwe.gameObject.SetActive(false);
				Destroy(dwe.gameObject);
				dwe = null;
				GlobalGameDate.ࢇ = false;
				mbCanPasue = false;
				// eny 130 is tested next by the shared branch with eor 24.
				GlobalGameDate.eny = 130;
				GlobalGameDate.SaveTeach();
			}
		}
		else if (GlobalGameDate.eor == 31 && GlobalGameDate.eny == 145)
		{
			if (GlobalGameDate.enx == 5 && !dwe.GetMove())
			{
				GlobalGameDate.enx = 6;
				dwe.SetTeachAppear();
			}
			else if (GlobalGameDate.enx == 6 && dwe.GetTeachType() == 0)
			{
				GlobalGameDate.enx = 10;
			}
			else if (GlobalGameDate.enx == 20 && dwe.GetTeachType() == 0)
			{
				GlobalGameDate.enx = 21;
				dwe.SetMoveUISprite(3000, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 3000.0f);
			}
			else if (GlobalGameDate.enx == 21 && !dwe.GetMove())
			{
				GlobalGameDate.enx = 25;
				dwe.gameObject.SetActive(false);
				Destroy(dwe.gameObject);
				dwe = null;
				GlobalGameDate.ࢇ = false;
				mbCanPasue = false;
				// eny 150 is tested next by the shared branch with eor 33.
				GlobalGameDate.eny = 150;
				GlobalGameDate.SaveTeach();
			}
		}
		else if (GlobalGameDate.eor == 38 && GlobalGameDate.eny == 155)
		{
			if (GlobalGameDate.enx == 5 && !dwe.GetMove())
			{
				GlobalGameDate.enx = 6;
				dwe.SetTeachAppear();
			}
			else if (GlobalGameDate.enx == 6 && dwe.GetTeachType() == 0)
			{
				GlobalGameDate.enx = 10;
			}
			else if (GlobalGameDate.enx == 20 && dwe.GetTeachType() == 0)
			{
				GlobalGameDate.enx = 21;
				dwe.SetMoveUISprite(3000, CTools.getVector3(0.0f, 800.0f, 0.0f), CTools.getVector3(0.0f, -700.0f, 0.0f), 3000.0f);
			}
			else if (GlobalGameDate.enx == 21 && !dwe.GetMove())
			{
				GlobalGameDate.enx = 25;
				dwe.gameObject.SetActive(false);
				Destroy(dwe.gameObject);
				dwe = null;
				GlobalGameDate.ࢇ = false;
				mbCanPasue = false;
				// eny 160 is saved here; no branch in this method tests it.
				GlobalGameDate.eny = 160;
				GlobalGameDate.SaveTeach();
			}
		}
			
		// Reached by every call that passes the first check and takes none of the returns in steps
		// 122, 11, 61 and step 5 of eor 7.
		paintGame();
	}

	/// <summary>
	/// After the section's hint has gone, play goes on: the piece is brought back with its
	/// placements once the hint has had half a second to leave.
	/// </summary>
	private System.Collections.IEnumerator chuckTeachIsSection()
	{
		yield return new WaitForSeconds(0.5f);
		// mbCanPasue is cleared even when the piece is already visible. mCurTile is checked again
		// because the board may have changed during the wait.
		mbCanPasue = false;
		if (mCurTile != null && !mCurTile.CheckTileVisible())
		{
			InitCurrentTile();
			CheckYuShe();
		}
	}

	/// <summary>
	/// Brings the score on the board up to date after a tutorial step.
	/// </summary>
	private void paintGame()
	{
		// Skipped when gameManager or mScoreLabel is null; otherwise showScore is written to the
		// label on every call.
		if (gameManager != null && mScoreLabel != null)
		{
			mScoreLabel.text = gameManager.showScore.ToString();
		}
	}
}
