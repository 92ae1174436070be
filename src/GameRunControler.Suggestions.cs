/*
 * Builds and shows placement suggestions for the falling piece, and places the court's starting
 * blocks. CheckYuShe reads the GlobalGameDate flags and either shows only the landing shadow or
 * searches for up to four spots. The search walks checkItemList and asks mCurTile for a path to
 * each candidate. It stores hits in checkItems and path ends in blockCells, both indexed by
 * [mCurDaojuIndex - 1, slot 0..3]. SetYuSheOK redraws a stored row without searching. The
 * isCanMove and isCheckOK flags on each CheckItem are shared by every pass, so
 * ClearCheckItemCheckOK runs before each one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class GameRunControler : MonoBehaviour
{
	public Transform mGameViewRoot;

	/// <summary>
	/// Starting tiles indexed [row, column]; InitBlockPos copies them into the court matrix, which
	/// is indexed [column, row] instead.
	/// </summary>
	private CourtTile[,] mTiles;
	/// <summary>
	/// Preview for suggestion slot 0; mCheckItem1, mCheckItem2 and mCheckItem3 show slots 1, 2 and
	/// 3 of the same checkItems row.
	/// </summary>
	private TileShow mCurTileFlash;
	private TileShow mCheckItem1;
	private TileShow mCheckItem2;
	private TileShow mCheckItem3;
	/// <summary>
	/// Landing-shadow preview, filled by SetYuSheTile or SetYuSheTileFlicker from the current
	/// piece.
	/// </summary>
	private TileShow mDaoItemTile1;
	/// <summary>
	/// Items drawn by the latest SetYuShe, SetYuSheFlicker or SetYuSheOK call, in slot order; each
	/// of these calls clears it first.
	/// </summary>
	private List<CheckItem> mOverCheckItem = new List<CheckItem> ();
	/// <summary>
	/// One-based row into checkItems and blockCells, kept in 1..4; every array access subtracts 1,
	/// so a value of 0 would index -1 and throw.
	/// </summary>
	private int mCurDaojuIndex = 1;
	private int[] mPreCheckItemNum = new int[4];
	/// <summary>
	/// Set true only when CheckYuShe fills rows 2 to 4 as well as row 1.
	/// </summary>
	private bool mNeedMore;
	/// <summary>
	/// Read and then reset to 0 by CheckYuShe; a value of 1, 2 or 3 selects rotateOrder1,
	/// rotateOrder2 or rotateOrder3.
	/// </summary>
	private int mBlastCount;
	/// <summary>
	/// Scratch point lists, one per suggestion slot (mPoints1 for slot 0 through mPoints4 for slot
	/// 3); each search call clears its list before reuse.
	/// </summary>
	private List<IntVector2> mPoints1 = new List<IntVector2> ();
	private List<IntVector2> mPoints2 = new List<IntVector2> ();
	private List<IntVector2> mPoints3 = new List<IntVector2> ();
	private List<IntVector2> mPoints4 = new List<IntVector2> ();
	/// <summary>
	/// A single start node shared by every search call; each call overwrites its fields and adds
	/// this same instance to its point list.
	/// </summary>
	private IntVector2 mIntVector2 = new IntVector2 ();
	/// <summary>
	/// Scratch list for SetPath, cleared on every call.
	/// </summary>
	private List<IntVector2> mPathRoadList = new List<IntVector2> ();
	private bool mDaojuAnim;
	private float cc;
	/// <summary>
	/// Up to eight effect objects; DestroyRomoveParticle hides their renderers rather than
	/// destroying them.
	/// </summary>
	private GameObject[] mRemoveParticles = new GameObject[8];
	private int mRemoveParticleCount;

	/// <summary>
	/// Links each starting block to its neighbours, then refreshes their link visuals.
	/// </summary>
	private void InitBlockLink()
	{
		for (int i = 0; i < gameManager.ChestTypeCount; i++) {
			for (int j = 0; j < Court.mMaxX; j++) {
				if (mTiles [i, j] != null) {
					// blKind holds four side flags. Index 0 is the row above (i - 1), 1 the row
					// below (i + 1), 2 the column to the left (j - 1) and 3 the column to the
					// right (j + 1).
					if (mTiles [i, j].mBlock.blKind.Length == 4) {
						if (mTiles [i, j].mBlock.blKind [0] != 0) {
							if (mTiles [i - 1, j] == null) {
								UnityEngine.Debug.LogError ("X = " + i + "Y = " + j + " Top Block is null");
							}
							// Links are stored in both directions, so the neighbour's opposite
							// slot (1 for a top link) points back at this block.
							mTiles [i, j].mBlock.blLink [0] = mTiles [i - 1, j].mBlock;
							mTiles [i - 1, j].mBlock.blLink [1] = mTiles [i, j].mBlock;
						}
						if (mTiles [i, j].mBlock.blKind [1] != 0) {
							if (mTiles [i + 1, j] == null) {
								UnityEngine.Debug.LogError ("X = " + i + "Y = " + j + " Bottom Block is null");
							}
							mTiles [i, j].mBlock.blLink [1] = mTiles [i + 1, j].mBlock;
							mTiles [i + 1, j].mBlock.blLink [0] = mTiles [i, j].mBlock;
						}
						if (mTiles [i, j].mBlock.blKind [2] != 0) {
							if (mTiles [i, j - 1] == null) {
								UnityEngine.Debug.LogError ("X = " + i + "Y = " + j + " Left Block is null");
							}
							mTiles [i, j].mBlock.blLink [2] = mTiles [i, j - 1].mBlock;
							mTiles [i, j - 1].mBlock.blLink [3] = mTiles [i, j].mBlock;
						}
						if (mTiles [i, j].mBlock.blKind [3] != 0) {
							if (mTiles [i, j + 1] == null) {
								UnityEngine.Debug.LogError ("X = " + i + "Y = " + j + " Right Block is null");
							}
							mTiles [i, j].mBlock.blLink [3] = mTiles [i, j + 1].mBlock;
							mTiles [i, j + 1].mBlock.blLink [2] = mTiles [i, j].mBlock;
						}
					}
				}
			}
		}

		// Runs after every link is set, because a block's link visuals depend on links that later
		// neighbours may still add.
		InitBlockLinkShow ();
	}

	/// <summary>
	/// A block with no skeletonAnimation gets SetAnimData before its link visuals are switched on,
	/// and the case is logged.
	/// </summary>
	private void InitBlockLinkShow()
	{
		for (int i = 0; i < gameManager.ChestTypeCount; i++) {
			for (int j = 0; j < Court.mMaxX; j++) {
				if (mTiles [i, j] != null) {
					if (mTiles [i, j].mBlock.skeletonAnimation == null) {
						mTiles [i, j].mBlock.SetAnimData ();
						UnityEngine.Debug.LogError ("skeletonAnimation = null, X=" + i + " Y=" + j);
					}
					mTiles [i, j].mBlock.SetLinkBlockActive ();
				}
			}
		}
	}

	/// <summary>
	/// Copies the first i rows of mTiles into the bottom i rows of the court. The target rows start
	/// at j = COURT_HEIGHT - i. With i = 3, court rows COURT_HEIGHT - 3 to COURT_HEIGHT - 1 receive
	/// source rows 0 to 2.
	/// </summary>
	private void InitBlockPos(int i )
	{
		int j;
		int k;
		j = Court.COURT_HEIGHT - 1 - (i - 1);
		for (k = j; k < Court.COURT_HEIGHT; k++) {
			for (int n = 0; n < Court.mMaxX; n++) {
				if (mTiles [k - j, n] != null) {
					mTiles [k - j, n].mBlock.transform.parent = mMainUILayerObj;
					mTiles [k - j, n].mBlock.transform.localScale = CTools.getVector3 (1f, 1f, 1f);
					// Each block is parked at local y -1500 under the main UI layer; the offset
					// and speed set below move it to its cell.
					mTiles [k - j, n].mBlock.transform.localPosition = CTools.getVector3 (0f, -1500f, 0f);
					court.getMatrix () [n, k].mTileState = mTiles [k - j, n].mTileState;
					court.getMatrix () [n, k].mBlock = mTiles [k - j, n].mBlock;

					if (GlobalGameDate.eos == 1) {
						// k - i - j works out to k - COURT_HEIGHT, so each block starts with a Y
						// offset from -i up to -1 rather than its target row k.
						court.getMatrix () [n, k].mBlock.SetOffset (n, k - i - j);
						court.getMatrix () [n, k].mBlock.IsMoveRandom = true;
						court.getMatrix () [n, k].mBlock.SetDisOffsetY (k);
						court.getMatrix () [n, k].mBlock.SetMoveSpeed (1200f);
					} else {
						court.getMatrix () [n, k].mBlock.SetOffset (n, k);
						court.getMatrix () [n, k].mBlock.IsMoveRandom = false;
						court.getMatrix () [n, k].mBlock.SetDisOffsetY (k);
						court.getMatrix () [n, k].mBlock.SetMoveSpeed (1200f);
					}

					court.getMatrix () [n, k].mBlock.SetSortId (10);
					court.getMatrix () [n, k].mBlock.SetLinkBlockActive ();
				}
			}
		}
	}

	/// <summary>
	/// Only a piece still at row 0 is stepped down, at most COURT_HEIGHT - 20 times; it stops at
	/// the first step moveDownOnCourtInit refuses.
	/// </summary>
	private void InitCurrentTile()
	{
		if ( mCurTile.getOffsetY()==0 ) {
			for (int i=0; i<Court.COURT_HEIGHT-20; i++ ) {
				bool b=mCurTile.moveDownOnCourtInit(court);
				if ( b==false ) {
					return;
				}
			}
		}
	}

	/// <summary>
	/// Light display path. When ࢪ is 1 or eos is 2 or 3, the piece and its landing shadow are
	/// shown; when ࢪ is 3, only the piece is shown. Any other combination leaves the previews
	/// unchanged.
	/// </summary>
	private void CheckYuShe1()
	{
		if (GlobalGameDate.ࢪ == 1 || GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3) {
			// The four shapes from T1 to T1 + 3 use the Flicker variants throughout this file;
			// every other shape uses the plain ones.
			if (mCurTile.getShape () >= TileShow.T1 && mCurTile.getShape () < TileShow.T1 + 4) {

				mCurTile.SetTileVisible (true);
				SetYuSheTileFlicker (mDaoItemTile1, mCurTile);
				mDaoItemTile1.SetTileVisible (true);
			} else {
				mCurTile.SetTileVisible (true);
				SetYuSheTile (mDaoItemTile1, mCurTile);
				mDaoItemTile1.SetTileVisible (true);
			}
		} else if (GlobalGameDate.ࢪ == 3) {
			mCurTile.SetTileVisible (true);
		}
	}

	/// <summary>
	/// Entry point for suggestions. ࢪ values 1 and 2 show the shadow, 3 shows only the piece, and
	/// any other value runs the full search below.
	/// </summary>
	private void CheckYuShe()
	{
		if (GlobalGameDate.ࢪ == 1 || GlobalGameDate.ࢪ == 2) {
			if (mCurTile.getShape () >= TileShow.T1 && mCurTile.getShape () < TileShow.T1 + 4) {
				
				mCurTile.SetTileVisible (true);
				SetYuSheTileFlicker (mDaoItemTile1, mCurTile);
				mDaoItemTile1.SetTileVisible (true);
			} else {
				mCurTile.SetTileVisible (true);
				SetYuSheTile (mDaoItemTile1, mCurTile);
				mDaoItemTile1.SetTileVisible (true);
			}

		} else if (GlobalGameDate.ࢪ == 3) {
			mCurTile.SetTileVisible (true);
		} else {
			ClearYushe ();
			mCurTile.SetTileVisible (true);
			// checkItemList is sorted right after this call and scanned in that order, so the
			// first reachable item in that order fills each slot.
			court.CheckYuShe (court, mCurTile);
			checkItemList.Sort (new Comparison<CheckItem> (CheckItem.CompareByWeightDesOrder));
			mOverCheckItem.Clear ();
			mCurDaojuIndex = 1;
			for (int i = 0; i < mPreCheckItemNum.Length; i++) {
				mPreCheckItemNum [i] = 0;
			}
			// Row 1 is always marked; rows 2 to 4 are marked only when SetYuShe runs for them.
			mPreCheckItemNum [0] = 1;
			// Clears all sixteen stored spots, so rows left from an earlier piece cannot be shown
			// again.
			ClearRorateCheckItem ();
			if (mCurTile.getShape () >= TileShow.T1 && mCurTile.getShape () < TileShow.T1 + 4) {
				mNeedMore = false;
				SetYuSheFlicker ();
			} else {
				SetYuShe ();
				// With mBlastCount above 0, rows 2, 3 and 4 are searched in turn. The chosen
				// rotateOrder then maps the visible index 1 to one of these rows. A count above 3
				// leaves rotateOrderCurrent as it was.
				if (mBlastCount > 0) {
					mNeedMore = true;
					mCurDaojuIndex = 2;
					SetYuShe ();
					mCurDaojuIndex = 3;
					SetYuShe ();
					mCurDaojuIndex = 4;
					SetYuShe ();
					switch (mBlastCount) {
					case 1:
						rotateOrderCurrent = rotateOrder1;
						break;
					case 2:
						rotateOrderCurrent = rotateOrder2;
						break;
					case 3:
						rotateOrderCurrent = rotateOrder3;
						break;
					}
					SetCurrentYuSheIndex (1);
				} else {
					mNeedMore = false;
				}
				mBlastCount = 0;
			}
		}
	}

	/// <summary>
	/// Shows the row that rotateOrderCurrent maps index i to. For example, i = 1 shows row
	/// rotateOrderCurrent[0]. mCurDaojuIndex is left at i afterwards, so later index maths uses the
	/// visible index, not the mapped row.
	/// </summary>
	private void SetCurrentYuSheIndex(int i)
	{
		mCurDaojuIndex = i;
		int oldCurIndex = mCurDaojuIndex;
		mCurDaojuIndex = rotateOrderCurrent [i - 1];
		ClearYushe ();
		SetYuSheOK ();
		mCurDaojuIndex = oldCurIndex;
	}
	//能不能一直往下移动到底部
	private void CheckYuSheOnLong()
	{
		// Fills only slot 0, and only with a spot in the piece's current column, because both
		// OnLong searches require offsetX to match the piece.
		mCurTile.SetTileVisible (true);
		court.CheckYuShe (court, mCurTile);
		checkItemList.Sort (new Comparison<CheckItem> (CheckItem.CompareByWeightDesOrder));
		mOverCheckItem.Clear ();
		mCurDaojuIndex = 1;
		for (int i = 0; i < mPreCheckItemNum.Length; i++) {
			mPreCheckItemNum [i] = 0;
		}
		mPreCheckItemNum [0] = 1;
		ClearRorateCheckItem ();
		mPreCheckItemNum [mCurDaojuIndex - 1] = 1;
		mOverCheckItem.Clear ();
		ClearCheckItemCheckOK ();

		CheckItem currentCanMove = null;
		if (mCurTile.getShape () >= TileShow.T1 && mCurTile.getShape () < TileShow.T1 + 4) {
			currentCanMove = CheckCanMoveOnLongFlicker (0, mPoints1, null,null, null);
		} else {
			currentCanMove = CheckCanMoveOnLong (0, mPoints1, null,null, null);
		}
		if (currentCanMove != null) {
			mCurTileFlash.setShape (mCurTile.getShape ());
			mCurTileFlash.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
			mCurTileFlash.SetMTile (currentCanMove.mIndex, true);
			mCurTileFlash.SetTileVisible (true);
			mCurTileFlash.CheckLinkBlock ();
			mCurTileFlash.setOffset (currentCanMove.offsetX, currentCanMove.offsetY);
			mOverCheckItem.Add (currentCanMove);
			currentCanMove.mRotateIndex = mCurDaojuIndex;
			checkItems [mCurDaojuIndex - 1, 0] = currentCanMove;
			mPreviewPath1 = SetPath (blockCells [mCurDaojuIndex - 1, 0]);
		}
	}

	/// <summary>
	/// Same four-slot search as SetYuShe for the four Flicker shapes. The difference is that slot 0
	/// skips the IsHaveCheckItem test, and a row left empty does not advance to the next index.
	/// </summary>
	private void SetYuSheFlicker ()
	{
		if (GlobalGameDate.ࢪ == 1 || GlobalGameDate.ࢪ == 2 || GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3) {
			CheckYuShe1 ();
			return;
		}
		mPreCheckItemNum [mCurDaojuIndex - 1] = 1;
		mOverCheckItem.Clear ();
		ClearCheckItemCheckOK ();
		CheckItem flag = CheckCanMoveFlicker (0, mPoints1, null,null, null);
        if (flag != null) {
			mCurTileFlash.setShape (mCurTile.getShape ());
			mCurTileFlash.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
			mCurTileFlash.SetMTile (flag.mIndex, true);
			mCurTileFlash.SetTileVisible (true);
			mCurTileFlash.CheckLinkBlock ();
			mCurTileFlash.setOffset (flag.offsetX, flag.offsetY);
			mOverCheckItem.Add (flag);
			flag.mRotateIndex = mCurDaojuIndex;
			checkItems [mCurDaojuIndex - 1, 0] = flag;
			mPreviewPath1 = SetPath (blockCells [mCurDaojuIndex - 1, 0]);
		}

		ClearCheckItemCheckOK ();
		// Picks a candidate whose columns do not overlap slot 0's spot. The loop then tests paths
		// until one succeeds or SetMYuSheTile runs out of candidates.
		CheckItem flag2 = SetMYuSheTile (mCheckItem1, flag,null,null);
		if (flag2 != null) {
			while (true) {
				// A failed test sets the candidate's isCanMove to false. SetMYuSheTile skips such
				// items, so each retry takes a new candidate and the loop ends.
				if (CheckCanMoveFlicker (1, mPoints2, flag2)) {
					if (flag2 != null) {
						mCheckItem1.setShape (mCurTile.getShape ());
						mCheckItem1.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
						mCheckItem1.SetMTile (flag2.mIndex, true);
						mCheckItem1.SetTileVisible (true);
						mCheckItem1.CheckLinkBlock ();
						mCheckItem1.setOffset (flag2.offsetX, flag2.offsetY);
						mOverCheckItem.Add (flag2);
						flag2.mRotateIndex = mCurDaojuIndex;
						checkItems [mCurDaojuIndex - 1, 1] = flag2;
						dur = SetPath (blockCells [mCurDaojuIndex - 1, 1]);
						break;
					
					}
				} else {                    
					flag2 = SetMYuSheTile (mCheckItem1, flag,null,null);
					if (flag2 == null) {
						break;
					}
				}
			}	
		}
		ClearCheckItemCheckOK ();
		CheckItem flag1 =SetMYuSheTile (mCheckItem2, flag, flag2,null);
        if (flag1 != null) {
			while (true) {
				if (CheckCanMoveFlicker (2, mPoints3, flag1)) {
					if (flag1 != null) {
						mCheckItem2.setShape (mCurTile.getShape ());
						mCheckItem2.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
						mCheckItem2.SetMTile (flag1.mIndex, true);
						mCheckItem2.SetTileVisible (true);
						mCheckItem2.CheckLinkBlock ();
						mCheckItem2.setOffset (flag1.offsetX, flag1.offsetY);
						mOverCheckItem.Add (flag1);
						flag1.mRotateIndex = mCurDaojuIndex;
						checkItems [mCurDaojuIndex - 1, 2] = flag1;
						dus = SetPath (blockCells [mCurDaojuIndex - 1, 2]);
						break;
					}
				} else {
					flag1 = SetMYuSheTile (mCheckItem2, flag, flag2, null);
					if (flag1 == null) {
						break;
					}
				}
			}
		}
		ClearCheckItemCheckOK ();
		// Slot 3 must avoid the columns of all three earlier spots. The whole chain reads those
		// spots, so slot 0 has to be searched before slots 1 and 2.
		CheckItem flag3 =SetMYuSheTile (mCheckItem3, flag, flag2, flag1);
        if (flag3 != null) {
			while (true) {
				if (CheckCanMoveFlicker (3, mPoints4, flag3)) {
					if (flag3 != null) {
						mCheckItem3.setShape (mCurTile.getShape ());
						mCheckItem3.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
						mCheckItem3.SetMTile (flag3.mIndex, true);
						mCheckItem3.SetTileVisible (true);
						mCheckItem3.CheckLinkBlock ();
						mCheckItem3.setOffset (flag3.offsetX, flag3.offsetY);
						mOverCheckItem.Add (flag3);
						flag3.mRotateIndex = mCurDaojuIndex;
						checkItems [mCurDaojuIndex - 1, 3] = flag3;
						mPreviewPath4 = SetPath (blockCells [mCurDaojuIndex - 1, 3]);
						break;
					}
				} else {
					flag3 = SetMYuSheTile (mCheckItem3, flag, flag2, flag1);
					if (flag3 == null) {
						break;
					}
				}
			}
		}
		if (GlobalGameDate.ࢪ == 0 && GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3) {
			cc += Time.deltaTime;
		}
	}

	/// <summary>
	/// Searches for up to four spots in row mCurDaojuIndex - 1 and draws each spot found. Slot 0
	/// may go anywhere reachable. Each later slot is taken by SetMYuSheTile from candidates whose
	/// column span is clear of the spots already chosen.
	/// </summary>
	private void SetYuShe ()
	{
		if (GlobalGameDate.ࢪ == 1 || GlobalGameDate.ࢪ == 2 || GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3) {
			CheckYuShe1 ();
			return;
		}
        mPreCheckItemNum [mCurDaojuIndex - 1] = 1;
		mOverCheckItem.Clear ();
		ClearCheckItemCheckOK ();
		CheckItem flag = CheckCanMove (0, mPoints1, null,null, null);
        if (flag != null) {
			mCurTileFlash.setShape (mCurTile.getShape ());
			mCurTileFlash.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
			mCurTileFlash.SetMTile (flag.mIndex, true);
			mCurTileFlash.SetTileVisible (true);
			mCurTileFlash.CheckLinkBlock ();
			mCurTileFlash.setOffset (flag.offsetX, flag.offsetY);
			mOverCheckItem.Add (flag);
            flag.mRotateIndex = mCurDaojuIndex;
			checkItems [mCurDaojuIndex - 1, 0] = flag;
			mPreviewPath1 = SetPath (blockCells [mCurDaojuIndex - 1, 0]);
		}
		ClearCheckItemCheckOK ();
		CheckItem flag2 =SetMYuSheTile (mCheckItem1, flag,null,null);
        if (flag2 != null) {
			while (true) {
				if (CheckCanMove (1, mPoints2, flag2)) {
					if (flag2 != null) {
						mCheckItem1.setShape (mCurTile.getShape ());
						mCheckItem1.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
						mCheckItem1.SetMTile (flag2.mIndex, true);
						mCheckItem1.SetTileVisible (true);
						mCheckItem1.CheckLinkBlock ();
						mCheckItem1.setOffset (flag2.offsetX, flag2.offsetY);
						mOverCheckItem.Add (flag2);
						flag2.mRotateIndex = mCurDaojuIndex;
						checkItems [mCurDaojuIndex - 1, 1] = flag2;
						dur = SetPath (blockCells [mCurDaojuIndex - 1, 1]);
						break;
					
					}
				} else {
					flag2 = SetMYuSheTile (mCheckItem1, flag,null,null);
					if (flag2 == null) {
						break;
					}
				}
			}	
		}
		ClearCheckItemCheckOK ();
		CheckItem flag1 = SetMYuSheTile (mCheckItem2, flag, flag2,null);
		if (flag1 != null) {
			while (true) {
				if (CheckCanMove (2, mPoints3, flag1)) {
					if (flag1 != null) {
						mCheckItem2.setShape (mCurTile.getShape ());
						mCheckItem2.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
						mCheckItem2.SetMTile (flag1.mIndex, true);
						mCheckItem2.SetTileVisible (true);
						mCheckItem2.CheckLinkBlock ();
						mCheckItem2.setOffset (flag1.offsetX, flag1.offsetY);
						mOverCheckItem.Add (flag1);
						flag1.mRotateIndex = mCurDaojuIndex;
						checkItems [mCurDaojuIndex - 1, 2] = flag1;
						dus = SetPath (blockCells [mCurDaojuIndex - 1, 2]);
						break;
					}
				} else {
					flag1 = SetMYuSheTile (mCheckItem2, flag, flag2, null);
					if (flag1 == null) {
						break;
					}
				}
			}
		}
		ClearCheckItemCheckOK ();
		CheckItem flag3 =SetMYuSheTile (mCheckItem3, flag, flag2, flag1);
		if (flag3 != null) {
			
			while (true) {
				if (CheckCanMove (3, mPoints4, flag3)) {
					if (flag3 != null) {
						mCheckItem3.setShape (mCurTile.getShape ());
						mCheckItem3.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
						mCheckItem3.SetMTile (flag3.mIndex, true);
						mCheckItem3.SetTileVisible (true);
						mCheckItem3.CheckLinkBlock ();
						mCheckItem3.setOffset (flag3.offsetX, flag3.offsetY);
						mOverCheckItem.Add (flag3);
						flag3.mRotateIndex = mCurDaojuIndex;
						checkItems [mCurDaojuIndex - 1, 3] = flag3;
						mPreviewPath4 = SetPath (blockCells [mCurDaojuIndex - 1, 3]);
						break;
					}
				} else {
					flag3 = SetMYuSheTile (mCheckItem3, flag, flag2, flag1);
					if (flag3 == null) {
						break;
					}
				}
			}
		}
		if (GlobalGameDate.ࢪ == 0 && GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3) {
			cc += Time.deltaTime;
		}
		// NoFlag is true when this row holds at least one spot, despite its name.
		bool NoFlag = false;
		for (int i = 0; i < 4; i++) {
			if (checkItems [mCurDaojuIndex - 1, i] != null) {
				NoFlag = true;
				break;
			}
		}

		// An empty row other than row 1 moves on to the next index by recursion. Past 4, the index
		// wraps to 1 and the stored rows are redrawn. For example, an empty row 4 leads to index 1
		// and SetYuSheOK.
		if (!NoFlag && mCurDaojuIndex != 1 ) {
			mCurDaojuIndex ++;
			if(mCurDaojuIndex>4){
				mCurDaojuIndex = 1;
				SetYuSheOK ();
			}
			else
				SetYuShe ();
		}
	}

	/// <summary>
	/// Redraws the spots already stored in row mCurDaojuIndex - 1 without searching, and rebuilds
	/// their preview paths from blockCells.
	/// </summary>
	private void SetYuSheOK ()
	{
		if (GlobalGameDate.ࢪ == 1 || GlobalGameDate.ࢪ == 2 || GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3) {
			CheckYuShe1 ();
			return;
		}
		mOverCheckItem.Clear ();
		CheckItem checkItem0 = checkItems [mCurDaojuIndex - 1, 0];
        if (checkItem0 != null) {
			mCurTileFlash.setShape (mCurTile.getShape ());
			mCurTileFlash.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
			mCurTileFlash.SetMTile (checkItem0.mIndex, true);
			mCurTileFlash.SetTileVisible (true);
			mCurTileFlash.CheckLinkBlock ();
			mCurTileFlash.setOffset (checkItem0.offsetX, checkItem0.offsetY);
			mOverCheckItem.Add (checkItem0);
			mPreviewPath1 = SetPath (blockCells [mCurDaojuIndex - 1, 0]);
		}
		CheckItem checkItem1 = checkItems [mCurDaojuIndex - 1, 1];
        if (checkItem1 != null) {
			mCheckItem1.setShape (mCurTile.getShape ());
			mCheckItem1.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
			mCheckItem1.SetMTile (checkItem1.mIndex, true);
			mCheckItem1.SetTileVisible (true);
			mCheckItem1.CheckLinkBlock ();
			mCheckItem1.setOffset (checkItem1.offsetX, checkItem1.offsetY);
			mOverCheckItem.Add (checkItem1);
			dur = SetPath (blockCells [mCurDaojuIndex - 1, 1]);
		}
		CheckItem checkItem2 = checkItems [mCurDaojuIndex - 1, 2];
        if (checkItem2 != null) {
			mCheckItem2.setShape (mCurTile.getShape ());
			mCheckItem2.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
			mCheckItem2.SetMTile (checkItem2.mIndex, true);
			mCheckItem2.SetTileVisible (true);
			mCheckItem2.CheckLinkBlock ();
			mCheckItem2.setOffset (checkItem2.offsetX, checkItem2.offsetY);
			mOverCheckItem.Add (checkItem2);
			dus = SetPath (blockCells [mCurDaojuIndex - 1, 2]);
		}
		CheckItem checkItem3 = checkItems [mCurDaojuIndex - 1, 3];
        if (checkItem3 != null) {  
			mCheckItem3.setShape (mCurTile.getShape ());
			mCheckItem3.SetAnimationYuSheDaoju(mCurTile,mDaojuAnim);
			mCheckItem3.SetMTile (checkItem3.mIndex, true);
			mCheckItem3.SetTileVisible (true);
			mCheckItem3.CheckLinkBlock ();
			mCheckItem3.setOffset (checkItem3.offsetX, checkItem3.offsetY);
			mOverCheckItem.Add (checkItem3);
			mPreviewPath4 = SetPath (blockCells [mCurDaojuIndex - 1, 3]);
		}
		if (GlobalGameDate.ࢪ == 0 && GlobalGameDate.eos != 2 && GlobalGameDate.eos != 3) {
			cc += Time.deltaTime;
		}
		bool NoFlag = false;
		for (int i = 0; i < 4; i++) {
			if (checkItems [mCurDaojuIndex - 1, i] != null) {
				NoFlag = true;
				break;
			}
		}

		// SetYuSheOK calls itself again with the next index whenever the current index has no
		// stored spot. If all four rows of checkItems are empty, nothing more is shown.
		bool anyFlag = false;
		// Scans all sixteen slots of the 4x4 array; i / 4 is the row and i % 4 is the slot.
		for (int i = 0; i < 16; i++) {
			if (checkItems [i / 4, i % 4] != null) {
				anyFlag = true;
				break;
			}
		}
		// Recursion stops once a non-empty row is reached. anyFlag ensures such a row exists, so
		// at most four steps are taken.
		if (!NoFlag && anyFlag) {
			mCurDaojuIndex ++;
			if (mCurDaojuIndex > 4) {
				mCurDaojuIndex = 1;
			}
			SetYuSheOK ();
		}

	}

	/// <summary>
	/// Follows the previous links back from endIndex, then writes the points start-first as rows of
	/// [x, y, value]. For a chain C to B to A, the list is [C, B, A], and row 0 gets A while row 2
	/// gets C. A null endIndex returns null.
	/// </summary>
	private int[,] SetPath (IntVector2 endIndex)
	{
		mPathRoadList.Clear ();
		IntVector2 flag = endIndex;
		while (true) {
			if (flag == null) {
				break;
			} else {
				mPathRoadList.Add (flag);
				flag = flag.previous;
			}
		}
		if (mPathRoadList.Count > 0) {
			int[,] pathArray = new int[mPathRoadList.Count, 3];
			for (int i = mPathRoadList.Count - 1; i >= 0; i--) {
				pathArray [mPathRoadList.Count - 1 - i, 0] = mPathRoadList [i].x;
				pathArray [mPathRoadList.Count - 1 - i, 1] = mPathRoadList [i].y;
				pathArray [mPathRoadList.Count - 1 - i, 2] = mPathRoadList [i].value;
			}
			return pathArray;
		}
		return null;
	}

	/// <summary>
	/// Reports whether itemA matches any of the sixteen stored spots, using isEqualItem.
	/// </summary>
	private bool IsHaveCheckItem (CheckItem itemA)
	{
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 4; j++) {
				// Under SingleRunStatus -1, SingleRunType 25 or 35, and SingleRunFrom -1, matching
				// uses exact offsetX, offsetY and mIndex instead. In that case any item with
				// weight 50 or more also counts as present, so the search passes skip it.
				if (GlobalGameDate.SingleRunStatus == -1) {
					if (GlobalGameDate.SingleRunType == 25 || GlobalGameDate.SingleRunType == 35) {
						if (GlobalGameDate.SingleRunFrom == -1) {
							if ((checkItems [i, j] != null && itemA.offsetX == checkItems [i, j].offsetX && itemA.offsetY == checkItems [i, j].offsetY && itemA.mIndex == checkItems [i, j].mIndex) || itemA.weight >= 50) {
								return true;
							}
							// continue skips the isEqualItem test below for this slot.
							continue;
						}
					}
				}
				if (checkItems [i, j] != null && itemA.isEqualItem (checkItems [i, j])) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first item in list order that is reachable and not excluded. It also stores that
	/// item's path end in blockCells for this row and pathIndex.
	/// </summary>
	private CheckItem CheckCanMoveFlicker (int pathIndex, List<IntVector2> mPoints, CheckItem itemA, CheckItem itemB, CheckItem itemC)
	{
		mPoints.Clear ();
		mIntVector2.x = mCurTile.getOffsetX ();
		mIntVector2.y = mCurTile.getOffsetY ();
		mIntVector2.value = mCurTile.getShape ();
		mIntVector2.previous = null;
		mPoints.Add (mIntVector2);
		for (int i = 0; i < checkItemList.Count; i++) {
			// Items passed in as itemA, itemB or itemC, or already marked immovable, are marked
			// immovable. Later SetMYuSheTile calls then skip them.
			if (checkItemList [i] != itemA && checkItemList [i] != itemB && checkItemList [i] != itemC && checkItemList [i].isCanMove == true) {
				if (checkItemList [i].mRotateIndex == 0 && checkItemList [i].isCheckOK == false) {
					blockCells [mCurDaojuIndex - 1, pathIndex] = mCurTile.CheckTileCanMoveFlicker (court, checkItemList [i], mPoints);
					if (blockCells [mCurDaojuIndex - 1, pathIndex] != null) {
						checkItemList [i].isCheckOK = true;
						return checkItemList [i];
					}

					// An unreachable item is dropped for the rest of this piece's search, not only
					// for this pass.
					checkItemList [i].isCanMove = false;
				} 
				// Items passed over here are marked checked, so SetMYuSheTile skips them until
				// ClearCheckItemCheckOK runs.
				checkItemList [i].isCheckOK = true;
			} else {
				checkItemList [i].isCanMove = false;
			}
		}
		return null;
	}

	/// <summary>
	/// Plain-shape counterpart of the method above. It also rejects items that IsHaveCheckItem
	/// finds already stored in another row or slot.
	/// </summary>
	private CheckItem CheckCanMove (int pathIndex, List<IntVector2> mPoints, CheckItem itemA, CheckItem itemB, CheckItem itemC)
	{
		mPoints.Clear ();
		mIntVector2.x = mCurTile.getOffsetX ();
		mIntVector2.y = mCurTile.getOffsetY ();
		mIntVector2.value = mCurTile.getShape ();
		mIntVector2.previous = null;
		mPoints.Add (mIntVector2);
		for (int i = 0; i < checkItemList.Count; i++) {
			if (checkItemList [i] != itemA && checkItemList [i] != itemB && checkItemList [i] != itemC && checkItemList [i].isCanMove == true) {
				if (checkItemList [i].mRotateIndex == 0 && checkItemList [i].isCheckOK == false && IsHaveCheckItem(checkItemList [i]) == false) {
					blockCells [mCurDaojuIndex - 1, pathIndex] = mCurTile.CheckTileCanMove (court, checkItemList [i], mPoints);
					if (blockCells [mCurDaojuIndex - 1, pathIndex] != null) {
						checkItemList [i].isCheckOK = true;
						return checkItemList [i];
					}

					checkItemList [i].isCanMove = false;
				} 
				checkItemList [i].isCheckOK = true;
			} else {
				checkItemList [i].isCanMove = false;
			}
		}
		return null;
	}

	/// <summary>
	/// Same scan restricted to items whose offsetX equals the piece's, for a straight drop in its
	/// current column.
	/// </summary>
	private CheckItem CheckCanMoveOnLongFlicker (int pathIndex, List<IntVector2> mPoints, CheckItem itemA, CheckItem itemB, CheckItem itemC)
	{
		mPoints.Clear ();
		mIntVector2.x = mCurTile.getOffsetX ();
		mIntVector2.y = mCurTile.getOffsetY ();
		mIntVector2.value = mCurTile.getShape ();
		mIntVector2.previous = null;
		mPoints.Add (mIntVector2);
		for (int i = 0; i < checkItemList.Count; i++) {
			if (checkItemList [i] != itemA && checkItemList [i] != itemB && checkItemList [i] != itemC && checkItemList [i].isCanMove == true) {
				if (checkItemList [i].mRotateIndex == 0 && checkItemList [i].isCheckOK == false && checkItemList [i].offsetX == mCurTile.getOffsetX ()) {
					blockCells [mCurDaojuIndex - 1, pathIndex] = mCurTile.CheckTileCanMoveFlicker (court, checkItemList [i], mPoints);
					if (blockCells [mCurDaojuIndex - 1, pathIndex] != null) {
						checkItemList [i].isCheckOK = true;
						return checkItemList [i];
					}
					checkItemList [i].isCanMove = false;
				} 
				checkItemList [i].isCheckOK = true;
			} else {
				checkItemList [i].isCanMove = false;
			}
		}
		return null;
	}

	/// <summary>
	/// Plain-shape straight-drop search; it adds the IsHaveCheckItem test to the column
	/// restriction.
	/// </summary>
	private CheckItem CheckCanMoveOnLong (int pathIndex, List<IntVector2> mPoints, CheckItem itemA, CheckItem itemB, CheckItem itemC)
	{
		mPoints.Clear ();
		mIntVector2.x = mCurTile.getOffsetX ();
		mIntVector2.y = mCurTile.getOffsetY ();
		mIntVector2.value = mCurTile.getShape ();
		mIntVector2.previous = null;
		mPoints.Add (mIntVector2);
		for (int i = 0; i < checkItemList.Count; i++) {
			if (checkItemList [i] != itemA && checkItemList [i] != itemB && checkItemList [i] != itemC && checkItemList [i].isCanMove == true) {
				if (checkItemList [i].mRotateIndex == 0 && checkItemList [i].isCheckOK == false && checkItemList [i].offsetX == mCurTile.getOffsetX () && IsHaveCheckItem(checkItemList [i]) == false) {
					blockCells [mCurDaojuIndex - 1, pathIndex] = mCurTile.CheckTileCanMove (court, checkItemList [i], mPoints);
					if (blockCells [mCurDaojuIndex - 1, pathIndex] != null) {
						checkItemList [i].isCheckOK = true;
						return checkItemList [i];
					}
					checkItemList [i].isCanMove = false;
				} 
				checkItemList [i].isCheckOK = true;
			} else {
				checkItemList [i].isCanMove = false;
			}
		}
		return null;
	}

	/// <summary>
	/// Resets the checked flag on every candidate. isCanMove stays as set, so items found
	/// unreachable remain excluded.
	/// </summary>
	private void ClearCheckItemCheckOK ()
	{
		for (int i = 0; i < checkItemList.Count; i++) {
			checkItemList [i].isCheckOK = false;
		}
	}

	private void ClearRorateCheckItem ()
	{
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 4; j++) {
				checkItems [i, j] = null;
			}
		}
	}

	/// <summary>
	/// Clears all sixteen stored path ends.
	/// </summary>
	private void ClearEndPath ()
	{
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 4; j++) {
				blockCells [i, j] = null;
			}
		}
	}

	/// <summary>
	/// Tests a single chosen item. On success its path end is stored in blockCells. On failure, or
	/// when the item is already immovable, isCanMove is set to false. An item with a nonzero
	/// mRotateIndex returns false with no flag change.
	/// </summary>
	private bool CheckCanMoveFlicker (int pathIndex, List<IntVector2> mPoints, CheckItem itemA)
	{
		mPoints.Clear ();
		mIntVector2.x = mCurTile.getOffsetX ();
		mIntVector2.y = mCurTile.getOffsetY ();
		mIntVector2.value = mCurTile.getShape ();
		mIntVector2.previous = null;
		mPoints.Add (mIntVector2);
		if (itemA.isCanMove == true) {
			if (itemA.mRotateIndex == 0) {
				blockCells [mCurDaojuIndex - 1, pathIndex] = mCurTile.CheckTileCanMoveFlicker (court, itemA, mPoints);
				if (blockCells [mCurDaojuIndex - 1, pathIndex] != null) {
					return true;
				}
				itemA.isCanMove = false;
			} 
		} else {
			itemA.isCanMove = false;
		}
		return false;
	}

	/// <summary>
	/// Plain-shape counterpart of the single-item test, using CheckTileCanMove.
	/// </summary>
	private bool CheckCanMove (int pathIndex, List<IntVector2> mPoints, CheckItem itemA)
	{
		mPoints.Clear ();
		mIntVector2.x = mCurTile.getOffsetX ();
		mIntVector2.y = mCurTile.getOffsetY ();
		mIntVector2.value = mCurTile.getShape ();
		mIntVector2.previous = null;
		mPoints.Add (mIntVector2);
		if (itemA.isCanMove == true) {
			if (itemA.mRotateIndex == 0) {
				blockCells [mCurDaojuIndex - 1, pathIndex] = mCurTile.CheckTileCanMove (court, itemA, mPoints);
				if (blockCells [mCurDaojuIndex - 1, pathIndex] != null) {
					return true;
				}
				itemA.isCanMove = false;
			} 
		} else {
			itemA.isCanMove = false;
		}
		return false;
	}

	/// <summary>
	/// Returns the first candidate whose column span [GetMinX, GetMaxX] misses every given spot.
	/// For example, against a spot at columns 2 to 4, a span of 5 to 6 passes (5 &gt; 4) and 3 to 5
	/// fails. The result is marked checked and is not path-tested here.
	/// </summary>
	private CheckItem SetMYuSheTile (TileShow tileY, CheckItem itemyj, CheckItem itemyj2, CheckItem itemyj3)
	{
		for (int i = 0; i < checkItemList.Count; i++) {
			int minX1 = checkItemList [i].GetMinX ();
			int maxX1 = checkItemList [i].GetMaxX ();
			int maxX3 = 0;
			int minX3 = 0;
			if (itemyj != null) {
				minX3 = itemyj.GetMinX ();
				maxX3 = itemyj.GetMaxX ();
			}
			//不判断是否能移动到顶部
		    if ( checkItemList [i].isCanMove &&checkItemList [i].mRotateIndex == 0  &&
				checkItemList [i].isCheckOK == false && IsHaveCheckItem(checkItemList [i]) == false)
            {
				// The non-null arguments choose how many spans are compared. If both itemyj2 and
				// itemyj3 are set, three spans are compared; if only itemyj2, two; if only itemyj,
				// one. With all three null, no candidate is returned.
				if (itemyj2 != null && itemyj3 != null) {
					int minX = itemyj2.GetMinX ();
					int maxX = itemyj2.GetMaxX ();
					int minX4 = itemyj3.GetMinX ();
					int maxX4 = itemyj3.GetMaxX ();
					if ((maxX1 < minX3 || minX1 > maxX3) && (maxX1 < minX || minX1 > maxX) && (maxX1 < minX4 || minX1 > maxX4)) {
						checkItemList [i].isCheckOK = true;
						return checkItemList [i];
					}
					continue;
				} else if (itemyj2 != null) {
					int minX = itemyj2.GetMinX ();
					int maxX = itemyj2.GetMaxX ();
					if ((maxX1 < minX3 || minX1 > maxX3) && (maxX1 < minX || minX1 > maxX)) {
						checkItemList [i].isCheckOK = true;
						return checkItemList [i];
					}
					continue;
				} else if (itemyj != null) {
					if (maxX1 < minX3 || minX1 > maxX3) {
						checkItemList [i].isCheckOK = true;
						return checkItemList [i];
					}
					continue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// moveType 1 moves the view up and 2 and 3 move it left and right, each with a sound effect.
	/// Left and right also pass COURT_HEIGHT minus the court's highest filled height. Any other
	/// moveType does nothing.
	/// </summary>
	public void UpdateGameView ()
	{
		switch (gameManager.moveType) {
		case 1:
			mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound (GameMusicAudioContronler.mSeCue);
			court.SetGameViewMoveUp (mGameViewRoot, mMainUILayerObj, gameManager.ViewMoveStep, gameManager.ViewMoveTime, this);
			break;
		case 2:
			mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound (GameMusicAudioContronler.mSeCue);
			court.SetGameViewMoveLeft (mGameViewRoot, mMainUILayerObj, gameManager.ViewMoveStep, Court.COURT_HEIGHT - court.CheckCourtMaxHeight (), gameManager.ViewMoveTime, this);
			break;
		case 3:
			mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound (GameMusicAudioContronler.mSeCue);
			court.SetGameViewMoveRight (mGameViewRoot, mMainUILayerObj, gameManager.ViewMoveStep, Court.COURT_HEIGHT - court.CheckCourtMaxHeight (), gameManager.ViewMoveTime, this);
			break;
		}
	}

	private void InitRomoveParticle ()
	{
		// Empties all eight slots and resets the count before mCurTile adds new effects through
		// this controller.
		for (int i = 0; i < mRemoveParticles.Length; i++) {
			mRemoveParticles [i] = null;
		}
		mRemoveParticleCount = 0;
		mCurTile.InitRomoveParticle (this);
	}

	private void DestroyRomoveParticle ()
	{
		// Only active objects are touched. Their child renderers are switched off, so the objects
		// and their slots stay in place.
		for (int i = 0; i < mRemoveParticles.Length; i++) {
			if (mRemoveParticles [i] != null && mRemoveParticles [i].activeSelf) {
				Renderer[] renderers = mRemoveParticles [i].GetComponentsInChildren<Renderer> ();
				for (int j = 0; j < renderers.Length; j++) {
					renderers [j].enabled = false;
				}
			}
		}
		mRemoveParticleCount = 0;
	}

	public void InitBlockType (TileShow tile)
	{
	}

	/// <summary>
	/// Hides every placement preview: the four suggested spots and the landing shadow. The stored
	/// spots stay, so SetYuSheOK can show them again.
	/// </summary>
	private void ClearYushe ()
	{
		// Null entries are skipped, so this can run before all previews are assigned.
		TileShow[] previews = { mCurTileFlash, mCheckItem1, mCheckItem2, mCheckItem3, mDaoItemTile1 };
		for (int i = 0; i < previews.Length; i++) {
			if (previews [i] != null) {
				previews [i].SetTileVisible (false);
			}
		}
	}

	/// <summary>
	/// While the piece is dragged in touch mode 0, the suggested spots give way to the landing
	/// shadow under the piece, which is the one shown after the drag (mPreTileShow).
	/// </summary>
	private void MoveYushe (Vector3 touchPos)
	{
		// Returns early when no piece is present or the piece is hidden.
		if (mCurTile == null || !mCurTile.CheckTileVisible ()) {
			return;
		}
		ClearYushe ();
		if (mCurTile.getShape () >= TileShow.T1 && mCurTile.getShape () < TileShow.T1 + 4) {
			SetYuSheTileFlicker (mDaoItemTile1, mCurTile);
		} else {
			SetYuSheTile (mDaoItemTile1, mCurTile);
		}
		mDaoItemTile1.SetTileVisible (true);
		// Remembers the shadow as the preview to show once the drag ends.
		mPreTileShow = mDaoItemTile1;
	}

	/// <summary>
	/// Touch mode 2 shows only the landing shadow; it follows the piece while it is dragged.
	/// </summary>
	private void MoveYushe1 (Vector3 touchPos)
	{
		// The current previews are not cleared here; only the shadow is moved and shown.
		if (mCurTile == null || !mCurTile.CheckTileVisible ()) {
			return;
		}
		SetYuSheTile (mDaoItemTile1, mCurTile);
		mDaoItemTile1.SetTileVisible (true);
	}

	/// <summary>
	/// Closes the first closeIndex slots of the preview queue (slot 0 is the farthest piece), so a
	/// level can show fewer coming pieces.
	/// </summary>
	private void SetShowTileIndex (int closeIndex)
	{
		for (int i = 0; i < mNextTileTransforms.Length; i++) {
			if (mNextTileTransforms [i] != null) {
				// A slot is active when its index is at least closeIndex. With closeIndex 2 and
				// five slots, slots 0 and 1 hide and 2 to 4 show; closeIndex 0 shows all.
				mNextTileTransforms [i].gameObject.SetActive (i >= closeIndex);
			}
		}
	}
}
