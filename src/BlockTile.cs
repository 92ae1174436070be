using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// One square block: a cell of a falling piece, of a preview, or of the court (placed pieces,
/// crates from a level view, steel, rubble). It knows its court cell, moves its object toward
/// that cell's position, plays its animations, and links to the neighbouring cells of a crate
/// that spans several cells.
/// </summary>
public class BlockTile : MonoBehaviour
{
	/// <summary>
	/// Set while a removal animation runs; the game waits on it before judging the court again,
	/// and the animation's "Romove" event clears it.
	/// </summary>
	public static bool isLocked;

	/// <summary>
	/// Seconds a removed block keeps playing its removal before it may be destroyed.
	/// </summary>
	public const float RemoveTime = 0.3f;

	/// <summary>
	/// Kind of block, set in the level views: 0 plain, 1 green gem, 2 orange gem, 3 purple gem
	/// (the three goal kinds a level counts), 4 steel (never cleared), 5 rubble (crazy mode).
	/// </summary>
	public int mTileType;

	/// <summary>
	/// Number of the suggested placement this block shows (1 to 4), 0 for a block that is not a
	/// suggestion. A tap on a suggestion reads it.
	/// </summary>
	public int blh;

	/// <summary>
	/// The block belongs to the rows of crates a chest level starts with.
	/// </summary>
	public bool mIsChessRowBlock;

	/// <summary>
	/// Cells of a crate that spans several cells: a nonzero entry means the crate goes on in that
	/// direction (0 the row above, 1 the row below, 2 the column to the left, 3 to the right), and
	/// blLink holds the block found there.
	/// </summary>
	public int[] blKind = new int[4];
	public BlockTile[] blLink = new BlockTile[4];

	public SkeletonAnimation skeletonAnimation;

	/// <summary>
	/// The next move starts after a random pause and at a random pace, so blocks of one row do
	/// not arrive all together.
	/// </summary>
	public bool IsMoveRandom;

	/// <summary>
	/// The block may move toward its cell; a block that waits to be released has it cleared.
	/// </summary>
	[FormerlySerializedAs("blg")]
	public bool mCanMove = true;

	/// <summary>
	/// Local position of the block's cell on the court (its top left corner).
	/// </summary>
	[FormerlySerializedAs("ࡷ")]
	public float targetPosX;
	[FormerlySerializedAs("bld")]
	public float mCellPosY;

	private int mOffsetX;
	private int mOffsetY;
	private float mMoveSpeed = 1500f;
	private float mMoveDelay;
	private int mSortId;
	private float mRemoveEnd = -1f;
	private bool mIsDie;

	void Awake()
	{
		if (blKind == null)
		{
			blKind = new int[0];
		}
		if (blLink == null || blLink.Length < 4)
		{
			blLink = new BlockTile[4];
		}
	}

	void Update()
	{
		if (mRemoveEnd >= 0f)
		{
			// A cleared block goes out of sight once its removal has played.
			if (Time.time >= mRemoveEnd)
			{
				isLocked = false;
				gameObject.SetActive(false);
			}
			return;
		}
		if (!mCanMove)
		{
			return;
		}
		Vector3 target = CTools.getVector3(targetPosX, mCellPosY, transform.localPosition.z);
		if (transform.localPosition == target)
		{
			return;
		}
		if (mMoveDelay > 0f)
		{
			mMoveDelay -= Time.deltaTime;
			return;
		}
		if (mMoveSpeed <= 0f)
		{
			transform.localPosition = target;
		}
		else
		{
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, mMoveSpeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Puts the block on court column x, row y (rows count down from the top). The object goes
	/// there at its move speed, at once when the speed is 0.
	/// </summary>
	public void SetOffset(int x, int y)
	{
		mOffsetX = x;
		mOffsetY = y;
		targetPosX = x * Court.ࣉ;
		mCellPosY = -y * Court.bnn;
		StartMove();
	}

	/// <summary>
	/// Moves the block to row y of its column, keeping the column.
	/// </summary>
	public void SetDisOffsetY(int y)
	{
		mOffsetY = y;
		mCellPosY = -y * Court.bnn;
		StartMove();
	}

	public int GetOffsetX()
	{
		return mOffsetX;
	}

	public int GetOffsetY()
	{
		return mOffsetY;
	}

	/// <summary>
	/// Pixels per second toward the cell (1500 unless set); 0 jumps there.
	/// </summary>
	public void SetMoveSpeed(float speed)
	{
		mMoveSpeed = speed;
		StartMove();
	}

	/// <summary>
	/// Drawing order of the block and its animation.
	/// </summary>
	public void SetSortId(int id)
	{
		mSortId = id;
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].sortingOrder = mSortId;
		}
	}

	/// <summary>
	/// Finds the block's animation, adding one when the object has none.
	/// </summary>
	public void SetAnimData()
	{
		if (skeletonAnimation == null)
		{
			skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
		}
		if (skeletonAnimation == null)
		{
			skeletonAnimation = gameObject.AddComponent<SkeletonAnimation>();
		}
	}

	/// <summary>
	/// Shows the joins to the linked neighbours: the skin is named after the four directions,
	/// "link" plus one digit per direction (1 linked, 0 not), so a crate that goes on to the
	/// right only shows "link0001".
	/// </summary>
	public void SetLinkBlockActive()
	{
		if (blLink == null || blLink.Length < 4)
		{
			blLink = new BlockTile[4];
		}
		string skin = "link";
		for (int i = 0; i < 4; i++)
		{
			skin += blLink[i] != null ? "1" : "0";
		}
		if (skeletonAnimation != null)
		{
			skeletonAnimation.skeleton.SetSkin(skin);
			skeletonAnimation.skeleton.SetSlotsToSetupPose();
		}
	}

	/// <summary>
	/// True while the block is still on its way to its cell.
	/// </summary>
	public bool IsMove()
	{
		if (!mCanMove || mRemoveEnd >= 0f || !gameObject.activeInHierarchy)
		{
			return false;
		}
		return transform.localPosition.x != targetPosX || transform.localPosition.y != mCellPosY;
	}

	/// <summary>
	/// Puts the object on its cell at once.
	/// </summary>
	public void SetPosNow()
	{
		mMoveDelay = 0f;
		transform.localPosition = CTools.getVector3(targetPosX, mCellPosY, transform.localPosition.z);
	}

	/// <summary>
	/// Plays a named animation of the block, once or looping.
	/// </summary>
	public void PlayAnim(string name, bool loop)
	{
		if (skeletonAnimation != null)
		{
			skeletonAnimation.state.SetAnimation(0, name, loop);
		}
	}

	/// <summary>
	/// Starts the removal of a cleared block; it is destroyed once IsRemoveOver says so.
	/// </summary>
	public void PlayRemove()
	{
		isLocked = true;
		mRemoveEnd = Time.time + RemoveTime;
		for (int i = 0; i < blLink.Length; i++)
		{
			BlockTile other = blLink[i];
			if (other != null)
			{
				// The neighbour loses its join toward this block: 0 and 1, 2 and 3 face each
				// other.
				int back = i ^ 1;
				if (other.blLink != null && other.blLink.Length > back && other.blLink[back] == this)
				{
					other.blLink[back] = null;
					other.SetLinkBlockActive();
				}
				blLink[i] = null;
			}
		}
		PlayAnim("remove", false);
	}

	public bool IsRemoveOver()
	{
		return mRemoveEnd >= 0f && Time.time >= mRemoveEnd;
	}

	/// <summary>
	/// Greys the block when the stack overflows and the game is lost.
	/// </summary>
	public void SetDie()
	{
		if (mIsDie)
		{
			return;
		}
		mIsDie = true;
		PlayAnim("die", false);
		if (skeletonAnimation != null)
		{
			skeletonAnimation.skeleton.r = 0.5f;
			skeletonAnimation.skeleton.g = 0.5f;
			skeletonAnimation.skeleton.b = 0.5f;
		}
	}

	private void StartMove()
	{
		if (IsMoveRandom && mMoveSpeed > 0f)
		{
			mMoveDelay = Random.Range(0f, 0.3f);
		}
		if (mMoveSpeed <= 0f)
		{
			SetPosNow();
		}
	}
}
