/*
 * Routes every press, tap or swipe on the game board. onKeyDown first lets the tutorial counters
 * in GlobalGameDate consume the press: the eor/eny pair (or eos with another field) picks a
 * lesson, enx holds its step, and dwq counts presses within one step. Next it clears the timed
 * block when dsm is in 3..8, and only then raycasts the click. A GUI-layer hit ends the press, a
 * YuShe-layer hit drops the current piece along the tapped BlockTile's path through fastDrop, and
 * anything else is read as directionType. AddHold and AddHold_Video pick one of up to four hold
 * slots (dtc, dtd, dte, ࢣ, limited by dwb), and Add_Hold swaps the falling piece mCurTile with
 * that slot. A lesson branch that returns stops the press there; one that does not, such as the
 * dtw check at the top, lets the press run on into the later checks.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public partial class GameRunControler : MonoBehaviour
{
	/// <summary>
	/// directionType codes: -1 rotates right in modes ࢪ 0 and 2, 0 rotate_left, 1 rotate_right, 2
	/// moveDown, 3 moveLeft, 4 moveRight, 5 fastDrop, 6 AddHold. vClickPosition is a screen
	/// position used only by the two raycasts. Both raycasts need bMouseDown to be true, so a call
	/// with bMouseDown false goes straight from the tutorial and timed-block checks to the
	/// directionType handling.
	/// </summary>
	public void onKeyDown(Vector3 vClickPosition, int directionType, bool bMouseDown)
	{
		// Sits outside the lesson ladder and does not return. When dtv and GlobalGameDate.ࢇ are
		// set and dtw is 2, the press moves dtw to 3 and closes dwf's bubble, then carries on into
		// the dwe checks below. Because dtw leaves 2 here, this runs once for each time dtw is set
		// to 2.
		bool flag = this.dtv && GlobalGameDate.ࢇ && this.dtw == 2;
		if (flag)
		{
			this.dtw = 3;
			this.dwf.showLabel.gameObject.SetActive(false);
			this.dwf.bgText0.setPressState1();
			this.dwf.SetAnimPressClose();
			this.dwf.SetTeachDisAppear();
		}
		// The lesson ladder: each branch matches one lesson and then one enx step. A matched step
		// writes the next enx value, so each press moves the lesson on by one step. A step with no
		// match in a matched lesson leaves the ladder, and the press is handled as ordinary input.
		bool flag2 = GlobalGameDate.eor == -1 && GlobalGameDate.ࢇ && GlobalGameDate.eny == -1;
		if (flag2)
		{
			bool flag3 = GlobalGameDate.enx == 3;
			if (flag3)
			{
				// Step 3 to 5 shows dwe.mp, restores the current piece if it is not visible,
				// recomputes the YuShe previews and calls SetYuSheTeach(1). It then returns so the
				// press does not also move the piece.
				GlobalGameDate.enx = 5;
				this.SetTeachContinue();
				this.dwe.SetAnimBgCloseOpen(1, null);
				this.dwe.mp.gameObject.SetActive(true);
				bool flag4 = !this.mCurTile.CheckTileVisible();
				if (flag4)
				{
					this.InitCurrentTile();
				}
				this.CheckYuShe();
				this.SetYuSheTeach(1);
				return;
			}
			// Step 80 to 85 puts dwe.mp in its normal state at the fixed UI position (256, -321)
			// and closes the press animation. It does the same visibility check and preview
			// refresh as step 3.
			bool flag6 = GlobalGameDate.enx == 80;
			if (flag6)
			{
				this.dwe.mp.gameObject.SetActive(true);
				this.dwe.mp.setNormalState();
				this.dwe.mp.transform.localPosition = CTools.getVector3(256f, -321f, 0f);
				GlobalGameDate.enx = 85;
				this.dwe.SetAnimPressClose();
				bool flag7 = !this.mCurTile.CheckTileVisible();
				if (flag7)
				{
					this.InitCurrentTile();
				}
				this.CheckYuShe();
				return;
			}
			bool flag8 = GlobalGameDate.enx == 65;
			if (flag8)
			{
				// The body runs only while dwq is 0; the increment leaves dwq at 1 and enx jumps
				// from 65 to 154. The return sits outside the dwq check, so a press at step 65 is
				// swallowed whether or not it moved the lesson on.
				bool flag9 = this.dwq == 0;
				if (flag9)
				{
					this.dwq++;
					GlobalGameDate.enx = 154;
					this.dwe.SetAnimPressClose();
					this.dwe.SetTeachDisAppear();
				}
				return;
			}
			// Step 159 swallows the press entirely: the return skips the timed-block clear and all
			// board input below.
			bool flag10 = GlobalGameDate.enx == 159;
			if (flag10)
			{
				return;
			}
		}
		else
		{
			// In lesson eor 2 / eny 5, step 5 to 10 sets dqs to 6 and shows ࢴ 84 units right of
			// and 158 below the fourth block of mCurTileFlash, so mCurTileFlash.mBlocks needs at
			// least four entries here. Example: a block at (100, 0) puts ࢴ at (184, -158).
			bool flag11 = GlobalGameDate.eor == 2 && GlobalGameDate.eny == 5;
			if (flag11)
			{
				bool flag12 = GlobalGameDate.enx == 5;
				if (flag12)
				{
					GlobalGameDate.enx = 10;
					this.dwe.bgText0.setPressState1();
					this.dwe.SetAnimPressClose();
					this.dqs = 6f;
					this.ࢴ.gameObject.SetActive(true);
					this.ࢴ.transform.localPosition = CTools.getVector3(this.mCurTileFlash.mBlocks[3].transform.localPosition.x + 84f, this.mCurTileFlash.mBlocks[3].transform.localPosition.y - 158f, 0f);
					return;
				}
			}
			else
			{
				// Lesson eor 3 / eny 6 also needs gameManager.ࡵ. When ࡵ is false the press goes on
				// to the next else branch instead of being treated as this lesson.
				bool flag13 = GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && this.gameManager.ࡵ;
				if (flag13)
				{
					bool flag14 = GlobalGameDate.enx == 10;
					if (flag14)
					{
						// The step moves on only while dwq is 0, and the assignment keeps it at 0.
						// A press at step 10 closes both text backgrounds, calls SetMoveUISprite
						// with (0, 800), (0, -700) and 1500 for both numbers, and moves to step
						// 11.
						bool flag15 = this.dwq == 0;
						if (flag15)
						{
							this.dwq = 0;
							this.dwe.showLabel.gameObject.SetActive(false);
							this.dwe.bgText0.setPressState1();
							this.dwe.bgText1.setPressState1();
							this.dwe.SetAnimPressClose();
							GlobalGameDate.enx = 11;
							this.dwe.SetMoveUISprite(1500f, CTools.getVector3(0f, 800f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f);
						}
						return;
					}
					// Step 30 to 31 and step 60 to 61 close the same bubble. Step 60 also calls
					// SetMoveUISprite with the same arguments as step 10, and only while dwq is 0.
					bool flag16 = GlobalGameDate.enx == 30;
					if (flag16)
					{
						this.dwe.showLabel.gameObject.SetActive(false);
						this.dwe.bgText0.setPressState1();
						this.dwe.bgText1.setPressState1();
						this.dwe.SetAnimPressClose();
						GlobalGameDate.enx = 31;
						return;
					}
					bool flag17 = GlobalGameDate.enx == 60;
					if (flag17)
					{
						bool flag18 = this.dwq == 0;
						if (flag18)
						{
							this.dwq = 0;
							this.dwe.showLabel.gameObject.SetActive(false);
							this.dwe.bgText0.setPressState1();
							this.dwe.bgText1.setPressState1();
							this.dwe.SetAnimPressClose();
							this.dwe.SetMoveUISprite(1500f, CTools.getVector3(0f, 800f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f);
							GlobalGameDate.enx = 61;
						}
						return;
					}
				}
				else
				{
					// Lesson eor 1 / eny 0 walks 5 → 6 → 10 → 15 and 45 → 50, one step per press.
					// Steps 5 and 6 reopen the background with modes 1 and 2 and log TeachStep
					// events "8" and "9" through GameTalkingData. Steps 10 and 45 close the press
					// animation instead.
					bool flag19 = GlobalGameDate.eor == 1 && GlobalGameDate.eny == 0;
					if (flag19)
					{
						bool flag20 = GlobalGameDate.enx == 5;
						if (flag20)
						{
							this.dwe.SetAnimBgCloseOpen(1, null);
							GlobalGameDate.enx = 6;
							GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "8");
							return;
						}
						bool flag21 = GlobalGameDate.enx == 6;
						if (flag21)
						{
							this.dwe.SetAnimBgCloseOpen(2, null);
							GlobalGameDate.enx = 10;
							GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "9");
							return;
						}
						bool flag22 = GlobalGameDate.enx == 10;
						if (flag22)
						{
							this.dwe.bgText0.setPressState1();
							this.dwe.SetAnimPressClose();
							GlobalGameDate.enx = 15;
							return;
						}
						bool flag23 = GlobalGameDate.enx == 45;
						if (flag23)
						{
							this.dwe.bgText0.setPressState1();
							this.dwe.SetAnimPressClose();
							GlobalGameDate.enx = 50;
							return;
						}
					}
					else
					{
						// Lesson eor 17 / eny 1 has a single press step, 5 to 10; any other step
						// falls through to normal input.
						bool flag24 = GlobalGameDate.eor == 17 && GlobalGameDate.eny == 1;
						if (flag24)
						{
							bool flag25 = GlobalGameDate.enx == 5;
							if (flag25)
							{
								this.dwe.bgText0.setPressState1();
								this.dwe.SetAnimPressClose();
								GlobalGameDate.enx = 10;
								return;
							}
						}
						else
						{
							// Lesson eor 7 / eny 7 moves from step 3 to 4 when dwq is 0, and
							// swallows the press at step 3 either way.
							bool flag26 = GlobalGameDate.eor == 7 && GlobalGameDate.eny == 7;
							if (flag26)
							{
								bool flag27 = GlobalGameDate.enx == 3;
								if (flag27)
								{
									bool flag28 = this.dwq == 0;
									if (flag28)
									{
										this.dwq = 0;
										this.dwe.showLabel.gameObject.SetActive(false);
										this.dwe.bgText0.setPressState1();
										this.dwe.SetAnimPressClose();
										GlobalGameDate.enx = 4;
									}
									return;
								}
							}
							else
							{
								// This lesson is keyed on eos 1 and ࡔ 35 rather than on eor/eny.
								// Step 10 writes the label and shows bgText1 and btnClose. It also
								// resets ࢪ and the buttons, restores and re-previews the current
								// piece, logs TeachStep "35", and ends at enx 20.
								bool flag29 = GlobalGameDate.eos == 1 && GlobalGameDate.ࡔ == 35;
								if (flag29)
								{
									bool flag30 = GlobalGameDate.enx == 10;
									if (flag30)
									{
										bool flag31 = this.dwq == 0;
										if (flag31)
										{
											this.dwe.showLabel.text = "[520f0f]时间紧急，我们只有两分钟，让我们尽快获得[-][ff0000]更多积分[-][520f0f]吧！[-]";
											this.dwe.SetAnimBgCloseOpen(4, null);
											this.dwe.SetAnimPressClose();
											this.dwe.SetAnimPetClose();
											this.dwe.bgText1.gameObject.SetActive(true);
											this.dwe.bgText1.setPressState();
											this.dwe.mp.gameObject.SetActive(true);
											GlobalGameDate.enx = 20;
											// Both arms reset GlobalGameDate.ࢪ to 0 and call
											// initModleState(0). They differ only in the showType
											// given to ࢭ: 2 when ࢪ was already 0, and 3 when it
											// held any other value.
											bool flag32 = GlobalGameDate.ࢪ == 0;
											if (flag32)
											{
												GlobalGameDate.ࢪ = 0;
												this.initModleState(GlobalGameDate.ࢪ);
												this.ࢭ.showType = 2;
												this.ࢭ.setPressState();
											}
											else
											{
												GlobalGameDate.ࢪ = 0;
												this.initModleState(GlobalGameDate.ࢪ);
												this.ࢭ.showType = 3;
												this.ࢭ.setPressState();
											}
											this.ResetButton();
											bool flag33 = !this.mCurTile.CheckTileVisible();
											if (flag33)
											{
												this.InitCurrentTile();
											}
											this.CheckYuShe();
											// SetAnimBgCloseOpen is called with 4 earlier in this
											// step and with 5 here. dwe.mp, switched on above, is
											// switched off again, so the settings made last in
											// this block are the ones left in place.
											this.dwe.SetAnimBgCloseOpen(5, null);
											this.dwe.btnClose.gameObject.SetActive(true);
											this.dwe.btnClose.setPressState();
											this.dwe.bgText1.gameObject.SetActive(true);
											this.dwe.bgText1.setPressState();
											this.dwe.mp.gameObject.SetActive(false);
											this.dwe.SetMoveUISprite(1500f, CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, -500f, 0f), 1500f);
											GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "35");
										}
										return;
									}
									// Step 21 to 25 closes the first bubble and keeps bgText1
									// shown and pressable. Step 75 to 80 reopens the background
									// with mode 7 and logs TeachStep "37".
									bool flag34 = GlobalGameDate.enx == 21;
									if (flag34)
									{
										GlobalGameDate.enx = 25;
										this.dwe.showLabel.gameObject.SetActive(false);
										this.dwe.bgText1.gameObject.SetActive(true);
										this.dwe.bgText1.setPressState();
										this.dwe.bgText0.setPressState1();
										this.dwe.SetAnimPressClose();
										return;
									}
									bool flag35 = GlobalGameDate.enx == 75;
									if (flag35)
									{
										GlobalGameDate.enx = 80;
										this.dwe.SetAnimBgCloseOpen(7, null);
										GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "37");
										return;
									}
									// Step 80 moves to 85 only when bgText0 reports isNormal().
									// Otherwise the press leaves the ladder and is handled as
									// board input.
									bool flag36 = GlobalGameDate.enx == 80 && this.dwe.bgText0.isNormal();
									if (flag36)
									{
										GlobalGameDate.enx = 85;
										this.dwe.bgText0.setPressState1();
										this.dwe.SetAnimPressClose();
										return;
									}
								}
								else
								{
									// The lesson with eos 1 and GlobalGameDate.ࢴ at 1 has one
									// press step, 215 to 225.
									bool flag37 = GlobalGameDate.eos == 1 && GlobalGameDate.ࢴ == 1;
									if (flag37)
									{
										bool flag38 = GlobalGameDate.enx == 215;
										if (flag38)
										{
											GlobalGameDate.enx = 225;
											this.dwe.bgText0.setPressState1();
											this.dwe.SetAnimPressClose();
											return;
										}
									}
									else
									{
										// These six eor/eny pairs share one lesson script. The
										// same list appears twice more in the YuShe tap handling
										// below, so a pair added here has to be added there too.
										// Steps 10 and 45 hide btnClose and move on by 5.
										bool flag39 = (GlobalGameDate.eor == 11 && GlobalGameDate.eny == 85) || (GlobalGameDate.eor == 14 && GlobalGameDate.eny == 100) || (GlobalGameDate.eor == 18 && GlobalGameDate.eny == 110) || (GlobalGameDate.eor == 24 && GlobalGameDate.eny == 130) || (GlobalGameDate.eor == 28 && GlobalGameDate.eny == 140) || (GlobalGameDate.eor == 33 && GlobalGameDate.eny == 150);
										if (flag39)
										{
											bool flag40 = GlobalGameDate.enx == 10;
											if (flag40)
											{
												GlobalGameDate.enx = 15;
												this.dwe.btnClose.gameObject.SetActive(false);
												this.dwe.bgText0.setPressState1();
												return;
											}
											bool flag41 = GlobalGameDate.enx == 45;
											if (flag41)
											{
												GlobalGameDate.enx = 50;
												this.dwe.btnClose.gameObject.SetActive(false);
												this.dwe.bgText0.setPressState1();
												return;
											}
										}
										else
										{
											// Four more eor/eny pairs share a script. At step 10
											// the first press (dwq 0) sets the label, reopens the
											// background, shows bgText1 and logs TeachStep "50".
											// The second press (dwq 1) moves to step 15, and dwq
											// is left at 1. The dwe null check is made only on
											// this step.
											bool flag42 = (GlobalGameDate.eor == 13 && GlobalGameDate.eny == 95) || (GlobalGameDate.eor == 12 && GlobalGameDate.eny == 105) || (GlobalGameDate.eor == 8 && GlobalGameDate.eny == 120) || (GlobalGameDate.eor == 6 && GlobalGameDate.eny == 135);
											if (flag42)
											{
												bool flag43 = GlobalGameDate.enx == 10 && this.dwe != null;
												if (flag43)
												{
													bool flag44 = this.dwq == 0;
													if (flag44)
													{
														this.dwq++;
														this.dwe.showLabel.text = "[520f0f]让我送你两个[-][ff0000] 全屏分离[-][520f0f]宝物。\n我们来试试宝物的威力吧！[-]";
														this.dwe.SetAnimBgCloseOpen(1, null);
														this.dwe.bgText1.gameObject.SetActive(true);
														GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "50");
													}
													else
													{
														bool flag45 = this.dwq == 1;
														if (flag45)
														{
															GlobalGameDate.enx = 15;
															this.dwe.showLabel.gameObject.SetActive(false);
															this.dwe.bgText0.setPressState1();
															this.dwe.SetAnimPressClose();
														}
													}
													return;
												}
												// Step 60 moves to 65 only while dwq is 0; the press
												// is swallowed either way.
												bool flag46 = GlobalGameDate.enx == 60;
												if (flag46)
												{
													bool flag47 = this.dwq == 0;
													if (flag47)
													{
														GlobalGameDate.enx = 65;
														this.dwe.showLabel.gameObject.SetActive(false);
														this.dwe.bgText0.setPressState1();
														this.dwe.SetAnimPressClose();
													}
													return;
												}
											}
											else
											{
												// Lesson eor 4 / eny 8. Step 10 takes two presses
												// counted by dwq: the first sets one label, and the
												// second sets another, shows and moves dwe.mp,
												// resets dwq to 0 and moves to step 15. Steps 15 and
												// 45 swallow the press, which also keeps
												// directionType 6 from reaching AddHold through this
												// method at those steps.
												bool flag48 = GlobalGameDate.eor == 4 && GlobalGameDate.eny == 8;
												if (flag48)
												{
													bool flag49 = GlobalGameDate.enx == 10;
													if (flag49)
													{
														bool flag50 = this.dwq == 0;
														if (flag50)
														{
															this.dwq++;
															this.dwe.showLabel.text = "[520f0f]注意：一个[-][ff0000]非常重要[-][520f0f]的技巧！\n“利用[-][ff0000]HOLD[-][520f0f]，[-][ff0000]储存[-][520f0f]方块”。[-]";
															this.dwe.SetAnimBgCloseOpen();
														}
														else
														{
															bool flag51 = this.dwq == 1;
															if (flag51)
															{
																this.dwq++;
																this.dwe.showLabel.text = "[520f0f]点击[-][ff0000]HOLD区域[-][520f0f]或[-][ff0000]向右划屏[-][520f0f]，\n存储方块备用。[-]";
																this.dwe.SetAnimBgCloseOpen();
																this.dwe.mp.gameObject.SetActive(true);
																// dwe.mp is placed at the origin and turned 180
																// degrees about Y, then setAnimMove is called with
																// (250, 160) and 350.
																this.dwe.mp.transform.localPosition = CTools.getVector3(0f, 0f, 0f);
																this.dwe.mp.transform.localRotation = Quaternion.Euler(CTools.getVector3(0f, 180f, 0f));
																this.dwe.setAnimMove(CTools.getVector3(250f, 160f, 0f), 350f);
																this.dwe.SetAnimPressClose();
																this.dwe.SetMoveUISprite(1500f, CTools.getVector3(0f, 500f, 0f), CTools.getVector3(0f, -315f, 0f), 1500f);
																this.dwq = 0;
																GlobalGameDate.enx = 15;
															}
														}
														return;
													}
													bool flag52 = GlobalGameDate.enx == 15;
													if (flag52)
													{
														return;
													}
													// Step 25 to 30 calls SetYuSheTeach(1) and sets a
													// new label. It places ࢴ at the same offset from
													// mCurTileFlash's fourth block as the eor 2 lesson
													// and logs TeachStep "24".
													bool flag53 = GlobalGameDate.enx == 25;
													if (flag53)
													{
														this.SetYuSheTeach(1);
														this.dwe.showLabel.text = "[520f0f]点击[-][ff0000]白色线框区域[-][520f0f]，\n以实现[-][ff0000]“三行消”[-][520f0f]。[-]";
														this.dwe.SetAnimBgCloseOpen(2, null);
														this.dwe.SetAnimPressClose();
														this.dqs = 6f;
														this.ࢴ.gameObject.SetActive(true);
														this.ࢴ.transform.localPosition = CTools.getVector3(this.mCurTileFlash.mBlocks[3].transform.localPosition.x + 84f, this.mCurTileFlash.mBlocks[3].transform.localPosition.y - 158f, 0f);
														GlobalGameDate.enx = 30;
														GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "24");
														return;
													}
													bool flag54 = GlobalGameDate.enx == 45;
													if (flag54)
													{
														return;
													}
													// Steps 65 → 75, 95 → 100 and 110 → 115 each close
													// the bubble; only step 110 also calls
													// SetTeachDisAppear.
													bool flag55 = GlobalGameDate.enx == 65;
													if (flag55)
													{
														GlobalGameDate.enx = 75;
														this.dwe.showLabel.gameObject.SetActive(false);
														this.dwe.bgText0.setPressState1();
														this.dwe.SetAnimPressClose();
														return;
													}
													bool flag56 = GlobalGameDate.enx == 95;
													if (flag56)
													{
														GlobalGameDate.enx = 100;
														this.dwe.showLabel.gameObject.SetActive(false);
														this.dwe.bgText0.setPressState1();
														this.dwe.SetAnimPressClose();
														return;
													}
													bool flag57 = GlobalGameDate.enx == 110;
													if (flag57)
													{
														GlobalGameDate.enx = 115;
														this.dwe.showLabel.gameObject.SetActive(false);
														this.dwe.bgText0.setPressState1();
														this.dwe.SetAnimPressClose();
														this.dwe.SetTeachDisAppear();
														return;
													}
												}
												else
												{
													// Lessons eor 23 / eny 125 and eor 38 / eny 155 end
													// at once: step 10 jumps to 20 and hides the
													// tutorial. Lesson eor 31 / eny 145 takes one more
													// press: 10 → 16 shows a label, and 16 → 20 hides
													// it.
													bool flag58 = GlobalGameDate.eor == 23 && GlobalGameDate.eny == 125;
													if (flag58)
													{
														bool flag59 = GlobalGameDate.enx == 10;
														if (flag59)
														{
															GlobalGameDate.enx = 20;
															this.dwe.SetTeachDisAppear();
															return;
														}
													}
													else
													{
														bool flag60 = GlobalGameDate.eor == 31 && GlobalGameDate.eny == 145;
														if (flag60)
														{
															bool flag61 = GlobalGameDate.enx == 10;
															if (flag61)
															{
																GlobalGameDate.enx = 16;
																this.dwe.showLabel.text = "[520f0f]这里的方块非常不稳固，会[-][ff0000]自动移动[-][520f0f]！[-]";
																this.dwe.SetAnimBgCloseOpen(1, null);
																return;
															}
															bool flag62 = GlobalGameDate.enx == 16;
															if (flag62)
															{
																GlobalGameDate.enx = 20;
																this.dwe.SetTeachDisAppear();
																return;
															}
														}
														else
														{
															bool flag63 = GlobalGameDate.eor == 38 && GlobalGameDate.eny == 155;
															if (flag63)
															{
																bool flag64 = GlobalGameDate.enx == 10;
																if (flag64)
																{
																	GlobalGameDate.enx = 20;
																	this.dwe.SetTeachDisAppear();
																	return;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Timed-block clear. When dsm is in 3..8 and drl is active, the press hides drl and scores
		// the counted blocks. It then clears the board through court.MoveClearCourt and plays
		// effectNames[37], and the board input below is skipped.
		bool flag65 = this.dsm >= 3 && this.dsm <= 8 && this.drl.gameObject.activeSelf;
		if (flag65)
		{
			this.drl.gameObject.SetActive(false);
			int sn = this.court.GetShowTimeBlock();
			// Bonus for clearing the timed block: 200 per counted block, times the multiplier
			// field, then scaled by two percentage-style boosts. Example: sn = 3 and multiplier 2
			// give 1200; with scoreBonusPercent = 10 and epm = 0 the result is 1200 * 1.1 * 1 = 1320. The float
			// product is truncated back to int.
			int num = 200 * sn * (int)this.scoreRate;
			num = (int)((float)num * (1f + (float)GlobalGameDate.scoreBonusPercent / 100f) * (1f + (float)GlobalGameDate.epm));
			this.CreatNormalScore(this.dqz.gameObject.transform, 230f, -1100f, num);
			// Integer halving: sn 3 gives 1, and sn 1 gives 0. dvf keeps the largest halved count
			// seen, and GameWinControler.ࡠ gets CTools.getSn(1, sn, 1) added using the halved
			// value.
			sn /= 2;
			bool flag66 = this.dvf < sn;
			if (flag66)
			{
				this.dvf = sn;
			}
			GameWinControler.ࡠ += CTools.getSn(1, sn, 1);
			this.court.MoveClearCourt();
			this.CreatAssistEffect(this.resourcesManager.GetObj(GameRunControler.effectNames[37]));
			bool flag67 = this.drp != null;
			if (flag67)
			{
				this.drp.gameObject.SetActive(false);
			}
			// Setting dsm to 9 takes it out of the 3..8 range, so the next press does not repeat
			// the clear. 9 is not above 10, so the gate below does not block input.
			this.dsm = 9;
			return;
		}
		// Input gate: dsm equal to -100 or above 10, or ࢆ set, ends the press here with no raycast
		// and no movement.
		bool flag68 = this.dsm == -100 || this.dsm > 10 || this.ࢆ;
		if (!flag68)
		{
			// A press that lands on any GUI-layer collider within 10000 units ends here, so taps
			// on buttons do not also steer the piece.
			Ray ray = this.ࢃࣧ.mCamera.ScreenPointToRay(vClickPosition);
			LayerMask mask = 1 << LayerMask.NameToLayer("GUI");
			RaycastHit raycastHit;
			bool flag69 = bMouseDown && Physics.Raycast(ray, out raycastHit, 10000f, mask.value);
			if (flag69)
			{
				return;
			}
			else
			{
				// Second raycast, against the YuShe layer. The hit collider must carry a
				// BlockTile, because its blh is read without a null check. blh 1 to 4 picks
				// GameRunControler.dud[blh - 1] and a path for fastDrop; the lesson branches below
				// use fixed paths instead.
				Ray ray2 = this.ࢃࣧ.mCamera.ScreenPointToRay(vClickPosition);
				LayerMask mask2 = 1 << LayerMask.NameToLayer("YuShe");
				RaycastHit raycastHit2;
				bool flag71 = bMouseDown && Physics.Raycast(ray2, out raycastHit2, 10000f, mask2.value);
				if (flag71)
				{
					BlockTile component = raycastHit2.collider.gameObject.GetComponent<BlockTile>();
					// These lesson steps finish on a tap of the blh 1 preview. Each one drops the
					// piece, clears dwd, sets GlobalGameDate.ࢇ false and sets env true. eny 0 at
					// step 20 leaves enx unchanged, while eor 2 at step 20 and eor 3 at step 40
					// also move on by 5.
					bool flag72 = GlobalGameDate.eny == 0 && GlobalGameDate.enx == 20 && component.blh == 1;
					if (flag72)
					{
						this.fastDrop(GameRunControler.dud[component.blh - 1], this.dur);
						this.dwd = false;
						GlobalGameDate.ࢇ = false;
						GlobalGameDate.env = true;
						return;
					}
					bool flag73 = GlobalGameDate.eor == 2 && GlobalGameDate.eny == 5 && GlobalGameDate.enx == 20 && component.blh == 1;
					if (flag73)
					{
						GlobalGameDate.enx = 25;
						this.dwd = false;
						GlobalGameDate.ࢇ = false;
						GlobalGameDate.env = true;
						this.fastDrop(GameRunControler.dud[component.blh - 1], this.dur);
						return;
					}
					bool flag74 = GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && this.gameManager.ࡵ && GlobalGameDate.enx == 40 && component.blh == 1;
					if (flag74)
					{
						GlobalGameDate.enx = 45;
						this.dwd = false;
						GlobalGameDate.ࢇ = false;
						GlobalGameDate.env = true;
						this.fastDrop(GameRunControler.dud[component.blh - 1], this.dur);
						return;
					}
					// In lesson eor 4 / eny 8 at step 30, a tap on blh 1 calls fastDrop with no
					// path, resets dwr to 0 (AddHold needs dwr at 0), calls SetVibrate(50) and
					// moves to step 35. This check runs before the eor 4 / eny 8 branch further
					// down, so for blh 1 at step 30 this is the one that acts.
					bool flag75 = GlobalGameDate.eor == 4 && GlobalGameDate.eny == 8 && GlobalGameDate.enx == 30 && component.blh == 1;
					if (flag75)
					{
						this.fastDrop();
						this.dwr = 0;
						this.ࢃࣧ.mMiPayControler.SetVibrate(50L);
						this.dwe.mp.gameObject.SetActive(false);
						this.dwd = false;
						GlobalGameDate.enx = 35;
						return;
					}
					// The six shared lesson pairs move from step 25 to 30 with the same no-path
					// drop. At other steps this block does not return, so the press continues into
					// the checks below.
					bool flag76 = (GlobalGameDate.eor == 11 && GlobalGameDate.eny == 85) || (GlobalGameDate.eor == 14 && GlobalGameDate.eny == 100) || (GlobalGameDate.eor == 18 && GlobalGameDate.eny == 110) || (GlobalGameDate.eor == 24 && GlobalGameDate.eny == 130) || (GlobalGameDate.eor == 28 && GlobalGameDate.eny == 140) || (GlobalGameDate.eor == 33 && GlobalGameDate.eny == 150);
					if (flag76)
					{
						bool flag77 = GlobalGameDate.enx == 25;
						if (flag77)
						{
							this.fastDrop();
							this.dwr = 0;
							this.ࢃࣧ.mMiPayControler.SetVibrate(50L);
							this.dwd = false;
							this.dwe.mp.gameObject.SetActive(false);
							GlobalGameDate.enx = 30;
							return;
						}
						// When ࡅ's lastAnimName equals presAnim, the pointer is put back to its normal state
						// instead of dropping.
						bool flag78 = this.dwe != null && this.dwe.mp.lastAnimName == this.dwe.mp.presAnim;
						if (flag78)
						{
							this.dwe.mp.setNormalState1();
						}
					}
					// Lesson eor -1 / eny -1. Each step accepts a tap on one preview only (blh 2
					// at step 95, blh 1 at every other step) and swallows taps on any other
					// preview. The steps go 5 → 10 along path dur (also clearing dwd), then 20 →
					// 25, 50 → 55, 85 → 90, 95 → 100 and 105 → 110 along path dus.
					bool flag79 = GlobalGameDate.eor == -1 && GlobalGameDate.eny == -1;
					if (flag79)
					{
						bool flag80 = GlobalGameDate.enx == 5;
						if (flag80)
						{
							bool flag81 = component.blh == 1;
							if (flag81)
							{
								GlobalGameDate.enx = 10;
								this.dwd = false;
								this.fastDrop(GameRunControler.dud[component.blh - 1], this.dur);
							}
							return;
						}
						bool flag82 = GlobalGameDate.enx == 20;
						if (flag82)
						{
							bool flag83 = component.blh == 1;
							if (flag83)
							{
								GlobalGameDate.enx = 25;
								this.fastDrop(GameRunControler.dud[component.blh - 1], this.dus);
							}
							return;
						}
						bool flag84 = GlobalGameDate.enx == 50;
						if (flag84)
						{
							bool flag85 = component.blh == 1;
							if (flag85)
							{
								GlobalGameDate.enx = 55;
								this.dwe.mp.gameObject.SetActive(false);
								this.fastDrop(GameRunControler.dud[component.blh - 1], this.dus);
							}
							return;
						}
						bool flag86 = GlobalGameDate.enx == 85;
						if (flag86)
						{
							bool flag87 = component.blh == 1;
							if (flag87)
							{
								GlobalGameDate.enx = 90;
								this.fastDrop(GameRunControler.dud[component.blh - 1], this.dus);
							}
							return;
						}
						bool flag88 = GlobalGameDate.enx == 95;
						if (flag88)
						{
							bool flag89 = component.blh == 2;
							if (flag89)
							{
								GlobalGameDate.enx = 100;
								this.fastDrop(GameRunControler.dud[component.blh - 1], this.dus);
							}
							return;
						}
						bool flag90 = GlobalGameDate.enx == 105;
						if (flag90)
						{
							bool flag91 = component.blh == 1;
							if (flag91)
							{
								this.dwe.mp.gameObject.SetActive(false);
								// Step 105 calls the six-argument SetMoveUISprite with two
								// position pairs, each followed by 1500.
								this.dwe.SetMoveUISprite(CTools.getVector3(0f, 169f, 0f), CTools.getVector3(0f, -150f, 0f), 1500f, CTools.getVector3(0f, 169f, 0f), CTools.getVector3(0f, -421f, 0f), 1500f);
								GlobalGameDate.enx = 110;
								this.fastDrop(GameRunControler.dud[component.blh - 1], this.dus);
							}
							return;
						}
					}
					else
					{
						// Lesson eor 4 / eny 8 accepts blh 1 at steps 30 → 35 and 50 → 55, hiding
						// dwe.mp and dropping along dus. Taps on other previews at those steps are
						// swallowed.
						bool flag92 = GlobalGameDate.eor == 4 && GlobalGameDate.eny == 8;
						if (flag92)
						{
							bool flag93 = GlobalGameDate.enx == 30;
							if (flag93)
							{
								bool flag94 = component.blh == 1;
								if (flag94)
								{
									this.dwd = false;
									this.dwe.mp.gameObject.SetActive(false);
									GlobalGameDate.enx = 35;
									this.fastDrop(GameRunControler.dud[component.blh - 1], this.dus);
								}
								return;
							}
							bool flag95 = GlobalGameDate.enx == 50;
							if (flag95)
							{
								bool flag96 = component.blh == 1;
								if (flag96)
								{
									this.dwd = false;
									this.dwe.mp.gameObject.SetActive(false);
									GlobalGameDate.enx = 55;
									this.fastDrop(GameRunControler.dud[component.blh - 1], this.dus);
								}
								return;
							}
						}
						else
						{
							// The eos 1 / ࡔ 35 lesson accepts blh 1 at steps 35 → 60, 45 → 50 and
							// 55 → 60, hiding ࢴ and dropping along dus. Both 35 and 55 lead to 60.
							bool flag97 = GlobalGameDate.eos == 1 && GlobalGameDate.ࡔ == 35;
							if (flag97)
							{
								bool flag98 = GlobalGameDate.enx == 35;
								if (flag98)
								{
									bool flag99 = component.blh == 1;
									if (flag99)
									{
										this.dwd = false;
										this.ࢴ.gameObject.SetActive(false);
										GlobalGameDate.enx = 60;
										this.fastDrop(GameRunControler.dud[component.blh - 1], this.dus);
									}
									return;
								}
								bool flag100 = GlobalGameDate.enx == 45;
								if (flag100)
								{
									bool flag101 = component.blh == 1;
									if (flag101)
									{
										this.dwd = false;
										this.ࢴ.gameObject.SetActive(false);
										GlobalGameDate.enx = 50;
										this.fastDrop(GameRunControler.dud[component.blh - 1], this.dus);
									}
									return;
								}
								bool flag102 = GlobalGameDate.enx == 55;
								if (flag102)
								{
									bool flag103 = component.blh == 1;
									if (flag103)
									{
										this.dwd = false;
										this.ࢴ.gameObject.SetActive(false);
										GlobalGameDate.enx = 60;
										this.fastDrop(GameRunControler.dud[component.blh - 1], this.dus);
									}
									return;
								}
							}
							else
							{
								// The repeated six-pair list: step 25 → 30 on blh 1, dropping
								// along dus.
								bool flag104 = (GlobalGameDate.eor == 11 && GlobalGameDate.eny == 85) || (GlobalGameDate.eor == 14 && GlobalGameDate.eny == 100) || (GlobalGameDate.eor == 18 && GlobalGameDate.eny == 110) || (GlobalGameDate.eor == 24 && GlobalGameDate.eny == 130) || (GlobalGameDate.eor == 28 && GlobalGameDate.eny == 140) || (GlobalGameDate.eor == 33 && GlobalGameDate.eny == 150);
								if (flag104)
								{
									bool flag105 = GlobalGameDate.enx == 25;
									if (flag105)
									{
										bool flag106 = component.blh == 1;
										if (flag106)
										{
											this.dwd = false;
											this.dwe.mp.gameObject.SetActive(false);
											GlobalGameDate.enx = 30;
											this.fastDrop(GameRunControler.dud[component.blh - 1], this.dus);
										}
										return;
									}
								}
							}
						}
					}
					// Ordinary play: when no lesson branch returned and dwd is false, the tap
					// drops the piece along the tapped preview's path. While dwd is true, taps on
					// previews do nothing.
					bool flag107 = this.dwd;
					if (!flag107)
					{
						// Lesson eor 3 / eny 6 at step 40 is moved on here without the
						// gameManager.ࡵ check used above and without returning, so the drop below
						// still runs when ࢪ is 0.
						bool flag108 = GlobalGameDate.eor == 3 && GlobalGameDate.eny == 6 && GlobalGameDate.enx == 40 && component.blh == 1;
						if (flag108)
						{
							GlobalGameDate.enx = 45;
						}
						// Drops happen only when GlobalGameDate.ࢪ is 0. blh chooses the path: 1
						// mPreviewPath1, 2 dur, 3 dus, 4 mPreviewPath4; any other blh value drops
						// nothing.
						bool flag109 = GlobalGameDate.ࢪ == 0;
						if (flag109)
						{
							switch (component.blh)
							{
								case 1:
									this.fastDrop(GameRunControler.dud[component.blh - 1], this.mPreviewPath1);
									break;
								case 2:
									this.fastDrop(GameRunControler.dud[component.blh - 1], this.dur);
									break;
								case 3:
									this.fastDrop(GameRunControler.dud[component.blh - 1], this.dus);
									break;
								case 4:
									this.fastDrop(GameRunControler.dud[component.blh - 1], this.mPreviewPath4);
									break;
							}
						}
					}
				}
				else
				{
					// Reached when bMouseDown is false or the click hit neither layer. All of it
					// is skipped while GlobalGameDate.ࢇ is true.
					bool teaching = GlobalGameDate.ࢇ;
					if (!teaching)
					{
						// With ࢪ 0 and eos not 2 or 3, only directionType -1 acts (rotate right),
						// and swipes 0 to 5 are ignored. directionType 6 always fails this test
						// and reaches the switch, so hold works in every mode. Example: ࢪ 0, eos 1
						// and directionType 3 does nothing, while directionType 6 calls AddHold.
						bool flag111 = GlobalGameDate.ࢪ == 0 && GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3 && directionType != 6;
						if (flag111)
						{
							bool flag112 = directionType == -1 && !this.ࢆ;
							if (flag112)
							{
								this.rotate_right();
							}
						}
						else
						{
							// With ࢪ 2, -1 rotates right and the switch still runs, where -1
							// matches no case.
							bool flag113 = GlobalGameDate.ࢪ == 2 && GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3 && directionType != 6;
							if (flag113)
							{
								bool flag114 = directionType == -1 && !this.ࢆ;
								if (flag114)
								{
									this.rotate_right();
								}
							}
							switch (directionType)
							{
								case 0:
									bool flag115 = !this.ࢆ;
									if (flag115)
									{
										this.rotate_left();
									}
									break;
								case 1:
									bool flag116 = !this.ࢆ;
									if (flag116)
									{
										this.rotate_right();
									}
									break;
								// In eos 2, each successful moveDown adds ࡦ to
								// gameManager.showScore and GlobalGameDate.eqo, then dqt counts up
								// by the gap. Example: showScore becomes 120 while dqt shows 110,
								// so SetSlowAdd(10) runs.
								case 2:
									bool flag117 = !this.ࢆ;
									if (flag117)
									{
										bool flag118 = this.moveDown();
										bool flag119 = GlobalGameDate.eos == 2 && flag118;
										if (flag119)
										{
											GameManager gameManager = this.gameManager;
											gameManager.showScore += this.ࡦ;
											GlobalGameDate.eqo += (int)this.ࡦ;
											bool flag120 = this.dqt.GetNum() < (int)this.gameManager.showScore;
											if (flag120)
											{
												this.dqt.SetSlowAdd((int)this.gameManager.showScore - this.dqt.GetNum());
												this.dqt.SetAnim_Press();
											}
										}
									}
									break;
								case 3:
									bool flag121 = !this.ࢆ;
									if (flag121)
									{
										this.moveLeft();
									}
									break;
								case 4:
									bool flag122 = !this.ࢆ;
									if (flag122)
									{
										this.moveRight();
									}
									break;
								case 5:
									bool flag123 = !this.ࢆ;
									if (flag123)
									{
										this.fastDrop();
									}
									break;
								case 6:
									bool flag124 = !this.ࢆ;
									if (flag124)
									{
										this.AddHold();
									}
									break;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Nothing is held while dwr is above 0. Lesson eor 4 / eny 8 sends step 15 to HoldTeach1 and
	/// steps 45 and 80 to HoldTeach2. Outside those, a normal hold needs ࢸ and ࢇࡑ at 0 and
	/// GlobalGameDate.ࢇ false. When ࢇ is set and dwe.mp's lastAnimName equals presAnim, the press
	/// only resets dwe.mp.
	/// </summary>
	private void AddHold()
	{
		bool flag = this.dwr > 0;
		if (!flag)
		{
			bool flag2 = GlobalGameDate.eor == 4 && GlobalGameDate.eny == 8 && GlobalGameDate.enx == 15;
			if (flag2)
			{
				this.HoldTeach1();
			}
			else
			{
				bool flag3 = GlobalGameDate.eor == 4 && GlobalGameDate.eny == 8 && (GlobalGameDate.enx == 45 || GlobalGameDate.enx == 80);
				if (flag3)
				{
					this.HoldTeach2();
				}
				else
				{
					bool flag4 = (this.ࢸ != 0 || this.ࢇࡑ != 0 || GlobalGameDate.ࢇ) && GlobalGameDate.ࢇ && this.dwe != null && this.dwe.mp.lastAnimName == this.dwe.mp.presAnim;
					if (flag4)
					{
						this.dwe.mp.setNormalState1();
					}
					else
					{
						bool flag5 = this.ࢸ != 0 || this.ࢇࡑ != 0 || GlobalGameDate.ࢇ;
						if (!flag5)
						{
							// TaskCount(5, 0) is called before the slot switch, so it runs even
							// when dwb is outside 1..4 and no slot is used.
							GlobalGameDate.TaskCount(5, 0);
							// dwb from 1 to 4 sets how many slots are tried, in the order dtc,
							// dtd, dte, ࢣ. The first empty one is filled, and when all are full
							// slot 1 is swapped. Example: dwb 3 with dtc and dtd held and dte
							// empty picks slot 3; with all three held it picks slot 1. With dwb 1,
							// slot 1 is always used.
							switch (this.dwb)
							{
								case 1:
									this.Add_Hold(1);
									break;
								case 2:
									bool flag6 = this.dtc == null;
									if (flag6)
									{
										this.Add_Hold(1);
									}
									else
									{
										bool flag7 = this.dtd == null;
										if (flag7)
										{
											this.Add_Hold(2);
										}
										else
										{
											this.Add_Hold(1);
										}
									}
									break;
								case 3:
									bool flag8 = this.dtc == null;
									if (flag8)
									{
										this.Add_Hold(1);
									}
									else
									{
										bool flag9 = this.dtd == null;
										if (flag9)
										{
											this.Add_Hold(2);
										}
										else
										{
											bool flag10 = this.dte == null;
											if (flag10)
											{
												this.Add_Hold(3);
											}
											else
											{
												this.Add_Hold(1);
											}
										}
									}
									break;
								case 4:
									bool flag11 = this.dtc == null;
									if (flag11)
									{
										this.Add_Hold(1);
									}
									else
									{
										bool flag12 = this.dtd == null;
										if (flag12)
										{
											this.Add_Hold(2);
										}
										else
										{
											bool flag13 = this.dte == null;
											if (flag13)
											{
												this.Add_Hold(3);
											}
											else
											{
												bool flag14 = this.ࢣ == null;
												if (flag14)
												{
													this.Add_Hold(4);
												}
												else
												{
													this.Add_Hold(1);
												}
											}
										}
									}
									break;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Uses the same slot order as AddHold but never swaps: it fills the first empty slot within
	/// dwb and does nothing when all are full. It skips the dwr, lesson and ࢸ/ࢇࡑ checks and the
	/// TaskCount call.
	/// </summary>
	private void AddHold_Video()
	{
		switch (this.dwb)
		{
			case 1:
				bool flag = this.dtc == null;
				if (flag)
				{
					this.Add_Hold(1);
				}
				break;
			case 2:
				bool flag2 = this.dtc == null;
				if (flag2)
				{
					this.Add_Hold(1);
				}
				else
				{
					bool flag3 = this.dtd == null;
					if (flag3)
					{
						this.Add_Hold(2);
					}
				}
				break;
			case 3:
				bool flag4 = this.dtc == null;
				if (flag4)
				{
					this.Add_Hold(1);
				}
				else
				{
					bool flag5 = this.dtd == null;
					if (flag5)
					{
						this.Add_Hold(2);
					}
					else
					{
						bool flag6 = this.dte == null;
						if (flag6)
						{
							this.Add_Hold(3);
						}
					}
				}
				break;
			case 4:
				bool flag7 = this.dtc == null;
				if (flag7)
				{
					this.Add_Hold(1);
				}
				else
				{
					bool flag8 = this.dtd == null;
					if (flag8)
					{
						this.Add_Hold(2);
					}
					else
					{
						bool flag9 = this.dte == null;
						if (flag9)
						{
							this.Add_Hold(3);
						}
						else
						{
							bool flag10 = this.ࢣ == null;
							if (flag10)
							{
								this.Add_Hold(4);
							}
						}
					}
				}
				break;
		}
	}

	/// <summary>
	/// HOLD tutorial, first hold (step 15): the piece goes into the HOLD and the lesson moves on to
	/// the tap on the white frame (25).
	/// </summary>
	private void HoldTeach1()
	{
		// Uses slot 1 whatever dwb is.
		this.Add_Hold(1);
		this.dwe.mp.gameObject.SetActive(false);
		GlobalGameDate.enx = 25;
	}

	/// <summary>
	/// HOLD tutorial, taking a piece back out (step 45 for the L, 80 for the I): the held piece is
	/// swapped in, and the lesson waits for the tap on the L's suggested place (50, which drops it)
	/// or, with the I out, slides in its last page (105, the lesson's next bubble), which a tap
	/// closes to end the lesson (110 to 120); the suggested places take taps again (dwd). The code
	/// gives that page no text of its own.
	/// </summary>
	private void HoldTeach2()
	{
		this.Add_Hold(1);
		this.dwe.mp.gameObject.SetActive(false);
		bool flag = GlobalGameDate.enx == 45;
		if (flag)
		{
			GlobalGameDate.enx = 50;
		}
		else
		{
			GlobalGameDate.enx = 105;
			this.dwd = false;
			this.dwe.SetAnimShowText(6);
			this.dwe.SetMoveUISprite(CTools.getVector3(0f, 700f, 0f), CTools.getVector3(0f, -700f, 0f), 3000f, CTools.getVector3(0f, 450f, 0f), CTools.getVector3(0f, -450f, 0f), 3000f);
			this.dwe.SetTeachAppear();
		}
	}

	/// <summary>
	/// Puts the falling piece into hold slot index (1 to 4: dtc, dtd, dte, ࢣ). A piece already in
	/// the slot comes back out at the spawn place; an empty slot takes the next piece of the queue
	/// instead. The held piece is shown at the slot's place in BlockSkillPostion.
	/// </summary>
	private void Add_Hold(int index)
	{
		// held keeps the slot's earlier contents before the slot is overwritten with mCurTile, and
		// decides below whether a piece comes back out.
		TileShow held = null;
		switch (index)
		{
			case 1:
				held = this.dtc;
				this.dtc = this.mCurTile;
				break;
			case 2:
				held = this.dtd;
				this.dtd = this.mCurTile;
				break;
			case 3:
				held = this.dte;
				this.dte = this.mCurTile;
				break;
			case 4:
				held = this.ࢣ;
				this.ࢣ = this.mCurTile;
				break;
			// An index outside 1..4 returns before anything changes.
			default:
				return;
		}
		// Previews of the piece being held are cleared before it leaves the board.
		this.ClearYushe();
		TileShow hold = this.mCurTile;
		// The slot's anchor is BlockSkillPostion[index - 1]. When the array is too short or that
		// entry is null, the piece is still stored in the slot but is only hidden.
		bool flag = this.BlockSkillPostion != null && this.BlockSkillPostion.Length >= index && this.BlockSkillPostion[index - 1] != null;
		if (flag)
		{
			hold.SetTileParent(this.BlockSkillPostion[index - 1].transform);
			hold.UpOffsetNextTile();
			hold.InitPaint();
		}
		else
		{
			hold.SetTileVisible(false);
		}
		// The returning piece is reparented to mMainUILayerObj, undoing the SetTileParent to the
		// slot anchor done when it was held.
		bool flag2 = held != null;
		if (flag2)
		{
			this.mCurTile = held;
			this.mCurTile.SetTileParent(this.mMainUILayerObj);
		}
		else
		{
			this.SetCurrentTile();
		}
		// Spawn column is (Court.mMaxX - 5) / 2 + 1 in integer division, row 0. Example: mMaxX 10
		// gives 5 / 2 + 1 = 3.
		this.mCurTile.setOffset((Court.mMaxX - 5) / 2 + 1, 0);
		this.mCurTile.InitPaint();
		// The new current piece is initialised, its previews are recomputed, and it is made
		// visible last, which also covers a piece that was hidden while in its slot.
		this.InitCurrentTile();
		this.CheckYuShe();
		this.mCurTile.SetTileVisible(true);
	}

	public GameRunControler.RemoveOverDelegate ࠀࣻ;

	public UIAnimationControler dqz;

	public UIAnimationButton drl;

	public GameObject drp;

	[FormerlySerializedAs("ࡹ")]
	public UIAnimationButton mLineClearAnim;

	[FormerlySerializedAs("drd")]
	public GameObject mFuwenScoreTarget;

	[FormerlySerializedAs("drc")]
	public UILabel mScoreLabel;

	[FormerlySerializedAs("dvj")]
	public NumberShow mGoalNumber;

	public NumberShow dqt;

	public NumberShow duv;

	public NumberShow ࢼ;

	public UIAnimationButton[] dqv;

	public GameObject[] ࢡ;

	public UIAnimationLockButton ࢭ;

	public GameObject ࢴ;

	[FormerlySerializedAs("ࢎ")]
	public GameObject mPetSkillAnchor;

	[FormerlySerializedAs("ࣆ")]
	public UIEventListener PauseButton;

	[FormerlySerializedAs("ࠔ")]
	public Transform mLevelRoot;

	public GameObject[] dvk;

	/// <summary>
	/// One CourtTile per row, sized by Court.COURT_HEIGHT.
	/// </summary>
	public CourtTile[] dup = new CourtTile[Court.COURT_HEIGHT];

	/// <summary>
	/// Static and shared by every instance. onKeyDown indexes it with a BlockTile's blh minus 1, so
	/// blh must be 1 to 4.
	/// </summary>
	public static TileShow[] dud = new TileShow[4];

	public static int[] dvn = new int[4];

	public static int ࢪ;

	private GameTileTeachControler dwe;

	private GameTileTeachControler dwf;

	private GameTaskControler dva;

	private GameObject ࠒ;

	private GameObject mBoardItemEffect;

	private GameObject duw;

	private GameObject mAssistEffect;

	private GameObject mTimeoutEffect;

	private GameObject mSteelLayerObj;

	private GameObject mLeftoverFlyerPrefab;

	private GameObject mRubblePrefab;

	private List<GameObject> ࠨ = new List<GameObject>();

	private List<MoveObject> mFlyObjQueue = new List<MoveObject>();

	private List<BlockTile> dwz = new List<BlockTile>();

	private List<BlockTile> ࠎ = new List<BlockTile>();

	private CourtTile[,] mSteelTiles;

	/// <summary>
	/// Hold slot 1: Add_Hold swaps mCurTile into it, and the slot choices test it first.
	/// </summary>
	private TileShow dtc;

	/// <summary>
	/// Hold slot 2, tried only when dwb is at least 2.
	/// </summary>
	private TileShow dtd;

	/// <summary>
	/// Hold slot 3, tried only when dwb is at least 3.
	/// </summary>
	private TileShow dte;

	/// <summary>
	/// Hold slot 4, tried only when dwb is 4.
	/// </summary>
	private TileShow ࢣ;

	/// <summary>
	/// Path passed to fastDrop when a blh 1 preview is tapped in ordinary play. dur, dus and
	/// mPreviewPath4 serve blh 2, 3 and 4, and the lessons use dur and dus directly.
	/// </summary>
	private int[,] mPreviewPath1;

	private int[,] dur;

	private int[,] dus;

	private int[,] mPreviewPath4;

	private bool dtv;

	/// <summary>
	/// While true, ordinary taps on previews are ignored. Lesson drops set it false, and HoldTeach2
	/// clears it on the step 80 path.
	/// </summary>
	private bool dwd;

	private bool ࢆ;

	private bool dxo;

	private bool dqh;

	private bool mScaleEasing;

	private bool ࢹ;

	private bool mWaitTimeoutEffect;

	private bool mIsLevelPassed;

	private bool ࠤ;

	private bool dsh;

	private bool dxc;

	private bool mForceDropPass;

	private bool mBlocksFalling;

	private bool ࡂ;

	private bool dsj;

	private bool dsi;

	/// <summary>
	/// Moves from 2 to 3 on the first press that passes the dtv check at the top of onKeyDown.
	/// </summary>
	private int dtw;

	/// <summary>
	/// Counts presses within one lesson step. Several steps act only while it is 0, and the eor 4
	/// lesson resets it to 0 when it leaves step 10.
	/// </summary>
	private int dwq;

	/// <summary>
	/// Values 3 to 8 with drl active trigger the timed-block clear, which sets it to 9. -100 or any
	/// value above 10 blocks board input.
	/// </summary>
	private int dsm;

	/// <summary>
	/// A value above 0 blocks AddHold; the lesson drops that pass no path reset it to 0.
	/// </summary>
	private int dwr;

	private int ࢸ;

	private int ࢇࡑ;

	/// <summary>
	/// Starts at 1, so only dtc takes held pieces until it is raised.
	/// </summary>
	private int dwb = 1;

	private int dub;

	private int dsk;

	private int dxm;

	private int ࢡࢾ;

	private int mFlyingGoodsCount;

	private int duk;

	private int dxe;

	private int dsq;

	private int mDieAnimRow;

	private int dtz;

	private int dxb;

	private int dru;

	private int dtr;

	private int dwn;

	private int dve;

	private int dsg;

	private int ࡍ;

	private int dsv;

	private int mExtraDropBatches;

	private int dsw;

	private int dts;

	private int dwh;

	private int mLastClearColumn;

	private int mLastClearRow;

	private int ࢬ;

	private int mChainLineCount;

	private int drs;

	private int ࡢ;

	private int ࣄ;

	private int ࢇ;

	private int mAvalancheWavesLeft;

	private int mVideoRecordCount;

	private int ࢻ;

	private int dty;

	private int ࢨ;

	private int dto;

	private int ࡱ;

	private int ࠇࢾ;

	private int dvb;

	private int mRubbleGapColumn = -1;

	private int ࡋ = 15;

	private int ࡗ = 41;

	private int ࡇ = 14;

	private int ࡾ = 26;

	private int ࢋ = 43;

	private int ࠊ = 52;

	private int ࡎ = 55;

	/// <summary>
	/// Set to 6 by both lesson steps that show ࢴ.
	/// </summary>
	private float dqs;

	private float ࡩ;

	private float dvd;

	private float dvc;

	private float dsr;

	private float dsc;

	private float dtx;

	private float mItemAnimTimer;

	private float mItemAnimInterval = 5f;

	private float dsn;

	private float drm;

	private float dtl;

	private float ࢱ;

	private float dxa;

	private float ࡊ;

	private float mFallInterval = 1f;

	private float ࢅࡍ;

	private float mCrateSlideDistance;

	private float mCrateSlideSpeed;

	private ObscuredInt ࡦ = 1;

	/// <summary>
	/// Largest halved timed-block count. ObscuredInt from the Anti-Cheat Toolkit keeps the value
	/// encoded in memory.
	/// </summary>
	private ObscuredInt dvf = 0;

	private string dwt;

	/// <summary>
	/// Each of these lists holds the values from {1, 3, 4, 5} except the one in its name; After0
	/// keeps all four.
	/// </summary>
	private int[] mComboSoundsAfter0 = new int[] { 1, 3, 4, 5 };

	private int[] mComboSoundsAfter5 = new int[] { 1, 3, 4 };

	private int[] mComboSoundsAfter4 = new int[] { 1, 3, 5 };

	private int[] mComboSoundsAfter1 = new int[] { 3, 4, 5 };

	private int[] mComboSoundsAfter3 = new int[] { 1, 4, 5 };
}
