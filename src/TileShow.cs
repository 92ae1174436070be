using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A piece: the falling one, one of the next pieces, a held one, or a suggested landing spot.
/// A shape number is type * 4 + rotation; the types are I, O, L, J, T, S, Z and seven five-cell
/// shapes (plus, U, V, long T, P, W and the five-long bar). Each rotation is a set of cells in a
/// frame of up to 5 by 5 whose top left corner sits on court column getOffsetX(), row
/// getOffsetY(). The piece draws one block per cell under its parent, on its court cell, or
/// centred on the parent while it waits in a preview slot.
/// </summary>
public class TileShow
{
	/// <summary>
	/// First shape number of the T piece (type 4); T1 to T1 + 3 are its four rotations, which get
	/// the spin-aware ("Flicker") checks.
	/// </summary>
	public const int T1 = 16;

	private const int TypeCount = 14;
	private const int StandardTypeCount = 7;
	private const float PathStepTime = 0.02f;

	/// <summary>
	/// Base cells (column, row) of each type in rotation 0, and the size of the frame it turns in.
	/// </summary>
	private static readonly int[][] sBaseCells =
	{
		new int[] { 0, 1, 1, 1, 2, 1, 3, 1 },
		new int[] { 1, 0, 2, 0, 1, 1, 2, 1 },
		new int[] { 2, 0, 0, 1, 1, 1, 2, 1 },
		new int[] { 0, 0, 0, 1, 1, 1, 2, 1 },
		new int[] { 1, 0, 0, 1, 1, 1, 2, 1 },
		new int[] { 1, 0, 2, 0, 0, 1, 1, 1 },
		new int[] { 0, 0, 1, 0, 1, 1, 2, 1 },
		new int[] { 1, 0, 0, 1, 1, 1, 2, 1, 1, 2 },
		new int[] { 0, 0, 2, 0, 0, 1, 1, 1, 2, 1 },
		new int[] { 0, 0, 0, 1, 0, 2, 1, 2, 2, 2 },
		new int[] { 0, 0, 1, 0, 2, 0, 1, 1, 1, 2 },
		new int[] { 0, 0, 1, 0, 0, 1, 1, 1, 0, 2 },
		new int[] { 0, 0, 0, 1, 1, 1, 1, 2, 2, 2 },
		new int[] { 0, 2, 1, 2, 2, 2, 3, 2, 4, 2 },
	};
	private static readonly int[] sFrameSize = { 4, 0, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 5 };

	/// <summary>
	/// Wall kicks tried in order when a turn does not fit where it is: none, one and two columns
	/// either way, then one row up.
	/// </summary>
	private static readonly int[] sKicks = { 0, 0, -1, 0, 1, 0, -2, 0, 2, 0, 0, -1 };

	private static int[][,] sShapeCells;

	public BlockTile[] mBlocks;
	public int m_Tileindex;
	/// <summary>
	/// True while the piece follows a path set by SetMovePath.
	/// </summary>
	public bool mFollowingPath;

	private Transform mParent;
	private BlockTile[] mPrefabs;
	private GameManager mManager;
	private int mShape;
	private int mOffsetX;
	private int mOffsetY;
	private int mColor;
	private int mDepth;
	private int mYuSheIndex;
	private bool mVisible = true;
	private bool mPreview;
	private string mAnimName;
	private int[,] mPath;
	private int mPathIndex;
	private float mPathTimer;

	static TileShow()
	{
		sShapeCells = new int[TypeCount * 4][,];
		for (int t = 0; t < TypeCount; t++)
		{
			int[] baseCells = sBaseCells[t];
			int count = baseCells.Length / 2;
			int n = sFrameSize[t];
			for (int r = 0; r < 4; r++)
			{
				int[,] cells = new int[count, 2];
				for (int i = 0; i < count; i++)
				{
					int x = baseCells[i * 2];
					int y = baseCells[i * 2 + 1];
					if (n > 0)
					{
						// A quarter turn clockwise inside the n by n frame: (x, y) goes to
						// (n - 1 - y, x).
						for (int k = 0; k < r; k++)
						{
							int nx = n - 1 - y;
							y = x;
							x = nx;
						}
					}
					cells[i, 0] = x;
					cells[i, 1] = y;
				}
				sShapeCells[t * 4 + r] = cells;
			}
		}
	}

	/// <summary>
	/// A random piece, from the first GameManager.randomCount types (the seven usual ones when
	/// that is 0).
	/// </summary>
	public TileShow(Transform parent, BlockTile[] prefabs, GameManager manager)
		: this(parent, prefabs, RandomShape(manager), manager)
	{
	}

	/// <summary>
	/// The piece with this shape number, coloured by its type.
	/// </summary>
	public TileShow(Transform parent, BlockTile[] prefabs, int shape, GameManager manager)
		: this(parent, prefabs, shape, manager, NormalizeShape(shape) / 4)
	{
	}

	/// <summary>
	/// The piece with this shape number and block colour (the index of the block prefab).
	/// </summary>
	public TileShow(Transform parent, BlockTile[] prefabs, int shape, GameManager manager, int color)
	{
		mParent = parent;
		mPrefabs = prefabs;
		mManager = manager;
		mShape = NormalizeShape(shape);
		mColor = color;
		mOffsetX = GetStartX();
		mOffsetY = 0;
		if (mManager != null)
		{
			mManager.cutCurReadTileIndex = mManager.cutCurReadTileIndex + 1;
		}
		CreateBlocks();
	}

	/// <summary>
	/// A recorded piece: its number in the record, where it stood and its colour.
	/// </summary>
	public TileShow(Transform parent, BlockTile[] prefabs, GameManager manager, int record, int x, int shape, int y, int color)
		: this(parent, prefabs, shape, manager, color)
	{
		m_Tileindex = record;
		mOffsetX = x;
		mOffsetY = y;
		Paint();
	}

	/// <summary>
	/// A copy of another piece (shape, place and colour) drawn at another depth, as the landing
	/// previews and the pieces of an item effect are.
	/// </summary>
	public TileShow(Transform parent, int depth, TileShow src)
	{
		mParent = parent;
		mDepth = depth;
		mPrefabs = src.mPrefabs;
		mManager = src.mManager;
		mShape = src.mShape;
		mColor = src.mColor;
		mOffsetX = src.mOffsetX;
		mOffsetY = src.mOffsetY;
		m_Tileindex = src.m_Tileindex;
		CreateBlocks();
	}

	internal GameManager Manager
	{
		get { return mManager; }
	}

	internal Transform Parent
	{
		get { return mParent; }
	}

	/// <summary>
	/// Cells (column, row) of a shape inside its frame.
	/// </summary>
	internal static int[,] GetShapeCells(int shape)
	{
		return sShapeCells[NormalizeShape(shape)];
	}

	/// <summary>
	/// Column where a new piece's frame starts: a five-wide frame centred on the court (3 on a
	/// court of 10).
	/// </summary>
	internal static int GetStartX()
	{
		return (Court.mMaxX - 5) / 2 + 1;
	}

	internal static bool FitsOn(Court court, int shape, int x, int y)
	{
		int[,] cells = GetShapeCells(shape);
		for (int i = 0; i < cells.GetLength(0); i++)
		{
			if (!court.IsFree(x + cells[i, 0], y + cells[i, 1]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The row a shape comes to rest on when it drops straight down from row y.
	/// </summary>
	internal static int DropRow(Court court, int shape, int x, int y)
	{
		if (!FitsOn(court, shape, x, y))
		{
			return y;
		}
		while (FitsOn(court, shape, x, y + 1))
		{
			y++;
		}
		return y;
	}

	private static int NormalizeShape(int shape)
	{
		int all = TypeCount * 4;
		shape %= all;
		if (shape < 0)
		{
			shape += all;
		}
		return shape;
	}

	private static int RandomShape(GameManager manager)
	{
		int types = StandardTypeCount;
		if (manager != null && manager.randomCount > 0)
		{
			types = Mathf.Min(manager.randomCount, TypeCount);
		}
		return Random.Range(0, types) * 4;
	}

	private static int Turn(int shape, int quarter)
	{
		return shape / 4 * 4 + ((shape % 4 + quarter) % 4 + 4) % 4;
	}

	public int getShape()
	{
		return mShape;
	}

	/// <summary>
	/// Changes the shape and redraws it where it stands.
	/// </summary>
	public void setShape(int shape)
	{
		SetMTile(shape, true);
	}

	/// <summary>
	/// Changes the shape; the blocks are redrawn at once when paint is set, else with the next
	/// move.
	/// </summary>
	public void SetMTile(int shape, bool paint)
	{
		int count = GetShapeCells(mShape).GetLength(0);
		mShape = NormalizeShape(shape);
		if (GetShapeCells(mShape).GetLength(0) != count)
		{
			CreateBlocks();
		}
		else if (paint)
		{
			Paint();
		}
	}

	public int getOffsetX()
	{
		return mOffsetX;
	}

	public int getOffsetY()
	{
		return mOffsetY;
	}

	public void setOffset(int x, int y)
	{
		mOffsetX = x;
		mOffsetY = y;
		mPreview = false;
		Paint();
	}

	public void setOffsetY(int y)
	{
		setOffset(mOffsetX, y);
	}

	/// <summary>
	/// The current shape as a 5 by 5 grid indexed [column, row], 1 where the piece has a cell.
	/// </summary>
	public int[,] getMatrix()
	{
		int[,] m = new int[5, 5];
		int[,] cells = GetShapeCells(mShape);
		for (int i = 0; i < cells.GetLength(0); i++)
		{
			m[cells[i, 0], cells[i, 1]] = 1;
		}
		return m;
	}

	/// <summary>
	/// Whether a piece grid (as getMatrix gives it) fits on the court with its frame at x, y:
	/// every cell inside the walls, above the floor, and on a free cell (above the top is free).
	/// </summary>
	public bool CheckPushOnCourt(Court court, int[,] matrix, int x, int y)
	{
		for (int i = 0; i < matrix.GetLength(0); i++)
		{
			for (int j = 0; j < matrix.GetLength(1); j++)
			{
				if (matrix[i, j] != 0 && !court.IsFree(x + i, y + j))
				{
					return false;
				}
			}
		}
		return true;
	}

	public bool moveLeftOnCourt(Court court)
	{
		return MoveBy(court, -1, 0);
	}

	public bool moveRightOnCourt(Court court)
	{
		return MoveBy(court, 1, 0);
	}

	/// <summary>
	/// One row down; false when the piece rests on the floor or on a block.
	/// </summary>
	public bool moveDownOnCourt(Court court)
	{
		return MoveBy(court, 0, 1);
	}

	/// <summary>
	/// Brings a new piece into view: one row down while its top cell is still above the visible
	/// rows and the row below is free.
	/// </summary>
	public bool moveDownOnCourtInit(Court court)
	{
		int[,] cells = GetShapeCells(mShape);
		int top = int.MaxValue;
		for (int i = 0; i < cells.GetLength(0); i++)
		{
			top = Mathf.Min(top, cells[i, 1]);
		}
		if (mOffsetY + top >= Court.COURT_HIDDEN_ROWS)
		{
			return false;
		}
		return MoveBy(court, 0, 1);
	}

	/// <summary>
	/// Turns clockwise. Returns 0 when no turn fits, 1 for a turn in place, 2 for a turn that
	/// needed a wall kick (sideways off a wall or block, or one row up).
	/// </summary>
	public int rotateRightOnCourt(Court court)
	{
		return RotateOn(court, 1);
	}

	public int rotateLeftOnCourt(Court court)
	{
		return RotateOn(court, -1);
	}

	/// <summary>
	/// Drops the piece to where it lands and returns how many rows it fell.
	/// </summary>
	public int fastDropOnCourt(Court court)
	{
		int y = GetfastDropOnCourt(court);
		int rows = y - mOffsetY;
		if (rows > 0)
		{
			setOffset(mOffsetX, y);
		}
		return rows;
	}

	/// <summary>
	/// The row the piece would land on if dropped straight down now.
	/// </summary>
	public int GetfastDropOnCourt(Court court)
	{
		return DropRow(court, mShape, mOffsetX, mOffsetY);
	}

	/// <summary>
	/// Landing row for the T piece's preview: the straight drop, or a row further down that one
	/// turn at the bottom reaches (a T-spin slot), when there is one.
	/// </summary>
	public int GetfastDropOnCourtFlicker(Court court)
	{
		int y = DropRow(court, mShape, mOffsetX, mOffsetY);
		for (int q = 1; q <= 3; q += 2)
		{
			int turned = Turn(mShape, q);
			for (int k = 0; k < sKicks.Length; k += 2)
			{
				int kx = mOffsetX + sKicks[k];
				int ky = y + sKicks[k + 1];
				if (FitsOn(court, turned, kx, ky))
				{
					int landed = DropRow(court, turned, kx, ky);
					if (kx == mOffsetX && FitsOn(court, mShape, mOffsetX, landed) && landed > y)
					{
						y = landed;
					}
					break;
				}
			}
		}
		return y;
	}

	/// <summary>
	/// How many rows the piece has to go up so that it still fits once the court's blocks rise by
	/// rows (the view moving up); rows at most.
	/// </summary>
	public int CheckMoveDownOnCourt(Court court, int rows)
	{
		int[,] cells = GetShapeCells(mShape);
		for (int k = 0; k < rows; k++)
		{
			// After the rise, court row r holds what row r + rows holds now; the rows that come
			// in at the bottom count as taken.
			bool fits = true;
			for (int i = 0; i < cells.GetLength(0) && fits; i++)
			{
				int cx = mOffsetX + cells[i, 0];
				int cy = mOffsetY - k + cells[i, 1];
				fits = cy >= 0 && court.IsFree(cx, cy + rows);
			}
			if (fits)
			{
				return k;
			}
		}
		return rows;
	}

	/// <summary>
	/// Searches the moves (left, right, down and turns in place) from the piece's spot to the
	/// spot of item. Returns the item's spot as the end of a chain of points linked back through
	/// IntVector2.previous to the start, or null when it cannot be reached. Every point visited is
	/// added to points; a first entry there is taken as the start.
	/// </summary>
	public IntVector2 CheckTileCanMove(Court court, CheckItem item, List<IntVector2> points)
	{
		return FindPath(court, item, points, false);
	}

	/// <summary>
	/// The same search with wall kicks on the turns, so T-spin spots can be reached.
	/// </summary>
	public IntVector2 CheckTileCanMoveFlicker(Court court, CheckItem item, List<IntVector2> points)
	{
		return FindPath(court, item, points, true);
	}

	/// <summary>
	/// Follows a path from SetPath: rows of column, row and shape, row 0 being where the piece
	/// starts. UpDatePath then moves it one step each 0.02 seconds; mFollowingPath stays true until the end.
	/// </summary>
	public void SetMovePath(int[,] path)
	{
		mPath = path;
		mPathIndex = 1;
		mPathTimer = 0f;
		mFollowingPath = path != null && path.GetLength(0) > 1;
		if (path != null && path.GetLength(0) == 1)
		{
			SetMTile(path[0, 2], false);
			setOffset(path[0, 0], path[0, 1]);
		}
	}

	public void UpDatePath()
	{
		if (!mFollowingPath || mPath == null)
		{
			mFollowingPath = false;
			return;
		}
		mPathTimer += Time.deltaTime;
		while (mPathTimer >= PathStepTime && mFollowingPath)
		{
			mPathTimer -= PathStepTime;
			SetMTile(mPath[mPathIndex, 2], false);
			setOffset(mPath[mPathIndex, 0], mPath[mPathIndex, 1]);
			mPathIndex++;
			if (mPathIndex >= mPath.GetLength(0))
			{
				mFollowingPath = false;
				mPath = null;
			}
		}
	}

	public void SetTileVisible(bool visible)
	{
		mVisible = visible;
		Paint();
	}

	public bool CheckTileVisible()
	{
		return mVisible;
	}

	/// <summary>
	/// True while a block of the piece is still moving to its place.
	/// </summary>
	public bool CheckBlockIsMove()
	{
		if (mBlocks == null)
		{
			return false;
		}
		for (int i = 0; i < mBlocks.Length; i++)
		{
			if (mBlocks[i] != null && mBlocks[i].IsMove())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Moves the blocks under another parent (the court, or a preview slot).
	/// </summary>
	public void SetTileParent(Transform parent)
	{
		mParent = parent;
		if (mBlocks != null)
		{
			for (int i = 0; i < mBlocks.Length; i++)
			{
				if (mBlocks[i] != null)
				{
					mBlocks[i].transform.parent = parent;
					mBlocks[i].transform.localScale = CTools.getVector3(1f, 1f, 1f);
				}
			}
		}
		Paint();
	}

	/// <summary>
	/// Redraws the piece centred on its parent, as it shows in a preview slot.
	/// </summary>
	public void InitPaint()
	{
		mPreview = true;
		Paint();
	}

	/// <summary>
	/// A new next piece: back to its starting spot, drawn centred in its preview slot.
	/// </summary>
	public void UpOffsetNextTile()
	{
		mOffsetX = GetStartX();
		mOffsetY = 0;
		mPreview = true;
		Paint();
	}

	/// <summary>
	/// Marks the blocks as suggestion number index (1 to 4), so a tap on one of them names it.
	/// </summary>
	public void SetYuSheIndex(int index)
	{
		mYuSheIndex = index;
		if (mBlocks != null)
		{
			for (int i = 0; i < mBlocks.Length; i++)
			{
				if (mBlocks[i] != null)
				{
					mBlocks[i].blh = index;
					// A tap finds a suggestion by a ray on the "YuShe" layer.
					int layer = LayerMask.NameToLayer("YuShe");
					if (index > 0)
					{
						mBlocks[i].gameObject.layer = layer;
					}
					else if (mBlocks[i].gameObject.layer == layer)
					{
						mBlocks[i].gameObject.layer = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Takes the colour of src and plays the suggestion animation, the item one when daoju is set.
	/// </summary>
	public void SetAnimationYuSheDaoju(TileShow src, bool daoju)
	{
		if (src != null && src.mColor != mColor)
		{
			mColor = src.mColor;
			CreateBlocks();
		}
		mAnimName = daoju ? "daoju" : "yushe";
		PlayAnim(mAnimName, true);
	}

	/// <summary>
	/// Plays the highlight that points at a suggestion during a tutorial.
	/// </summary>
	public void SetAnimationYuSheTeach()
	{
		mAnimName = "teach";
		PlayAnim(mAnimName, true);
	}

	/// <summary>
	/// Joins the blocks that touch inside the piece, so it draws as one shape.
	/// </summary>
	public void CheckLinkBlock()
	{
		if (mBlocks == null)
		{
			return;
		}
		int[,] cells = GetShapeCells(mShape);
		for (int i = 0; i < mBlocks.Length; i++)
		{
			BlockTile b = mBlocks[i];
			if (b == null)
			{
				continue;
			}
			for (int d = 0; d < 4; d++)
			{
				b.blLink[d] = null;
			}
			for (int j = 0; j < cells.GetLength(0); j++)
			{
				if (j == i || mBlocks[j] == null)
				{
					continue;
				}
				int dx = cells[j, 0] - cells[i, 0];
				int dy = cells[j, 1] - cells[i, 1];
				if (dx == 0 && dy == -1)
				{
					b.blLink[0] = mBlocks[j];
				}
				else if (dx == 0 && dy == 1)
				{
					b.blLink[1] = mBlocks[j];
				}
				else if (dx == -1 && dy == 0)
				{
					b.blLink[2] = mBlocks[j];
				}
				else if (dx == 1 && dy == 0)
				{
					b.blLink[3] = mBlocks[j];
				}
			}
			b.SetLinkBlockActive();
		}
	}

	/// <summary>
	/// Readies the removal effects of the piece's blocks: any particles left playing from the
	/// last clear are stopped, so the next clear starts them afresh.
	/// </summary>
	public void InitRomoveParticle(GameRunControler runControler)
	{
		if (mBlocks == null)
		{
			return;
		}
		for (int i = 0; i < mBlocks.Length; i++)
		{
			if (mBlocks[i] == null)
			{
				continue;
			}
			ParticleSystem[] particles = mBlocks[i].GetComponentsInChildren<ParticleSystem>();
			for (int j = 0; j < particles.Length; j++)
			{
				particles[j].Stop();
			}
		}
	}

	private bool MoveBy(Court court, int dx, int dy)
	{
		if (!FitsOn(court, mShape, mOffsetX + dx, mOffsetY + dy))
		{
			return false;
		}
		setOffset(mOffsetX + dx, mOffsetY + dy);
		return true;
	}

	private int RotateOn(Court court, int quarter)
	{
		int turned = Turn(mShape, quarter);
		for (int k = 0; k < sKicks.Length; k += 2)
		{
			int x = mOffsetX + sKicks[k];
			int y = mOffsetY + sKicks[k + 1];
			if (FitsOn(court, turned, x, y))
			{
				mShape = turned;
				setOffset(x, y);
				return k == 0 ? 1 : 2;
			}
		}
		return 0;
	}

	private IntVector2 FindPath(Court court, CheckItem item, List<IntVector2> points, bool kicks)
	{
		IntVector2 start;
		if (points.Count > 0)
		{
			start = points[0];
		}
		else
		{
			start = new IntVector2();
			start.x = mOffsetX;
			start.y = mOffsetY;
			start.value = mShape;
			start.previous = null;
			points.Add(start);
		}
		// Frames may stand a few columns left of the court or rows above it while their cells
		// are inside.
		const int left = 5;
		const int top = 5;
		int width = Court.mMaxX + left + 1;
		int height = Court.COURT_HEIGHT + top + 1;
		bool[,,] seen = new bool[width, height, 4];
		int type = start.value / 4;
		if (!FitsOn(court, start.value, start.x, start.y) || start.x + left < 0 || start.x + left >= width || start.y + top < 0 || start.y + top >= height)
		{
			return null;
		}
		Queue<IntVector2> queue = new Queue<IntVector2>();
		queue.Enqueue(start);
		seen[start.x + left, start.y + top, start.value % 4] = true;
		while (queue.Count > 0)
		{
			IntVector2 p = queue.Dequeue();
			if (p.x == item.offsetX && p.y == item.offsetY && (p.value == item.mIndex || SameCells(p.value, item.mIndex)))
			{
				return p;
			}
			for (int m = 0; m < 5; m++)
			{
				int shape = p.value;
				int x = p.x;
				int y = p.y;
				bool ok = false;
				switch (m)
				{
					case 0:
						x--;
						ok = FitsOn(court, shape, x, y);
						break;
					case 1:
						x++;
						ok = FitsOn(court, shape, x, y);
						break;
					case 2:
						y++;
						ok = FitsOn(court, shape, x, y);
						break;
					default:
						shape = Turn(shape, m == 3 ? 1 : -1);
						int tries = kicks ? sKicks.Length : 2;
						for (int k = 0; k < tries && !ok; k += 2)
						{
							if (FitsOn(court, shape, p.x + sKicks[k], p.y + sKicks[k + 1]))
							{
								x = p.x + sKicks[k];
								y = p.y + sKicks[k + 1];
								ok = true;
							}
						}
						break;
				}
				if (!ok || shape / 4 != type || x + left < 0 || x + left >= width || y + top < 0 || y + top >= height)
				{
					continue;
				}
				if (seen[x + left, y + top, shape % 4])
				{
					continue;
				}
				seen[x + left, y + top, shape % 4] = true;
				IntVector2 next = new IntVector2();
				next.x = x;
				next.y = y;
				next.value = shape;
				next.previous = p;
				points.Add(next);
				queue.Enqueue(next);
			}
		}
		return null;
	}

	private static bool SameCells(int a, int b)
	{
		if (a / 4 != b / 4)
		{
			return false;
		}
		CheckItem ca = new CheckItem(a, 0, 0, 0);
		return ca.isEqualItem(new CheckItem(b, 0, 0, 0));
	}

	private void CreateBlocks()
	{
		if (mBlocks != null)
		{
			for (int i = 0; i < mBlocks.Length; i++)
			{
				if (mBlocks[i] != null)
				{
					Object.Destroy(mBlocks[i].gameObject);
				}
			}
		}
		int count = GetShapeCells(mShape).GetLength(0);
		mBlocks = new BlockTile[count];
		for (int i = 0; i < count; i++)
		{
			mBlocks[i] = NewBlock();
		}
		if (mAnimName != null)
		{
			PlayAnim(mAnimName, true);
		}
		Paint();
	}

	/// <summary>
	/// Hands the piece's blocks over to the court when it locks; the piece keeps none (it draws
	/// new ones if it is ever shown again).
	/// </summary>
	internal BlockTile[] TakeBlocks()
	{
		BlockTile[] blocks = mBlocks;
		mBlocks = new BlockTile[0];
		return blocks;
	}

	/// <summary>
	/// A block of this piece's colour: a copy of the matching prefab, or a bare block when there
	/// are none.
	/// </summary>
	internal BlockTile NewBlock()
	{
		BlockTile block;
		BlockTile prefab = null;
		if (mPrefabs != null && mPrefabs.Length > 0)
		{
			prefab = mPrefabs[Mathf.Abs(mColor) % mPrefabs.Length];
		}
		if (prefab != null)
		{
			block = Object.Instantiate(prefab);
		}
		else
		{
			block = new GameObject("Block").AddComponent<BlockTile>();
		}
		if (mParent != null)
		{
			block.transform.parent = mParent;
		}
		block.transform.localScale = CTools.getVector3(1f, 1f, 1f);
		block.SetMoveSpeed(0f);
		block.mCanMove = true;
		block.blh = mYuSheIndex;
		if (mYuSheIndex > 0)
		{
			block.gameObject.layer = LayerMask.NameToLayer("YuShe");
		}
		if (mDepth != 0)
		{
			block.SetSortId(mDepth);
		}
		return block;
	}

	private void PlayAnim(string name, bool loop)
	{
		if (mBlocks == null)
		{
			return;
		}
		for (int i = 0; i < mBlocks.Length; i++)
		{
			if (mBlocks[i] != null)
			{
				mBlocks[i].PlayAnim(name, loop);
			}
		}
	}

	/// <summary>
	/// Puts every block on its cell (or centred in the preview slot) and shows the ones that
	/// should be seen: all of a visible piece in a slot, only the rows inside the view on the court.
	/// </summary>
	private void Paint()
	{
		int[,] cells = GetShapeCells(mShape);
		if (mBlocks == null || mBlocks.Length != cells.GetLength(0))
		{
			// A locked piece gave its blocks to the court; it only needs new ones to be seen.
			if (mVisible)
			{
				CreateBlocks();
			}
			return;
		}
		float cx = 0f;
		float cy = 0f;
		if (mPreview)
		{
			int minX = int.MaxValue, maxX = int.MinValue, minY = int.MaxValue, maxY = int.MinValue;
			for (int i = 0; i < cells.GetLength(0); i++)
			{
				minX = Mathf.Min(minX, cells[i, 0]);
				maxX = Mathf.Max(maxX, cells[i, 0]);
				minY = Mathf.Min(minY, cells[i, 1]);
				maxY = Mathf.Max(maxY, cells[i, 1]);
			}
			cx = (minX + maxX + 1) * 0.5f;
			cy = (minY + maxY + 1) * 0.5f;
		}
		for (int i = 0; i < mBlocks.Length && i < cells.GetLength(0); i++)
		{
			BlockTile b = mBlocks[i];
			if (b == null)
			{
				continue;
			}
			int x = cells[i, 0];
			int y = cells[i, 1];
			if (mPreview)
			{
				b.targetPosX = (x - cx) * Court.ࣉ;
				b.mCellPosY = -(y - cy) * Court.bnn;
				b.SetPosNow();
			}
			else
			{
				b.SetOffset(mOffsetX + x, mOffsetY + y);
			}
			bool show = mVisible && (mPreview || mOffsetY + y >= Court.COURT_HIDDEN_ROWS);
			if (b.gameObject.activeSelf != show)
			{
				b.gameObject.SetActive(show);
			}
		}
	}
}
