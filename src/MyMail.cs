/// <summary>
/// Plain data record for one mail item; id, mailtype and itemid start at -1 and strings start
/// empty.
/// </summary>
public class MyMail 
{
	public int id = -1;
	public string playerid = string.Empty;
	public string title = string.Empty;
	public int mailtype = -1;
	public int itemid = -1;
	public int state;
	public string senddate = string.Empty;



	public string content = string.Empty;
	public int value;

	public int sendertype;
	public string sendername = string.Empty;

	public MyMail(){
	}
}
