/*
 * Runs the play screen frame by frame. UpdateGameRun is the per-frame step: it handles the back
 * keys and eases the board scale, then passes a chain of early-return gates (pause, dsk, the death
 * rows, ࢆ, finished states) before it reaches the clock, the pet skill timer, the win and overflow
 * checks, automatic view moves and held-move repeats. The frame counter dxe throttles label and
 * warning refreshes. ShowTimeLogic fills the opening counter and then opens the task panel; play
 * begins through ShowGameTask or CreatStartGame, and mbStartGame lets CreatStartGame run once. Pet
 * skills pass from chuckPetReleaseSkillAnimation to chuckPetSkillRelease, which sets ࢇࡑ and makes
 * mBoardItemEffect; SetFenliDizhan changes the board once that effect settles.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameRunControler : MonoBehaviour {
	
	/// <summary>
	/// Public and set from outside. Task panels, the fail screen, teaching prefabs, GUIParent and
	/// every sound played here are reached through it with no null check, so it must be assigned
	/// before the first frame of play.
	/// </summary>
	public  GameGUIControler ࢃࣧ;
	
	/// <summary>
	/// Seconds left before the next repeated move while dwr holds a direction. It is zeroed when no
	/// direction is held, so a new hold moves on its first frame and then every 0.03 s after that.
	/// </summary>
	float moveRepeatDelay;
	
	/// <summary>
	/// dvd grows from 0 to 1 over one second and dvc is failBelow scaled by it. The bar
	/// processboard and the counter duv both follow dvc, while ࡩ keeps a 0.1 s blink cycle. Once
	/// dvd has reached 1 and ࡩ passes 0.05 s, the fill ends, the task panel or the game start is
	/// triggered, and duv is redrawn at the full limit.
	/// </summary>
	private void ShowTimeLogic() {
		// CreatStartTime sets ࢡࢾ to 1, and the end of the fill sets it to -2, which keeps later
		// frames out of this block.
		if (ࢡࢾ > 0) {
			ࡩ += Time.deltaTime;
			dvd += Time.deltaTime;
			if (dvd >= 1f) {
				dvd = 1f;
			}
			// failBelow 90 with dvd 0.4 gives dvc 36, and the next line turns that back into a bar
			// value of 0.4. Since dvd is clamped at 1, dvc never passes failBelow.
			dvc = dvd * gameManager.failBelow / 1f;
			float 经过的进度 = dvc / gameManager.failBelow;
			processboard.value = 经过的进度;
			// While dvd is below 1, passing 0.05 s hides duv and passing 0.1 s shows it again and
			// restarts ࡩ, so the counter is hidden for the second half of each cycle. The end of
			// the fill also waits for this check, so it can lag the full bar by up to 0.05 s.
			if (ࡩ >= 0.05f) {
				if (dvd >= 1f) {
					ࡩ = 0f;
					dvd = 0f;
					ࢡࢾ = -2;
					// Weekly modes (eot 1 or 2) start the panel with eot + 6; every other case
					// uses gameManager.initType. Branches that lock the board with
					// SetButtonCanOnClick(false) leave the panel on screen. The others hide it at
					// once and start the round through ShowGameTask. In each case dva keeps the
					// panel's GameTaskControler. With eos nonzero outside those weekly modes, no
					// panel is made and CreatStartGame runs directly.
					if (GlobalGameDate.eot == 1 || GlobalGameDate.eot == 2) {
						if (GlobalGameDate.eof == 0) {
							CTools.SetButtonCanOnClick(base.gameObject, false);
							GameObject obj_zhoucai = ࢃࣧ.ShowGameTask();
							GameTaskControler cmp_zhoucai = obj_zhoucai.GetComponent<GameTaskControler>();
							cmp_zhoucai.mGameRun = this;
							cmp_zhoucai.Init(GlobalGameDate.eot + 6);
							dva = cmp_zhoucai;
						}
						else {
							GameObject obj_zhoucai = ࢃࣧ.ShowGameTask();
							GameTaskControler cmp_zhoucai = obj_zhoucai.GetComponent<GameTaskControler>();
							cmp_zhoucai.mGameRun = this;
							cmp_zhoucai.Init(GlobalGameDate.eot + 6);
							obj_zhoucai.SetActive(false);
							ShowGameTask();
							dva = cmp_zhoucai;
						}
					}
					else if (GlobalGameDate.eos == 0) {
						// The pairs ࡋ/115 and 9/75 and the eof 0 case keep the panel visible with
						// the board locked; the other pairs and the final fallback hide it and
						// start at once.
						if (GlobalGameDate.eor == -1 && GlobalGameDate.eny == -1) {
							GameObject obj_zhoucai = ࢃࣧ.ShowGameTask();
							GameTaskControler cmp_zhoucai = obj_zhoucai.GetComponent<GameTaskControler>();
							cmp_zhoucai.mGameRun = this;
							cmp_zhoucai.Init(gameManager.initType);
							obj_zhoucai.SetActive(false);
							ShowGameTask();
							dva = cmp_zhoucai;
						}
						else if (GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6) {
							GameObject obj_zhoucai = ࢃࣧ.ShowGameTask();
							GameTaskControler cmp_zhoucai = obj_zhoucai.GetComponent<GameTaskControler>();
							cmp_zhoucai.mGameRun = this;
							cmp_zhoucai.Init(gameManager.initType);
							obj_zhoucai.SetActive(false);
							ShowGameTask();
							dva = cmp_zhoucai;
						}
						else if (GlobalGameDate.eor == 1 && GlobalGameDate.eny == 0) {
							GameObject obj_zhoucai = ࢃࣧ.ShowGameTask();
							GameTaskControler cmp_zhoucai = obj_zhoucai.GetComponent<GameTaskControler>();
							cmp_zhoucai.mGameRun = this;
							cmp_zhoucai.Init(gameManager.initType);
							obj_zhoucai.SetActive(false);
							ShowGameTask();
							dva = cmp_zhoucai;
						}
						else if (GlobalGameDate.eor == 17 && GlobalGameDate.eny == 1) {
							GameObject obj_zhoucai = ࢃࣧ.ShowGameTask();
							GameTaskControler cmp_zhoucai = obj_zhoucai.GetComponent<GameTaskControler>();
							cmp_zhoucai.mGameRun = this;
							cmp_zhoucai.Init(gameManager.initType);
							obj_zhoucai.SetActive(false);
							ShowGameTask();
							dva = cmp_zhoucai;
						}
						else if (GlobalGameDate.eor == ࡋ && GlobalGameDate.eny == 115) {
							CTools.SetButtonCanOnClick(base.gameObject, false);
							GameObject obj_zhoucai = ࢃࣧ.ShowGameTask();
							GameTaskControler cmp_zhoucai = obj_zhoucai.GetComponent<GameTaskControler>();
							cmp_zhoucai.mGameRun = this;
							cmp_zhoucai.Init(gameManager.initType);
							dva = cmp_zhoucai;
						}
						else if (GlobalGameDate.eor == 9 && GlobalGameDate.eny == 75) {
							CTools.SetButtonCanOnClick(base.gameObject, false);
							GameObject obj_zhoucai = ࢃࣧ.ShowGameTask();
							GameTaskControler cmp_zhoucai = obj_zhoucai.GetComponent<GameTaskControler>();
							cmp_zhoucai.mGameRun = this;
							cmp_zhoucai.Init(gameManager.initType);
							dva = cmp_zhoucai;
						}
						else if (GlobalGameDate.eof == 0) {
							CTools.SetButtonCanOnClick(base.gameObject, false);
							GameObject obj_zhoucai = ࢃࣧ.ShowGameTask();
							GameTaskControler cmp_zhoucai = obj_zhoucai.GetComponent<GameTaskControler>();
							cmp_zhoucai.mGameRun = this;
							cmp_zhoucai.Init(gameManager.initType);
							dva = cmp_zhoucai;
						}
						else {
							GameObject obj_zhoucai = ࢃࣧ.ShowGameTask();
							GameTaskControler cmp_zhoucai = obj_zhoucai.GetComponent<GameTaskControler>();
							cmp_zhoucai.mGameRun = this;
							cmp_zhoucai.Init(gameManager.initType);
							obj_zhoucai.SetActive(false);
							ShowGameTask();
							dva = cmp_zhoucai;
						}
					}
					else {
						CreatStartGame();
					}
					duv.SetVisible(true);
					
					if (dvb == 0) {
						
						// CTools.getNumString turns minutes and seconds into strings, which are
						// joined before Int32.Parse so the minute digits lead; 150 s gives minute
						// 2 and sec 30. Parse throws if the joined text is not a number.
						int second = gameManager.failBelow;
						int minute = second / 60;
						
						
						int sec = second % 60;
						duv.lenghtNum = Int32.Parse(CTools.getNumString(minute.ToString(), 1) + CTools.getNumString(sec.ToString(), 2));
						duv.Init();
					
					}
					
					else if (dvb == 1) {
						
						duv.lenghtNum = gameManager.failBelow;
						duv.Init();
					
					}
					
					
					processboard.value = 1f;
				}
				else {
					duv.SetVisible(false);
				}
			}
			
			
			if (ࡩ >= 0.1f) {
				ࡩ = 0f;
				duv.SetVisible(true);
			}
			
			// Each frame of the fill redraws duv from dvc with hasDot 3, in the dvb format. In the
			// finishing frame dvc still holds failBelow, so the full value stays on screen.
			if (dvb == 0) {
			
				// The cast truncates: failBelow 90 at dvd 0.55 gives dvc 49.5, shown as 0 minutes
				// 49 seconds.
				int totalSeconds = (int)dvc;
				
		
				int minutes = totalSeconds / 60;
				int sec = totalSeconds % 60;
		       
				duv.lenghtNum = Int32.Parse(CTools.getNumString(minutes.ToString(), 1) + CTools.getNumString(sec.ToString(), 2));
				duv.hasDot = 3;
				duv.Init();
			
			}
			
			
			else if (dvb == 1) {
				
				duv.lenghtNum = (int)dvc;
				duv.hasDot = 3;
				duv.Init();
			
			}
			
			
		}
	}
	
	
	/// <summary>
	/// Acts for ࡼ 2, 4 or 6. physicsFrameNum is the whole seconds in showSpeed, and epo latches a
	/// nonzero multiple of 30 so the animation starts once per multiple. Trace: showSpeed 29.9,
	/// 30.2, 30.6, 31.0 gives 29 (clears epo), 30 (starts and sets epo), 30 (skipped), 31 (clears
	/// epo).
	/// </summary>
	void chuckPetReleaseSkillAnimation() {
		
		if (GlobalGameDate.ࡼ == 2 || GlobalGameDate.ࡼ == 4 || GlobalGameDate.ࡼ == 6) {
			
			int physicsFrameNum = (int)(float)gameManager.showSpeed;
			int physicsFrameNumRemainder = physicsFrameNum % 30;
			if (physicsFrameNumRemainder != 0) {
				GlobalGameDate.epo = false;
			}
			
			if (physicsFrameNumRemainder == 0 && physicsFrameNum != 0 && !GlobalGameDate.epo) {
				GlobalGameDate.epo = true;
				// dqv is indexed by ࡼ - 1, so ࡼ 6 reads dqv[5] and the array needs six entries.
				dqv[GlobalGameDate.ࡼ-1].transform.position = mPetSkillAnchor.transform.position;
			
				if (GlobalGameDate.ࡼ == 2 || GlobalGameDate.ࡼ == 4 || GlobalGameDate.ࡼ == 6) {
					GlobalGameDate.epo = true;
					// Plays the wish animation only when the pet is in its resting state (lastAnimName
					// equals presAnim).
					if (dqv[GlobalGameDate.ࡼ-1].lastAnimName != dqv[GlobalGameDate.ࡼ-1].presAnim) {
						dqv[GlobalGameDate.ࡼ-1].setPressArrayState("xuyuan2");
					}
					// chuckPetSkillRelease returns at once until dqh is set here.
					dqh = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Copies a neighbour's position: index 0 takes index 1's, and any other index takes the one
	/// before it. chuckPetSkillRelease calls it with ࡼ 2, 4 or 6, so entries 1, 3 and 5 take the
	/// places of 0, 2 and 4.
	/// </summary>
	void restoreAnimationPostion() {
		if (GlobalGameDate.ࡼ-1 == 0) {
			dqv[GlobalGameDate.ࡼ-1].transform.position = dqv[GlobalGameDate.ࡼ].transform.position;
		}
		else {
			dqv[GlobalGameDate.ࡼ-1].transform.position = dqv[GlobalGameDate.ࡼ-2].transform.position;
		}
	}
	
	/// <summary>
	/// Runs once dqh is armed, the wish animation is no longer the pet's last animation, and ࢇࡑ is
	/// 0. The three blocks for ࡼ 2, 4 and 6 differ in five values. They are the ࢇࡑ value (2, 1, 3),
	/// the effect showType (3, 2, 4), the goods counter index (1, 0, 2), the video skillType (2, 1,
	/// 3) and the goods name index (7, 6, 8).
	/// </summary>
	void chuckPetSkillRelease() {
		
		if (!dqh || dqv[GlobalGameDate.ࡼ-1].lastAnimName == "xuyuan2") {
			return;
		}
		
		if (GlobalGameDate.ࡼ == 2 && ࢇࡑ == 0) {
			
			GlobalGameDate.epo = true;
			if (dqv[GlobalGameDate.ࡼ-1].lastAnimName != "xuyuan2") {

				restoreAnimationPostion();
				dqh = false;
				
				// With ࢆ set, UpdateGameRun stops right after UpdateInitBlockMove, so touches, the
				// clock and play halt. They resume when SetFenliDizhan's dsc pause runs out and
				// clears ࢆ.
				ࢆ = true;
				ࢇࡑ = 2;
				// The effect is kept in mBoardItemEffect. SetFenliDizhan waits on its
				// UIAnimationLockButton before changing the board for the ࢇࡑ just set.
				GameObject obj_clear = CreatObj(resourcesManager.GetObj(effectNames[ࡾ]), 250f, -750f, 0f, mMainUILayerObj);
				mBoardItemEffect = obj_clear;
				UIAnimationLockButton cmp_clear = obj_clear.GetComponent<UIAnimationLockButton>();
				cmp_clear.showType = 3;
				cmp_clear.setPressState();
				// Goods are saved before NumberValues[1] is redrawn from miPlayerGoodNum[1].
				GlobalGameDate.SaveGoods();
				NumberValues[1].lenghtNum = (int)GlobalGameDate.miPlayerGoodNum[1];
				NumberValues[1].Init();
				ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBlackPhoneGirl);
				
				
				
				mCurTile.SetTileVisible(false);
				ClearYushe();
				
				
				// With ࢪ at 1, the release is queued in skillVideos with its skillType and the
				// current showSpeed in ࠒ, and duk counts the entries added.
				if (ࢪ == 1) {
					VideoSkillControler video = new VideoSkillControler();
					video.skillType = 2;
					video.ࠒ = (float)gameManager.showSpeed; 
					skillVideos.Add(video);
					duk++;
				}
			  
			  
				// The use is reported when Gold is at most 1000 × (WeeklyType + 1) or Silver at
				// most 250000 × (WeeklyType + 1); with WeeklyType 1 that is 2000 gold or 500000
				// silver. UseLevel is the gem weekly contest when eot is positive, blitz when eos
				// is 1, and otherwise level eor.
				if ((int)GlobalGameDate.Gold <= 1000*(GlobalGameDate.WeeklyType+1) || (int)GlobalGameDate.Silver <= 250000*(GlobalGameDate.WeeklyType+1)) {
					GameTalkingData.getInstance().OnUse(GameReadyControler.btnGoodsName[7],1);
					if (GlobalGameDate.eot > 0) {
						GameTalkingData.getInstance().OnEvent("UseMoneyGood", "GoodName", GameReadyControler.btnGoodsName[7], "GoodNum",1, "UseLevel", "宝石周赛");
					}
					else if (GlobalGameDate.eos == 1) {
						GameTalkingData.getInstance().OnEvent("UseMoneyGood", "GoodName", GameReadyControler.btnGoodsName[7], "GoodNum",1, "UseLevel", "闪电战");
					}
					else {
						GameTalkingData.getInstance().OnEvent("UseMoneyGood", "GoodName", GameReadyControler.btnGoodsName[7], "GoodNum",1, "UseLevel", "第"+GlobalGameDate.eor+"关" );
					}
				}
			}
		}
		
		if (GlobalGameDate.ࡼ == 4 && ࢇࡑ == 0) {
			
			GlobalGameDate.epo = true;
				if (dqv[GlobalGameDate.ࡼ-1].lastAnimName != "xuyuan2") {
					restoreAnimationPostion();
					dqh = false;
					
					ࢆ = true;
					ࢇࡑ = 1;
					GameObject obj_clear = CreatObj(resourcesManager.GetObj(effectNames[ࡾ]), 250f, -750f, 0f, mMainUILayerObj);
					mBoardItemEffect = obj_clear;
					UIAnimationLockButton cmp_clear = obj_clear.GetComponent<UIAnimationLockButton>();
					cmp_clear.showType = 2;
					cmp_clear.setPressState();
					GlobalGameDate.SaveGoods();
					NumberValues[0].lenghtNum = (int)GlobalGameDate.miPlayerGoodNum[0];
					NumberValues[0].Init();
					ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBlackPhoneGirl);
				
				
				
					mCurTile.SetTileVisible(false);
					ClearYushe();
				
				
					if (ࢪ == 1) {
						VideoSkillControler video = new VideoSkillControler();
						video.skillType = 1;
					    video.ࠒ = (float)gameManager.showSpeed; 
						skillVideos.Add(video);
						duk++;
					}
				  
					if ((int)GlobalGameDate.Gold <= 1000*(GlobalGameDate.WeeklyType+1) || (int)GlobalGameDate.Silver <= 250000*(GlobalGameDate.WeeklyType+1)) {
						GameTalkingData.getInstance().OnUse(GameReadyControler.btnGoodsName[6],1);
						if (GlobalGameDate.eot > 0) {
							GameTalkingData.getInstance().OnEvent("UseMoneyGood", "GoodName", GameReadyControler.btnGoodsName[6], "GoodNum",1, "UseLevel", "宝石周赛");
						}
						else if (GlobalGameDate.eos == 1) {
							GameTalkingData.getInstance().OnEvent("UseMoneyGood", "GoodName", GameReadyControler.btnGoodsName[6], "GoodNum",1, "UseLevel", "闪电战");
						}
						else {
							GameTalkingData.getInstance().OnEvent("UseMoneyGood", "GoodName", GameReadyControler.btnGoodsName[6], "GoodNum",1, "UseLevel", "第"+GlobalGameDate.eor+"关" );
						}
					}
				}
		}
		
		if (GlobalGameDate.ࡼ == 6 && ࢇࡑ == 0) {
			
			GlobalGameDate.epo = true;
			if (dqv[GlobalGameDate.ࡼ-1].lastAnimName != "xuyuan2") {
					restoreAnimationPostion();
					dqh = false;
					
					ࢆ = true;
					ࢇࡑ = 3;
					GameObject obj_clear = CreatObj(resourcesManager.GetObj(effectNames[ࡾ]), 250f, -750f, 0f, mMainUILayerObj);
					mBoardItemEffect = obj_clear;
					UIAnimationLockButton cmp_clear = obj_clear.GetComponent<UIAnimationLockButton>();
					cmp_clear.showType = 4;
					cmp_clear.setPressState();
					GlobalGameDate.SaveGoods();
					NumberValues[2].lenghtNum = (int)GlobalGameDate.miPlayerGoodNum[2];
					NumberValues[2].Init();
					ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBlackPhoneGirl);
				
				
				
					mCurTile.SetTileVisible(false);
					ClearYushe();
				
				
					if (ࢪ == 1) {
						VideoSkillControler video = new VideoSkillControler();
						video.skillType = 3;
					    video.ࠒ = (float)gameManager.showSpeed;
						skillVideos.Add(video);
						duk++;
					}
				  
					if ((int)GlobalGameDate.Gold <= 1000*(GlobalGameDate.WeeklyType+1) || (int)GlobalGameDate.Silver <= 250000*(GlobalGameDate.WeeklyType+1)) {
						GameTalkingData.getInstance().OnUse(GameReadyControler.btnGoodsName[8],1);
						if (GlobalGameDate.eot > 0) {
							GameTalkingData.getInstance().OnEvent("UseMoneyGood", "GoodName", GameReadyControler.btnGoodsName[8], "GoodNum",1, "UseLevel", "宝石周赛");
						}
						else if (GlobalGameDate.eos == 1) {
							GameTalkingData.getInstance().OnEvent("UseMoneyGood", "GoodName", GameReadyControler.btnGoodsName[8], "GoodNum",1, "UseLevel", "闪电战");
						}
						else {
							GameTalkingData.getInstance().OnEvent("UseMoneyGood", "GoodName", GameReadyControler.btnGoodsName[8], "GoodNum",1, "UseLevel", "第"+GlobalGameDate.eor+"关" );
						}
					}
				}
		}
	}
	
	/// <summary>
	/// Gate order matters. Keys, dxe and the scale easing run even while paused, and pause or
	/// !showOver stops everything else. Fly objects and SetFenliDizhan still run before a nonzero
	/// dsk stops the frame after the score label. dsq stops it after the death rows, ࢆ stops it
	/// after UpdateInitBlockMove, and dsm -100 or above 10 allows touches only.
	/// </summary>
	private void UpdateGameRun() {
		
		// Button_Pause is called when GameTeachData.ࡥ is 0 and PauseButton accepts clicks; this
		// runs before the pause gate.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)) {
			if (GameTeachData.ࡥ == 0 && CTools.GetCanOnClick(PauseButton)) {
				Button_Pause(null);
			}
		}
		
		// dxe cycles 0..refreshFrameCycle-1; work gated on dxe == 0 (labels, countdown, warnings) runs once
		// every refreshFrameCycle frames.
		dxe++;
		if (dxe >= GlobalGameDate.refreshFrameCycle) {
			dxe = 0;
		}
		// Each frame closes 10% of the gap to scale 1 and snaps once within 0.01. From 0.8 that
		// takes 29 frames, since 0.2 × 0.9^29 ≈ 0.0094.
		if (mScaleEasing) {
			transform.localScale = Vector3.Lerp(transform.localScale, CTools.getVector3(1f, 1f, 1f), 0.1f);
			if (Mathf.Abs(transform.localScale.x-1f) <= 0.01f) {
				mScaleEasing = false;
				transform.localScale = CTools.getVector3(1f, 1f, 1f);
			}
		}
		
		if (GlobalGameDate.pauseGameRun || ! showOver) {
			return;
		}
		
		UpdateFlyObjList();
		
		SetFenliDizhan();
		
		if (dxe == 0) {
			mScoreLabel.text = gameManager.showScore.ToString();
		}
		
		if (dsk != 0) {
			return;
		}
		
		// dsq > 0 means the death animation is running: one row per 0.05 s from mDieAnimRow down to
		// Court.COURT_HIDDEN_ROWS, then the fail screen.
		if (dsq > 0) {
			
			dsr -= Time.deltaTime;
			if (dsr <= 0) {
				
				dsr = 0.05f;
				mDieAnimRow -= 1;
				
				// Rows at or above Court.COURT_HIDDEN_ROWS get the die animation, and the first
				// row below ends it. dsm -100 then leaves later frames with touch handling only.
				if (mDieAnimRow >= Court.COURT_HIDDEN_ROWS) {
					court.SetAnimDieOver(mDieAnimRow);
				}
				
				else {
					dsm = -100;
					if (duw != null) {
						duw.gameObject.SetActive(false);
					}
					
					SetCrazyAnimVisiblefalse();
					
					CTools.SetButtonCanOnClick(base.gameObject, false);
					if (GlobalGameDate.eos == 0) {
						GameObject obj_winGUI = ࢃࣧ.ShowGameFail();
						// Fail counts are kept at index eor - 1, so levels numbered 0 or below are
						// not counted. eoz is also raised when GlobalGameDate.ࢪ is 1.
						if (GlobalGameDate.eor > 0) {
							GlobalGameDate.eoy[GlobalGameDate.eor-1] ++;
						}
						
						GameCountFailThenWin();
						
						if (GlobalGameDate.ࢪ == 1 && GlobalGameDate.eor > 0) {
							GlobalGameDate.eoz[GlobalGameDate.eor-1] ++;
						}
						
						GameWinControler cmp_winGUI = obj_winGUI.GetComponent<GameWinControler>();
						if (GlobalGameDate.ࡼ > 0) {
							dqv[GlobalGameDate.ࡼ-1].setNormalState1();
						}
						
						// Clearing dsq ends this branch for later frames.
						dsq = 0;
						
						cmp_winGUI.GameRunCont = this;
						
						cmp_winGUI.myAnimator.gameObject.SetActive(true);
						
						
						GlobalGameDate.SaveLevel();
					}
					
					if (drp != null) {
						drp.gameObject.SetActive(false);
					}
					
				}
			}
			return;
		}
		
		ShowTimeLogic();
		
		// dsc is the 0.3 s pause SetFenliDizhan sets. When it runs out, ࢆ is cleared so play
		// resumes, the piece stays hidden and ClearYushe runs. ࢸ also becomes -3, which keeps the
		// ࢸ == 0 gates below closed until it is set back to 0.
		if (dsc > 0) {
			
			dsc -= Time.deltaTime;
			if (dsc <= 0) {
				
				dsc = 0f;
				
				ࢸ = -3;
				
				ࢆ = false;
				mCurTile.SetTileVisible(false);
				ClearYushe();
			
			}
		}
		
		UpdateInitBlockMove();
		
		if (ࢆ) {
			return;
		}
		
		UpdateFuwenList();
		
		if (dsm == -100 || dsm > 10) {
			
			
			TouchEvent();
			return;
		}
		

		// While drl is active, touches are taken here as well as in the ࢸ == 0 block later.
		if (drl.gameObject.activeSelf) {
			
			TouchEvent();
		}
		
		if (dsm == 0 || dsm == -1) {
			
			// showType 120 and showSpeed 75.4 leave 44.6, which truncates to 44 and shows as 0
			// minutes 44 seconds. A negative remainder shows 0.
			if (gameManager.initType == 2 && dxe == 0) { 
				
				
				int syshijianyusan = (int)(gameManager.showType - (float)gameManager.showSpeed);
				if (syshijianyusan < 0) {
					syshijianyusan = 0;
				}
				int second = syshijianyusan;
				int minute = second / 60;
				int sec = second % 60;
		       
				if (mGoalNumber != null) {
					mGoalNumber.lenghtNum = Int32.Parse(CTools.getNumString(minute.ToString(), 1) + CTools.getNumString(sec.ToString(), 2));
					mGoalNumber.Init();
				}
			}
			
			
			// dwd freezes the clock; it is set when the special-level teaching panel or the
			// invincibility hint appears.
			if (!dwd) {
				gameManager.showSpeed += Time.deltaTime;
			}
			
			// When failType is 1 the elapsed time stops at the limit failBelow.
			if (gameManager.failType == 1 && (float)gameManager.showSpeed > gameManager.failBelow) {
				gameManager.showSpeed = gameManager.failBelow;
			}
			
			
			// Outside eos 1, when not invincible and ࢹ is set, dtx counts toward 40 s less 6 s per
			// speed level above 10, then clears ࢹ. ࡦ 12 gives 28 s; ࡦ 17 gives -2, so ࢹ clears on
			// the first frame.
			if (GlobalGameDate.eos != 1 && dtv == false && ࢹ ) {
				
				dtx += Time.deltaTime;
				
				float speedOfMove = 40f;
				if ((int)ࡦ >= 10) {
					speedOfMove -= ((int)ࡦ-10)*6f;
				}
				
				
				if (dtx > speedOfMove) {
					dtx = 0f;
					ࢹ = false;
				}
			}
			
			if (GlobalGameDate.eos == 3 && dxe == 0) {
				dqt.lenghtNum = (int)(float)gameManager.showSpeed;
				dqt.Init();
			}
			
			if (ࢇࡑ == 0 && ࢸ == 0) {
				
				// The pet taken into the level casts its board skill every 30 s of play: the wish
				// animation starts, and the skill acts once it has played.
				chuckPetReleaseSkillAnimation();
				chuckPetSkillRelease();
				
				// Each time a fresh random 5 to 10 s interval passes, the ImageOrder icons that
				// are at rest replay their press animation.
				mItemAnimTimer += Time.deltaTime;
				if (mItemAnimTimer >= mItemAnimInterval) {
					mItemAnimTimer = 0f;
					mItemAnimInterval = UnityEngine.Random.Range(5f, 10f);
					for (int j = 0; j < ImageOrder.Length; j++) {
						if (ImageOrder[j].lastAnimName == ImageOrder[j].presAnim) {
							ImageOrder[j].setPressState2();
						}
					}
					
				}
				
				// A positive dqs counts up, and at 5 s the pointer ࢴ appears beside block 0 of
				// mCurTileFlash for the four shapes from TileShow.T1, or block 3 for other shapes,
				// offset by (84, -158). A dqs of 0 stays 0 here.
				if (GlobalGameDate.ࢪ == 0 && GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3 && ! GlobalGameDate.ࢇ) {
					if (dqs > 0f) {
						dqs += Time.deltaTime;
						if (dqs >= 5f) {
							ࢴ.gameObject.SetActive(true);
							if (mCurTileFlash.getShape() >= TileShow.T1 &&  mCurTileFlash.getShape() < TileShow.T1+4) {
								ࢴ.transform.localPosition = CTools.getVector3(mCurTileFlash.mBlocks[0].transform.localPosition.x + 84f, mCurTileFlash.mBlocks[0].transform.localPosition.y - 158f, 0f);
							}
							else {
								ࢴ.transform.localPosition = CTools.getVector3(mCurTileFlash.mBlocks[3].transform.localPosition.x + 84f, mCurTileFlash.mBlocks[3].transform.localPosition.y - 158f, 0f);
							}
						}
					}
				}
				
				// Each win check sets dsm 1 and ends the frame. Timed goals also hide the piece
				// and play the timeout effect with mWaitTimeoutEffect set; initType 3 also needs
				// dub to equal gameManager.cxe.
				if (gameManager.initType == 2) { 
					if (gameManager.CheckGamePass(court) == 1) {
						dsm = 1;
						
						if (gameManager.initType == 2) {
							mCurTile.SetTileVisible(false);
							ClearYushe();
							
							mWaitTimeoutEffect = true;
							ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickBlackPhoneGirl);
							
							mTimeoutEffect = CTools.CreatObj(resourcesManager.GetObj(effectNames[13]), 0f, 100f, 1100f, ࢃࣧ.GUIParent);
						}
						return;
					}
				}
				
				else if (gameManager.initType == 3) { 
					if (dub == gameManager.cxe && gameManager.CheckGamePass(court) == 1) {
						dsm = 1;
						return;
					}
				}
				
				else {
					
					if (gameManager.CheckGamePass(court) == 1) {
						dsm = 1;
						// Moving enx to 157 makes this branch run once. It stops the clock with
						// dwd, sets GlobalGameDate.ࢇ and slides in the teaching panel dwe with its
						// second text.
						if (GlobalGameDate.eor == -1 && GlobalGameDate.eny == -1 && GlobalGameDate.enx == 156) {
							GlobalGameDate.enx = 157;
							ClearYushe();
							dwd = true;
							
							GlobalGameDate.ࢇ = true;
							
							dwe.gameObject.SetActive(true);
							dwe.btnClose.gameObject.SetActive(false);
							dwe.mp.transform.localPosition = CTools.getVector3(330f, 400f, 0f);
							dwe.mp.gameObject.SetActive(false);
							dwe.SetAnimShowText(4);
							(dwe.bgText0).gameObject.SetActive(false);
							(dwe.bgText1).gameObject.SetActive(true);
							dwe.bgText1.setPressState();
							dwe.SetMoveUISprite(CTools.getVector3(0f, 875f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f, CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, 450f, 0f), 3000f);
						}
						return;
					}
					
				}
				
				// dsn must pass 2 s, and any other CheckGameOver result zeroes it, so the -1 state
				// has to last unbroken. Invincible levels (dtv) then add 25 through
				// AddTimeOrStepNoShow. Other levels set dsm -1 and call GameOver(1) unless
				// GameTeachData.eey is 1.
				if (gameManager.CheckGameOver() == -1) { 
					dsn += Time.deltaTime;
					
					if (dsn > 2f) {
						dsn = 0f;
						
						if (dtv) {
							
							// The hint shows when dtw is 0 and GlobalGameDate.ࢇ is clear. dtw 1
							// and ࢇ mark it shown, and dwd stops the clock while it is up.
							if (dtw == 0 && ! GlobalGameDate.ࢇ) {
								dtw = 1;
								GlobalGameDate.ࢇ = true;
								dwd = true;
								GameObject obj_guanqiasfaf = ࢃࣧ.CreateGUIPrefabNoInList(81);
								dwf = obj_guanqiasfaf.GetComponent<GameTileTeachControler>();
								dwf.showLabel.text = "[520f0f]勇士，前五关您拥有[-][ff0000]无敌状态[-][520f0f]。[-]";
								dwf.mp.transform.localPosition = CTools.getVector3(90f, -288f, 0f);
								dwf.mp.gameObject.SetActive(false);
								(dwf.bgText0).gameObject.SetActive(false);
								(dwf.showLabel).gameObject.SetActive(false);
								
								dwf.SetMoveUISprite(CTools.getVector3(0f, 595f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f, CTools.getVector3(0f, 169f, 0f), CTools.getVector3(0f, -274f, 0f), 1500f);
								dwf.SetTeachAppear();
								
								AddTimeOrStepNoShow(25);
							}
							else {
								AddTimeOrStepNoShow(25);
							}
						}
						
						else {
						  
							dsm = -1;
							
							GameTeachData.ࡺ = 3;
							
							if (GameTeachData.eey != 1) {
								GameOver(1);
							}
						}
						return;
					}
				}
				
				else {
					dsn = 0;
				}
			}
			
			
			if (dxe == 0) {
				CheckWarnTime(false);
			}
	  
		}
		
		// Moving dsm to -4 means this GameOver call happens once and waits for dtz to be 0.
		// mIsLevelPassed picks GameOver(0) over GameOver(1).
		if (dsm == -1 && dtz == 0) {
			dsm = -4;
			if ( mIsLevelPassed) {
				GameOver(0);
			}
			
			else {
				GameOver(1);
			}
		}
		
		
		
		// gameManager.ࢴ adds up frame time while dsm is 0 and GlobalGameDate.ࢇ is clear. It keeps
		// growing while the next check fails, so the move happens on the first frame every flag
		// and board check holds.
		if (gameManager.moveType > 0 && gameManager.ViewMoveCountType == 0 && ! GlobalGameDate.ࢇ && dsm == 0) {
			
			gameManager.ࢴ += Time.deltaTime;
			if (gameManager.ࢴ >= gameManager.ࢷ && ࢸ == 0 && ࢇࡑ == 0 && ! ࠤ && ! dsh && ! court.CheckBlockIsMove() && ! mCurTile.mFollowingPath && ! mCurTile.CheckBlockIsMove() && court.CheckBlockIsCheck()) {
				// CheckMoveDownOnCourt gives how many of ViewMoveStep rows fit, and the piece's Y
				// offset is reduced by that many before the view is redrawn.
				int downStep = mCurTile.CheckMoveDownOnCourt(court, gameManager.ViewMoveStep);
				if (downStep > 0) {
					mCurTile.setOffsetY(mCurTile.getOffsetY()-downStep);
				}
				
				UpdateGameView();
				
				gameManager.ࢴ = 0f;
				ࢸ = 0;
				if (isGameOver()) {
					return;
				}
				// A hidden piece is replaced by InitCurrentTile, and CheckYuShe runs either way.
				if (! mCurTile.CheckTileVisible()) {
					InitCurrentTile();
				}
				CheckYuShe();
				
			}
		}
		
		playGame();
		
		// dwr 1, 2 and 3 repeat left, right and down moves every 0.03 s through moveRepeatDelay.
		if (ࢸ == 0) {
			
			TouchEvent();
			
			if (dwr > 0) {
				moveRepeatDelay -= Time.deltaTime;
				if (moveRepeatDelay <= 0) {
					moveRepeatDelay = 0.03f;
					switch (dwr) {
						case 1:
							moveLeft();
							break;
						case 2:
							moveRight();
							break;
						case 3:
							bool canmoveDown = moveDown();
							// In blitz (eos 2), each down step that moves adds ࡦ to showScore and
							// eqo, so ࡦ 5 over four steps adds 20, and dqt counts up to the new
							// score.
							if (GlobalGameDate.eos == 2 && canmoveDown) {
								gameManager.showScore += ࡦ;
								GlobalGameDate.eqo += ࡦ;
								
								if (dqt.GetNum() < gameManager.showScore) {
									dqt.SetSlowAdd((int)gameManager.showScore - dqt.GetNum());
									dqt.SetAnim_Press();
								}
							}
							break;
					}
					
				}
			}
			
			
			else {
				moveRepeatDelay = 0f;
			}
		}
		
		
		
		
		
	}
	
	/// <summary>
	/// Drives the board item that a pet or a bought good released (ࢇࡑ 1 split, 2 wish, 3
	/// avalanche). Once its effect mBoardItemEffect has played, the board changes and dsc hands play back after
	/// a short pause; the clear loop then lets the loose blocks fall and counts the lines.
	/// </summary>
	private void SetFenliDizhan() {
		// Waits until a board item is running and its effect exists.
		if (ࢇࡑ == 0 || mBoardItemEffect == null) {
			return;
		}
		UIAnimationLockButton anim = mBoardItemEffect.GetComponent<UIAnimationLockButton>();
		// An effect without UIAnimationLockButton counts as finished.
		if (anim != null && !anim.IsNormal()) {
			return;
		}
		// Destroying and clearing the effect makes the change below happen once per release.
		Destroy(mBoardItemEffect);
		mBoardItemEffect = null;
		
		if (ࢇࡑ == 1) {
			// Split: every block loses its links and falls on its own.
			court.ClearAllLink();
		}
		else if (ࢇࡑ == 2) {
			// Wish: the top four rows of the stack go away.
			for (int i = 0; i < 4; i++) {
				int height = court.CheckCourtMaxHeight();
				if (height <= 0) {
					break;
				}
				// The start row comes from the height read in this pass: a height of 7 on a court
				// with COURT_HEIGHT 20 starts at row 13. An empty stack ends the loop before four
				// passes.
				int[] removed = court.eliminateRows(Court.COURT_HEIGHT - height, 1, this, true);
				CreatRomoveAnim(removed[2] - 46);
			}
		}
		else if (ࢇࡑ == 3) {
			// Avalanche: three waves, each taking the bottom row; two more follow at the end of
			// the chain through mAvalancheWavesLeft.
			mAvalancheWavesLeft = 2;
			XuebengShowOK(null);
		}
		// UpdateGameRun counts dsc down before clearing ࢆ. If onRemoveAnimOver is set, it is
		// called with this game object.
		mForceDropPass = true;
		dsc = 0.3f;
		if (onRemoveAnimOver != null) {
			onRemoveAnimOver(base.gameObject);
		}
	}
	
	/// <summary>
	/// In the weekly gem contest (eot) the counter dqt shows the runes won, rising toward the total
	/// once every refreshFrameCycle frames.
	/// </summary>
	private void UpdateFuwenList() {
		if (GlobalGameDate.eot <= 0 || dqt == null || dxe != 0) {
			return;
		}
		// The counter only rises: at 40 with FuWenClass1Score 55 it is asked to add 15, and a
		// counter above the score is left as it is.
		if (dqt.GetNum() < FuWenClass1Score) {
			dqt.SetSlowAdd(FuWenClass1Score - dqt.GetNum());
		}
	}
	
	/// <summary>
	/// Shows the warning duw while 10 seconds or less (time levels) or 5 steps or less (step levels)
	/// are left; hide takes it away whatever is left.
	/// </summary>
	private void CheckWarnTime(bool hide) {
		bool low = false;
		// failType 1 counts seconds and 2 counts steps; other failTypes never warn. failBelow 60
		// with showSpeed 50.5 leaves 9.5 and warns, and failBelow 30 with 25 steps used leaves 5
		// and warns.
		if (gameManager.failType == 1) {
			low = gameManager.failBelow - (float)gameManager.showSpeed <= 10;
		}
		else if (gameManager.failType == 2) {
			low = gameManager.failBelow - (int)gameManager.usedSteps <= 5;
		}
		if (hide || !low) {
			if (duw != null) {
				duw.gameObject.SetActive(false);
			}
			isWarning = false;
			isTimeWarning = false;
			return;
		}
		// isWarning latches, so the effect shows and the sound plays once each time the low range
		// is entered; leaving the range clears the latch. duw is made from effect 56 the first
		// time.
		if (!isWarning) {
			isWarning = true;
			isTimeWarning = true;
			if (duw == null) {
				duw = CreatObj(resourcesManager.GetObj(effectNames[56]), 0f, 0f, 0f, mMainUILayerObj);
			}
			if (duw != null) {
				duw.gameObject.SetActive(true);
			}
			ࢃࣧ.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickRenPhone);
		}
	}
	
	/// <summary>
	/// Shows or hides the crazy-mode show; it is made the first time it is shown.
	/// </summary>
	private void SetCrazyAnimVisible(bool visible) {
		// A hide request before the object exists creates nothing.
		if (visible && crazyModeObject == null && resourcesManager != null) {
			crazyModeObject = CreatObj(resourcesManager.GetObj(effectNames[39]), 0f, 0f, 0f, mMainUILayerObj);
		}
		if (crazyModeObject != null) {
			crazyModeObject.SetActive(visible);
		}
		if (crazyModeAnims != null) {
			for (int i = 0; i < crazyModeAnims.Length; i++) {
				if (crazyModeAnims[i] != null) {
					crazyModeAnims[i].SetActive(visible);
				}
			}
		}
		crazyAnimShown = visible;
	}
	
	private void SetCrazyAnimVisiblefalse() {
		SetCrazyAnimVisible(false);
	}
	
	/// <summary>
	/// The goals of the level are shown on the board (their icons play once) and the round starts.
	/// </summary>
	private void ShowGameTask() {
		CTools.SetButtonCanOnClick(base.gameObject, true);
		if (mGuanKaTuBiao != null) {
			for (int i = 0; i < mGuanKaTuBiao.Length; i++) {
				if (mGuanKaTuBiao[i] != null && mGuanKaTuBiao[i].gameObject.activeSelf) {
					mGuanKaTuBiao[i].setPressState();
				}
			}
		}
		// Returns at once if play has already started.
		CreatStartGame();
	}
	
	/// <summary>
	/// Starts play once: the board takes input, the level's speed and mode are set, and the first
	/// piece is shown with its placements.
	/// </summary>
	private void CreatStartGame() {
		// Later calls return at once, so both the panel path and the direct path in ShowTimeLogic
		// can call this.
		if (mbStartGame) {
			return;
		}
		mbStartGame = true;
		ࢆ = false;
		// dsk, dsm, ࢸ and ࢆ are the gates UpdateGameRun checks, so clearing them lets live play
		// run from the next frame.
		dsk = 0;
		dsm = 0;
		ࢸ = 0;
		ࡊ = 0f;
		// mRoleStatic keeps eos; a value of 2 picks background music 2 and any other picks music
		// 1.
		mRoleStatic = GlobalGameDate.eos;
		// The first five levels are played invincible: an overflow adds time or steps instead
		// of ending the level, and the hint about it shows once.
		dtv = GlobalGameDate.eos == 0 && GlobalGameDate.eor >= 1 && GlobalGameDate.eor <= 5;
		dtw = 0;
		// For the fall interval set next, ࡦ 5 gives 0.8 s, ࡦ 20 gives 0.05 s, higher values stay
		// at 0.05 s, and ࡦ 0 gives 1.05 s.
		if (mGameStartGo != null) {
			mGameStartGo.SetActive(false);
		}
		// The gravity step shortens by 0.05 s for each speed level above 1, down to 0.05 s.
		mFallInterval = Mathf.Max(0.05f, 1f - 0.05f * ((int)ࡦ - 1));
		// The board zooms in from the 0.8 that GameRunShowOK gave it.
		mScaleEasing = true;
		// Crazy mode sets dts 2 and dto 7, takes the first BuildBlockList entry as mRubblePrefab
		// when there is one, shows the crazy animation and calls ShowEnergyAnim with dto.
		if (gameManager.isCrazyModel) {
			dts = 2;
			dto = 7;
			if (BuildBlockList != null && BuildBlockList.Length > 0 && BuildBlockList[0] != null) {
				mRubblePrefab = BuildBlockList[0].gameObject;
			}
			SetCrazyAnimVisible(true);
			ShowEnergyAnim(false, dto);
		}
		else {
			dts = 0;
		}
		if (mRoleStatic == 2) {
			ࢃࣧ.mGameMusicAudioContronler.BGMusicPlay(2);
		}
		else {
			ࢃࣧ.mGameMusicAudioContronler.BGMusicPlay(1);
		}
		CreatObj(resourcesManager.GetObj(effectNames[23]), 0f, 0f, 1100f, ࢃࣧ.GUIParent);
		CTools.SetButtonCanOnClick(base.gameObject, true);
		// The first piece is set up only when mCurTile exists; CheckYuShe runs and then the piece
		// is shown.
		if (mCurTile != null) {
			InitCurrentTile();
			CheckYuShe();
			mCurTile.SetTileVisible(true);
		}
	}
	
	/// <summary>
	/// Counted modes open with their counter: the effect plays and ShowTimeLogic fills the bar up to
	/// the limit. type is the counter format dvb, 0 minutes and seconds, 1 a plain count.
	/// </summary>
	private void CreatStartTime(GameObject prefab, int type) {
		CreatObj(prefab, 0f, 100f, 1100f, ࢃࣧ.GUIParent);
		dvb = type;
		// Resetting ࡩ, dvd, dvc and the bar means each call runs a full one-second fill.
		ࢡࢾ = 1;
		ࡩ = 0f;
		dvd = 0f;
		dvc = 0f;
		processboard.value = 0f;
		duv.SetVisible(true);
	}
}
