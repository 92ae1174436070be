/// <summary>
/// One cell of the court: its state (0 empty, anything else taken) and the block that shows it.
/// The court keeps a cell object for every column and row; a placed crate or piece fills one.
/// </summary>
public class CourtTile
{
	public int mTileState;
	public BlockTile mBlock;
	/// <summary>
	/// Column and row of the cell on the court (0 for cells of a level's crate grid).
	/// </summary>
	public int bnk;
	public int ࡡ;

	public CourtTile()
	{
	}

	/// <summary>
	/// The empty court cell at column x, row y.
	/// </summary>
	public CourtTile(int x, int y)
	{
		bnk = x;
		ࡡ = y;
	}

	/// <summary>
	/// A taken cell shown by the given block.
	/// </summary>
	public CourtTile(BlockTile block)
	{
		mBlock = block;
		mTileState = block != null ? 1 : 0;
	}
}
