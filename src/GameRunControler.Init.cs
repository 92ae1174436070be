/*
 * Prepares GameRunControler for a new run. Init resets the per-run counters and picks
 * controlGameMode, then applies the teaching-section and difficulty adjustments to this start's
 * gameManager. It builds any missing current and preview pieces, either freshly or replayed from
 * mReadTileDataList, along with the overlay pieces that copy the current one. It then places the
 * UI markers, destroys leftovers of the last run, sets the mode's labels and target icons, clears
 * the court and calls InitGameBlock. When asked, InitGameStart then picks a countdown effect, a
 * GameTaskControler panel kept in dva, or CreatStartGame. TaskFlyOver counts mSceneCourtCount down
 * and starts the game when it reaches zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
public partial class GameRunControler : MonoBehaviour {
	/// <summary>
	/// One recorded piece, holding the arguments for TileShow's replay constructor. When
	/// controlGameMode is above 1, Init reads entries 0 to 3 to build the current piece and the
	/// three previews, so the list must hold at least four entries by then.
	/// </summary>
	public class ReadTileData {
		public int mTileIndex;
		public int mRoationNum;
		public int mSourceWidth;
		public int mIndexType;
		public int mAddRotationNum;
	}
	
	/// <summary>
	/// Parent transform for the current piece, the overlay pieces and the initType 6 row markers.
	/// </summary>
	public Transform mMainUILayerObj;
	/// <summary>
	/// Preview slots: index 2 holds the next piece, index 1 the one after it, and index 0 the
	/// third, so at least three entries are needed.
	/// </summary>
	public Transform[] mNextTileTransforms;
	public GameObject mTopBlock;
	/// <summary>
	/// Every bar is shown or hidden together, depending on gameManager.mShowTouchModle.
	/// </summary>
	public UIAnimationLockButton[] mTouchModleBar;
	/// <summary>
	/// Init calls setNormalState on entries 0 to 2 and moves entries 0 and 1, so at least three are
	/// needed.
	/// </summary>
	public UIAnimationButton[] mLeftLine;
	public UILabel mDiamondStarText;
	public NumberShow mRightTimeProgress;
	/// <summary>
	/// Target icons: Init uses entries 0 to 3, with entry 3 reserved for initType 1 to 3.
	/// </summary>
	public UIAnimationButton[] mGuanKaTuBiao;
	public NumberShow mPaiMingBar;
	public UILabel mPaiMingProgress;
	public UILabel mDiamondStarPro;
	public GameObject mGameStartGo;
	
	private int mFastDownNum;
	private bool mCoverEffect;
	private int mFullBoomCount;
	/// <summary>
	/// A value of 2 survives Init. Any other value is recomputed there as 1 or 0. Values up to 1
	/// generate new pieces, while 2 replays them from mReadTileDataList.
	/// </summary>
	private int controlGameMode;
	/// <summary>
	/// Kept across Init only in mode 2, because that mode rebuilds its pieces from these entries.
	/// </summary>
	private List<ReadTileData> mReadTileDataList = new List<ReadTileData>();
	private List<TileShow> mBothOnTileList = new List<TileShow>();
	private List<TileShow> mLeftGameTileList = new List<TileShow>();
	private List<int> mSpecialEventList = new List<int>();
	private List<GameObject> mSceneCourtBlockList = new List<GameObject>();
	private List<TileShow> mOtherTileList = new List<TileShow>();
	/// <summary>
	/// Reset to 0, then set to 1, 2 and 3 as each missing preview piece is replayed.
	/// </summary>
	private int mCurrentReadTileDataIndex;
	private int mFloatStarNum;
	private int mBeginFloatStar;
	private int mDestroyRedBlockNum;
	private int mHasNewCutTypes;
	private int mAddStartGameNum;
	private int mLastRemoveTopLevel;
	private bool mLastDestroyBlockStatus;
	private int mLastRemoveLineNum;
	private float mLastRemoveLineTime;
	private int mContinueRemoveCount;
	/// <summary>
	/// Index of the next unread entry of mHasWildlValueList. Each piece built from the list
	/// advances it by one.
	/// </summary>
	private int mHasWildlValueIndex;
	private bool mHasWildlValue;
	/// <summary>
	/// Holds the same array as gameManager.mWildlValueList, so the multiplication in Init changes
	/// gameManager's values.
	/// </summary>
	private int[] mHasWildlValueList;
	private int mLastTeachStep;
	private TileShow mCurTile;
	/// <summary>
	/// Set to the newly built current piece whenever Init creates one.
	/// </summary>
	private TileShow mPlayTileBaseLayer;
	private TileShow mXiaYiKuai;
	private TileShow mXiaXiaYiKuai;
	private TileShow mTileFlyTo;
	/// <summary>
	/// Depth used for mTileFlyTo. The other overlay pieces use mSinglePieceDepth.
	/// </summary>
	private int mMoveLayerDepth = 20;
	private int mSinglePieceDepth = 15;
	/// <summary>
	/// One entry per court column, each reset by Init to that column and the middle row.
	/// </summary>
	private IntVector2[] mSwitchBlock = new IntVector2[Court.mMaxX];
	private int mRandNum1;
	private int mRandNum2;
	private int mCurrentLevel;
	private int mFirstInitAddTile;
	/// <summary>
	/// ObscuredInt comes from the anti-cheat library imported above and is converted to and from
	/// int by casts.
	/// </summary>
	private ObscuredInt mRankStep;
	private bool mGemStoneMake;
	private ObscuredInt mLineTopNum;
	private NumberShow mGuanZhangPanel;
	/// <summary>
	/// Four flags, all cleared on each Init.
	/// </summary>
	private bool[] mTouchModleBarNum = new bool[4];
	private bool mCloseTingZhi;
	private GameObject mGameGuanZhang;
	private GameObject mGameGuanZhangTips;
	private GameObject mGuanZhangEffect;
	private GameObject[] mOtherTips = new GameObject[4];
	private UILabel[] mWildModleText = new UILabel[4];
	private GameObject[] mSceneCourtBlockShowList;
	private NumberShow mTaskTargetText;
	private GameObject mBackMenuPanelOfFlashGame;
	private GameObject mBackMenuPanelOfSpeedUpGame;
	private GameObject mTimeProgress;
	private GameObject mCurrentLevelText;
	private bool mNewAddStarMach;
	/// <summary>
	/// Indices into effectNames for the three rowHang target kinds (num 0, 1 and 2) drawn in
	/// initType 6.
	/// </summary>
	private int mPuZhuanShiIndex = 44;
	private int mZuanShiIndex = 45;
	private int mJinBiIndex = 46;
	private int _mCurrentScore;
	private int mShowStarNum;
	private int mSceneCourtCount;
	/// <summary>
	/// While this is nonzero, TaskFlyOver never starts the game.
	/// </summary>
	private int mIsTeachRun;
	
	/// <summary>
	/// isInitInner decides whether InitGameStart runs at the end. The start presentation is skipped
	/// when it is false, or when GameTeachData.mTeachType is 1.
	/// </summary>
	private void Init(bool isInitInner) {
		mFastDownNum = 0;
		mCoverEffect = false;
		mFullBoomCount = 0;

		// Mode 2 is kept so a replay survives the reset. Otherwise the mode becomes 1 when eos is
		// 1 and eot is 0, and 0 in every other case.
		if (controlGameMode != 2) {
			if (GlobalGameDate.eos == 1 && GlobalGameDate.eot == 0) {
				controlGameMode = 1;
			} else {
				controlGameMode = 0;
			}
		}
		// The piece history lists are cleared only outside mode 2, because mode 2 reads its pieces
		// back from mReadTileDataList.
		if (controlGameMode <= 1) {
			mReadTileDataList.Clear ();
			mBothOnTileList.Clear ();
			mLeftGameTileList.Clear ();
			mSpecialEventList.Clear ();
			mSceneCourtBlockList.Clear ();
			mOtherTileList.Clear ();
		}
		mCurrentReadTileDataIndex = 0;
		mFloatStarNum = 0;
		mBeginFloatStar = 0;
		mDestroyRedBlockNum = 0;
		mHasNewCutTypes = 0;
		mAddStartGameNum = 0;
		GlobalGameDate.mBoomEffectType = 0;
		mLastRemoveTopLevel = 0;
		mLastDestroyBlockStatus = false;
		mLastRemoveLineNum = 0;
		mLastRemoveLineTime = 0;
		mContinueRemoveCount = 0;
		mHasWildlValueIndex = 0;
		mHasWildlValue = false;
		
		GlobalGameDate.mBoomEffectType = 0;
		mLastRemoveTopLevel = 0;


		// The multipliers below change the wild value array in place. It belongs to this start's
		// GameManager, the fresh copy of the level that InitGameManager made, so each start
		// multiplies the level's own values once, never the last run's.
		mHasWildlValue = gameManager.cutHasWildlValue;
		if (mHasWildlValue) {
			mHasWildlValueList = gameManager.mWildlValueList;
			for (int i = 0; i < mHasWildlValueList.Length; i++) {
				// For example, a list of {1, 2, 3} becomes {4, 8, 12}.
				mHasWildlValueList[i] = mHasWildlValueList[i] * 4;
			}
		}

		// Each listed teaching section, an (eor, eny) pair, resets step ࢪ to 0 and passes it to
		// initModleState. Some sections also set mFirstTeach, and the later ones first save the
		// old step in mLastTeachStep. Only the first matching branch runs. For example, eor 3 with
		// ࡵ set and eny other than 6 matches its branch, does nothing, and skips all later
		// branches.
		if (GlobalGameDate.eor == 1 && GlobalGameDate.eny == 0) {
			GlobalGameDate.ࢪ = 0;
			initModleState(GlobalGameDate.ࢪ);
		} else if (GlobalGameDate.eor == 17 && GlobalGameDate.eny == 1) {
			GlobalGameDate.ࢪ = 0;
			initModleState(GlobalGameDate.ࢪ);
		} else if (GlobalGameDate.eor == 2 && GlobalGameDate.eny == 5) {
			GlobalGameDate.ࢪ = 0;
			initModleState(GlobalGameDate.ࢪ);
		} else if (GlobalGameDate.eor == -1 && gameManager.ࡵ && GlobalGameDate.eny == -1) {
			GlobalGameDate.ࢪ = 0;
			initModleState(GlobalGameDate.ࢪ);
			GlobalGameDate.mFirstTeach = true;
		} else if (GlobalGameDate.eor == 3 && gameManager.ࡵ) {
			if (GlobalGameDate.eny == 6) {
				GlobalGameDate.ࢪ = 0;
				initModleState(GlobalGameDate.ࢪ);
				GlobalGameDate.mFirstTeach = true;
			}
		} else if (GlobalGameDate.eor == 7 && GlobalGameDate.eny == 7) {
			mLastTeachStep = GlobalGameDate.ࢪ;

			GlobalGameDate.ࢪ = 0;
			initModleState(GlobalGameDate.ࢪ);
		} else if (GlobalGameDate.eos == 1 && GlobalGameDate.ࡔ == 35) {
			GlobalGameDate.ࢪ = 0;
			initModleState(GlobalGameDate.ࢪ);
			GlobalGameDate.mFirstTeach = true;
		} else if (GlobalGameDate.eor == 4 && GlobalGameDate.eny == 8) {
			mLastTeachStep = GlobalGameDate.ࢪ;
			GlobalGameDate.ࢪ = 0;
			initModleState(GlobalGameDate.ࢪ);
		} else if (GlobalGameDate.eor == 11 && GlobalGameDate.eny == 85 ||
		    GlobalGameDate.eor == ࡇ && GlobalGameDate.eny == 100 ||
		    GlobalGameDate.eor == 18 && GlobalGameDate.eny == 110 ||
		    GlobalGameDate.eor == 24 && GlobalGameDate.eny == 130 ||
		    GlobalGameDate.eor == 28 && GlobalGameDate.eny == 140 ||
		    GlobalGameDate.eor == 33 && GlobalGameDate.eny == 150
		    ) {
			mLastTeachStep = GlobalGameDate.ࢪ;
			GlobalGameDate.ࢪ = 0;
			initModleState(GlobalGameDate.ࢪ);
		}
		// The top block starts each run hidden.
		mTopBlock.gameObject.SetActive(false);

		// Analytics are sent only while Gold or Silver is at or below its threshold, which scales
		// with WeeklyType + 1. For example, WeeklyType 1 gives thresholds of 2000 Gold and 500000
		// Silver.
		if ((int)GlobalGameDate.Gold <= 1000 * ((int)GlobalGameDate.WeeklyType + 1) || (int)GlobalGameDate.Silver <= 250000 * ((int)GlobalGameDate.WeeklyType + 1)) {
			// For eos 0 levels up to 30, the saved step n is raised to eor + 3 and logged only
			// when it is at most eor + 2. For example, at eor 4 a stored 5 becomes 7 and one event
			// is sent. Replaying eor 4 later finds 7 and sends nothing.
			if (GlobalGameDate.eos == 0 && GlobalGameDate.eor <= 30) {
				int n = 0;
				if (PlayerPrefsX.HasKey(GameCGControler.CGDateSaveKey2)) {
					n = PlayerPrefsX.GetInt(GameCGControler.CGDateSaveKey2);
				}
				
				if (n <= GlobalGameDate.eor + 2) {
					n = GlobalGameDate.eor + 3;
					GameTalkingData.getInstance().OnEvent("InitGameStep", "Step", n.ToString()
					                                      ,n.ToString(),Fps.GetFps().ToString()	);
					PlayerPrefsX.SetInt(GameCGControler.CGDateSaveKey2,n);
				}
			}
			
			// The begin event is named per mode. eot above 0 is checked before eos 1 to 3, so a
			// weekly run logs under the weekly name.
			if (GlobalGameDate.eos == 0) {
				GameTalkingData.getInstance().OnBegin(("第" + GlobalGameDate.eor + "关"));
			} else if (GlobalGameDate.eot > 0) {
				GameTalkingData.getInstance().OnBegin("宝石周赛");
			} else if (GlobalGameDate.eos == 1) {
				GameTalkingData.getInstance().OnBegin("闪电战");
			} else if (GlobalGameDate.eos == 2) {
				GameTalkingData.getInstance().OnBegin("经典俄罗斯");
			} else if (GlobalGameDate.eos == 3) {
				GameTalkingData.getInstance().OnBegin("超速俄罗斯");
			}
		}



		// Only empty slots are filled, so pieces that survive from an earlier Init are kept as
		// they are.
		if (controlGameMode <= 1) {
			if (mCurTile == null) {
				// In mPlayMode 2 with eos 1, the current piece is a fixed type 4. Otherwise a
				// pending test tile type comes next, and it is used once because it is reset to 0.
				if (GlobalGameDate.mPlayMode == 2 && GlobalGameDate.eos == 1) {
					mCurTile = new TileShow (mMainUILayerObj, BuildBlockList, 4, gameManager);
				} else if (GameTeachData._mTestTileType > 0) {
					mCurTile = new TileShow (mMainUILayerObj, BuildBlockList, 1,gameManager,2 + GameTeachData._mTestTileType);
					GameTeachData._mTestTileType = 0;
				} else if (mHasWildlValue && mHasWildlValueIndex < mHasWildlValueList.Length) {
					if (GlobalGameDate.eor == 11 && GlobalGameDate.eny == 85) {
						mCurTile = new TileShow (mMainUILayerObj, BuildBlockList, mHasWildlValueList [mHasWildlValueIndex], gameManager,8);
					} else if (GlobalGameDate.eor == ࡇ && GlobalGameDate.eny == 100) {
						mCurTile = new TileShow (mMainUILayerObj, BuildBlockList, mHasWildlValueList [mHasWildlValueIndex], gameManager,7);
					} else if (GlobalGameDate.eor == 18 && GlobalGameDate.eny == 110) {
						mCurTile = new TileShow (mMainUILayerObj, BuildBlockList, mHasWildlValueList [mHasWildlValueIndex], gameManager,5);
					} else if (GlobalGameDate.eor == 24 && GlobalGameDate.eny == 130) {
						mCurTile = new TileShow (mMainUILayerObj, BuildBlockList, mHasWildlValueList [mHasWildlValueIndex], gameManager,3);
					} else if (GlobalGameDate.eor == 28 && GlobalGameDate.eny == 140) {
						mCurTile = new TileShow (mMainUILayerObj, BuildBlockList, mHasWildlValueList [mHasWildlValueIndex], gameManager,6);
					} else if (GlobalGameDate.eor == 33 && GlobalGameDate.eny == 150) {
						mCurTile = new TileShow (mMainUILayerObj, BuildBlockList, mHasWildlValueList [mHasWildlValueIndex], gameManager,4);
					} else {
						mCurTile = new TileShow (mMainUILayerObj, BuildBlockList, mHasWildlValueList [mHasWildlValueIndex], gameManager);
					}
					mHasWildlValueIndex++;
				} else {
					mCurTile = new TileShow (mMainUILayerObj, BuildBlockList, gameManager);
				}
				mPlayTileBaseLayer = mCurTile;
				// Built hidden, and its block types are set through InitBlockType like every new
				// piece.
				mCurTile.SetTileVisible (false);
				InitBlockType (mCurTile);
			}
			// Wild values are used in order: current piece, next, after-next, then third. For
			// example, a list of two entries gives the current and next pieces from the list and
			// the last two from the plain constructor.
			if (mXiaYiKuai == null) {
				if (GlobalGameDate.mPlayMode == 2 && GlobalGameDate.eos == 1) {
					mXiaYiKuai = new TileShow (mMainUILayerObj, BuildBlockList, 4,gameManager);
				} else if (mHasWildlValue && mHasWildlValueIndex < mHasWildlValueList.Length) {
					mXiaYiKuai = new TileShow (mNextTileTransforms[2], BuildBlockList, mHasWildlValueList [mHasWildlValueIndex], gameManager);
					mHasWildlValueIndex++;
				} else {
					mXiaYiKuai = new TileShow (mNextTileTransforms[2], BuildBlockList, gameManager);
				}
				mXiaYiKuai.UpOffsetNextTile ();
				InitBlockType (mXiaYiKuai);
			}
			
			if (mXiaXiaYiKuai == null) {
				if (GlobalGameDate.mPlayMode == 2 && GlobalGameDate.eos == 1) {
					// In this mode the after-next piece is a fixed type 0 with extra argument 6,
					// placed on the main layer rather than a preview slot. The third preview has
					// no such branch.
					mXiaXiaYiKuai = new TileShow (mMainUILayerObj, BuildBlockList, 0,gameManager,6);
				} else if (mHasWildlValue && mHasWildlValueIndex < mHasWildlValueList.Length) {
					mXiaXiaYiKuai = new TileShow (mNextTileTransforms[1], BuildBlockList, mHasWildlValueList [mHasWildlValueIndex], gameManager);
					mHasWildlValueIndex++;
				} else {
					mXiaXiaYiKuai = new TileShow (mNextTileTransforms[1], BuildBlockList, gameManager);
				}
				mXiaXiaYiKuai.UpOffsetNextTile ();
				InitBlockType (mXiaXiaYiKuai);
			}
			if (mNext1ForNextTile == null) {
				if (mHasWildlValue && mHasWildlValueIndex < mHasWildlValueList.Length) {
					mNext1ForNextTile = new TileShow (mNextTileTransforms[0], BuildBlockList, mHasWildlValueList [mHasWildlValueIndex], gameManager);
					mHasWildlValueIndex++;
				} else {
					mNext1ForNextTile = new TileShow (mNextTileTransforms[0], BuildBlockList, gameManager);
				}
				mNext1ForNextTile.UpOffsetNextTile ();
				InitBlockType (mNext1ForNextTile);
			}
		} else {
			// In replay mode each piece is built from its ReadTileData entry and tagged with
			// m_Tileindex equal to that entry's index. Entries 0 to 3 are read without a length
			// check.
			if (mCurTile == null) {
				mCurTile = new TileShow (mMainUILayerObj, BuildBlockList, gameManager, mReadTileDataList [mCurrentReadTileDataIndex].mTileIndex, mReadTileDataList[mCurrentReadTileDataIndex].mRoationNum,mReadTileDataList [mCurrentReadTileDataIndex].mSourceWidth, mReadTileDataList[mCurrentReadTileDataIndex].mIndexType, mReadTileDataList[mCurrentReadTileDataIndex].mAddRotationNum);
				mPlayTileBaseLayer = mCurTile;
				mCurTile.SetTileVisible (false);
				mCurTile.m_Tileindex = mCurrentReadTileDataIndex;
				
				InitBlockType (mCurTile);
			}
			
			if (mXiaYiKuai == null) {
				mCurrentReadTileDataIndex = 1;
				mXiaYiKuai = new TileShow (mNextTileTransforms[2], BuildBlockList, gameManager, mReadTileDataList [mCurrentReadTileDataIndex].mTileIndex, mReadTileDataList[mCurrentReadTileDataIndex].mRoationNum,mReadTileDataList [mCurrentReadTileDataIndex].mSourceWidth, mReadTileDataList[mCurrentReadTileDataIndex].mIndexType, mReadTileDataList[mCurrentReadTileDataIndex].mAddRotationNum);
				mXiaYiKuai.UpOffsetNextTile ();
				mXiaYiKuai.m_Tileindex = mCurrentReadTileDataIndex;
				InitBlockType (mXiaYiKuai);
			}
			
			if (mXiaXiaYiKuai == null) {
				mCurrentReadTileDataIndex = 2;
				mXiaXiaYiKuai = new TileShow (mNextTileTransforms[1], BuildBlockList, gameManager, mReadTileDataList [mCurrentReadTileDataIndex].mTileIndex, mReadTileDataList[mCurrentReadTileDataIndex].mRoationNum,mReadTileDataList [mCurrentReadTileDataIndex].mSourceWidth, mReadTileDataList[mCurrentReadTileDataIndex].mIndexType, mReadTileDataList[mCurrentReadTileDataIndex].mAddRotationNum);
				mXiaXiaYiKuai.UpOffsetNextTile ();
				mXiaXiaYiKuai.m_Tileindex = mCurrentReadTileDataIndex;
				InitBlockType (mXiaXiaYiKuai);
			}
			
			if (mNext1ForNextTile == null) {
				mCurrentReadTileDataIndex = 3;
				mNext1ForNextTile = new TileShow (mNextTileTransforms[0], BuildBlockList, gameManager, mReadTileDataList [mCurrentReadTileDataIndex].mTileIndex, mReadTileDataList[mCurrentReadTileDataIndex].mRoationNum,mReadTileDataList [mCurrentReadTileDataIndex].mSourceWidth, mReadTileDataList[mCurrentReadTileDataIndex].mIndexType, mReadTileDataList[mCurrentReadTileDataIndex].mAddRotationNum);
				mNext1ForNextTile.UpOffsetNextTile ();
				mNext1ForNextTile.m_Tileindex = mCurrentReadTileDataIndex;
				
				InitBlockType (mNext1ForNextTile);
			}
		}
		// The overlay pieces copy mCurTile and are made only once, so later Inits keep them.
		// mTileFlyTo and mCurTileFlash both take YuShe index 1, at depths 20 and 15. The check
		// items take indices 2, 3 and 4.
		if (mTileFlyTo == null) {
			mTileFlyTo = new TileShow (mMainUILayerObj, mMoveLayerDepth, mCurTile);
			mTileFlyTo.SetYuSheIndex (1);
			mTileFlyTo.SetTileVisible (false);
			mTileFlyTo.SetAnimationYuSheDaoju (mCurTile,false);
		}
		
		
		if (mCurTileFlash == null) {
			mCurTileFlash = new TileShow (mMainUILayerObj, mSinglePieceDepth, mCurTile);
			mCurTileFlash.SetYuSheIndex (1);
			mCurTileFlash.SetTileVisible (false);
			mCurTileFlash.SetAnimationYuSheDaoju (mCurTile,false);
		}
		
		if (mCheckItem1 == null) {
			mCheckItem1 = new TileShow (mMainUILayerObj, mSinglePieceDepth, mCurTile);
			mCheckItem1.SetYuSheIndex (2);
			mCheckItem1.SetTileVisible (false);
			mCheckItem1.SetAnimationYuSheDaoju (mCurTile,false);
		}
		
		if (mCheckItem2 == null) {
			mCheckItem2 = new TileShow (mMainUILayerObj, mSinglePieceDepth, mCurTile);
			mCheckItem2.SetYuSheIndex (3);
			mCheckItem2.SetTileVisible (false);
			mCheckItem2.SetAnimationYuSheDaoju (mCurTile,false);
		}
		
		if (mCheckItem3 == null) {
			mCheckItem3 = new TileShow (mMainUILayerObj, mSinglePieceDepth, mCurTile);
			mCheckItem3.SetYuSheIndex (4);
			mCheckItem3.SetTileVisible (false);
			mCheckItem3.SetAnimationYuSheDaoju (mCurTile,false);
		}
		// This piece gets no YuShe index or animation setup, only hiding.
		if (mDaoItemTile1 == null) {
			mDaoItemTile1 = new TileShow (mMainUILayerObj, mSinglePieceDepth, mCurTile);
			mDaoItemTile1.SetTileVisible (false);
		}
		// A tap on the preview of YuShe index k + 1 drops the piece onto dud[k].
		dud [0] = mCurTileFlash;
		dud [1] = mCheckItem1;
		dud [2] = mCheckItem2;
		dud [3] = mCheckItem3;
		// The court is made once and cleared near the end of Init, before InitGameBlock runs.
		if (court == null) {
			court = new Court ();
		}
		// Integer division rounds down. For example, a COURT_HIGH of 21 puts every switch point at
		// row 10 of its own column.
		for (int i = 0; i < Court.mMaxX;i++) {
			if (mSwitchBlock[i] == null) {
				mSwitchBlock[i] = new IntVector2();
			}
			mSwitchBlock[i].y = Court.COURT_HIGH/2;
			mSwitchBlock[i].x = i;
		}
		// Showing the bars also forces both court scale values to 7. These are written once per
		// bar, with the same values each time.
		for (int i = 0; i < mTouchModleBar.Length;i++) {
			if (gameManager.mShowTouchModle) {
				mTouchModleBar[i].gameObject.SetActive(true);
				mTouchModleBar[i].showType = 0;mTouchModleBar[i].setNormalState();
				gameManager.cutRotationCourtScaleDown = 7;gameManager.cutRotationCourtScaleUp = 7;
			} else {
				mTouchModleBar[i].gameObject.SetActive(false);
				mTouchModleBar[i].showType = 7;	mTouchModleBar[i].setNormalState();
			}
		}
		
		// ࡼ chooses the two special counts. Values 2 to 6 fix the pair. Any value outside 1 to 6
		// takes gameManager's own counts.
		if ((int)GlobalGameDate.ࡼ == 1) {
			mRandNum1 = gameManager.cutSpecialNum;
			if (mRandNum1 > 3) {
				mRandNum1 = 3;
			}
			mRandNum2 = gameManager.cutOtherSpecialNum;
			if (mRandNum2 > 3) {
				mRandNum2 = 3;
			}
			mRandNum1 = 1;
			mRandNum2 = 1;
		} else if ((int)GlobalGameDate.ࡼ == 2) {
			mRandNum1 = 1;
			mRandNum2 = 2;
		} else if ((int)GlobalGameDate.ࡼ == 3) {
			mRandNum1 = 3;
			mRandNum2 = 3;
		} else if ((int)GlobalGameDate.ࡼ == 4) {
			mRandNum1 = 2;
			mRandNum2 = 3;
		} else if ((int)GlobalGameDate.ࡼ == 5) {
			mRandNum1 = 2;
			mRandNum2 = 2;
			// For initType 0, each target drops by 10% with integer math. For example, 25 becomes
			// 25 - 250/100 = 23, and 9 stays 9.
			if (gameManager.initType == 0) {
				gameManager.targetIce -= (gameManager.targetIce * 10) / 100;
				gameManager.targetLock -= (gameManager.targetLock * 10) / 100;
				gameManager.targetDi -= (gameManager.targetDi * 10) / 100;
			}
		} else if ((int)GlobalGameDate.ࡼ == 6) {
			mRandNum1 = 3;
			mRandNum2 = 3;
		} else {
			mRandNum1 = gameManager.cutSpecialNum;
			mRandNum2 = gameManager.cutOtherSpecialNum;
		}
		// The per-run counters on this start's gameManager are zeroed before play.
		SetShowTileIndex (gameManager.cutCloseTileIndex);
		gameManager.cutCurReadTileIndex = (ObscuredInt)0;
		gameManager.cutCurWriteTileIndex = (ObscuredInt)0;
		gameManager.showSpeed = (ObscuredFloat)0.0f;
		gameManager.cutCurCutNum = (ObscuredInt)0;
		gameManager.cutCurOnceCutNum = (ObscuredInt)0;
		gameManager.cutCurWriteTileIndex = (ObscuredInt)0;
		gameManager.cutCurTwiceCutNum = (ObscuredInt)0;
		gameManager.cutCurThreeCutNum = (ObscuredInt)0;
		gameManager.cutCurComboNum = 0;
		gameManager.cutCurComboTime = 0.0f;
		mCurrentLevel = gameManager.cutGuaiWuNum;
		mFirstInitAddTile = 0;
		ResetRotateButton ();
		mRankStep = (ObscuredInt)0;
		GameWinControler.mGuaiWuKillCount = (ObscuredInt)0;
		GameWinControler._mCurrentShangXianNum = (ObscuredInt)0;
		GameWinControler.mClipKillGuaiWuCount = (ObscuredInt)0;
		GameWinControler.mOutRemoveLineClipCount = (ObscuredInt)0;
		mGemStoneMake = false;
		// Default line totals are used when the white total is 0. The marker placement below
		// divides by the diamond total, so it must not be 0.
		if (gameManager.cutWhiteLineTotalNum == 0) {
			gameManager.cutWhiteLineTotalNum = 1000;
			gameManager.cutGoldLineTotalNum = 5000;
			gameManager.cutDiamondLineTotalNum = 10000;
		}
		
		if (GlobalGameDate.eos == 0) {
			if (gameManager.initType == 1) {
				// The star array is indexed by eor - 1, so eos 0 runs need eor to be at least 1.
				if ((int)GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] >= 5) {
					mLineTopNum = (ObscuredInt)2;
					// No code here creates the panel (the cleanup further down destroys the last
					// one), so it is set up only when one exists.
					if (mGuanZhangPanel != null) {
						mGuanZhangPanel.lenghtNum = mLineTopNum;
						mGuanZhangPanel.Init ();
					}
				}
			} else if (gameManager.initType == 6) {
				if ((int)GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] >= 5) {
					// The time limit is raised on this start's copy of the level, so each start
					// adds 50 to the level's own limit once.
					gameManager.failBelow+=50;
				}
			}
		}
		// The marker height is y = -190 + 140 × total / diamond total. With the defaults, the
		// white marker sits at -190 + 14 = -176 and the gold marker at -190 + 70 = -120. The x
		// comes from CTools for that height.
		mLeftLine [0].setNormalState();mLeftLine [1].setNormalState();mLeftLine [2].setNormalState();
		float yMug = -190.0f + 140.0f * gameManager.cutWhiteLineTotalNum / gameManager.cutDiamondLineTotalNum;
		float mu1Dub = CTools.getCirclePosX1(yMug,70, -14, -120);
		mLeftLine[0].gameObject.transform.localPosition = CTools.getVector3(mu1Dub,yMug,mLeftLine[0].gameObject.transform.localPosition.z);
		
		yMug = -190.0f + 140.0f * gameManager.cutGoldLineTotalNum / gameManager.cutDiamondLineTotalNum;
		mu1Dub = CTools.getCirclePosX2(yMug,70, -14, -120);
		mLeftLine[1].gameObject.transform.localPosition = CTools.getVector3(mu1Dub,yMug,mLeftLine[1].gameObject.transform.localPosition.z);

		// The bar flags and the stop switch are cleared. initType 3 sets mCloseTingZhi again
		// below.
		for (int i = 0; i < mTouchModleBarNum.Length;i++) {
			mTouchModleBarNum[i] = false;
		}
		mCloseTingZhi = false;
		// The previous task panel is destroyed and the task UI closed. Clearing dva lets
		// InitGameStart store the new panel.
		if (dva != null) {
			UnityEngine.Object.Destroy (dva.gameObject);
			dva = null;
			guiControler.CloseGameTask();
		}
		
		
		
		// Leftover UI from the last run is destroyed and the references cleared, so the creation
		// code can tell whether something exists by a null check.
		if (mGameGuanZhang != null) {
			UnityEngine.Object.Destroy (mGameGuanZhang.gameObject);
			mGameGuanZhang = null;
		}
		if (mGameGuanZhangTips != null) {
			UnityEngine.Object.Destroy (mGameGuanZhangTips.gameObject);
			mGameGuanZhangTips = null;
		}
		if (mGuanZhangPanel != null) {
			UnityEngine.Object.Destroy (mGuanZhangPanel);
			mGuanZhangPanel = null;
		}
		if (mGuanZhangEffect != null) {
			UnityEngine.Object.Destroy (mGuanZhangEffect);
			mGuanZhangEffect = null;
		}
		for (int i = 0;i < mOtherTips.Length;i++) {
			if (mOtherTips[i] != null) {
				UnityEngine.Object.Destroy (mOtherTips[i].gameObject);
				mOtherTips[i] = null;
			}
		}
		for (int i = 0;i < mWildModleText.Length;i++) {
			if (mWildModleText[i] != null) {
				UnityEngine.Object.Destroy (mWildModleText[i].gameObject);
				mWildModleText[i] = null;
			}
		}
		
		// The row markers are destroyed. The array is rebuilt, sized to rowHang, only for initType
		// 6, which case 6 below fills.
		if (mSceneCourtBlockShowList != null) {
			for (int i = 0;i < mSceneCourtBlockShowList.Length;i++) {
				if (mSceneCourtBlockShowList [i] != null) {
					UnityEngine.Object.Destroy (mSceneCourtBlockShowList [i]);
					mSceneCourtBlockShowList [i] = null;
				}
			}
			mSceneCourtBlockShowList = null;
		}
		if (gameManager.initType == 6) {
			mSceneCourtBlockShowList = new GameObject[gameManager.rowHang.Length];
		}
		if (mTaskTargetText != null) {
			UnityEngine.Object.Destroy (mTaskTargetText.gameObject);
			mTaskTargetText = null;
		}
		if (mBackMenuPanelOfFlashGame != null) {
			UnityEngine.Object.Destroy (mBackMenuPanelOfFlashGame);
			mBackMenuPanelOfFlashGame = null;
		}
		if (mBackMenuPanelOfSpeedUpGame != null) {
			UnityEngine.Object.Destroy (mBackMenuPanelOfSpeedUpGame);
			mBackMenuPanelOfSpeedUpGame = null;
		}
		if (mTimeProgress != null) {
			UnityEngine.Object.Destroy (mTimeProgress);
			mTimeProgress = null;
		}
		if (mCurrentLevelText != null) {
			UnityEngine.Object.Destroy (mCurrentLevelText);
			mCurrentLevelText = null;
		}
		// Level runs label the level and, for levels up to mGuanZhangNum, set mNewAddStarMach and
		// mCoverEffect.
		if (GlobalGameDate.eos == 0) {
			mDiamondStarText.text = "第 " + GlobalGameDate.eor + " 关";
			if (GlobalGameDate.eor <= GlobalGameDate.mGuanZhangNum) {
				mNewAddStarMach = true;
				mCoverEffect = true;
			}
			
			mRightTimeProgress.lenghtNum = 0;
			mRightTimeProgress.Init ();
			
			
			// initType decides which target icons are switched on. This block only turns icons on.
			switch (gameManager.initType) {
			case 0:
				if (gameManager.targetIce > 0 && gameManager.targetLock > 0 && gameManager.targetDi > 0) {
					mGuanKaTuBiao[0].gameObject.SetActive(true);
					mGuanKaTuBiao[1].gameObject.SetActive(true);
					mGuanKaTuBiao[2].gameObject.SetActive(true);
					
				} else if (gameManager.targetIce > 0 && gameManager.targetLock > 0) {
					mGuanKaTuBiao[0].gameObject.SetActive(true);
					mGuanKaTuBiao[1].gameObject.SetActive(true);
				} else if (gameManager.targetIce > 0 && gameManager.targetDi > 0) {
					mGuanKaTuBiao[0].gameObject.SetActive(true);
					mGuanKaTuBiao[1].gameObject.SetActive(true);
				} else if (gameManager.targetLock > 0 && gameManager.targetDi > 0) {
					mGuanKaTuBiao[0].gameObject.SetActive(true);
					mGuanKaTuBiao[1].gameObject.SetActive(true);
				} else if (gameManager.targetIce > 0) {
					mGuanKaTuBiao[1].gameObject.SetActive(true);
				} else if (gameManager.targetLock > 0) {
					mGuanKaTuBiao[1].gameObject.SetActive(true);
				} else if (gameManager.targetDi > 0) {
					mGuanKaTuBiao[1].gameObject.SetActive(true);
				}
				break;
			case 1:
				mGuanKaTuBiao[3].gameObject.SetActive(true);
				break;
			case 2:
				mGuanKaTuBiao[3].gameObject.SetActive(true);
				break;
			case 3:
				mCloseTingZhi = true;
				mGuanKaTuBiao[3].gameObject.SetActive(true);
				break;
			case 4:
				
				
				mGuanKaTuBiao[1].gameObject.SetActive(true);
				
				break;
			case 5:
				mGuanKaTuBiao[1].gameObject.SetActive(true);
				break;
			case 6:
				// Each rowHang entry gets a marker at x 230 and y -(hang + 1) × 46. For example,
				// hang 3 gives y -184. num chooses the icon and the effect, and a num outside 0 to
				// 2 leaves that slot null.
				for (int i = 0;i < gameManager.rowHang.Length;i++) {
					if (gameManager.rowHang[i].num == 0) {
						
						mGuanKaTuBiao[1].gameObject.SetActive(true);
						mSceneCourtBlockShowList[i] = CreatObj(resourcesManager.GetObj("Mubiao/",effectNames[mPuZhuanShiIndex]),230,
						                             -((gameManager.rowHang[i].hang + 1) * 46),0,mMainUILayerObj);
					} else if (gameManager.rowHang[i].num == 1) {
						
						mGuanKaTuBiao[0].gameObject.SetActive(true);
						mSceneCourtBlockShowList[i] = CreatObj(resourcesManager.GetObj("Mubiao/",effectNames[mZuanShiIndex]),230,
						                             -((gameManager.rowHang[i].hang + 1) * 46),0,mMainUILayerObj);
					} else if (gameManager.rowHang[i].num == 2) {
						mGuanKaTuBiao[2].gameObject.SetActive(true);
						mSceneCourtBlockShowList[i] = CreatObj(resourcesManager.GetObj("Mubiao/",effectNames[mJinBiIndex]),230,
						                             -((gameManager.rowHang[i].hang + 1) * 46),0,mMainUILayerObj);
					}
				}
				break;
			}
		} else if (GlobalGameDate.eos == 1) {
			mRightTimeProgress.lenghtNum = 0;
			mRightTimeProgress.Init ();
			mNewAddStarMach = true;
			if (GlobalGameDate.eot == 1) {
				mRankStep = (ObscuredInt)3;
				mDiamondStarText.text = "宝石周赛";
				mGuanKaTuBiao[1].gameObject.SetActive(true);
				mPaiMingBar.gameObject.SetActive(true);mPaiMingBar.lenghtNum = mRankStep;mPaiMingBar.Init();
				
			} else {
				
				mDiamondStarText.text = "闪电战";
				mRightTimeProgress.gameObject.SetActive(true);mRightTimeProgress.SetAnim1_Normal();
				mPaiMingProgress.gameObject.SetActive(true);
				mPaiMingProgress.text = "最高成绩：" + GameRankControler.ChallengeWinFriend.flash;
			}
		} else if (GlobalGameDate.eos == 2) {
			mRightTimeProgress.lenghtNum = 0;
			mRightTimeProgress.Init ();
			mDiamondStarText.text = "经典俄罗斯";
			mRightTimeProgress.gameObject.SetActive(true);mRightTimeProgress.SetAnim1_Normal();
			mPaiMingProgress.gameObject.SetActive(true);
			mPaiMingProgress.text = "对手成绩：" + GameRankControler.ChallengeWinFriend.classics;
			mDiamondStarPro.gameObject.SetActive(true);mDiamondStarPro.text = _mCurrentScore.ToString();
		} else if (GlobalGameDate.eos == 3) {
			mRightTimeProgress.lenghtNum = 0;
			mRightTimeProgress.Init ();
			if (GlobalGameDate.eot == 2) {
				mRankStep = (ObscuredInt)3;
				mDiamondStarText.text = "宝石周赛";
				mGuanKaTuBiao[1].gameObject.SetActive(true);
				mPaiMingBar.gameObject.SetActive(true);mPaiMingBar.lenghtNum = mRankStep;mPaiMingBar.Init();
				
			} else {
				mDiamondStarText.text = "超速俄罗斯";
				mRightTimeProgress.gameObject.SetActive(true);mRightTimeProgress.SetAnim1_Normal();
				mPaiMingProgress.gameObject.SetActive(true);
				mPaiMingProgress.text = "对手成绩：" + GameRankControler.ChallengeWinFriend.quick;
			}
			
		}
		Debug.Log(("1111111111111   " + isInitInner));
		// The court is cleared before InitGameBlock so the blocks are laid out on an empty board.
		court.clearCourt ();
		
		InitGameBlock ();
		if (isInitInner && GameTeachData.mTeachType != 1) {
			InitGameStart ();
		}
		
	}
	
	/// <summary>
	/// mModleCount 1 or 2 plays a countdown effect with index 0 or 1. Otherwise a task panel is
	/// opened. If mIsInitUI is 0 it is shown and taps on this object are disabled. If not, it is
	/// created hidden and ShowGameTask is called. Level 5 section 90 always shows it, and the
	/// sections that teach on the board always hide it. Non-weekly runs with eos above 0 start at
	/// once.
	/// </summary>
	private void InitGameStart() {
		mGameStartGo.gameObject.SetActive (true);
		if (gameManager.mModleCount == 1) {
			CreatStartTime (resourcesManager.GetObj (effectNames [(int)StringType.St_TiaoZhan]), 0);
		} else if (gameManager.mModleCount == 2) {
			CreatStartTime (resourcesManager.GetObj (effectNames [(int)StringType.St_MoFa]), 1);
		}else {
			mShowStarNum = -2;
			// Weekly runs pass eot + 6 to the panel, so eot 1 gives 7 and eot 2 gives 8.
			if (GlobalGameDate.eot == 1 || GlobalGameDate.eot == 2) {
				if (GlobalGameDate.mIsInitUI == 0) {
					CTools.SetButtonCanOnClick(this.gameObject, false);
					GameObject goo = guiControler.ShowGameTask();
					GameTaskControler _y = goo.GetComponent<GameTaskControler>();
					_y.mGameRun = this;
					_y.Init(GlobalGameDate.eot + 6);
					dva = _y;
				} else {
					GameObject goo = guiControler.ShowGameTask();
					GameTaskControler _y = goo.GetComponent<GameTaskControler>();
					_y.mGameRun = this;
					_y.Init(GlobalGameDate.eot + 6);
					goo.SetActive(false);ShowGameTask();
					dva = _y;
				}
			} else {
				if (GlobalGameDate.eos == 0) {
					if (GlobalGameDate.eor == 5 && GlobalGameDate.eny == 90) {
						CTools.SetButtonCanOnClick(this.gameObject, false);
						GameObject goo = guiControler.ShowGameTask();
						GameTaskControler _y = goo.GetComponent<GameTaskControler>();
						_y.mGameRun = this;
						_y.Init(gameManager.initType);
						dva = _y;
					} else if (TeachesOnBoard()) {
						// As in ShowTimeLogic: the levels whose teaching runs on the board start at
						// once, their panel made hidden. Their teaching holds GlobalGameDate.ࢇ,
						// which keeps a shown panel from closing (GameTaskControler.ExitOnClick).
						GameObject goo = guiControler.ShowGameTask();
						GameTaskControler _y = goo.GetComponent<GameTaskControler>();
						_y.mGameRun = this;
						_y.Init(gameManager.initType);
						goo.SetActive(false);ShowGameTask();
						dva = _y;
					} else if (GlobalGameDate.mIsInitUI == 0) {
						CTools.SetButtonCanOnClick(this.gameObject, false);
						GameObject goo = guiControler.ShowGameTask();
						GameTaskControler _y = goo.GetComponent<GameTaskControler>();
						_y.mGameRun = this;
						_y.Init(gameManager.initType);
						dva = _y;
					} else {
						GameObject goo = guiControler.ShowGameTask();
						GameTaskControler _y = goo.GetComponent<GameTaskControler>();
						_y.mGameRun = this;
						_y.Init(gameManager.initType);
						goo.SetActive(false);ShowGameTask();
						dva = _y;
					}
				} else {
					CreatStartGame ();
				}
			}
		}
	}
	
	/// <summary>The teaching sections (eor, eny) that playGame runs on the board, holding
	/// GlobalGameDate.ࢇ from their first step: ShowTimeLogic's four and the others playGame names.</summary>
	static readonly int[,] BoardTeachings = { {-1, -1}, {3, 6}, {1, 0}, {17, 1}, {2, 5}, {7, 7}, {4, 8}, {13, 95}, {12, 105}, {8, 120},
		{6, 135}, {11, 85}, {14, 100}, {18, 110}, {24, 130}, {28, 140}, {33, 150}, {23, 125}, {31, 145}, {38, 155} };

	/// <summary>
	/// The table rows are compared in order, and the first row matching both eor and eny returns
	/// true. For example, eor 24 with eny 130 matches, while eor 24 with eny 131 returns false.
	/// </summary>
	bool TeachesOnBoard() {
		for (int i = 0; i < BoardTeachings.GetLength(0); i++)
			if (GlobalGameDate.eor == BoardTeachings[i, 0] && GlobalGameDate.eny == BoardTeachings[i, 1]) return true;
		return false;
	}

	/// <summary>
	/// The parent button is released, then the target under go is pressed in the way its initType
	/// uses. Types 1, 2 and 4 press mTaskTargetText, so that must exist when they run.
	/// </summary>
	private void TaskFlyOver(GameObject go) {
		UIAnimationButton mm = go.transform.parent.GetComponent<UIAnimationButton>();
		mm.setPressState(false);
		switch (gameManager.initType) {
		case 0:
			UIAnimationButton uuu = go.GetComponentInChildren<UIAnimationButton>();
			uuu.setPressState ();
			NumberShow ggg = go.GetComponent<NumberShow>();
			ggg.SetAnim_Press();
			break;
		case 1:
			mTaskTargetText.SetAnim_Press();
			break;
		case 2:
			mTaskTargetText.SetAnim_Press();
			break;
		case 3:
			UIAnimationButton qq = go.GetComponentInChildren<UIAnimationButton>();
			qq.setPressState ();
			break;
		case 4:
			mTaskTargetText.SetAnim_Press();
			break;
		case 5:
			NumberShow sg = go.GetComponent<NumberShow>();
			sg.SetAnim_Press();
			break;
		case 6:
			NumberShow hg = go.GetComponent<NumberShow>();
			hg.SetAnim_Press();
			break;
		}
		// The game starts only on the call that brings the count to exactly zero, and only outside
		// a teaching run. Further calls push it negative and start nothing.
		mSceneCourtCount--;
		if (mSceneCourtCount == 0 && mIsTeachRun == 0) {
			CTools.SetButtonCanOnClick(this.gameObject, true);
			CreatStartGame ();
		}
	}
}
