using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The court: mMaxX columns by COURT_HEIGHT rows of cells, indexed [column, row] with row 0 at
/// the top. The first COURT_HIDDEN_ROWS rows lie above the view, where new pieces come in; the COURT_HIGH rows
/// below them are the visible playfield. A cell is taken when its mTileState is not 0, and the
/// block that shows it sits at (column * ࣉ, -row * bnn) under the court's parent. The court
/// places pieces, clears full rows and lets the rows above fall, pushes rows of rubble or crates
/// in from the bottom, and tells when the stack has reached the rows above the view.
/// </summary>
public class Court
{
	public const int mMaxX = 10;
	public const int COURT_HEIGHT = 24;
	public const int COURT_HIGH = 20;
	public const int COURT_HIDDEN_ROWS = COURT_HEIGHT - COURT_HIGH;
	public const int ࣉ = 46;
	public const int bnn = 46;

	/// <summary>
	/// Block kinds (BlockTile.mTileType) the court treats apart.
	/// </summary>
	private const int KindGreen = 1;
	private const int KindOrange = 2;
	private const int KindPurple = 3;
	private const int KindSteel = 4;
	private const int KindRubble = 5;

	private const float FallSpeed = 1500f;

	private readonly CourtTile[,] mMatrix = new CourtTile[mMaxX, COURT_HEIGHT];
	private readonly List<BlockTile> mDestroyList = new List<BlockTile>();
	private Transform mParent;
	private GameObject mRubblePrefab;

	public Court()
	{
		for (int x = 0; x < mMaxX; x++)
		{
			for (int y = 0; y < COURT_HEIGHT; y++)
			{
				mMatrix[x, y] = new CourtTile(x, y);
			}
		}
	}

	/// <summary>
	/// The cells, indexed [column, row].
	/// </summary>
	public CourtTile[,] getMatrix()
	{
		return mMatrix;
	}

	/// <summary>
	/// A cell a piece may take: inside the walls and above the floor, and empty. Above the top
	/// row is open air.
	/// </summary>
	internal bool IsFree(int x, int y)
	{
		if (x < 0 || x >= mMaxX || y >= COURT_HEIGHT)
		{
			return false;
		}
		return y < 0 || mMatrix[x, y].mTileState == 0;
	}

	/// <summary>
	/// Empties every cell and destroys the blocks, those still being removed included.
	/// </summary>
	public void clearCourt()
	{
		for (int x = 0; x < mMaxX; x++)
		{
			for (int y = 0; y < COURT_HEIGHT; y++)
			{
				DestroyBlock(mMatrix[x, y].mBlock);
				mMatrix[x, y].mBlock = null;
				mMatrix[x, y].mTileState = 0;
			}
		}
		DestroyList();
	}

	/// <summary>
	/// Height of the stack: rows from the floor up to the highest taken cell, 0 when empty. The
	/// top taken row is COURT_HEIGHT minus this.
	/// </summary>
	public int CheckCourtMaxHeight()
	{
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < mMaxX; x++)
			{
				if (mMatrix[x, y].mTileState != 0)
				{
					return COURT_HEIGHT - y;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Height of the crazy-mode rubble: rows from the floor up to the highest rubble block.
	/// </summary>
	public int CheckCrazyModeMaxHeight()
	{
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < mMaxX; x++)
			{
				if (mMatrix[x, y].mTileState != 0 && KindAt(x, y) == KindRubble)
				{
					return COURT_HEIGHT - y;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// True when no cell is taken.
	/// </summary>
	public bool CheckAllClear()
	{
		return CheckCourtMaxHeight() == 0;
	}

	/// <summary>
	/// The stack has reached the rows above the view: the game is lost unless a revive clears
	/// them.
	/// </summary>
	public bool isGameOver()
	{
		for (int y = 0; y < COURT_HIDDEN_ROWS; y++)
		{
			for (int x = 0; x < mMaxX; x++)
			{
				if (mMatrix[x, y].mTileState != 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Number of taken cells.
	/// </summary>
	public int GetShowTimeBlock()
	{
		int count = 0;
		for (int x = 0; x < mMaxX; x++)
		{
			for (int y = 0; y < COURT_HEIGHT; y++)
			{
				if (mMatrix[x, y].mTileState != 0)
				{
					count++;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// All the crates a chest level started with have been cleared.
	/// </summary>
	public bool CheckInitOver()
	{
		for (int x = 0; x < mMaxX; x++)
		{
			for (int y = 0; y < COURT_HEIGHT; y++)
			{
				BlockTile b = mMatrix[x, y].mBlock;
				if (mMatrix[x, y].mTileState != 0 && b != null && b.mIsChessRowBlock)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Locks a piece where it stands: each of its cells inside the court becomes taken, and the
	/// piece's blocks become the court's (a cell above the top is lost with its block).
	/// </summary>
	public void placeTile(TileShow tile)
	{
		mParent = tile.Parent;
		int[,] cells = TileShow.GetShapeCells(tile.getShape());
		BlockTile[] blocks = tile.TakeBlocks();
		for (int i = 0; i < cells.GetLength(0); i++)
		{
			int x = tile.getOffsetX() + cells[i, 0];
			int y = tile.getOffsetY() + cells[i, 1];
			BlockTile source = blocks != null && i < blocks.Length ? blocks[i] : null;
			if (x < 0 || x >= mMaxX || y < 0 || y >= COURT_HEIGHT)
			{
				DestroyBlock(source);
				continue;
			}
			CourtTile cell = mMatrix[x, y];
			DestroyBlock(cell.mBlock);
			cell.mTileState = 1;
			BlockTile block = source != null ? source : tile.NewBlock();
			if (mParent != null)
			{
				block.transform.parent = mParent;
			}
			block.transform.localScale = CTools.getVector3(1f, 1f, 1f);
			block.blh = 0;
			block.mCanMove = true;
			block.SetMoveSpeed(0f);
			block.SetOffset(x, y);
			block.SetMoveSpeed(FallSpeed);
			block.gameObject.SetActive(y >= COURT_HIDDEN_ROWS);
			cell.mBlock = block;
		}
		if (tile.Manager != null)
		{
			tile.Manager.cutCurWriteTileIndex = tile.Manager.cutCurWriteTileIndex + 1;
		}
	}

	/// <summary>
	/// Clears every full row (steel never clears, so a row holding steel stays) and lets the rows
	/// above fall into the gap. Returns {rows cleared, blocks cleared, green gems, orange gems,
	/// top cleared row, purple gems}; the run controller's dup gets, for each cleared row, the
	/// middle cell of that row, where its effects show. The gems count toward the level's goals:
	/// iceCount, lockCount and diCount, and the rowHang goals whose num is the gem (0 green, 1
	/// orange, 2 purple); the other play counters of the level go up as well.
	/// </summary>
	public int[] removeLines(GameManager manager, GameRunControler runControler)
	{
		int[] result = new int[6];
		int[] kinds = new int[6];
		bool first = true;
		// Blocks cleared earlier whose removal has played are done with.
		for (int i = mDestroyList.Count - 1; i >= 0; i--)
		{
			if (mDestroyList[i] == null || mDestroyList[i].IsRemoveOver())
			{
				DestroyBlock(mDestroyList[i]);
				mDestroyList.RemoveAt(i);
			}
		}
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			if (!IsFullRow(y))
			{
				continue;
			}
			if (first)
			{
				result[4] = y;
				first = false;
			}
			if (runControler != null && runControler.dup != null && y < runControler.dup.Length)
			{
				runControler.dup[y] = mMatrix[mMaxX / 2, y];
			}
			result[0]++;
			result[1] += RemoveRow(y, true, kinds);
		}
		result[2] = kinds[KindGreen];
		result[3] = kinds[KindOrange];
		result[5] = kinds[KindPurple];
		if (manager != null && result[0] > 0)
		{
			manager.iceCount = (int)manager.iceCount + result[2];
			manager.lockCount = (int)manager.lockCount + result[3];
			manager.diCount = (int)manager.diCount + result[5];
			manager.gameAI_DestroyBlock = (int)manager.gameAI_DestroyBlock + result[1];
			manager.cutCurCutNum = (int)manager.cutCurCutNum + result[0];
			if (result[0] == 1)
			{
				manager.cutCurOnceCutNum = (int)manager.cutCurOnceCutNum + 1;
			}
			else if (result[0] == 2)
			{
				manager.cutCurTwiceCutNum = (int)manager.cutCurTwiceCutNum + 1;
			}
			else
			{
				manager.cutCurThreeCutNum = (int)manager.cutCurThreeCutNum + 1;
			}
			if (manager.rowHang != null)
			{
				for (int i = 0; i < manager.rowHang.Length; i++)
				{
					GameManager.Hang hang = manager.rowHang[i];
					if (hang == null || hang.goal <= 0 || hang.num < 0 || hang.num > 2)
					{
						continue;
					}
					hang.goal = Mathf.Max(0, hang.goal - kinds[KindGreen + hang.num]);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Clears count rows from row on (the finishing sweep takes the top row of the stack each
	/// time), letting the rows above fall. Returns {rows that held blocks, blocks cleared, local y
	/// of the first row}; with anim the blocks play their removal first.
	/// </summary>
	public int[] eliminateRows(int row, int count, GameRunControler runControler, bool anim)
	{
		int[] result = new int[3];
		result[2] = -row * bnn;
		for (int y = row; y < row + count && y < COURT_HEIGHT; y++)
		{
			if (y < 0)
			{
				continue;
			}
			int removed = RemoveRow(y, anim, null);
			if (removed > 0)
			{
				result[0]++;
				result[1] += removed;
			}
		}
		return result;
	}

	/// <summary>
	/// The revive: clears count rows from row on, steel too, without counting them for anything.
	/// </summary>
	public void eliminateRowsOver(int row, int count, GameRunControler runControler)
	{
		for (int y = row; y < row + count && y < COURT_HEIGHT; y++)
		{
			if (y >= 0)
			{
				RemoveRow(y, true, null);
			}
		}
	}

	/// <summary>
	/// True while some block of the court is still on its way to its cell.
	/// </summary>
	public bool CheckBlockIsMove()
	{
		for (int x = 0; x < mMaxX; x++)
		{
			for (int y = 0; y < COURT_HEIGHT; y++)
			{
				BlockTile b = mMatrix[x, y].mBlock;
				if (b != null && b.IsMove())
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True once every cleared block has finished its removal, so the court may be judged again.
	/// </summary>
	public bool CheckBlockIsCheck()
	{
		for (int i = 0; i < mDestroyList.Count; i++)
		{
			if (mDestroyList[i] != null && !mDestroyList[i].IsRemoveOver())
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Destroys the blocks whose removal has been played.
	/// </summary>
	public void DestroyList()
	{
		for (int i = 0; i < mDestroyList.Count; i++)
		{
			DestroyBlock(mDestroyList[i]);
		}
		mDestroyList.Clear();
		BlockTile.isLocked = false;
	}

	/// <summary>
	/// Death of the game: greys the blocks of one row (called row by row, bottom to top).
	/// </summary>
	public void SetAnimDieOver(int row)
	{
		if (row < 0 || row >= COURT_HEIGHT)
		{
			return;
		}
		for (int x = 0; x < mMaxX; x++)
		{
			BlockTile b = mMatrix[x, row].mBlock;
			if (b != null)
			{
				b.SetDie();
			}
		}
	}

	/// <summary>
	/// Breaks every crate into single cells.
	/// </summary>
	public void ClearAllLink()
	{
		for (int x = 0; x < mMaxX; x++)
		{
			for (int y = 0; y < COURT_HEIGHT; y++)
			{
				BlockTile b = mMatrix[x, y].mBlock;
				if (b == null)
				{
					continue;
				}
				for (int i = 0; i < b.blLink.Length; i++)
				{
					b.blLink[i] = null;
				}
				b.SetLinkBlockActive();
			}
		}
	}

	/// <summary>
	/// After a chain has ended, the gems left on the court light up again for the next one.
	/// </summary>
	public void InitStarPower()
	{
		for (int x = 0; x < mMaxX; x++)
		{
			for (int y = 0; y < COURT_HEIGHT; y++)
			{
				int kind = KindAt(x, y);
				if (mMatrix[x, y].mTileState != 0 && kind >= KindGreen && kind <= KindPurple)
				{
					mMatrix[x, y].mBlock.PlayAnim("star", true);
				}
			}
		}
	}

	/// <summary>
	/// End of the level: every block falls out through the bottom and the court is empty.
	/// </summary>
	public void MoveClearCourt()
	{
		for (int x = 0; x < mMaxX; x++)
		{
			for (int y = 0; y < COURT_HEIGHT; y++)
			{
				CourtTile cell = mMatrix[x, y];
				if (cell.mBlock != null)
				{
					BlockTile b = cell.mBlock;
					b.mCanMove = true;
					b.IsMoveRandom = true;
					b.SetMoveSpeed(FallSpeed);
					b.SetOffset(x, COURT_HEIGHT + 4);
					Object.Destroy(b.gameObject, 1.5f);
				}
				cell.mBlock = null;
				cell.mTileState = 0;
			}
		}
	}

	/// <summary>
	/// Crazy mode: rows of rubble rise from the bottom, full but for a well in one column (hole, or
	/// a random one when hole is -1) that runs through all the rows of one rise, pushing the stack
	/// up; blocks travel at speed.
	/// </summary>
	public void SetCrazyMode(GameObject prefab, Transform parent, int rows, float speed, int hole, GameRunControler runControler)
	{
		if (prefab != null)
		{
			mRubblePrefab = prefab;
		}
		if (parent != null)
		{
			mParent = parent;
		}
		if (rows <= 0)
		{
			return;
		}
		ShiftUp(rows, speed);
		AddRubbleRows(rows, hole, speed);
	}

	/// <summary>
	/// Chest levels: brings the next rows of crates in from the bottom. chest holds the level's
	/// crate rows [row, column]; rows dub - count to dub - 1 of it come in, under the rows already
	/// on the court, which rise by count.
	/// </summary>
	public void SetInitCanMove(Transform parent, int count, CourtTile[,] chest, int dub, float speed, GameRunControler runControler)
	{
		if (parent != null)
		{
			mParent = parent;
		}
		if (count <= 0 || chest == null)
		{
			return;
		}
		ShiftUp(count, speed);
		int first = dub - count;
		for (int r = first; r < dub; r++)
		{
			if (r < 0 || r >= chest.GetLength(0))
			{
				continue;
			}
			int y = COURT_HEIGHT - count + (r - first);
			for (int x = 0; x < mMaxX && x < chest.GetLength(1); x++)
			{
				CourtTile crate = chest[r, x];
				if (crate == null || crate.mTileState == 0)
				{
					continue;
				}
				CourtTile cell = mMatrix[x, y];
				cell.mTileState = crate.mTileState;
				cell.mBlock = crate.mBlock;
				if (cell.mBlock != null)
				{
					BlockTile b = cell.mBlock;
					if (mParent != null)
					{
						b.transform.parent = mParent;
					}
					b.transform.localScale = CTools.getVector3(1f, 1f, 1f);
					b.gameObject.SetActive(true);
					b.SetMoveSpeed(0f);
					b.SetOffset(x, y + count);
					b.SetMoveSpeed(speed);
					b.SetOffset(x, y);
					b.SetLinkBlockActive();
				}
			}
		}
	}

	/// <summary>
	/// Fills the list with every spot the piece can drop into from its row: each rotation and each
	/// column where it fits, at the row where it lands, weighted by the rows it would complete,
	/// how low it lies and the holes it would leave. The list is GameRunControler.checkItemList.
	/// </summary>
	public void CheckYuShe(Court court, TileShow tile)
	{
		List<CheckItem> list = GameRunControler.checkItemList;
		list.Clear();
		int type = tile.getShape() / 4;
		int startY = tile.getOffsetY();
		for (int r = 0; r < 4; r++)
		{
			int shape = type * 4 + r;
			for (int x = -4; x < mMaxX; x++)
			{
				if (!TileShow.FitsOn(court, shape, x, startY))
				{
					continue;
				}
				int y = TileShow.DropRow(court, shape, x, startY);
				CheckItem item = new CheckItem(shape, x, y, court.GetWeight(shape, x, y));
				bool same = false;
				for (int i = 0; i < list.Count && !same; i++)
				{
					same = list[i].isEqualItem(item);
				}
				if (!same)
				{
					list.Add(item);
				}
			}
		}
	}

	/// <summary>
	/// The view climbs step rows: the stack rises by step and rows of rubble come in under it, in
	/// time seconds.
	/// </summary>
	public void SetGameViewMoveUp(Transform viewRoot, Transform parent, int step, float time, GameRunControler runControler)
	{
		if (parent != null)
		{
			mParent = parent;
		}
		if (step <= 0)
		{
			return;
		}
		float speed = time > 0f ? step * bnn / time : 0f;
		ShiftUp(step, speed);
		AddRubbleRows(step, -1, speed);
	}

	/// <summary>
	/// The view turns step columns to the left: every row under the free rows at the top shifts
	/// right, the cells leaving one side coming back on the other.
	/// </summary>
	public void SetGameViewMoveLeft(Transform viewRoot, Transform parent, int step, int freeRows, float time, GameRunControler runControler)
	{
		ShiftSideways(step, freeRows, time);
	}

	/// <summary>
	/// The view turns step columns to the right: the rows shift left, wrapping round.
	/// </summary>
	public void SetGameViewMoveRight(Transform viewRoot, Transform parent, int step, int freeRows, float time, GameRunControler runControler)
	{
		ShiftSideways(-step, freeRows, time);
	}

	/// <summary>
	/// Weight of a spot: 25 for each row it completes, 1 for each row it lies below the top, less
	/// 8 for each empty cell it would cover in its columns.
	/// </summary>
	internal int GetWeight(int shape, int x, int y)
	{
		int[,] cells = TileShow.GetShapeCells(shape);
		bool[,] piece = new bool[mMaxX, COURT_HEIGHT];
		int lowest = 0;
		for (int i = 0; i < cells.GetLength(0); i++)
		{
			int cx = x + cells[i, 0];
			int cy = y + cells[i, 1];
			if (cx >= 0 && cx < mMaxX && cy >= 0 && cy < COURT_HEIGHT)
			{
				piece[cx, cy] = true;
				lowest = Mathf.Max(lowest, cy);
			}
		}
		int lines = 0;
		for (int row = 0; row < COURT_HEIGHT; row++)
		{
			bool full = true;
			for (int col = 0; col < mMaxX && full; col++)
			{
				full = mMatrix[col, row].mTileState != 0 || piece[col, row];
			}
			if (full)
			{
				lines++;
			}
		}
		int holes = 0;
		for (int col = 0; col < mMaxX; col++)
		{
			int bottom = -1;
			for (int row = 0; row < COURT_HEIGHT; row++)
			{
				if (piece[col, row])
				{
					bottom = row;
				}
			}
			for (int row = bottom + 1; bottom >= 0 && row < COURT_HEIGHT && mMatrix[col, row].mTileState == 0; row++)
			{
				holes++;
			}
		}
		return lines * 25 + lowest - holes * 8;
	}

	private bool IsFullRow(int y)
	{
		for (int x = 0; x < mMaxX; x++)
		{
			if (mMatrix[x, y].mTileState == 0 || KindAt(x, y) == KindSteel)
			{
				return false;
			}
		}
		return true;
	}

	private int KindAt(int x, int y)
	{
		BlockTile b = mMatrix[x, y].mBlock;
		return b != null ? b.mTileType : 0;
	}

	/// <summary>
	/// Empties row y and moves every row above it one down. Returns the blocks taken; kinds, when
	/// given, counts them by kind.
	/// </summary>
	private int RemoveRow(int y, bool anim, int[] kinds)
	{
		int removed = 0;
		for (int x = 0; x < mMaxX; x++)
		{
			CourtTile cell = mMatrix[x, y];
			if (cell.mTileState == 0)
			{
				continue;
			}
			removed++;
			int kind = KindAt(x, y);
			if (kinds != null && kind >= 0 && kind < kinds.Length)
			{
				kinds[kind]++;
			}
			if (cell.mBlock != null)
			{
				if (anim)
				{
					cell.mBlock.PlayRemove();
					mDestroyList.Add(cell.mBlock);
				}
				else
				{
					DestroyBlock(cell.mBlock);
				}
			}
			cell.mBlock = null;
			cell.mTileState = 0;
		}
		for (int row = y; row > 0; row--)
		{
			for (int x = 0; x < mMaxX; x++)
			{
				MoveCell(x, row - 1, x, row);
			}
		}
		return removed;
	}

	/// <summary>
	/// Moves the content of one cell to another (which must be empty) and sends its block there.
	/// </summary>
	private void MoveCell(int fromX, int fromY, int toX, int toY)
	{
		CourtTile from = mMatrix[fromX, fromY];
		CourtTile to = mMatrix[toX, toY];
		to.mTileState = from.mTileState;
		to.mBlock = from.mBlock;
		from.mTileState = 0;
		from.mBlock = null;
		if (to.mBlock != null)
		{
			to.mBlock.SetOffset(toX, toY);
			to.mBlock.gameObject.SetActive(toY >= COURT_HIDDEN_ROWS);
		}
	}

	/// <summary>
	/// Raises everything by rows; what rises above the top row is lost. The bottom rows are left
	/// empty.
	/// </summary>
	private void ShiftUp(int rows, float speed)
	{
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < mMaxX; x++)
			{
				CourtTile cell = mMatrix[x, y];
				if (cell.mTileState == 0 && cell.mBlock == null)
				{
					continue;
				}
				if (y - rows < 0)
				{
					DestroyBlock(cell.mBlock);
					cell.mBlock = null;
					cell.mTileState = 0;
					continue;
				}
				if (cell.mBlock != null)
				{
					cell.mBlock.SetMoveSpeed(speed);
				}
				MoveCell(x, y, x, y - rows);
			}
		}
	}

	/// <summary>
	/// Fills the bottom rows with rubble, the blocks coming up from below the court. The rows of one
	/// rise share their gap, and the blocks of a row are linked to each other: the play screen lets
	/// loose blocks fall after each lock in crazy mode, and rubble that could fall into a gap under
	/// it would fill its own rows and clear them with no piece played.
	/// </summary>
	private void AddRubbleRows(int rows, int hole, float speed)
	{
		int gap = hole >= 0 && hole < mMaxX ? hole : Random.Range(0, mMaxX);
		for (int i = 0; i < rows; i++)
		{
			int y = COURT_HEIGHT - rows + i;
			BlockTile left = null;
			for (int x = 0; x < mMaxX; x++)
			{
				if (x == gap || mMatrix[x, y].mTileState != 0)
				{
					left = null;
					continue;
				}
				GameObject go = mRubblePrefab != null ? Object.Instantiate(mRubblePrefab) : new GameObject("Rubble");
				BlockTile b = go.GetComponent<BlockTile>();
				if (b == null)
				{
					b = go.AddComponent<BlockTile>();
				}
				b.mTileType = KindRubble;
				if (mParent != null)
				{
					b.transform.parent = mParent;
				}
				b.transform.localScale = CTools.getVector3(1f, 1f, 1f);
				b.gameObject.SetActive(true);
				b.mCanMove = true;
				b.SetMoveSpeed(0f);
				b.SetOffset(x, y + rows);
				b.SetMoveSpeed(speed);
				b.SetOffset(x, y);
				mMatrix[x, y].mTileState = 1;
				mMatrix[x, y].mBlock = b;
				if (left != null)
				{
					left.blLink[3] = b;
					b.blLink[2] = left;
					left.SetLinkBlockActive();
				}
				b.SetLinkBlockActive();
				left = b;
			}
		}
	}

	/// <summary>
	/// Shifts the rows from freeRows down by step columns (right when positive), wrapping round.
	/// </summary>
	private void ShiftSideways(int step, int freeRows, float time)
	{
		int shift = ((step % mMaxX) + mMaxX) % mMaxX;
		if (shift == 0)
		{
			return;
		}
		float speed = time > 0f ? Mathf.Abs(step) * ࣉ / time : 0f;
		int[] states = new int[mMaxX];
		BlockTile[] blocks = new BlockTile[mMaxX];
		for (int y = Mathf.Max(0, freeRows); y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < mMaxX; x++)
			{
				states[(x + shift) % mMaxX] = mMatrix[x, y].mTileState;
				blocks[(x + shift) % mMaxX] = mMatrix[x, y].mBlock;
			}
			for (int x = 0; x < mMaxX; x++)
			{
				CourtTile cell = mMatrix[x, y];
				cell.mTileState = states[x];
				cell.mBlock = blocks[x];
				if (cell.mBlock == null)
				{
					continue;
				}
				bool wraps = step > 0 ? x < shift : x >= shift;
				cell.mBlock.SetMoveSpeed(wraps ? 0f : speed);
				cell.mBlock.SetOffset(x, y);
			}
		}
	}

	private static void DestroyBlock(BlockTile block)
	{
		if (block != null)
		{
			Object.Destroy(block.gameObject);
		}
	}
}
