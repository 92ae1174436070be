/*
 * Runs each update of a falling-block round, plus the scoring, effect, steering and replay helpers
 * that update uses. playGame first steps a set of scripted guide dialogs. Each dialog script is a
 * branch picked by level fields of GlobalGameDate and moved forward through GlobalGameDate.enx,
 * and play freezes while both GlobalGameDate.ࢇ and dwd are set. After that it drives a two-second
 * bar countdown, the end-of-level sequence kept in dsm, and a phase machine selected by the value
 * of ࢸ: 2 waits for the board to settle, 1 resolves clears and spawns the next piece, any other
 * value lets the piece fall and lock. Locking (dsh) places the piece, removes lines and pays
 * points through countScore, CreatNormalScore, CreatComboScore and CreatBeiji. The steering
 * methods act only when CanSteer allows. Items, energy and avalanche waves remove rows through
 * court.eliminateRows and set mForceDropPass, so the next clear pass runs moveDownAllTile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameRunControler : MonoBehaviour {

    /// <summary>
    /// Advances the round by one step. Its timers add Time.deltaTime, so each call counts as one
    /// frame. The order inside matters: dialog scripts first, then the freeze check, then the
    /// countdown bar, the piece path, the end-of-level phases in dsm, and last the phase chosen by
    /// ࢸ. An early return at any stage skips everything after it for this frame.
    /// </summary>
    public void playGame()
    {

        // While ࢆ is set, nothing in the round advances. InitDaoju sets it when a board item
        // effect starts; it is not cleared anywhere in this method.
        if (ࢆ)
        {
            return;
        }

        // First dialog script, for the level where eor and eny are both -1 and gameManager.ࡵ
        // holds. Each else-if matches one value of GlobalGameDate.enx, applies that step's UI
        // change and moves enx on. Steps that only return hold the whole round at that step until
        // enx is changed from elsewhere. Steps with no branch fall through to normal play.
        if(GlobalGameDate.eor == -1 && gameManager.ࡵ && GlobalGameDate.eny == -1)
        {
            // Step 0 runs only while ࢸ is 0. That is the value the clear-resolution code leaves
            // when it has finished and no refill is pending, so the dialog never opens in the
            // middle of a clear.
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {  
                SetYuSheTeach(1);
                // dwd alone does not freeze play. The early return after these scripts needs
                // GlobalGameDate.ࢇ as well, and this step does not set it.
                dwd = true;
                GlobalGameDate.enx = 1;
                // Creates dialog prefab 80 and keeps its GameTileTeachControler in dwe. Every
                // later step of this script dereferences dwe, so those steps rely on this one
                // having run first in the same round.
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(80);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.mp.transform.localPosition = CTools.getVector3(90f, -288f, 0f);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetAnimShowText(0);
                // Starts the dialog's slide with two position pairs and speeds. Step 1 below waits
                // until dwe.GetMove() returns false before it shows any text.
                dwe.SetMoveUISprite(CTools.getVector3(0f, 875f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f,CTools.getVector3(0f, 445f, 0f), CTools.getVector3(0f, -270f, 0f), 1500f); 
                // Returns so nothing else happens in the frame the dialog is built.
                return;
            }
            else if(GlobalGameDate.enx == 1 && !dwe.GetMove())
            {
                // No return here: once the dialog has stopped moving, the text panel bgText0 is
                // turned on and the frame goes on into play. Step 2 then waits for
                // bgText0.isNormal().
                GlobalGameDate.enx = 2;
                dwe.bgText0.gameObject.SetActive(true);
            }
            else if(GlobalGameDate.enx == 2 &&  dwe.bgText0.isNormal())
            {
                // Step 3 shows the close button. No branch in this script moves on from 3, so the
                // next value has to come from outside this method.
                GlobalGameDate.enx = 3;
                dwe.btnClose.gameObject.SetActive(true);
            }
            else if(GlobalGameDate.enx == 5)
            {
                
                // Step 5 only returns. Everything after the scripts, including falling and
                // locking, is skipped for as long as enx stays 5.
                return;
            }
            else if(GlobalGameDate.enx == ࡋ)
            {
                // The value ࡋ is written by the clear-resolution code when enx was 10. Here it
                // becomes 20, the arrow is moved, and the frame ends.
                SetYuSheTeach(1);
                GlobalGameDate.enx = 20;
                dwe.mp.transform.localPosition = CTools.getVector3(240f, -300f, 0f);
                return;
            }
            else if(GlobalGameDate.enx == 20)
            {
            
                // Step 20 holds the round. The clear-resolution code turns 25 into 30, but nothing
                // in this method turns 20 into 25.
                return;
            }
            else if(GlobalGameDate.enx == 30)
            {
                // Step 30 is written by the clear-resolution code from 25. dwd is set and enx
                // becomes 31, so the next step waits for bgText0 to reach its normal state.
                SetYuSheTeach(0);
                dwd = true;
                GlobalGameDate.enx = 31;
                dwe.mp.transform.localPosition = CTools.getVector3(0f, 0f, 0f);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetAnimBgCloseOpen(2);
                dwe.SetMoveUISprite(1500f, CTools.getVector3(0f, 445f, 0f), CTools.getVector3(0f, -500f, 0f), 1500f);
                return;
            }
            else if(GlobalGameDate.enx == 31 && dwe.bgText0.isNormal())
            {
                // Step 31 moves to 35 once the panel is ready. It shows the sprite turned 180
                // degrees and starts its move to (222, -530) at speed 350. There is no return, so
                // play continues this frame.
                dwd = true;
                GlobalGameDate.enx = 35;
                dwe.mp.gameObject.SetActive(true);
                dwe.mp.transform.localRotation = Quaternion.Euler(CTools.getVector3(0f, 180f, 0f));
                dwe.setAnimMove(CTools.getVector3(222f, -530f, 0f), 350f);
            }
            else if(GlobalGameDate.enx == 35 || GlobalGameDate.enx == 40)
            {
                // Steps 35 and 40 only reapply SetYuSheTeach(0) and hold the round.
                SetYuSheTeach(0);
                return;
            }
            else if(GlobalGameDate.enx == 45)
            {
                // Step 45 clears dwd, which lets play run again even if GlobalGameDate.ࢇ is set.
                // It turns the sprite back to rotation 0 and moves to step 50, which holds.
                SetYuSheTeach(1);
                dwd = false;
                GlobalGameDate.enx = 50;
                dwe.mp.transform.localPosition = CTools.getVector3(-87f, -270f, 0f);
                dwe.mp.transform.localRotation = Quaternion.Euler(CTools.getVector3(0f, 0f, 0f));
                return;
            }
            else if(GlobalGameDate.enx == 50)
            {

                return;
            }
            else if(GlobalGameDate.enx == 60)
            {
                // Step 60 is written by the fast-drop code when enx equals ࡎ. Here it becomes 65,
                // and the dialog's close button, pressed text panel and slide are set up again.
                GlobalGameDate.enx = 65;
                dwe.mp.gameObject.SetActive(false);
                dwe.btnClose.gameObject.SetActive(true);
                dwe.SetAnimShowText(3);
                dwe.SetTeachAppear();
                dwe.mp.setNormalArrayState(dwe.mp.randomAnim[0]);
                dwe.mp.transform.localPosition = CTools.getVector3(24f, -250f, 0f);
                dwe.bgText1.gameObject.SetActive(true);
                dwe.bgText1.setPressState();
                dwe.SetMoveUISprite(CTools.getVector3(0f, 875f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f,CTools.getVector3(0f, 445f, 0f), CTools.getVector3(0f, -500f, 0f), 1500f);
                return;
            }
            else if(GlobalGameDate.enx == 75)
            {
                // Step 75 comes from the clear-resolution hook, which turns 70 into 75. It moves
                // to 80 and replaces the label text.
                SetYuSheTeach(1);
                GlobalGameDate.enx = 80;
                dwe.showLabel.text = "[ff0000]优化排列！！！！[-][520f0f]\n可以一次造成多次消除哦。[-]";
                dwe.SetAnimBgCloseOpen();
                dwe.mp.setNormalArrayState(dwe.mp.randomAnim[0]);
                dwe.mp.transform.localPosition = CTools.getVector3(24f, -250f, 0f);
                return;
            }
            else if(GlobalGameDate.enx == 80)
            {
                // Steps 80, 85, 95 and 105 each reapply SetYuSheTeach with a fixed argument and
                // return, holding the round. Step 105 is written by the clear-resolution hook from
                // 100.
                SetYuSheTeach(1);
                return;
            }
            else if(GlobalGameDate.enx == 85)
            {
                SetYuSheTeach(1);
                return;
            }
            else if(GlobalGameDate.enx == 95)
            {
                SetYuSheTeach(2);
                return;
            }
            else if(GlobalGameDate.enx == 105)
            {
                SetYuSheTeach(1);
                return;
            }
            else if(GlobalGameDate.enx == 115)
            {
                // Step 115 sets dwd, reopens the sprite at the top right (260, 380) with scale 1,
                // and moves to 120.
                dwd = true;
                GlobalGameDate.enx = 120;
                dwe.showLabel.text = "[520f0f]进入[-][ff0000]暂停界面[-][520f0f]，可以切换[-][ff0000]操作方式。[-]";
                dwe.mp.gameObject.SetActive(true);
                dwe.SetAnimBgCloseOpen();
                dwe.mp.transform.localPosition = CTools.getVector3(260f, 380f, 0f);
                dwe.mp.transform.localScale = CTools.getVector3(1f, 1f, 1f);
                dwe.mp.transform.localRotation = Quaternion.Euler(CTools.getVector3(0f, 180f, 0f));
                dwe.SetMoveUISprite(1500f,CTools.getVector3(0f, 800f, 0f), CTools.getVector3(0f, 485f, 0f), 1500f);
                return;
            }
            else if(GlobalGameDate.enx == 121 && dwe.bgText0.isNormal())
            {
                // Step 121 moves to 122 once bgText0 is normal and slides the dialog out toward y
                // -700.
                GlobalGameDate.enx = 122;
                dwe.bgText1.setPressState1();
                dwe.SetMoveUISprite(1500f,CTools.getVector3(0f, 800f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f);
                return;
            }
            else if(GlobalGameDate.enx == 130)
            {
                // Step 130 hides the whole dialog and clears both freeze flags, so play resumes.
                // Because enx becomes 150 and this returns, the very next call lands in the 150
                // branch.
                GlobalGameDate.enx = 150;
                dwe.gameObject.SetActive(false);
                dwd = false;
                GlobalGameDate.ࢇ = false;
                return;
            }
            else if(GlobalGameDate.enx == 150)
            {
                // Step 150 reopens the same dialog object that step 130 hid, with the freeze flags
                // set again. It turns off the sprite, panel and label so that steps 151 and 152
                // can bring them back one by one.
                ClearYushe();
                dwd = true;
                GlobalGameDate.ࢇ = true;
                dwe.gameObject.SetActive(true);
                GlobalGameDate.enx = 151;
                dwe.showLabel.text = "[520f0f]干的好，您真是太棒了！[-]";
                dwe.mp.gameObject.SetActive(false);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.showLabel.gameObject.SetActive(false);
                dwe.bgText1.gameObject.SetActive(true);
            }
            else if(GlobalGameDate.enx == 151 && !dwe.GetMove())
            {
                // Steps 151–153 reveal the panel after the move ends, then the label and close
                // button. dwq is zeroed when the close button appears.
                GlobalGameDate.enx = 152;
                dwe.bgText0.gameObject.SetActive(true);
            }
            else if(GlobalGameDate.enx == 152 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 153;
                dwq = 0;
                dwe.showLabel.gameObject.SetActive(true);
                dwe.btnClose.gameObject.SetActive(true);
            }
            else if(GlobalGameDate.enx == 157 && !dwe.GetMove())
            {
                // Steps 157–159 repeat the reveal pattern for a later message. dwq is zeroed again
                // when the sprite is shown.
                GlobalGameDate.enx = 158;
                dwe.bgText0.gameObject.SetActive(true);
            }
            else if(GlobalGameDate.enx == 158 && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 159;
                dwq = 0;
                dwe.mp.gameObject.SetActive(true);
            }
        }
        else if(GlobalGameDate.eor == 2 && gameManager.ࡵ && GlobalGameDate.eny == 5)
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {     
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(99);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.mp.transform.localPosition = CTools.getVector3(350f, -480f, 0f);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetAnimShowText(0);
                dwe.bgText0.gameObject.SetActive(true);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 875f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f,CTools.getVector3(0f, 445f, 0f), CTools.getVector3(0f, -270f, 0f), 1500f);
                // Reports the step through the analytics event call with a fixed step string. The
                // other scripts do the same with their own strings.
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","12");
                return;
            }
            else if(GlobalGameDate.enx == 30)
            {
                // Step 30 reshows the sprite at (350, -480), hides the close button and presses
                // bgText1. The clear-resolution hook for this level writes 50 from 25, so 30 has
                // to be set outside this method.
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 35;
                dwe.mp.gameObject.SetActive(true);
                dwe.mp.transform.localPosition = CTools.getVector3(350f, -480f, 0f);
                dwe.btnClose.gameObject.SetActive(false);
                dwe.bgText1.gameObject.SetActive(true);
                dwe.bgText1.setPressState();
                dwe.SetMoveUISprite(CTools.getVector3(0f, 240f, 0f), CTools.getVector3(0f, -900f, 0f), 1500f,CTools.getVector3(0f, -220f, 0f), CTools.getVector3(0f, -440f, 0f), 1500f);
                return;
            }

        }
        else if(GlobalGameDate.eor == 1 && GlobalGameDate.eny == 0)
        {
             if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                Debug.Log("第一条引导");
                SetYuSheTeach(1);
                dwd = true;
                GlobalGameDate.ࢇ = true;
                // enx goes straight from 0 to 5, and nothing in this method moves it on from 5.
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(96);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.bgText1.gameObject.SetActive(true);
                dwe.bgText0.gameObject.SetActive(true);
                dwe.btnClose.gameObject.SetActive(true);
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","7"); 
                return;
            }
            else if(GlobalGameDate.enx == 35)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 40;
                dwe.ࠨ.SetActive(true);
                dwe.mp.gameObject.SetActive(true);
                dwe.mp.transform.localPosition = CTools.getVector3(350f, -480f, 0f);
                dwe.btnClose.gameObject.SetActive(false);
                dwe.bgText1.gameObject.SetActive(true);
                dwe.bgText1.setPressState();
                dwe.SetMoveUISprite(CTools.getVector3(0f, 240f, 0f), CTools.getVector3(0f, -900f, 0f), 1500f,CTools.getVector3(0f, -220f, 0f), CTools.getVector3(0f, -440f, 0f), 1500f);
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","10"); 
                return;
            }
            else if(GlobalGameDate.enx == 42)
            {
                // Step 42 moves enx to the value held in ࢋ and shows both text panels pressed,
                // with the close button.
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = ࢋ;
                dwe.ࠨ.gameObject.SetActive(true);
                dwe.bgText1.gameObject.SetActive(true);
                dwe.bgText1.setPressState();
                dwe.SetAnimShowText(4);
                dwe.bgText0.gameObject.SetActive(true);
                dwe.bgText0.setPressState();
                dwe.btnClose.gameObject.SetActive(true);
                return;
            }
        }
         else if(GlobalGameDate.eor == 17 && GlobalGameDate.eny == 1)
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                SetYuSheTeach(1);
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(97);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.bgText1.gameObject.SetActive(true);
                dwe.bgText0.gameObject.SetActive(true);
                dwe.btnClose.gameObject.SetActive(true);
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","11");
                return;
            }
        }
        else if(GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && gameManager.ࡵ)
        {
            if(GlobalGameDate.enx == 5 && ࢸ == 0)
            {
                dwd = true;
                // This script moves enx backwards to 1. That is safe because the 5 branch requires
                // ࢸ to be 0 and is not revisited once enx has left it.
                GlobalGameDate.enx = 1;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(82);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]遗迹中的每一关，都有冒险者[-][ff0000]必须达到的目标[-][520f0f]。[-]";
                dwe.mp.gameObject.SetActive(false);
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(0);
                dwe.bgText0.gameObject.SetActive(true);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 595f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f,CTools.getVector3(0f, -140f, 0f), CTools.getVector3(0f, -370f, 0f), 1500f); 
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","14");               
                return;
            }
            else if(GlobalGameDate.enx == 1 && dwe.bgText0.isNormal())
            {
                // Step 1 moves to 10 once the panel is in its normal state, and shows the close
                // button and label.
                GlobalGameDate.enx = 10;
                dwe.btnClose.gameObject.SetActive(true);
                dwe.showLabel.gameObject.SetActive(true);
                return;
            }
             else if(GlobalGameDate.enx == 10 || GlobalGameDate.enx == ࡋ)
            {
                
                // Steps 10 and ࡋ hold the round.
                return;
            }
            else if(GlobalGameDate.enx == 25)
            {
                // Destroys the previous dialog before opening a new one, so dwe never points at a
                // destroyed object while the new one is built.
                if (dwe != null)
                {
                    UnityEngine.Object.Destroy(dwe.gameObject);
                    dwe = null;
                }

                // Moves to ࡾ. The next branch waits on that value until bgText0 is normal, then
                // moves to 30, which holds.
                GlobalGameDate.enx = ࡾ;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(82);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]试试看~[-]\n[ff0000]用I快消除四行[-][520f0f]，获得[-][ff0000]更多能量[-][520f0f]![-]";
                dwe.mp.gameObject.SetActive(false);
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(3);
                dwe.bgText0.gameObject.SetActive(true);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 600f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f,CTools.getVector3(0f, 100f, 0f), CTools.getVector3(0f, -200f, 0f), 1500f);  
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","18");
                return;
            }
            else if(GlobalGameDate.enx == ࡾ && dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 30;
                dwe.btnClose.gameObject.SetActive(true);
                dwe.showLabel.gameObject.SetActive(true);
                return;
            }
            else if(GlobalGameDate.enx == 30)
            {
               
                return;
            }
            else if(GlobalGameDate.enx == 35)
            {
                // Step 35 only moves to 40 and does not return, so play continues. The
                // clear-resolution hook later turns 45 into 50.
                GlobalGameDate.enx = 40;
                
            }
            else if(GlobalGameDate.enx == 50)
            {
                // Step 50 opens another copy of prefab 82 for the closing message, zeroes dwq and
                // moves to 56.
                GlobalGameDate.enx = 56;
                dwd = true;
                dwq = 0;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(82);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]干的漂亮！！！！。[-]";
                dwe.mp.gameObject.SetActive(false);
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(4);
                dwe.bgText0.gameObject.SetActive(true);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 600f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f,CTools.getVector3(0f, 100f, 0f), CTools.getVector3(0f, -200f, 0f), 1500f);  
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","19");  
                return;
            }
            else if(GlobalGameDate.enx == 56 && dwe.bgText0.isNormal())
            {
                // Step 56 moves to 60 after the panel settles. No branch here handles 60.
                GlobalGameDate.enx = 60;
                dwe.btnClose.gameObject.SetActive(true);
                dwe.showLabel.gameObject.SetActive(true);
                return;
            }
        }
         else if(GlobalGameDate.eor == 7 && GlobalGameDate.eny == 7)
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {         
                SetYuSheTeach(1);             
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 1;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(83);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]又是我，您最可爱的小助手~~提示：[-][ff0000]冰冻的方块会黏住[-][520f0f]哦！[-]";
                dwe.mp.transform.localPosition = CTools.getVector3(90f, -288f, 0f);
                dwe.mp.gameObject.SetActive(false);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f,CTools.getVector3(0f, 315f, 0f), CTools.getVector3(0f, -315f, 0f), 1500f);  
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","20");
                return;
            }
            else if(GlobalGameDate.enx == 1 && !dwe.GetMove())
            {
                GlobalGameDate.enx = 2;
                dwe.bgText0.gameObject.SetActive(true);
            }
            else if(GlobalGameDate.enx == 2 &&  dwe.bgText0.isNormal())
            {
                GlobalGameDate.enx = 3;
                dwe.showLabel.gameObject.SetActive(true);
                dwe.btnClose.gameObject.SetActive(true);
            }
        }
         else if(GlobalGameDate.eos == 1 && GlobalGameDate.ࡔ == 35)
        {
            if(GlobalGameDate.enx == 5 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.enx = 6;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(85);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]这里蕴含充沛能量，[-]\n[ff0000]每消除一行[-][520f0f]即可获得一定能量[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(3);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                // Moves dwe.eik to (-115, -380). The slide uses speed 3000 here, where the first
                // scripts use 1500.
                dwe.eik.transform.localPosition = CTools.getVector3(-115f, -380f, 0f);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 315f, 0f), CTools.getVector3(0f, -315f, 0f), 3000f); 
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","33");                
                return;
            }
            else if(GlobalGameDate.enx == 10)
            {
                
                // Step 10 holds the round.
                return;
            }
            else if(GlobalGameDate.enx == ࡗ)
            {
                // enx equal to ࡗ is written by the clear-resolution hook from 40. This step shows
                // ࢴ at block 3 of mCurTileFlash, offset 84 right and 158 down.
                // mCurTileFlash.mBlocks therefore needs at least four entries.
                dwd = true;
                GlobalGameDate.enx = 45;
                ࢴ.gameObject.SetActive(true);
                ࢴ.transform.localPosition = CTools.getVector3(mCurTileFlash.mBlocks[3].transform.localPosition.x + 84f,mCurTileFlash.mBlocks[3].transform.localPosition.y - 158f, 0f);
                return;
            }
             else if(GlobalGameDate.enx == ࠊ)
            {
                // The same placement for ࠊ, which the hook writes from 50. It moves on to ࡎ.
                dwd = true;
                GlobalGameDate.enx = ࡎ;
                ࢴ.gameObject.SetActive(true);
                ࢴ.transform.localPosition = CTools.getVector3(mCurTileFlash.mBlocks[3].transform.localPosition.x + 84f,mCurTileFlash.mBlocks[3].transform.localPosition.y - 158f, 0f);
                return;
            }
            else if(GlobalGameDate.enx == 61)
            {
                // Step 61 is written by the hook from 60. It swaps the text panels, presses
                // bgText1, slides the dialog in again and moves to 65.
                dwd = true;
                GlobalGameDate.enx = 65;
                dwe.SetAnimShowText(6);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.bgText1.gameObject.SetActive(true);
                dwe.bgText1.setPressState();
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 315f, 0f), CTools.getVector3(0f, -315f, 0f), 3000f);
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","36");
                return;
            }
        }
        else if(GlobalGameDate.eos == 1 && GlobalGameDate.ࢴ == 1)
        {
            if(GlobalGameDate.enx == 200 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.enx = 205;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(85);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.SetAnimShowText(8);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.eik.transform.localPosition = CTools.getVector3(-115f, -380f, 0f);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 315f, 0f), CTools.getVector3(0f, -315f, 0f), 3000f);  
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","38");            
                return;
            }
        }
        else if(GlobalGameDate.eor == 13 && GlobalGameDate.eny == 95)    
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ =true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(89);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]呀！方块都堆这么高了！[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(0);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 450f, 0f), CTools.getVector3(0f, 10f, 0f), 3000f);  
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","49");           
                return;
            }
            else if(GlobalGameDate.enx == 25)
            {
                // The 25 and 50 steps have no return, but both set GlobalGameDate.ࢇ and dwd. The
                // freeze check after the scripts therefore still ends the frame.
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 30;
                dwe.gameObject.SetActive(true);
                dwe.showLabel.text = "[520f0f]点击[-][ff0000] 全屏分离[-][520f0f]技能按钮，释放技能![-]";
                dwe.bgText1.gameObject.SetActive(false);
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(2);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                // Moves the dialog arrow to (-236, -80). The three similar scripts below differ
                // only in this y value, the prefab number and the slide targets.
                dwe.setAnimMove(CTools.getVector3(-236f,-80f, 0f), 350f);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 110f, 0f), CTools.getVector3(0f, -40f, 0f), 3000f); 
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","51");
            }
            else if(GlobalGameDate.enx == 50)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = ࡎ;
                dwe.gameObject.SetActive(true);
                dwe.showLabel.text = "[520f0f]哇塞！你真是太厉害了[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(3);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 12f, 0f), CTools.getVector3(0f, -124f, 0f), 3000f);
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","52"); 
            }
        }
        else if(GlobalGameDate.eor == 12 && GlobalGameDate.eny == 105)    
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(105);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]呀！方块都堆这么高了！[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(0);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 450f, 0f), CTools.getVector3(0f, 10f, 0f), 3000f);             
                return;
            }
            else if(GlobalGameDate.enx == 25)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 30;
                dwe.gameObject.SetActive(true);
                dwe.showLabel.text = "[520f0f]点击[-][ff0000] 全屏分离[-][520f0f]技能按钮，释放技能![-]";
                dwe.bgText1.gameObject.SetActive(false);
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(2);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.setAnimMove(CTools.getVector3(-236f,-226f, 0f), 350f);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, -26f, 0f), CTools.getVector3(0f, -165f, 0f), 3000f); 
            }
            else if(GlobalGameDate.enx == 50)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = ࡎ;
                dwe.gameObject.SetActive(true);
                dwe.showLabel.text = "[520f0f]哇塞！你真是太厉害了[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(3);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 200f, 0f), CTools.getVector3(0f, -124f, 0f), 3000f);
            }
        }
        else if(GlobalGameDate.eor == 8 && GlobalGameDate.eny == 120)    
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(106);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]呀！方块都堆这么高了！[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(0);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 450f, 0f), CTools.getVector3(0f, 10f, 0f), 3000f);             
                return;
            }
            else if(GlobalGameDate.enx == 25)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 30;
                dwe.gameObject.SetActive(true);
                dwe.showLabel.text = "[520f0f]点击[-][ff0000] 全屏分离[-][520f0f]技能按钮，释放技能![-]";
                dwe.bgText1.gameObject.SetActive(false);
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(2);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.setAnimMove(CTools.getVector3(-236f,-355f, 0f), 350f);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, -152f, 0f), CTools.getVector3(0f, -288f, 0f), 3000f); 
            }
            else if(GlobalGameDate.enx == 50)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = ࡎ;
                dwe.gameObject.SetActive(true);
                dwe.showLabel.text = "[520f0f]哇塞！你真是太厉害了[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(3);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 200f, 0f), CTools.getVector3(0f, -124f, 0f), 3000f);
            }
        }
        else if(GlobalGameDate.eor == 6 && GlobalGameDate.eny == 135)    
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(107);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]呀！方块都堆这么高了！[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(0);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 450f, 0f), CTools.getVector3(0f, 10f, 0f), 3000f);             
                return;
            }
            else if(GlobalGameDate.enx == 25)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 30;
                dwe.gameObject.SetActive(true);
                dwe.showLabel.text = "[520f0f]点击[-][ff0000] 全屏分离[-][520f0f]技能按钮，释放技能![-]";
                dwe.bgText1.gameObject.SetActive(false);
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(2);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.setAnimMove(CTools.getVector3(-236f,-495f, 0f), 350f);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, -288f, 0f), CTools.getVector3(0f, -424f, 0f), 3000f); 
            }
            else if(GlobalGameDate.enx == 50)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = ࡎ;
                dwe.gameObject.SetActive(true);
                dwe.showLabel.text = "[520f0f]哇塞！你真是太厉害了[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(3);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 200f, 0f), CTools.getVector3(0f, -124f, 0f), 3000f);            
            }
        }
        else if(GlobalGameDate.eor == 4 && GlobalGameDate.eny == 8)
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;       
                GlobalGameDate.ࢇ = true;   
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(84);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]辛苦啦勇士！随着深入遗迹，会有越来越多[-][ff0000]新的挑战[-][520f0f]。[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 437f, 0f), CTools.getVector3(0f, 44f, 0f), 3000f); 
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","22");               
                return;
            }
            else if(GlobalGameDate.enx == 40)
            {
                // Step 40 swaps the label, closes and reopens the panel background, hides the pet
                // animation and moves the sprite's animation toward (250, 160).
                GlobalGameDate.enx = 45;
                dwd =  true;
                dwe.showLabel.text = "[520f0f]下面的[-][ff0000]缺口[-][520f0f]和[-][ff0000]L[-][520f0f]好像哦！\n让我们把[-][ff0000]HOLD[-][520f0f]中[-][ff0000]L[-][520f0f]再[-][ff0000]取出来。[-]";
                dwe.SetAnimBgCloseOpen(3);
                dwe.SetAnimPetClose();
                dwe.mp.gameObject.SetActive(true);
                dwe.mp.transform.localPosition = CTools.getVector3(0f, 0f, 0f);
                dwe.mp.transform.localRotation = Quaternion.Euler(CTools.getVector3(0f, 180f, 0f));
                dwe.setAnimMove(CTools.getVector3(250f, 160f, 0f), 350f);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 437f, 0f), CTools.getVector3(0f, 44f, 0f), 3000f); 
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","25");
                return;
            }
            else if(GlobalGameDate.enx == 60)
            {
                // Step 60 presses both text panels, hides the sprite and shows the close button
                // for the result message.
                GlobalGameDate.enx = 65;
                dwd = true;
                dwe.showLabel.text = "[520f0f]干得好，我们再次利用[-][ff0000]HOLD[-][520f0f]达成了[-][ff0000]“三行消”[-][520f0f]。[-]";
                dwe.SetAnimShowText(4);
                dwe.bgText0.gameObject.SetActive(true);
                dwe.bgText0.setPressState();
                dwe.bgText1.gameObject.SetActive(true);
                dwe.bgText1.setPressState();
                dwe.SetMoveUISprite(1500f,CTools.getVector3(0f, 450f, 0f), CTools.getVector3(0f, 10f, 0f), 1500f);
                dwe.mp.gameObject.SetActive(false);
                dwe.btnClose.gameObject.SetActive(true);
                return;
            }
            else if(GlobalGameDate.enx == 85)
            {
                // Step 85 comes from the lock branch. That branch has just moved the piece back to
                // the top without locking it. This step reopens the dialog for the next
                // instruction.
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 90;
                dwe.gameObject.SetActive(true);
                dwe.showLabel.text = "[520f0f]试试看:~~~\n[-][ff0000]先将I方块从HOLD中取出[-]。";
                dwe.SetAnimShowText(5);
                dwe.bgText1.gameObject.SetActive(true);
                dwe.showLabel.gameObject.SetActive(false);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 450f, 0f), CTools.getVector3(0f, -450f, 0f), 3000f); 
                return;
            }
        }
        else if(GlobalGameDate.eor == 11 && GlobalGameDate.eny == 85)    
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(95);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, 240f, 0f), 3000f); 
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","46");              
                return;
            }
            else if(GlobalGameDate.enx == 35)
            {
                dwd = true;
                GlobalGameDate.enx = 40;
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, -520f, 0f), 3000f);
                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","47");
                return;
            }
        }
            else if(GlobalGameDate.eor == ࡇ && GlobalGameDate.eny == 100)    
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(100);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, 240f, 0f), 3000f);               
                return;
            }
            else if(GlobalGameDate.enx == 35)
            {
                dwd = true;
                GlobalGameDate.enx = 40;
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, -520f, 0f), 3000f);
                return;
            }
        }
        else if(GlobalGameDate.eor == 18 && GlobalGameDate.eny == 110)   
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(101);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, 240f, 0f), 3000f);               
                return;
            }
            else if(GlobalGameDate.enx == 35)
            {
                dwd = true;
                GlobalGameDate.enx = 40;
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, -520f, 0f), 3000f);
                return;
            }
        }
         else if(GlobalGameDate.eor == 24 && GlobalGameDate.eny == 130)   
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(102);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, 240f, 0f), 3000f);               
                return;
            }
            else if(GlobalGameDate.enx == 35)
            {
                dwd = true;
                GlobalGameDate.enx = 40;
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, -520f, 0f), 3000f);
                return;
            }
        }
         else if(GlobalGameDate.eor == 28 && GlobalGameDate.eny == 140)   
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(103);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, 240f, 0f), 3000f);               
                return;
            }
            else if(GlobalGameDate.enx == 35)
            {
                dwd = true;
                GlobalGameDate.enx = 40;
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, -520f, 0f), 3000f);
                return;
            }
        }
          else if(GlobalGameDate.eor == 33 && GlobalGameDate.eny == 150)   
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(104);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, 240f, 0f), 3000f);               
                return;
            }
            else if(GlobalGameDate.enx == 35)
            {
                dwd = true;
                GlobalGameDate.enx = 40;
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, -520f, 0f), 3000f);
                return;
            }
        }
        else if(GlobalGameDate.eor == 23 && GlobalGameDate.eny == 125)    
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(91);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]这是什么？难道这就是传说中的[-][ff0000]……特……殊……方……块[-][520f0f]？[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 1550f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 550f, 0f), CTools.getVector3(0f, 300f, 0f), 3000f);               
                return;
            }
        }
         else if(GlobalGameDate.eor == 31 && GlobalGameDate.eny == 145)    
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(92);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]勇士，我特地来提醒你！\n你已经到了非常特殊的天空成区域。[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.SetAnimShowText(0);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, 60f, 0f), 3000f);               
                return;
            }
        }
         else if(GlobalGameDate.eor == 38 && GlobalGameDate.eny == 155)    
        {
            if(GlobalGameDate.enx == 0 && ࢸ == 0)
            {
                dwd = true;
                GlobalGameDate.ࢇ = true;
                GlobalGameDate.enx = 5;
                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(93);
                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                dwe.showLabel.text = "[520f0f]这一关是[-][ff0000]超快速度[-][520f0f]的关卡。[-]";
                dwe.showLabel.gameObject.SetActive(false);
                dwe.bgText0.gameObject.SetActive(false);
                dwe.mp.gameObject.SetActive(false);
                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, 60f, 0f), 3000f);               
                return;
            }
        }

        // The round freezes only when both flags are set. Clearing either one (as step 45 or step
        // 130 does) lets play continue under an open dialog.
        if(((GlobalGameDate.ࢇ && dwd)))
                return;

        // During end phases 2 to 7, drl is re-pressed whenever it has been hidden for at least two
        // seconds. drm is zeroed each time drl is shown.
        if(dsm >= 2 && dsm < 8)
        {
            drm = drm + Time.deltaTime;
            if(drm >= 2f && !drl.gameObject.activeSelf)
            {
                Debug.Log("ShowTouchPressTime:" + drm);
                drm = 0f;
                drl.gameObject.SetActive(true);
                drl.setPressState();
            }
        }
        // A two-second drain of the goal bar. dvd counts up to 2, and dvc = (2 − dvd) × remaining
        // / 2, so the shown value falls from the full remainder to 0. For example, with failBelow
        // 100 and showSpeed 40, the remainder is 60, and at dvd 0.5 the value is 1.5 × 60 / 2 =
        // 45.
        if (dtl >0)
        {
            dtl = dtl + Time.deltaTime;
            ࡩ = ࡩ + Time.deltaTime;
            dvd = dvd + Time.deltaTime;
            // At two seconds the drain is clamped and stopped (dtl 0), and dsm 2 starts the batch
            // release below. The last values are computed with dvd exactly 2, which gives 0.
            if (dvd >= 2f)
            {
                dvd = 2f;
                dtl = 0f;
                dsm = 2;


                // dvb 0 shows the value as time: 125 becomes 2 and 5, which are formatted through
                // CTools.getNumString with widths 1 and 2, joined and parsed as one number. dvb 1
                // shows a plain step count. hasDot 3 is passed to both number displays.
                if (dvb == 0)
                {
                    dvc = (2f - dvd) * (gameManager.failBelow - (float)gameManager.showSpeed) / 2;
                    
                    int num = (int)dvc;

                    int num2 = num / 60;
                    int num3 = num % 60;
                    ࢼ.lenghtNum = int.Parse(CTools.getNumString(num2.ToString(),1) + CTools.getNumString(num3.ToString(),2));
                    ࢼ.hasDot = 3;
                    ࢼ.Init();
                    duv.lenghtNum = int.Parse(CTools.getNumString(num2.ToString(), 1) + CTools.getNumString(num3.ToString(), 2));
                    duv.hasDot = 3;
                    duv.Init();

                    float num4 = dvc / gameManager.failBelow;
                    processboard.value = num4;
                }
                else if (dvb == 1)
                {
                    dvc = (2f - dvd) * (gameManager.failBelow - (int)gameManager.usedSteps) / 2;
                    ࢼ.lenghtNum = (int)dvc;
                    ࢼ.hasDot = 3;
                    ࢼ.Init();
                    duv.lenghtNum = (int)dvc;
                    duv.hasDot = 3;
                    duv.Init();
                    float num4 = dvc / gameManager.failBelow;
                    processboard.value = num4;
                }
                // The ࢼ display object is removed once the drain is done, and the frame ends.
                if (ࢼ != null)
                {
                    Destroy(ࢼ.gameObject);
                }
                return;
            }
            else
            {
                // The same display update runs every frame while the drain is under two seconds,
                // so both number displays and processboard follow dvc continuously.
                if (dvb == 0)
                {
                    dvc = (2f - dvd) * (gameManager.failBelow - (float)gameManager.showSpeed) / 2;

                    int num = (int)dvc;

                    int num2 = num / 60;
                    int num3 = num % 60;
                    ࢼ.lenghtNum = int.Parse(CTools.getNumString(num2.ToString(), 1) + CTools.getNumString(num3.ToString(), 2));
                    ࢼ.hasDot = 3;
                    ࢼ.Init();
                    duv.lenghtNum = int.Parse(CTools.getNumString(num2.ToString(), 1) + CTools.getNumString(num3.ToString(), 2));
                    duv.hasDot = 3;
                    duv.Init();
                    float num4 = dvc / gameManager.failBelow;
                    processboard.value = num4;
                }
                else if (dvb == 1)
                {
                    dvc = (2f - dvd) * (gameManager.failBelow - (int)gameManager.usedSteps) / 2;
                    ࢼ.lenghtNum = (int)dvc;
                    ࢼ.hasDot = 3;
                    ࢼ.Init();
                    duv.lenghtNum = (int)dvc;
                    duv.hasDot = 3;
                    duv.Init();
                    float num4 = dvc / gameManager.failBelow;
                    processboard.value = num4;
                }
            }
        }



        ࢱ += Time.deltaTime;

        // Moves the piece along its path, if one is set. While it follows a path (from the
        // fastDrop overload that takes a path), nothing after this point runs.
        mCurTile.UpDatePath();
        if (mCurTile.mFollowingPath)
        {
            
            return;
        }
        UpdateVidioSkill();

        // A survived time goal (mWaitTimeoutEffect) holds the finishing until its timeout effect mTimeoutEffect has played
        // and gone.
        if (mWaitTimeoutEffect && (mTimeoutEffect == null || !mTimeoutEffect.activeSelf))
        {
            mWaitTimeoutEffect = false;
        }

        // dsm 1 starts the finishing sequence. It disables the item buttons, hides the piece,
        // hint, effects and overlays, then waits until dialog mAssistEffect is gone before starting the show.
        if(dsm == 1 && !mWaitTimeoutEffect)
        {
            if(GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3)
            {
                // The item displays are reset to the player's stock and hidden, and their buttons
                // are disabled. NumberValues, ImageOrder and NormalButtons are indexed together,
                // so the other two arrays must be at least as long as NumberValues.
                for (int i = 0; i < NumberValues.Length; i++)
                {
                    NumberValues[i].lenghtNum = (int)GlobalGameDate.miPlayerGoodNum[i];
                    NumberValues[i].Init();
                    NumberValues[i].gameObject.SetActive(false);
                    ImageOrder[i].setPressState();
                    CTools.SetButtonCanOnClick(NormalButtons[i], false);
                }
            }

            mCurTile.SetTileVisible(false);
            ClearYushe();    
            // duw's object is destroyed if it exists. The checks on dvk and drp below skip null
            // entries.
            if(duw != null)
            {
                Destroy(duw.gameObject);
            }

            SetCrazyAnimVisiblefalse();
            if(dvk != null)
            {
                for(int i = 0; i < dvk.Length; i++)
                {
                    if(dvk[i] != null)
                    {
                        dvk[i].SetActive(false);
                    }
                }
            }
            if (drp != null)
            {
                drp.gameObject.SetActive(false);
            }
            // With no closing dialog, or with an inactive one, the leftover show starts at once
            // (dsm -2). Otherwise dsm -5 waits for it.
            if (mAssistEffect == null || (mAssistEffect!= null && !mAssistEffect.gameObject.activeSelf))
            {
                dsm = -2;
                CreatShowTime();
            }
            else
            {
                dsm = -5;
            }
        }
        else if(dsm == -5)
        {
            // Phase -5 moves on only when mAssistEffect still exists and has become inactive. It
            // returns every frame until then.
            if (mAssistEffect != null && !mAssistEffect.gameObject.activeSelf)
            {
                dsm = -2;
                CreatShowTime();
            }
            return;
        }
        else if(dsm == -2)
        {
            // Phase -2 keeps the piece hidden and the preview cleared each frame while the
            // leftover flyers run.
            mCurTile.SetTileVisible(false);
            ClearYushe();
           
            // ࠇࢾ is set by CreatShowTime. While it is 1, one random block from dwz receives a
            // flyer every 0.05 seconds.
            if(ࠇࢾ == 1)
            {
                if(dwz.Count > 0)
                {
                    dxa = dxa - Time.deltaTime;
                    if(dxa <= 0f)
                    {
                        dxa = 0.05f;
                        int random = UnityEngine.Random.Range(0, dwz.Count);
                        
                        // Each flyer spends one unit of what was left. With time (failType 1),
                        // showSpeed grows by 2, matching CreatShowTime's count of one block per 2
                        // units. For example, failBelow 120 and showSpeed 100 give 10 flyers,
                        // after which showSpeed reaches 120 and dvc 0. With steps (failType 2),
                        // usedSteps grows by 1.
                        if(gameManager.failType == 1)
                        {
                            gameManager.showSpeed = gameManager.showSpeed + 2;
                            dvc = gameManager.failBelow - (float)gameManager.showSpeed;
                            if (dvc <= 0)
                            {
                                dvc = 0;
                            }
                        }
                        else if(gameManager.failType == 2)
                        {
                            gameManager.usedSteps = gameManager.usedSteps + 1U;
                            dvc = gameManager.failBelow - (int)gameManager.usedSteps;
                            if (dvc <= 0)
                            {
                                dvc = 0;
                            }
                        }
                        duv.lenghtNum = (int)dvc;
                        duv.hasDot = 3;
                        duv.Init();
                        float num = dvc / gameManager.failBelow;
                        processboard.value = num;

                        // The flyer starts at x = bar fraction × 450 and y -1300. A half-full bar
                        // gives x 225.
                        float num2 = processboard.value * 450;

                        GameObject obj2 = CTools.CreatObj(mLeftoverFlyerPrefab, num2, -1300f, 0f, mMainUILayerObj);
                        MoveObject component2 = obj2.GetComponent<MoveObject>();
                        component2.TimeBool = true;
                        component2.CurveHeight = UnityEngine.Random.Range(100f, 500f);
                        // The flyer aims at the chosen block's cell, 23 right and 23 down from
                        // targetPosX and mCellPosY. Its arc height is random between 100 and 500.
                        component2.ࡺ = dwz[random].GetOffsetX();
                        component2.exf = dwz[random].GetOffsetY();
                        component2.SetVector(CTools.getVector3(dwz[random].targetPosX + 23, dwz[random].mCellPosY - 23, 0f));
                        // Removing the block means no block gets two flyers. The SpendOver
                        // coroutine in CreatShowTime watches dwz empty out before it sets ࠇࢾ to 2.
                        dwz.Remove(dwz[random]);
                        dxb++;
                    }
                }
                else
                {

                    // With the list empty, the counter and bar stay at zero while SpendOver's
                    // half-second wait runs.
                    duv.lenghtNum = 0;
                    duv.hasDot = 3;
                    duv.Init();
                    processboard.value = 0;
                }
            }
             else if(ࠇࢾ == 2)
            {
                // ࠇࢾ 2 ends the flyer show. The timer is zeroed so the first row of phase -3 goes
                // at once.
                ࠇࢾ = 0;
                dxa = 0f;
                dsm = -3;
            }
            return;
        }
        else if(dsm == -3)
        {
            // Phase -3 removes the top row of the stack every 0.3 seconds and scores it. When the
            // court is empty it moves to dsm 8 with ࢸ 2.
            dxa = dxa - Time.deltaTime;
            if(dxa <= 0f)
            {
                dxa = 0.3f;

                int num6 = court.CheckCourtMaxHeight();
                int num7 = 0;
                int num8 = 0;
                if(num6 > 0)
                {
                    // Court.COURT_HEIGHT minus the stack height gives the index of the top row. The call
                    // returns an array, and element [2] minus 46 places the removal effect.
                    num7 = Court.COURT_HEIGHT - num6;
                    int[] array5 = court.eliminateRows(Court.COURT_HEIGHT - num6, 1, this, true);
                    CreatRomoveAnim(array5[2] - 46);
                    // A pending multiplier dru is used once, for the first row, as countScore's
                    // third argument dru × 2, and is then cleared. Later rows pass 1.
                    if (dru > 0)
                    {
                        int num9 = countScore(1, 1,  dru * 2);
                        dru = 0;
                        num8 = num8 + num9;
                    }
                    else
                    {
                        int num9 = countScore(1, 1, 1);
                        num8 = num8 + num9;
                    }

                    // dtr counts clears in the current chain. Below 7 it plays clip 3 + dtr, so
                    // the first clear plays 3 and the seventh plays 9. From the 7th on, it draws
                    // the next offset from the mComboSoundsAfter table chosen by the previous dwn.
                    // dwn values outside 0, 1, 3, 4, 5 and 7 are kept unchanged.
                    if (dtr >= 7)
                    {
                        switch(dwn)
                        {
                            case 0:
                            case 7:
                                dwn = mComboSoundsAfter0[UnityEngine.Random.Range(0,mComboSoundsAfter0.Length)];
                                break;
                            case 5:
                                dwn = mComboSoundsAfter5[UnityEngine.Random.Range(0, mComboSoundsAfter5.Length)];
                                break;
                            case 4:
                                dwn = mComboSoundsAfter4[UnityEngine.Random.Range(0, mComboSoundsAfter4.Length)];
                                break;
                            case 1:
                                dwn = mComboSoundsAfter1[UnityEngine.Random.Range(0, mComboSoundsAfter1.Length)];
                                break;
                            case 3:
                                dwn = mComboSoundsAfter3[UnityEngine.Random.Range(0, mComboSoundsAfter3.Length)];
                                break;
                        }
                        ࢃࣧ.mGameMusicAudioContronler.PlaySpecialSoundNow(2, 3 + dwn);
                    }
                    else
                    {
                        dwn = 0;
                        ࢃࣧ.mGameMusicAudioContronler.PlaySpecialSoundNow(2, 3 + dtr);
                    }
                    dtr++;
                    // Outside modes 2 and 3, every removed row also extends the combo. From dve 2
                    // on it pays CreatComboScore(dve − 1). Every 4th combo step replays the
                    // pressed animation of dqv[ࡼ − 1], unless that animation is already the one
                    // shown.
                    if (GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3)
                    {
                        dve++;
                        if (dve >= 2)
                        {
                            CreatComboScore(dve - 1);

                            if (dve % 4 == 0 && (int)GlobalGameDate.ࡼ > 0 && dqv[(int)GlobalGameDate.ࡼ - 1].lastAnimName != dqv[(int)GlobalGameDate.ࡼ - 1].presAnim)
                            {
                                dqv[(int)GlobalGameDate.ࡼ - 1].setPressArrayState(dqv[(int)GlobalGameDate.ࡼ - 1].arrAnimPress[0]);
                            }
                        }
                    }
                    // dsg and GlobalGameDate.ࡱ each count one removed row.
                    dsg = dsg + 1;

                    GlobalGameDate.ࡱ = GlobalGameDate.ࡱ + 1;



                    // The row's points pop up at x 230, at the row's height: −num7 × Court.bnn.
                    CreatNormalScore(dqz.gameObject.transform, 230f, (float)(-num7 * Court.bnn), num8);

                    // Task 6 is counted one row at a time, only when GlobalGameDate.ࢪ is 1.
                    if (GlobalGameDate.ࢪ == 1)
                    {
                        GlobalGameDate.TaskCount(6, 1);
                    }
                }
                else
                {
                    // An empty court ends the row removal. ࢸ 2 sends the machine through the
                    // settle check, which leads to dsm 8's closing steps.
                    dsm = 8;
                    ࢸ = 2;
                    dxa = 0f;
                }
            }
        }
        else if (dsm == 2)
        {
            // Splits the ࡍ tiles waiting to drop into batches of 9, with dsv as the current batch
            // size. For example, ࡍ 20 gives batches of 9, 9 and 2. The last batch sets dsm 4
            // instead of 3.
            dsm = 3;
            

            if (ࡍ > 9)
            {
                dsv = 9;
                ࡍ = ࡍ - 9;
            }
            else
            {
                dsm = 4;
                dsv = ࡍ;
                ࡍ = 0;
            }
        }
         else if(dsm == 3 || dsm == 4)
        {
            // Each frame releases mExtraDropBatches + 1 batches of 9 tiles at speed 1000. The index l + dsw * 9
            // means ࠎ has to hold at least 9 × the number of batches.
            int num10 = mExtraDropBatches + 1;

            for(int k = 0; k < num10; k++)
            {
                // Batch dsw covers ࠎ[dsw × 9] to ࠎ[dsw × 9 + dsv − 1]. Each of these is allowed to
                // move at speed 1000.
                for (int l = 0; l < dsv; l++)
                {
                    ࠎ[l + dsw * 9].mCanMove = true;
                    ࠎ[l + dsw * 9].SetMoveSpeed(1000f);
                }
                dsw++;
                // The next batch is prepared only if another iteration of this frame will release
                // it. Otherwise phase 5 prepares it later by going back to dsm 2.
                if (k < num10 - 1)
                {
                    if (ࡍ > 9)
                    {
                        dsv = 9;
                        ࡍ = ࡍ - 9;
                    }
                    else
                    {
                        dsm = 4;
                        dsv = ࡍ;
                        ࡍ = 0;
                    }
                }
            }
            // Once the final batch has gone (dsm 4), phase 6 leads toward the ending. Otherwise
            // phase 5 returns to 2 after the board settles and the next clear pass runs.
            if(dsm == 4)
            {
                dsm = 6;
            }
            else
            {
                dsm = 5;
            }
        }
        // ࢸ -3 follows an avalanche wave. When no wave is left (ࢇࡑ 0), the piece's y offset is
        // lowered until CheckPushOnCourt accepts it, which lifts it above the stack. dxc then
        // makes the next resolution remove the top rows.
        if (ࢸ == -3)
        {
            ࢸ = 2;
            if (ࢇࡑ == 0)
            {
                int num11 = mCurTile.getOffsetX();
                int num12 = mCurTile.getOffsetY();
                while (!mCurTile.CheckPushOnCourt(court, mCurTile.getMatrix(), num11, num12))
                {
                    num12--;
                }
                mCurTile.setOffset(num11, num12);
                ࢇࡑ = 0;
                dxc = true;
            }
        }
        else if (ࢸ == -2)
        {
            // ࢸ -2 only hands over to the settle check.
            ࢸ = 2;
        }
        else if (ࢸ == 2)
        {
            // ࢸ 2 waits until nothing is moving: dxe is 0, neither the court nor the piece has
            // moving blocks, no path is running and court.CheckBlockIsCheck is true. Then the
            // court's list is cleared, resolution (ࢸ 1) starts, and refills may be queued.
            if (dxe == 0 && !court.CheckBlockIsMove() && !mCurTile.mFollowingPath && !mCurTile.CheckBlockIsMove() && court.CheckBlockIsCheck())
            {
                court.DestroyList();
                ࢸ = 1;
                if(dsm >= 2)
                {
                    // In end phases 2 to 7 with dts 2, rubble tops back up to six rows when it is
                    // below six and the stack is under 18. For example, rubble height 2 adds 4
                    // rows, leaving gap column mRubbleGapColumn.
                    if(dts == 2 && dsm < 8)
                    {
                        int num13 = court.CheckCrazyModeMaxHeight();
                        int num14 = court.CheckCourtMaxHeight();
                        if(num13 < 6 && num14 < 18)
                        {
                            court.SetCrazyMode(mRubblePrefab, mMainUILayerObj, 6 - num13, 800f, mRubbleGapColumn, this);
                        }
                    }
                }
                else if(gameManager.IsChestRefill && gameManager.hasChestRowsLeft)
                {
                    int num15 = court.CheckCourtMaxHeight();
                    if(num15 < 6)
                    {
                        int num16 = dub;
                        dub = dub + 6 - num15;
                        if (dub >= gameManager.cxe)
                        {
                            dub = gameManager.cxe;
                            gameManager.hasChestRowsLeft = false;
                        }
                        court.SetInitCanMove(mMainUILayerObj, dub - num16, mTiles, dub, 800f, this);
                    }
                }
                else if(dts == 2)
                {
                    int num17 = court.CheckCrazyModeMaxHeight();
                    int num18 = court.CheckCourtMaxHeight();
                    if(num17 < 6 && num18 < 12)
                    {
                        court.SetCrazyMode(mRubblePrefab, mMainUILayerObj, 6 - num17, 800f, -1, this);
                    }
                }
            }
        }
        else if (ࢸ == 1)
        {
            ࡊ = ࡊ + Time.deltaTime;
            // While BlockTile.isLocked is set and dxe is nonzero, resolution waits without
            // touching anything.
            if (BlockTile.isLocked && dxe != 0)
            {
                    return;
            }
            // While a board item effect exists, resolution returns each frame. The fall timer ࡊ
            // keeps counting meanwhile and is zeroed only once the effect is gone.
            if (UpdateDaoju())
            {        

                return;
            }
            ࡊ = 0;
            // A gravity pass runs after clears in crazy modes or when mForceDropPass forces it; mBlocksFalling stays true
            // while tiles are still falling.
            if (dts >= 1 || mForceDropPass)
            {
                    // mBlocksFalling is only refreshed when a gravity pass runs. In other modes it
                    // keeps its last value.
                    mBlocksFalling = moveDownAllTile();
            }
            
            // Lines are looked for only once gravity and every moving block have stopped, so the
            // rows are counted once the board is final.
            if (!mBlocksFalling && !court.CheckBlockIsMove() && !mCurTile.mFollowingPath && !mCurTile.CheckBlockIsMove() && court.CheckBlockIsCheck())
            {
                mForceDropPass = false;
                // removeLines returns an array with at least six entries: [0] the number of lines
                // removed, [4] an index into dup for the popup position, and [2], [3], [5] amounts
                // added to ࡢ, ࣄ and ࢇ below.
                int[] array6 = court.removeLines(gameManager, this);
                if (array6[0] > 0)
                {
                    // The ࠀࣻ handler, when set, receives this game object on every clear found
                    // here.
                    if (ࠀࣻ != null)
                    {
                        ࠀࣻ(base.gameObject);
                    }
                    mLineClearAnim.setPressState();
                    if (GlobalGameDate.ࢪ == 1)
                    {
                        GlobalGameDate.TaskCount(6, array6[0]);
                    }
                    // While guide step 156 runs, cleared lines are counted in dwh.
                    if(GlobalGameDate.eor == -1 && GlobalGameDate.enx == 156 && GlobalGameDate.eny == -1)
                    {
                        dwh = dwh + array6[0];
                    }
                    if(dsm >= 2)
                        SetShake();
                    // The cell of this clear is kept for the initType 4 reward flyer, which spawns
                    // there when the chain ends.
                    mLastClearColumn = dup[array6[4]].bnk;
                    mLastClearRow = dup[array6[4]].ࡡ;
                    // ࡂ marks that this chain cleared something, which the all-clear bonus below
                    // requires. ࢬ is reset, so the dts 1 energy drain restarts its count of two
                    // locks.
                    ࡂ = true;
                    ࢬ = 0;
                    mChainLineCount = mChainLineCount + array6[0];
                    // In mode 0, the lines are added to GameWinControler.ࢣ by unwrapping the
                    // ObscuredInt, adding, and wrapping it again.
                    if(GlobalGameDate.eos == 0)
                    {
                        GameWinControler.ࢣ = (ObscuredInt)((int)GameWinControler.ࢣ + array6[0]);
                    }
                    // The lock branch raises dve for every mode but pays combo points only in
                    // modes 2 and 3. This branch raises dve again for clears found during
                    // resolution and pays combo outside those modes.
                    if (GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3)
                    {
                        dve++;
                        if (dve >= 2)
                        {
                            GameWinControler.ࡠ = (ObscuredInt)((int)GameWinControler.ࡠ + (dve - 1));

                            CreatComboScore(dve - 1);

                            // With eot 1, every third combo step (dve − 1 = 3, 6, 9 …) sends one
                            // rune to the rune counter.
                            if (GlobalGameDate.eot == 1 && (dve - 1) % 3 == 0)
                            {
                                CreatFuwenScore(resourcesManager.GetObj(effectNames[10]), mFuwenScoreTarget.gameObject.transform, Court.ࣉ * 5, -array6[4] * Court.bnn, 1);
                            }

                            if (dve % 4 == 0 && (int)GlobalGameDate.ࡼ > 0 && dqv[(int)GlobalGameDate.ࡼ - 1].lastAnimName != dqv[(int)GlobalGameDate.ࡼ - 1].presAnim)
                            {
                                dqv[(int)GlobalGameDate.ࡼ - 1].setPressArrayState(dqv[(int)GlobalGameDate.ࡼ - 1].arrAnimPress[0]);
                            }

                        }
                    }

                    if (dtr >= 7)
                    {
                        switch (dwn)
                        {
                            case 0:
                            case 7:
                                dwn = mComboSoundsAfter0[UnityEngine.Random.Range(0, mComboSoundsAfter0.Length)];
                                break;
                            case 5:
                                dwn = mComboSoundsAfter5[UnityEngine.Random.Range(0, mComboSoundsAfter5.Length)];
                                break;
                            case 4:
                                dwn = mComboSoundsAfter4[UnityEngine.Random.Range(0, mComboSoundsAfter4.Length)];
                                break;
                            case 1:
                                dwn = mComboSoundsAfter1[UnityEngine.Random.Range(0, mComboSoundsAfter1.Length)];
                                break;
                            case 3:
                                dwn = mComboSoundsAfter3[UnityEngine.Random.Range(0, mComboSoundsAfter3.Length)];
                                break;
                        }
                        ࢃࣧ.mGameMusicAudioContronler.PlaySpecialSoundNow(2, 3 + dwn);
                    }
                    else
                    {
                        dwn = 0;
                        ࢃࣧ.mGameMusicAudioContronler.PlaySpecialSoundNow(2, 3 + dtr);
                    }
                    dtr++;

                    // After a clear, ࢸ may be set back to 2 to refill, using the same conditions
                    // as the settle check. In plain dts 2 play the stack limit is 10 here, against
                    // 12 at the settle check.
                    if (dsm >= 2)
                    {
                        if (dts == 2 && dsm < 8)
                        {
                            int num20 = court.CheckCrazyModeMaxHeight();
                            int num21 = court.CheckCourtMaxHeight();
                            if (num20 < 6 && num21 < 18)
                            {
                                ࢸ = 2;
                            }
                        }
                    }
                    else if (gameManager.IsChestRefill && gameManager.hasChestRowsLeft)
                    {
                        int num22 = court.CheckCourtMaxHeight();
                        if (num22 < 6)
                        {
                            ࢸ = 2;
                        }
                    }
                    else if (dts == 2)
                    {
                        int num23 = court.CheckCrazyModeMaxHeight();
                        int num24 = court.CheckCourtMaxHeight();
                        if (num23 < 6 && num24 < 10)
                        {
                            ࢸ = 2;
                        }
                    }

                    // Four or more lines give a multiplier of lines − 3, plus any pending drs from
                    // a score-double item. It is set before the scoring below, so it applies to
                    // this very clear. For example, 4 lines with drs 0 give dru 1, and
                    // countScore(4, 1, 2) is called.
                    if (array6[0] >= 4)
                    {
                        if (drs > 0)
                        {
                            CreatBeiji(array6[0] - 3 + drs);
                            drs = 0;
                        }
                        else
                        {
                            CreatBeiji(array6[0] - 3);
                        }

                    }
                    else
                    {
                        if (drs > 0)
                        {
                            CreatBeiji(drs);
                            drs = 0;
                        }
                    }
                    // Positive extra counts from removeLines are added to ࡢ, ࣄ and ࢇ. All three
                    // are reset when the chain ends.
                    if (array6[2] >= 1)
                        ࡢ = ࡢ + array6[2];
                    if (array6[3] >= 1)
                        ࣄ += array6[3];
                    if (array6[5] >= 1)
                        ࢇ += array6[5];
                    dsg = dsg + array6[0];

                    GlobalGameDate.ࡱ = GlobalGameDate.ࡱ + array6[0];

                    // Resolution scores with 1 as countScore's second argument, the lock branch
                    // with 0. A pending multiplier is passed as dru × 2 and used up.
                    if (dru > 0)
                    {
                        int num26 = countScore(array6[0], 1, dru * 2);
                        dru = 0;
                    CreatNormalScore(dqz.gameObject.transform, dup[array6[4]].bnk * Court.ࣉ + 23, -dup[array6[4]].ࡡ * Court.bnn, num26);
                    }
                    else
                    {
                        int num26 = countScore(array6[0], 1, 1);
                        // In modes 2 and 3 the line score grows with the combo by integer math.
                        // 100 points at dve 2 become 150, and at dve 3 they become 200.
                        if (GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3)
                        {
                            num26 += (num26 * (dve - 1) / 2);
                        }

                    CreatNormalScore(dqz.gameObject.transform, dup[array6[4]].bnk * Court.ࣉ + 23, -dup[array6[4]].ࡡ * Court.bnn, num26);
                    }
                    
                    // After each clear, one pending item slot is spent. If it starts a board
                    // effect, the frame ends so the effect plays before anything else.
                    if (InitDaoju())
                    {

                        return;
                    }
                    
                }
                else
                {
                    // With nothing cleared, one item slot is still spent first, and a board effect
                    // again ends the frame.
                    if (InitDaoju())
                    {

                        return;
                    }
                    // During end phases, resolution drives dsm. Rubble may refill first; then 5
                    // returns to 2 for the next batch, 6 hides drl and starts clip 0 (phase 10),
                    // 10 waits for that clip to stop and clears links (phase 8), and 8 finishes
                    // the level.
                    if (dsm >= 2)
                    {
                        if(dts == 2 && dsm < 8)
                        {
                            int num30 = court.CheckCrazyModeMaxHeight();
                            int num31 = court.CheckCourtMaxHeight();
                            if (num30 < 6 && num31 < 12)
                            {
                                ࢸ = 2;
                                court.SetCrazyMode(mRubblePrefab, mMainUILayerObj, 6 - num30, 800f, mRubbleGapColumn, this);
                                return;
                            }
                        }
                        if (dsm == 5)
                        {
                            dsm = 2;
                        }
                        else if (dsm == 6)
                        {
                            drl.gameObject.SetActive(false);

                            dsm = 10;
                            ࢃࣧ.mGameMusicAudioContronler.PlaySpecialSound(0, 0);
                        }
                        else if (dsm == 10)
                        {
                            if (!ࢃࣧ.mGameMusicAudioContronler.GetSpecialSoundPlay(0))
                            {
                                ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickActorPahone);
                                court.ClearAllLink();
                                dsm = 8;
                            }
                        }
                        else if (dsm == 8)
                        {
                            // The end sound depends on the combo reached: at least 31, 21, 11, 6
                            // or 3. Only the highest matching one plays. dvf keeps the best combo,
                            // and dve is reset.
                            if (GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3)
                            {
                                if (dve >= 31)
                                {
                                    ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeWordWarning);
                                }
                                else if (dve >= 21)
                                {
                                    ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeReadyBuyGood);
                                }
                                else if (dve >= 11)
                                {
                                    ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeOperationClient);
                                }
                                else if (dve >= 6)
                                {
                                    ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeRank);
                                }
                                else if (dve >= 3)
                                {
                                    ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeSilver);
                                }
                                if ((int)dvf < dve)
                                {
                                    dvf = dve;
                                }
                                dve = 0;
                            }

                            // The level closes only when dtz is 0. dtz rises with each reward
                            // flyer made in this method and is not lowered here. Closing locks the
                            // level, clears the court, starts the closing effect and moves to
                            // phase 9, which nothing here handles.
                            if(dtz == 0)
                            {
                                SetGameLevelLock();
                                court.MoveClearCourt();

                                CreatAssistEffect(resourcesManager.GetObj(effectNames[37]));
                                if (drp != null)
                                {
                                    drp.gameObject.SetActive(false);
                                }
                                dsm = 9;
                            }                           

                        }
                        // End phases never reach the piece spawn below.
                        return;
                    }

                    // An empty court after a chain that cleared something earns a bonus. In mode 2
                    // it is 1000 × ࡦ, added straight to the score and the mode score. Other modes
                    // except 3 get 2000 × scoreRate through CreatNormalScore.
                    if (ࡂ && court.CheckAllClear())
                    {
                        GameObject obj4 = CreatObj(resourcesManager.GetObj(effectNames[40]), 0, -300f, 1100, ࢃࣧ.GUIParent);
                        if(GlobalGameDate.eos == 2)
                        {
                            gameManager.showScore = (ObscuredInt)((int)gameManager.showScore + 1000 * (int)ࡦ);
                            GlobalGameDate.eqo = GlobalGameDate.eqo + 1000 * (int)ࡦ;
                            if (dqt.GetNum() < (int)gameManager.showScore)
                            {
                                dqt.SetSlowAdd((int)gameManager.showScore - dqt.GetNum());
                                dqt.SetAnim_Press();
                            }
                        }
                        else if (GlobalGameDate.eos != 3)
                        {
                            CreatNormalScore(dqz.gameObject.transform, 230f, -1100f, 2000 * (int)scoreRate);
                        }
                    }

                    // ࢸ 0 is the default result. The checks below may raise it to 2 to let energy,
                    // stage progress or a refill settle before the next piece.
                    ࡂ = false;
                    ࢸ = 0;

                    // A full energy bar blasts rows and wins over the other checks.
                    if (GamePowerControl())
                    {
                        ࢸ = 2;
                    }
                    else if (gameManager.moveType > 0 && gameManager.ViewMoveCountType == 0 && gameManager.ࢴ >= gameManager.ࢷ)
                    {
                        // Stage progress: the stage view updates once ࢴ (or viewMoveLockCount) reaches ࢷ, and that
                        // counter is reset.
                        UpdateGameView();
                        gameManager.ࢴ = 0;
                        ࢸ = 2;
                    }
                    else if (gameManager.moveType > 0 && gameManager.ViewMoveCountType == 1 && gameManager.viewMoveLockCount >= gameManager.ࢷ)
                    {
                        UpdateGameView();
                        gameManager.viewMoveLockCount = 0;
                        ࢸ = 2;
                    }
                    else if (gameManager.IsChestRefill && gameManager.hasChestRowsLeft)
                    {
                        int num32 = court.CheckCourtMaxHeight();
                        if (num32 < 6)
                        {
                            int num33 = dub;
                            dub = dub + 6 - num32;
                            if (dub >= gameManager.cxe)
                            {
                                dub = gameManager.cxe;
                                gameManager.hasChestRowsLeft = false;
                            }
                            ࢸ = 2;
                            court.SetInitCanMove(mMainUILayerObj, dub - num33, mTiles, dub, 800f, this);
                        }
                    }
                    else if (dts == 2)
                    {
                        int num34 = court.CheckCrazyModeMaxHeight();
                        int num35 = court.CheckCourtMaxHeight();
                        if (num34 < 6 && num35 < 12)
                        {
                            ࢸ = 2;
                            court.SetCrazyMode(mRubblePrefab, mMainUILayerObj, 6 - num34, 800f, -1, this);
                        }
                    }

                    // From here on, ࢸ 0 means the chain is over. What follows ends the chain and
                    // either holds the round or spawns the next piece.
                    if (ࢸ == 0)
                    {

                        // Target reward for initType 4: once enough lines are cleared, a hidden flyer
                        // spawns at the cell of the last clear and is counted in dtz, so the
                        // finishing step waits for it.
                        if (dsm == 0 && gameManager.initType == 4 && mChainLineCount >= gameManager.ࢹ)
                        {
                            GameObject gameObject = CreatObj(resourcesManager.GetObj(effectNames[22]), (float)mLastClearColumn * Court.ࣉ, (float)(-(float)mLastClearRow * Court.bnn), 0f, mMainUILayerObj);
                            UIAnimationButton component = gameObject.GetComponentInChildren<UIAnimationButton>();
                            component.SetSkin(gameManager.ࢹ.ToString());
                            MoveObject component2 = gameObject.GetComponent<MoveObject>();
                            component2.MoveDestinationGo = mGoalNumber.transform;
                            gameObject.SetActive(false);
                            ࠨ.Add(gameObject);
                            dtz++;
                        }
                       
                        // The rescue steps below run only when gameManager.CheckGameOver() returns
                        // -1 outside end phases. They are tried in order: an active avalanche (ࢇࡑ
                        // 3) clears the top rows, then dxc or GlobalGameDate.epn clears a larger
                        // top band, then dtv adds 25 time or steps. With none of these, dsm
                        // becomes -1 and the method returns.
                        if (gameManager.CheckGameOver() == -1 && dsm == 0)
                        {
                            if (ࢇࡑ == 3)
                            {
                                // For example, with Court.COURT_HEIGHT = 24, this clears rows 0 through 2.
                                for (int row = 0; row < Court.COURT_HEIGHT - 20 - 1; row++)
                                {
                                    court.eliminateRowsOver(row, 1, this);
                                }
                            }
                            else if (dxc)
                            {
                                dxc = false;
                                // Clears rows 0 up to COURT_HEIGHT − 17. With a height of 24 that
                                // is rows 0 to 7, a wider band than the avalanche case.
                                for (int row = 0; row < Court.COURT_HEIGHT - 20 + 4; row++)
                                {
                                    court.eliminateRowsOver(row, 1, this);
                                }
                            }
                            else if (GlobalGameDate.epn)
                            {
                                GlobalGameDate.epn = false;
                                for (int row = 0; row < Court.COURT_HEIGHT - 20 + 4; row++)
                                {
                                    court.eliminateRowsOver(row, 1, this);
                                }
                            }
                            else if (dtv)
                            {
                                // The first use of dtv also opens prefab 81 and freezes play, with
                                // dtw keeping it to once. Both paths add 25 without showing it.
                                if (dtw == 0 && !GlobalGameDate.ࢇ)
                                {
                                    dtw = 1;
                                    GlobalGameDate.ࢇ = true;
                                    dwd = true;
                                    GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(81);
                                    dwf = pDlgObj.GetComponent<GameTileTeachControler>();
                                    dwf.showLabel.text = "[520f0f]勇士，前五关您拥有[-][ff0000]无敌状态[-][520f0f]。[-]";
                                    dwf.mp.transform.localPosition = CTools.getVector3(90f, -288f, 0f);
                                    dwf.mp.gameObject.SetActive(false);
                                    dwf.bgText0.gameObject.SetActive(false);
                                    dwf.showLabel.gameObject.SetActive(false);
                                    dwf.SetMoveUISprite(CTools.getVector3(0f, 595f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f,CTools.getVector3(0f, 169f, 0f), CTools.getVector3(0f, -274f, 0f), 1500f);
                                    dwf.SetTeachAppear();
                                    AddTimeOrStepNoShow(25);
                                }
                                else
                                {
                                    AddTimeOrStepNoShow(25);
                                }
                            }
                            else
                            {
                                dsm = -1;
                                GameTeachData.ࡺ = 3;
                                return;
                            }
                        }

                        // A finished game ends the frame before any chain state is reset.
                        if (isGameOver())
                        {
                            return;
                        }
                        dxc = false;
                        dtr = 0;

                        // A long chain earns a time or step bonus of dve − 2: a combo of 5 adds 3.
                        // Shorter chains add nothing.
                        if (dve >= 3)
                        {
                            AddTimeOrStep(dve - 2);
                        }

                        // Outside modes 2 and 3, the chain's sound, best combo and task 1 count
                        // are settled here. In modes 2 and 3 the lock branch settles them.
                        if (GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3)
                        {
                            if (dve >= 31)
                            {
                                ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeWordWarning);
                            }
                            else if (dve >= 21)
                            {
                                ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeReadyBuyGood);
                            }
                            else if (dve >= 11)
                            {
                                ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeOperationClient);
                            }
                            else if (dve >= 6)
                            {
                                ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeRank);
                            }
                            else if (dve >= 3)
                            {
                                ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeSilver);
                            }
                            if ((int)dvf < dve)
                            {
                                dvf = dve;
                            }
                            GlobalGameDate.TaskCount(1, dve);
                            dve = 0;
                        }
                        mChainLineCount = 0;
                        ࡢ = 0;
                        ࣄ = 0;
                        ࢇ = 0;

                        court.InitStarPower();
                        // An avalanche effect is still active: it either plays again with mAvalancheWavesLeft or
                        // ends, then goes to ࢸ -3 so the piece is pushed up to a row where it
                        // fits.
                        if(ࢇࡑ != 0)
                        {
                            if(mAvalancheWavesLeft > 0)
                            {
                                XuebengShowOK(null);
                                mAvalancheWavesLeft--;
                            }
                            else
                            {
                            ࢇࡑ = 0;
                            }
                        
                            ࢸ = -3;
                            return;
                        }

                        // Dialog hooks run before the next piece appears. A hook that returns
                        // leaves the piece hidden until a later call passes this point.
                        if (GlobalGameDate.eor == -1 && gameManager.ࡵ && GlobalGameDate.eny == -1)
                        {
                            // Guide step 0 holds the piece here, and ࢸ is now 0, which lets the
                            // dialog script's step 0 run on the next call.
                            if (GlobalGameDate.enx == 0)
                            {
                                return;
                            }
                            else if (GlobalGameDate.enx == 65)
                            {
                                // Step 65 sets dwd and holds. Play stays stopped only once
                                // GlobalGameDate.ࢇ is set as well.
                                dwd = true;
                                return;
                            }
                            else if (GlobalGameDate.enx == 70)
                            {

                                GlobalGameDate.enx = 75;
                                return;
                            }
                            else if (GlobalGameDate.enx == 110)
                            {
                                return;
                            }
                        }
                        else if (GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && gameManager.ࡵ)
                        {
                            // The eor 3 script is started from here: 0 becomes 5, which the
                            // script's first step requires.
                            if (GlobalGameDate.enx == 0)
                            {
                                GlobalGameDate.enx = 5;
                                return;
                            }
                        }
                        else if (GlobalGameDate.eor == 7 && GlobalGameDate.eny == 7)
                        {
                            if (GlobalGameDate.enx == 0)
                            {
                                return;
                            }
                        }
                        else if (GlobalGameDate.eos == 1 && GlobalGameDate.ࡔ == 35)
                        {
                            // For eos 1 with ࡔ 35, this hook opens dialog 85 itself and moves enx
                            // to 80.
                            if (GlobalGameDate.enx == 0)
                            {
                                GlobalGameDate.enx = 80;
                                dwd = true;
                                GameObject pDlgObj = ࢃࣧ.CreateGUIPrefabNoInList(85);
                                dwe = pDlgObj.GetComponent<GameTileTeachControler>();
                                dwe.showLabel.gameObject.SetActive(false);
                                dwe.SetAnimShowText(3);
                                dwe.mp.gameObject.SetActive(false);
                                dwe.eik.transform.localPosition = CTools.getVector3(-115f, -380f, 0f);
                                dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f,CTools.getVector3(0f, 315f, 0f), CTools.getVector3(0f, -315f, 0f), 3000f);
                                dwe.SetAnimBgCloseOpen(7);
                                GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","37"); 
                                return;
                            }
                        }

                        // The next piece is built only if the current one is hidden, so a piece
                        // kept back by a board item is reused.
                        if (!mCurTile.CheckTileVisible())
                            InitCurrentTile();

                        if (GameTeachData.ࡥ != 2)
                        {
                            CheckYuShe();
                        }

                        // GameTeachData.ࡺ is raised to at least 2, then to 6 when 10 or fewer time
                        // units are left, or to 5 when 5 or fewer steps are left. For example,
                        // failBelow 100 and showSpeed 92 leave 8, which gives 6.
                        if (GameTeachData.ࡺ < 2)
                        {
                            GameTeachData.ࡺ = 2;
                        }
                        if (gameManager.failType == 1)
                        {
                            if (gameManager.failBelow - (float)gameManager.showSpeed <= 10)
                            {
                                GameTeachData.ࡺ = 6;
                            }
                        }
                        else if (gameManager.failType == 2)
                        {
                            if (gameManager.failBelow - (int)gameManager.usedSteps <= 5)
                            {
                                GameTeachData.ࡺ = 5;
                            }
                        }

                        // onGameLogicOver, when set, is told with the value 0 that the piece has
                        // been handed over.
                        if (onGameLogicOver != null)
                        {
                            onGameLogicOver(base.gameObject, 0);
                        }
                        dwr = 0;
                        if (GlobalGameDate.eor == 1 && GlobalGameDate.eny == 0)
                        {
                            // At step 20 of the eor 1 script, the new piece is turned three
                            // quarter-turns to the right. Each turn goes through CanSteer, which
                            // passes here because ࢸ is 0. The step then becomes 35.
                            if (GlobalGameDate.enx == 20)
                            {
                                rotate_right();
                                rotate_right();
                                rotate_right();
                                GlobalGameDate.enx = 35;
                            }
                        }
                        else if (GlobalGameDate.eor == 2 && GlobalGameDate.eny == 5)
                        {
                            if (GlobalGameDate.enx == 25)
                            {
                                GlobalGameDate.enx = 50;
                            }
                        }
                        else if (GlobalGameDate.eor == -1 && GlobalGameDate.eny == -1)
                        {
                            // Steps 10 and 25 of the first script are moved on here, to ࡋ and 30.
                            // Each returns at once after the move.
                            if (GlobalGameDate.enx == 10)
                            {
                                GlobalGameDate.enx = ࡋ;

                                return;
                            }
                            else if (GlobalGameDate.enx == 25)
                            {
                                GlobalGameDate.enx = 30;

                                return;
                            }
                            else if (GlobalGameDate.enx == 90)
                            {
                                // Step 90 sends the arrow to (222, -530) at speed 200 and moves to
                                // 91.
                                SetYuSheTeach(0);
                                dwe.mp.transform.localRotation = Quaternion.Euler(CTools.getVector3(0f, 180f, 0f));
                                dwe.setAnimMove(CTools.getVector3(222f, -530f, 0f), 200f);
                                GlobalGameDate.enx = 91;
                                dwd = true;
                                dwe.SetMoveUISprite(CTools.getVector3(0f, 169f, 0f), CTools.getVector3(0f, -150f, 0f), 1500f,CTools.getVector3(0f, 169f, 0f), CTools.getVector3(0f, -300f, 0f), 1500f);

                                return;
                            }
                            else if (GlobalGameDate.enx == 100)
                            {
                                // Step 100 stops the arrow's animation, puts it at (176, -330)
                                // unturned, and moves to 105.
                                dwe.ClearAnimMove();
                                dwe.mp.transform.localRotation = Quaternion.Euler(CTools.getVector3(0f, 0f, 0f));
                                dwe.mp.transform.localPosition = CTools.getVector3(176f, -330f, 0f);
                                GlobalGameDate.enx = 105;
                                return;
                            }

                        }
                        else if (GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6)
                        {
                            if (GlobalGameDate.enx == 45)
                            {
                                GlobalGameDate.enx = 50;
                            }
                        }
                        else if ((GlobalGameDate.eor == 11 && GlobalGameDate.eny == 85) ||
                                (GlobalGameDate.eor == ࡇ && GlobalGameDate.eny == 100) ||
                                (GlobalGameDate.eor == 18 && GlobalGameDate.eny == 110) ||
                                (GlobalGameDate.eor == 24 && GlobalGameDate.eny == 130) ||
                                (GlobalGameDate.eor == 28 && GlobalGameDate.eny == 140) ||
                                (GlobalGameDate.eor == 33 && GlobalGameDate.eny == 150))
                        {
                            if (GlobalGameDate.enx == 30)
                            {
                                GlobalGameDate.enx = 35;
                                return;
                            }
                        }
                        else if ((GlobalGameDate.eor == 13 && GlobalGameDate.eny == 95) ||
                                (GlobalGameDate.eor == 12 && GlobalGameDate.eny == 105) ||
                                (GlobalGameDate.eor == 8 && GlobalGameDate.eny == 120) ||
                                (GlobalGameDate.eor == 6 && GlobalGameDate.eny == 135))
                        {
                            if (GlobalGameDate.enx == 45)
                            {
                                GlobalGameDate.enx = 50;
                                return;
                            }
                        }
                        else if (GlobalGameDate.eor == 4 && GlobalGameDate.eny == 8)
                        {
                            if (GlobalGameDate.enx == 35)
                            {
                                GlobalGameDate.enx = 40;
                                return;
                            }
                            else if (GlobalGameDate.enx == ࡎ)
                            {
                                GlobalGameDate.enx = 60;
                                return;
                            }
                        }
                        else if (GlobalGameDate.eos == 1 && GlobalGameDate.ࡔ == 35)
                        {
                            if (GlobalGameDate.enx == 40)
                            {
                                GlobalGameDate.enx = ࡗ;

                                return;
                            }
                            else if (GlobalGameDate.enx == 50)
                            {
                                GlobalGameDate.enx = ࠊ;

                                return;
                            }
                            else if (GlobalGameDate.enx == 60)
                            {
                                GlobalGameDate.enx = 61;
                                return;
                            }
                        }
                        else if (GlobalGameDate.eos == 1 && GlobalGameDate.ࢴ == 1 && dts == 2)
                        {
                            GlobalGameDate.enx = 200;

                            return;
                        }
                    }
                }
            }
            // Resolution never falls through to the falling branch in the same frame.
            return;
        }
        else
        {
            // Lock: a piece marked dsh is placed only when ࢸ is 0 and nothing is moving, the same
            // readiness test the settle check uses.
            if (dxe == 0 && dsh && ࢸ == 0 && !court.CheckBlockIsMove() && !mCurTile.mFollowingPath && !mCurTile.CheckBlockIsMove() && court.CheckBlockIsCheck())
            {
                // At guide step 80 of the eor 4 script, the piece is not locked. It is put back at
                // the top, at x (mMaxX − 5) / 2 + 1 (3 for a width of 10) and y 8, and the step
                // becomes 85.
                if (GlobalGameDate.eor == 4 && GlobalGameDate.eny == 8 && GlobalGameDate.enx == 80)
                {
                    dsh = false;
                    GlobalGameDate.enx = 85;

                    ClearYushe();
                    mCurTile.setOffset((Court.mMaxX - 5) / 2 + 1, 8);
                    return;
                }
                court.placeTile(mCurTile);
                // When this object's ࢪ is 1, the lock is recorded. The new entry is index
                // mVideoRecordCount − 1, which AddVideo_mTile has just added.
                if (ࢪ == 1)
                {
                    AddVideo_mTile(mCurTile);
                    AddVideo_mDownTime(mVideoRecordCount - 1, mCurTile.getShape(), mCurTile.getOffsetX(), mCurTile.getOffsetY(), (float)gameManager.showSpeed);
                }
                dsj = false;
                dsi = false;

                // Steps are not counted while guide step 156 runs.
                if(GlobalGameDate.eor == -1 && GlobalGameDate.enx == 156 && GlobalGameDate.eny == -1)
                {

                }
                else
                {
                    gameManager.usedSteps = gameManager.usedSteps + 1U;
                }


                if (gameManager.moveType > 0 && gameManager.ViewMoveCountType == 1)
                {
                    gameManager.viewMoveLockCount = gameManager.viewMoveLockCount + 1;
                }
                // A lock right after a wall-kick turn (ࢻ 2) counts as a spin. dty counts
                // consecutive spins: the animation is "Spin1" to "Spin4", capped at 4, and each
                // spin earns 200 points except in mode 3.
                if (ࢻ > 1)
                {
                    dty++;
                    GameObject gameObject2 = CreatObj(resourcesManager.GetObj(effectNames[ࡗ]), mCurTile.getOffsetX() * Court.ࣉ + 23, -(mCurTile.getOffsetY()) * Court.bnn, 0f, mMainUILayerObj);
                    UIAnimationButton component2 = gameObject2.GetComponent<UIAnimationButton>();
                    if (dty > 4)
                    {
                        component2.setPressArrayState("Spin4");
                    }
                    else
                    {
                        component2.setPressArrayState("Spin" + dty);
                    }

                    if(GlobalGameDate.eos != 3)
                    {
                        CreatNormalScore(dqz.gameObject.transform, mCurTile.getOffsetX() * Court.ࣉ + 23, -(mCurTile.getOffsetY()) * Court.bnn, 200);
                    }
                }
                else
                {
                    dty = 0;
                }
                // Line removal for the locked piece uses the same result layout as in resolution.
                int[] array7 = court.removeLines(gameManager, this);
                if (array7[0] > 0)
                {
                    if (ࠀࣻ != null)
                    {
                        ࠀࣻ(base.gameObject);
                    }
                    mLineClearAnim.setPressState();
                    if (GlobalGameDate.ࢪ == 1)
                    {
                        GlobalGameDate.TaskCount(6, array7[0]);
                    }

                    if(GlobalGameDate.eor == -1 && GlobalGameDate.enx == 156 && GlobalGameDate.eny == -1)
                    {
                        dwh = dwh + array7[0];
                    }
                    ࡂ = true;
                    ࢬ = 0;
                    mLastClearColumn = dup[array7[4]].bnk;
                    mLastClearRow = dup[array7[4]].ࡡ;
                    // Here dve rises for every mode. Only modes 2 and 3 pay combo from this
                    // branch.
                    dve++;
                    if(GlobalGameDate.eos == 0)
                    {
                        GameWinControler.ࢣ = (ObscuredInt)((int)GameWinControler.ࢣ + array7[0]);
                    }
                    // With eot 2, runes are won per line: a three-line clear sends 3.
                    if (GlobalGameDate.eot == 2)
                    {
                        CreatFuwenScore(resourcesManager.GetObj(effectNames[10]), mFuwenScoreTarget.gameObject.transform, Court.ࣉ * 5, -array7[4] * Court.bnn, array7[0]);
                    }
                    if (GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3)
                    {
                        if (dve >= 2)
                        {
                            CreatComboScore(dve - 1);

                            if (dve % 4 == 0 && (int)GlobalGameDate.ࡼ > 0 && dqv[(int)GlobalGameDate.ࡼ - 1].lastAnimName != dqv[(int)GlobalGameDate.ࡼ - 1].presAnim)
                            {
                                dqv[(int)GlobalGameDate.ࡼ - 1].setPressArrayState(dqv[(int)GlobalGameDate.ࡼ - 1].arrAnimPress[0]);
                            }


                            // In modes 2 and 3 the combo sound plays only at exact steps 2, 5, 10,
                            // 20 and 30, whereas the chain-end sounds use thresholds.
                            switch (dve - 1)
                            {
                                case 2:
                                    ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeSilver);
                                    break;
                                case 5:
                                    ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeRank);
                                    break;
                                case 10:
                                    ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeOperationClient);
                                    break;
                                case 20:
                                    ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeReadyBuyGood);
                                    break;
                                case 30:
                                    ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeWordWarning);
                                    break;
                            }
                        }
                    }
                    mChainLineCount = mChainLineCount + array7[0];

                    if (dtr >= 7)
                    {
                        switch (dwn)
                        {
                            case 0:
                            case 7:
                                dwn = mComboSoundsAfter0[UnityEngine.Random.Range(0, mComboSoundsAfter0.Length)];
                                break;
                            case 5:
                                dwn = mComboSoundsAfter5[UnityEngine.Random.Range(0, mComboSoundsAfter5.Length)];
                                break;
                            case 4:
                                dwn = mComboSoundsAfter4[UnityEngine.Random.Range(0, mComboSoundsAfter4.Length)];
                                break;
                            case 1:
                                dwn = mComboSoundsAfter1[UnityEngine.Random.Range(0, mComboSoundsAfter1.Length)];
                                break;
                            case 3:
                                dwn = mComboSoundsAfter3[UnityEngine.Random.Range(0, mComboSoundsAfter3.Length)];
                                break;
                        }
                        ࢃࣧ.mGameMusicAudioContronler.PlaySpecialSoundNow(2, 3 + dwn);
                    }
                    else
                    {
                        dwn = 0;
                        ࢃࣧ.mGameMusicAudioContronler.PlaySpecialSoundNow(2, 3 + dtr);
                    }
                    dtr++;

                    // For initType 5, a clear made with the goal piece (shape number / 4 equal to
                    // ࢹ, so shapes 8–11 give 2) spawns a hidden reward flyer, counted in dtz.
                    if (gameManager.initType == 5 && mCurTile.getShape() / 4 == gameManager.ࢹ)
                    {
                        GameObject gameObject2 = CreatObj(resourcesManager.GetObj(effectNames[21]), (float)dup[array7[4]].bnk * Court.ࣉ, (float)(-(float)dup[array7[4]].ࡡ * Court.bnn), 0f, mMainUILayerObj);
                        UIAnimationButton component = gameObject2.GetComponentInChildren<UIAnimationButton>();
                        component.SetSkin(gameManager.ࢹ.ToString());
                        MoveObject component2 = gameObject2.GetComponent<MoveObject>();
                        component2.MoveDestinationGo = mGoalNumber.transform;
                        gameObject2.SetActive(false);
                        ࠨ.Add(gameObject2);
                        dtz++;
                    }
                    // Task 4 counts the kind of piece that made a clear, as shape / 4.
                    GlobalGameDate.TaskCount(4, mCurTile.getShape() / 4);
                    if (array7[0] >= 4)
                    {
                        if (drs > 0)
                        {
                            CreatBeiji(array7[0] - 3 + drs);
                            drs = 0;
                        }
                        else
                        {
                            CreatBeiji(array7[0] - 3);
                        }

                    }
                    else
                    {
                        if (drs > 0)
                        {
                            CreatBeiji(drs);
                            drs = 0;
                        }
                    }
                    if (array7[2] >= 1)
                        ࡢ = ࡢ + array7[2];
                    if (array7[3] >= 1)
                        ࣄ += array7[3];
                    if (array7[5] >= 1)
                        ࢇ += array7[5];
                    dsg = dsg + array7[0];
                    GlobalGameDate.ࡱ = GlobalGameDate.ࡱ + array7[0];

                    // Mode 3 pays no points for lines. The second countScore argument is 0 at lock
                    // and 1 in resolution.
                    if(GlobalGameDate.eos != 3)
                    {
                        if (dru > 0)
                        {
                            int num38 = countScore(array7[0], 0, dru * 2);
                            dru = 0;
                            CreatNormalScore(dqz.gameObject.transform, dup[array7[4]].bnk * Court.ࣉ + 23, (float)(-(float)dup[array7[4]].ࡡ * Court.bnn), num38);
                        }
                        else
                        {
                            int num38 = countScore(array7[0], 0, 1);
                            if (GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3)
                            {
                                num38 += (num38 * (dve - 1) / 2);
                            }
                            CreatNormalScore(dqz.gameObject.transform, dup[array7[4]].bnk * Court.ࣉ + 23, (float)(-(float)dup[array7[4]].ࡡ * Court.bnn), num38);
                        }
                    }
                    // A spin that also clears shows effect 42 with the piece kind as its skin. It
                    // earns 500 points except in mode 3.
                    if (ࢻ > 1)
                    {
                        GameObject gameObject2 = CreatObj(resourcesManager.GetObj(effectNames[42]), (float)dup[array7[4]].bnk * Court.ࣉ, (float)(-(float)dup[array7[4]].ࡡ * Court.bnn), 0f, mMainUILayerObj);
                        UIAnimationButton component2 = gameObject2.GetComponentInChildren<UIAnimationButton>();
                        int num38 = mCurTile.getShape() / 4;
                        component2.SetSkin(num38.ToString());

                        if(GlobalGameDate.eos != 3)
                        {
                            CreatNormalScore(dqz.gameObject.transform, dup[array7[4]].bnk * Court.ࣉ, (float)(-(float)dup[array7[4]].ࡡ * Court.bnn), 500);
                        }
                    }
                    ࢨ = 0;
                }
                else
                {
                    // A lock with no clear plays the sound for ࢨ, if set, and resets it.
                    if (ࢨ > 0)
                    {
                        switch (ࢨ)
                        {
                            case 1:
                                ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeBlackPhoneVoice);
                                break;
                            case 2:
                                if (GlobalGameDate.ࢪ == 1)
                                {
                                    ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeInterruppt);
                                }
                                else
                                {
                                    ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBlackPhone);
                                }
                                break;
                        }
                    }
                    ࢨ = 0;

                    // In modes 2 and 3 a lock with no clear breaks the combo: the best is kept,
                    // task 1 is counted, and dve is reset.
                    if (GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3)
                    {
                        if ((int)dvf < dve)
                        {
                            dvf = dve;
                        }
                        GlobalGameDate.TaskCount(1, dve);
                        dve = 0;
                    }

                    // With bDrainEnergyOnNoClear, energy falls by one on every lock without a
                    // clear when dts is 2, and on every second such lock when dts is 1. For
                    // example, dto 5 with dts 1 drops to 4 after two empty locks. It never goes
                    // below 0.
                    if (dts == 2 && gameManager.bDrainEnergyOnNoClear)
                    {
                        if (dto > 0)
                        {
                            dto--;
                            ShowEnergyAnim(true, dto);
                        }
                    }
                    else if (dts == 1 && gameManager.bDrainEnergyOnNoClear)
                    {
                        ࢬ++;
                        if (ࢬ >= 2)
                        {
                            ࢬ = 0;
                            if (dto > 0)
                            {
                                dto--;
                                ShowEnergyAnim(true, dto);
                            }
                        }
                    }
                }
                // The next piece is taken but kept hidden. ࢸ 1 resolves this lock next frame, and
                // spawn happens after that. ࢻ is reset, so the next lock is not a spin unless the
                // new piece is turned.
                SetCurrentTile();
                mCurTile.SetTileVisible(false);
                dsh = false;

                ࢸ = 1;
                ࢻ = 0;
            }
            else
            {
                ࡊ = ࡊ + Time.deltaTime;
                // A fast drop moves at a speed set by the mode. Mode 3 moves one row per 0.5 s.
                // Local play with GlobalGameDate.ࢪ 0 moves a row every frame and shakes the board;
                // SetShake ignores repeats while easing. Other cases move a row every 0.2 s or
                // every frame.
                if (ࠤ)
                {
                    if (GlobalGameDate.eos == 3)
                    {
                        if (ࡊ > 0.5)
                        {
                            ࡱ = 0;
                            ࡊ = 0f;

                            moveDown();
                        }
                    }
                    else if(GlobalGameDate.ࢪ == 0 && GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3)
                    {
                        ࡱ = 0;
                        ࡊ = 0f;
                        dsj = true;
                        if (dsj)
                        {
                            dsj = false;
                            SetShake();
                        }

                        moveDown();

                    }
                    else if(GlobalGameDate.ࢪ == 1 || GlobalGameDate.eos == 2)
                    {
                        if (ࡊ > 0.2)
                        {
                            ࡱ = 0;
                            ࡊ = 0f;
                            moveDown();
                        }
                    }
                    else if(GlobalGameDate.ࢪ == 2 && GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3)
                    {
                        if(ࡊ > 0.2)
                        {
                            ࡱ = 0;
                            ࡊ = 0f;
                            moveDown();
                        }
                    }
                    else if (ࡊ > 0.0)
                    {
                        ࡱ = 0;
                        ࡊ = 0f;
                        moveDown();
                    }

                    // During a fast drop at guide step ࡎ of the first script, the step becomes 60
                    // and the frame ends.
                    if(GlobalGameDate.eor == -1 && GlobalGameDate.eny == -1 && GlobalGameDate.enx == ࡎ)
                    {
                        GlobalGameDate.enx = 60;
                        return;
                    }
                }
                else if(ࢪ == 2 && videoControlers.Count > mVideoRecordCount && videoControlers[mCurTile.m_Tileindex].downTime > 0f && videoControlers[mCurTile.m_Tileindex].downTime <= (float)gameManager.showSpeed)
                {
           
                    mCurTile.SetMTile(videoControlers[mCurTile.m_Tileindex].shape, true);
                    mCurTile.setOffset(videoControlers[mCurTile.m_Tileindex].offsetX, videoControlers[mCurTile.m_Tileindex].offsetY);
                    mCurTile.CheckLinkBlock();
                    ࠤ = false;
                    dsh = true;
                    ࡊ = 0;

                    ClearYushe();
                }
                else if (ࡊ > mFallInterval)
                {
                    ࡊ = 0f;
                    if(GlobalGameDate.eos != 0)
                    {
                        moveDown();
                    }
                    
                }
                

            }
        }


    }

    /// <summary>
    /// Builds a prefab instance under parent at the given local position with no rotation. A null
    /// prefab gives null.
    /// </summary>
    private GameObject CreatObj(GameObject prefab, float x, float y, float z, Transform parent)
    {
        if (prefab == null)
        {
            return null;
        }
        GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
        obj.transform.parent = parent;
        obj.transform.localPosition = CTools.getVector3(x, y, z);
        obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        return obj;
    }

    /// <summary>
    /// Scores points: they are added to the level score (and, in the classic modes 2 and 3, to the
    /// mode score shown by dqt), and a number pops up at (x, y) on the court and flies to target.
    /// </summary>
    private void CreatNormalScore(Transform target, float x, float y, int score)
    {
        // A score of 0 or less changes nothing and shows no popup.
        if (score <= 0)
        {
            return;
        }
        // The score is added by unwrapping the ObscuredInt, adding and wrapping it again.
        // gameScore mirrors the result.
        gameManager.showScore = (ObscuredInt)((int)gameManager.showScore + score);
        gameScore = (int)gameManager.showScore;
        if (GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3)
        {
            GlobalGameDate.eqo = GlobalGameDate.eqo + score;
            // The mode display is raised by the difference only when it is behind. Shown 500
            // against a score of 700 adds 200 slowly.
            if (dqt.GetNum() < (int)gameManager.showScore)
            {
                dqt.SetSlowAdd((int)gameManager.showScore - dqt.GetNum());
                dqt.SetAnim_Press();
            }
        }
        // The points are already added before the popup is built, so a missing popup prefab does
        // not lose them.
        GameObject obj = CreatObj(resourcesManager.GetObj(effectNames[1]), x, y, 0f, mMainUILayerObj);
        if (obj == null)
        {
            return;
        }
        NumberShow number = obj.GetComponentInChildren<NumberShow>();
        if (number != null)
        {
            number.lenghtNum = score;
            number.Init();
        }
        MoveObject move = obj.GetComponent<MoveObject>();
        if (move != null && target != null)
        {
            move.MoveDestinationGo = target;
        }
    }

    /// <summary>
    /// A chain of combo clears: the combo count pops up, the best combo is kept, and outside the
    /// classic modes (which already scale the line score by the combo) each step is worth 50
    /// points more than the one before.
    /// </summary>
    private void CreatComboScore(int combo)
    {
        // maxCombo keeps the best combo reached.
        ComboNum = combo;
        if (maxCombo < combo)
        {
            maxCombo = combo;
        }
        GameObject obj = CreatObj(resourcesManager.GetObj(effectNames[8]), 230f, -400f, 0f, mMainUILayerObj);
        if (obj != null)
        {
            NumberShow number = obj.GetComponentInChildren<NumberShow>();
            if (number != null)
            {
                number.lenghtNum = combo;
                number.Init();
            }
        }
        // For example, a combo of 3 earns 150 points.
        if (GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3)
        {
            ComboScore += 50 * combo;
            CreatNormalScore(dqz.gameObject.transform, 230f, -400f, 50 * combo);
        }
    }

    /// <summary>
    /// Sets the multiplier dru that the next scored clear uses (its points count dru * 2 times) and
    /// shows it.
    /// </summary>
    private void CreatBeiji(int count)
    {
        // A count of 0 or less is ignored. A new count replaces dru rather than adding to it, and
        // the popup shows count × 2.
        if (count <= 0)
        {
            return;
        }
        dru = count;
        GameObject obj = CreatObj(resourcesManager.GetObj(effectNames[9]), 230f, -300f, 0f, mMainUILayerObj);
        if (obj != null)
        {
            NumberShow number = obj.GetComponentInChildren<NumberShow>();
            if (number != null)
            {
                number.lenghtNum = count * 2;
                number.Init();
            }
        }
        ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeShowBlackPhone);
    }

    /// <summary>
    /// Runes of the weekly gem contest: count runes are won and their number flies from (x, y) to
    /// the rune counter target.
    /// </summary>
    private void CreatFuwenScore(GameObject prefab, Transform target, float x, float y, int count)
    {
        // The runes are counted even if the popup cannot be built.
        FuWenClass1Score += count;
        GameObject obj = CreatObj(prefab, x, y, 0f, mMainUILayerObj);
        if (obj == null)
        {
            return;
        }
        NumberShow number = obj.GetComponentInChildren<NumberShow>();
        if (number != null)
        {
            number.lenghtNum = count;
            number.Init();
        }
        MoveObject move = obj.GetComponent<MoveObject>();
        if (move != null && target != null)
        {
            move.MoveDestinationGo = target;
        }
    }

    /// <summary>
    /// The flash of a removed row, across the middle of the court at height y.
    /// </summary>
    private void CreatRomoveAnim(float y)
    {
        // Court.ࣉ × 5 puts the flash at the middle column of a court ten cells wide.
        CreatObj(texiaoClear, Court.ࣉ * 5, y, 0f, mMainUILayerObj);
    }

    /// <summary>
    /// The closing show of a passed level. When it has played (about two seconds), the level ends
    /// with a pass.
    /// </summary>
    private void CreatAssistEffect(GameObject prefab)
    {
        // The effect goes under GUIParent at z 1100, and the level is flagged as passed before the
        // coroutine starts.
        mAssistEffect = CreatObj(prefab, 0f, 0f, 1100f, ࢃࣧ.GUIParent);
        mIsLevelPassed = true;
        StartCoroutine(ShowOver());

        // Waits until two seconds have run or the effect is gone or inactive, whichever is first,
        // then calls GameOver(0).
        IEnumerator<object> ShowOver()
        {
            float wait = 2f;
            while (wait > 0f && mAssistEffect != null && mAssistEffect.activeSelf)
            {
                wait -= Time.deltaTime;
                yield return null;
            }
            GameOver(0);
        }
    }

    /// <summary>
    /// The show of the time or steps left at the end of a passed level. What is left is spent on
    /// the blocks still in the court: one flyer per 2 seconds or per step goes from the bar to a
    /// block (the -2 phase of playGame); ࠇࢾ 2 then starts the row clear.
    /// </summary>
    private void CreatShowTime()
    {
        // What is left becomes a number of blocks. Time counts as one block per 2 units: failBelow
        // 120 and showSpeed 100 give (120 − 100) / 2 = 10. Steps count one each.
        CreatObj(resourcesManager.GetObj(effectNames[15]), 0f, 100f, 1100f, ࢃࣧ.GUIParent);
        mLeftoverFlyerPrefab = resourcesManager.GetObj(effectNames[28]);
        int left = 0;
        if (gameManager.failType == 1)
        {
            left = (int)((gameManager.failBelow - (float)gameManager.showSpeed) / 2f);
        }
        else if (gameManager.failType == 2)
        {
            left = gameManager.failBelow - (int)gameManager.usedSteps;
        }
        dwz.Clear();
        CourtTile[,] matrix = court.getMatrix();
        // Occupied cells are collected row by row from the top, left to right, until the count is
        // reached. A court with fewer blocks uses them all.
        for (int y = 0; y < Court.COURT_HEIGHT; y++)
        {
            for (int x = 0; x < Court.mMaxX; x++)
            {
                if (dwz.Count < left && matrix[x, y].mTileState != 0 && matrix[x, y].mBlock != null)
                {
                    dwz.Add(matrix[x, y].mBlock);
                }
            }
        }
        dxa = 0f;
        dxb = 0;
        // Without blocks, or without a flyer prefab that has a MoveObject, the show is skipped and
        // ࠇࢾ goes to 2 at once.
        if (dwz.Count > 0 && mLeftoverFlyerPrefab != null && mLeftoverFlyerPrefab.GetComponent<MoveObject>() != null)
        {
            ࠇࢾ = 1;
            StartCoroutine(SpendOver());
        }
        else
        {
            dwz.Clear();
            ࠇࢾ = 2;
        }

        // Ends the show half a second after phase -2 has removed the last block from dwz.
        IEnumerator<object> SpendOver()
        {
            while (dwz.Count > 0)
            {
                yield return null;
            }
            yield return new WaitForSeconds(0.5f);
            ࠇࢾ = 2;
        }
    }

    /// <summary>
    /// The piece can be steered only while it is shown, not following a path, not locking, and
    /// no clear is being resolved.
    /// </summary>
    private bool CanSteer()
    {
        return !(mCurTile == null || !mCurTile.CheckTileVisible() || mCurTile.mFollowingPath || dsh || ࢸ != 0);
    }

    private bool moveLeft()
    {
        if (!CanSteer() || !mCurTile.moveLeftOnCourt(court))
        {
            return false;
        }
        // A shift after a turn clears ࢻ, so a lock right after it does not count as a spin.
        ࢻ = 0;
        CheckYuShe();
        return true;
    }

    private bool moveRight()
    {
        if (!CanSteer() || !mCurTile.moveRightOnCourt(court))
        {
            return false;
        }
        ࢻ = 0;
        CheckYuShe();
        return true;
    }

    /// <summary>
    /// One row down. A piece that cannot go further lands: the fast drop ends and the lock (dsh)
    /// runs in playGame.
    /// </summary>
    private bool moveDown()
    {
        // Returns false both when steering is not allowed and when the piece lands. Only landing
        // sets dsh and stops the fast drop.
        if (!CanSteer())
        {
            return false;
        }
        if (mCurTile.moveDownOnCourt(court))
        {
            return true;
        }
        ࠤ = false;
        dsh = true;
        ClearYushe();
        return false;
    }

    private bool rotate_right()
    {
        // The turn is tried only when steering is allowed. Turned reads the rotation result.
        return CanSteer() && Turned(mCurTile.rotateRightOnCourt(court));
    }

    private bool rotate_left()
    {
        return CanSteer() && Turned(mCurTile.rotateLeftOnCourt(court));
    }

    /// <summary>
    /// After a rotation: ࢻ keeps 1 for a plain turn and 2 for a turn that needed a wall kick,
    /// which makes the lock a spin; 0 means the piece could not turn.
    /// </summary>
    private bool Turned(int turned)
    {
        // On success, sound 2 plays and the preview is refreshed.
        if (turned == 0)
        {
            return false;
        }
        ࢻ = turned;
        ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(2);
        CheckYuShe();
        return true;
    }

    /// <summary>
    /// Hard drop: playGame moves the piece down step by step (ࠤ) until it lands.
    /// </summary>
    private void fastDrop()
    {
        // The timer restarts, so the fast-drop pace set by the mode counts from this call.
        if (!CanSteer())
        {
            return;
        }
        ClearYushe();
        ࠤ = true;
        ࡊ = 0f;
    }

    /// <summary>
    /// Drops the piece onto a tapped placement preview: it follows the path worked out for that
    /// placement (or is put there at once without one) and locks when it arrives.
    /// </summary>
    private void fastDrop(TileShow target, int[,] path)
    {
        if (target == null || !CanSteer())
        {
            return;
        }
        ClearYushe();
        // A path is followed step by step by UpDatePath. The lock, though marked at once, waits
        // for the path to end, because the lock needs mFollowingPath to be false.
        if (path != null && path.GetLength(0) > 0)
        {
            mCurTile.SetMovePath(path);
        }
        else
        {
            mCurTile.SetMTile(target.getShape(), true);
            mCurTile.setOffset(target.getOffsetX(), target.getOffsetY());
            mCurTile.CheckLinkBlock();
        }
        ࠤ = false;
        dsh = true;
        ࡊ = 0f;
    }

    /// <summary>
    /// One step of gravity for loose blocks: every block with a free cell under it falls one row.
    /// Linked blocks hold together and do not fall here. True while anything moved.
    /// </summary>
    private bool moveDownAllTile()
    {
        // Rows are scanned bottom to top, starting one above the bottom row, so a block only moves
        // into a row that has already been scanned. Each call lowers every loose column by exactly
        // one row. For example, blocks at rows 20 and 21 over empty row 22 end at 21 and 22.
        bool moved = false;
        CourtTile[,] matrix = court.getMatrix();
        for (int y = Court.COURT_HEIGHT - 2; y >= 0; y--)
        {
            for (int x = 0; x < Court.mMaxX; x++)
            {
                CourtTile cell = matrix[x, y];
                CourtTile below = matrix[x, y + 1];
                if (cell.mTileState == 0 || cell.mBlock == null || below.mTileState != 0)
                {
                    continue;
                }
                bool linked = false;
                // One non-null link in blLink is enough to keep the block in place.
                for (int k = 0; k < cell.mBlock.blLink.Length; k++)
                {
                    if (cell.mBlock.blLink[k] != null)
                    {
                        linked = true;
                    }
                }
                if (linked)
                {
                    continue;
                }
                below.mTileState = cell.mTileState;
                below.mBlock = cell.mBlock;
                cell.mTileState = 0;
                cell.mBlock = null;
                below.mBlock.SetOffset(x, y + 1);
                moved = true;
            }
        }
        return moved;
    }

    /// <summary>
    /// True while a board item's effect is still playing.
    /// </summary>
    private bool UpdateDaoju()
    {
        // mBoardItemEffect is not cleared in this method, so the wait ends when it becomes null
        // elsewhere.
        return mBoardItemEffect != null;
    }

    /// <summary>
    /// Uses the goods the player took into the round (dvn, by slot), one slot per call: score
    /// double (1) doubles the next scored clear, score bomb (6) scores 1000 at once, +25 (10) adds
    /// time or steps, and split, wish and avalanche (7, 8, 9) start their board effect, which makes
    /// the call return true so the effect plays before the next piece.
    /// </summary>
    private bool InitDaoju()
    {
        // Items are not used in modes 2 and 3 or while a board effect (ࢇࡑ) is active.
        if (GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3 || ࢇࡑ != 0)
        {
            return false;
        }
        for (int i = 0; i < dvn.Length; i++)
        {
            int goods = dvn[i];
            if (goods <= 0)
            {
                continue;
            }
            // The slot is emptied before its item runs, so each item works once. A code not listed
            // is thrown away and the loop goes on to the next slot.
            dvn[i] = 0;
            switch (goods)
            {
                case 1:
                    // The score double only raises drs. The next four-line clear, or any clear
                    // that checks drs, turns it into a multiplier.
                    drs = drs + 1;
                    return false;
                case 6:
                    CreatNormalScore(dqz.gameObject.transform, 230f, -600f, 1000);
                    return false;
                case 10:
                    AddTimeOrStep(25);
                    return false;
                case 7:
                case 8:
                case 9:
                    // The same board items as the pets' skills: 7 split, 8 wish, 9 avalanche.
                    ࢇࡑ = goods - 6;
                    ࢆ = true;
                    mBoardItemEffect = CreatObj(resourcesManager.GetObj(effectNames[ࡾ]), 250f, -750f, 0f, mMainUILayerObj);
                    if (mBoardItemEffect != null)
                    {
                        UIAnimationLockButton anim = mBoardItemEffect.GetComponent<UIAnimationLockButton>();
                        if (anim != null)
                        {
                            anim.showType = goods - 5;
                            anim.setPressState();
                        }
                    }
                    // The piece is hidden while the effect plays. The spawn check later reuses it
                    // instead of taking a new one.
                    mCurTile.SetTileVisible(false);
                    ClearYushe();
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Energy of the "every three" levels (boolModeIndex 1): when the bar is full (7) it is spent to
    /// blast the two bottom rows, and the board settles before the next piece.
    /// </summary>
    private bool GamePowerControl()
    {
        // Nothing happens unless boolModeIndex is 1, the bar holds at least 7 and the court is not
        // empty.
        if (boolModeIndex != 1 || addPoint < 7 || court.CheckCourtMaxHeight() <= 0)
        {
            return false;
        }
        // The bar is emptied and redrawn with the reduce sound.
        addPoint = 0;
        ShowEnergyAnim(true, addPoint);
        // The bottom row is removed twice at most, stopping early if the court runs empty.
        for (int i = 0; i < 2; i++)
        {
            if (court.CheckCourtMaxHeight() <= 0)
            {
                break;
            }
            int[] removed = court.eliminateRows(Court.COURT_HEIGHT - 1, 1, this, true);
            CreatRomoveAnim(removed[2] - 46);
        }
        // The forced gravity pass makes resolution drop the blocks above before it looks for
        // lines.
        mForceDropPass = true;
        SetShake();
        return true;
    }

    /// <summary>
    /// One wave of the avalanche: the bottom row goes, the snow falls and the blocks above drop.
    /// </summary>
    private void XuebengShowOK(GameObject obj)
    {
        // A wave on an empty court still plays its snow and shake but removes nothing.
        if (court.CheckCourtMaxHeight() > 0)
        {
            int[] removed = court.eliminateRows(Court.COURT_HEIGHT - 1, 1, this, true);
            CreatRomoveAnim(removed[2] - 46);
        }
        CreatObj(resourcesManager.GetObj(effectNames[29]), 0f, 0f, 0f, mMainUILayerObj);
        mForceDropPass = true;
        SetShake();
    }

    /// <summary>
    /// A short jolt of the board: it grows a little and eases back (mScaleEasing in UpdateGameRun).
    /// </summary>
    private void SetShake()
    {
        // A jolt already easing is not restarted. The board is scaled to 1.02 and eased back
        // elsewhere.
        if (mScaleEasing)
        {
            return;
        }
        transform.localScale = CTools.getVector3(1.02f, 1.02f, 1f);
        mScaleEasing = true;
    }

    /// <summary>
    /// Recording (ࢪ 1): the piece just locked becomes the next entry of the record.
    /// </summary>
    private void AddVideo_mTile(TileShow tile)
    {
        // Each lock adds one entry. mVideoRecordCount follows videoControlers.Count while only
        // this method adds to it.
        VideoControler video = new VideoControler();
        video.record = tile.m_Tileindex;
        video.shape = tile.getShape();
        video.offsetX = tile.getOffsetX();
        video.offsetY = tile.getOffsetY();
        videoControlers.Add(video);
        mVideoRecordCount++;
    }

    /// <summary>
    /// Stores where and when the recorded piece index locked, which the replay (ࢪ 2) waits for.
    /// </summary>
    private void AddVideo_mDownTime(int index, int shape, int x, int y, float time)
    {
        // An index outside the list is ignored.
        if (index < 0 || index >= videoControlers.Count)
        {
            return;
        }
        videoControlers[index].shape = shape;
        videoControlers[index].offsetX = x;
        videoControlers[index].offsetY = y;
        videoControlers[index].downTime = time;
    }

    /// <summary>
    /// The energy bar: the first value cells are lit and the rest dark. A drop also plays the lose
    /// sound.
    /// </summary>
    private void ShowEnergyAnim(bool isReduce, int value)
    {
        // For example, value 3 on a bar of 7 cells lights cells 0 to 2 and darkens 3 to 6.
        if (Hp != null)
        {
            Hp.SetActive(true);
        }
        if (HpNumbers != null)
        {
            for (int i = 0; i < HpNumbers.Length; i++)
            {
                if (i < value)
                {
                    HpNumbers[i].setPressState();
                }
                else
                {
                    HpNumbers[i].setNormalState();
                }
            }
        }
        // GamePowerControl also passes true when it spends a full bar, so that plays the sound as
        // well.
        if (isReduce)
        {
            ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBlackPhone);
        }
    }
}
