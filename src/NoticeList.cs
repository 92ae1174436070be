/// <summary>
/// Data record for one notice: id, title, and a state starting at 1.
/// </summary>
public class NoticeList{
	
	public int id;
	public string title = string.Empty;
	public int state = 1;
	public NoticeList()
	{
	}
}
