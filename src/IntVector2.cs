/// <summary>
/// Integer x and y pair, with an int value and a link to another instance, so instances can chain
/// backward.
/// </summary>
public class IntVector2
{
	public int x;
	public int y;
	public int value;
	public IntVector2 previous;
}
