using UnityEngine;

/// <summary>
/// One place where the falling piece could come to rest: the shape (mIndex, type * 4 + rotation)
/// and the offset of its frame on the court. Court.CheckYuShe makes one for every shape and
/// column the piece can drop into, weighted by how good the spot is, and the suggestion search
/// marks the ones it has looked at (isCheckOK), the ones it cannot reach (isCanMove false) and the
/// slot that shows it (mRotateIndex, 0 while unused).
/// </summary>
public class CheckItem
{
	public int mIndex;
	public int offsetX;
	public int offsetY;
	public int mRotateIndex;
	public int weight;
	public bool isCanMove = true;
	public bool isCheckOK;

	public CheckItem()
	{
	}

	public CheckItem(int shape, int x, int y, int w)
	{
		mIndex = shape;
		offsetX = x;
		offsetY = y;
		weight = w;
	}

	/// <summary>
	/// Leftmost court column the piece covers at this spot.
	/// </summary>
	public int GetMinX()
	{
		int[,] cells = TileShow.GetShapeCells(mIndex);
		int min = int.MaxValue;
		for (int i = 0; i < cells.GetLength(0); i++)
		{
			if (cells[i, 0] < min)
			{
				min = cells[i, 0];
			}
		}
		return offsetX + min;
	}

	/// <summary>
	/// Rightmost court column the piece covers at this spot.
	/// </summary>
	public int GetMaxX()
	{
		int[,] cells = TileShow.GetShapeCells(mIndex);
		int max = int.MinValue;
		for (int i = 0; i < cells.GetLength(0); i++)
		{
			if (cells[i, 0] > max)
			{
				max = cells[i, 0];
			}
		}
		return offsetX + max;
	}

	/// <summary>
	/// Two spots are the same when the piece would cover the same court cells, even with a
	/// different rotation number (an O piece, or an S turned twice).
	/// </summary>
	public bool isEqualItem(CheckItem other)
	{
		if (other == null)
		{
			return false;
		}
		if (other.mIndex == mIndex && other.offsetX == offsetX && other.offsetY == offsetY)
		{
			return true;
		}
		if (other.mIndex / 4 != mIndex / 4)
		{
			return false;
		}
		int[,] a = TileShow.GetShapeCells(mIndex);
		int[,] b = TileShow.GetShapeCells(other.mIndex);
		if (a.GetLength(0) != b.GetLength(0))
		{
			return false;
		}
		for (int i = 0; i < a.GetLength(0); i++)
		{
			bool found = false;
			for (int j = 0; j < b.GetLength(0); j++)
			{
				if (a[i, 0] + offsetX == b[j, 0] + other.offsetX && a[i, 1] + offsetY == b[j, 1] + other.offsetY)
				{
					found = true;
					break;
				}
			}
			if (!found)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Sort order for List.Sort: the highest weight first.
	/// </summary>
	public static int CompareByWeightDesOrder(CheckItem a, CheckItem b)
	{
		return b.weight.CompareTo(a.weight);
	}
}
