using System;

public class MyFriends 
{
    public int star;
    public int honors;
    public int flash;
    public int classics;
    public int quick;

    public string userid = string.Empty;
    public string playername = string.Empty;
    public int level = 1;
    public int herolevel = 1;
    public int rolelevel = 1;
    public string headurl = string.Empty;
    public int[] equiphead = new int[3];
    public int[] rolehead = new int[3];
    public int[] equipbattle = new int[3];
    public int qqdiamond;

    public MyFriends(){
    }

    public MyFriends(string _userid, string _nickname, int _level, int _herolevel, int _rolelevel, string _headurl)
    {
        Init(_userid, _nickname, _level, _herolevel, _rolelevel, _headurl);
    }

	public void Init(string _userid,string _nickname, int _level, int _herolevel, int _rolelevel,string _headurl)
	{
		userid = _userid;
		playername = _nickname;
		level = _level;
		headurl = _headurl;
	}

    public static int CompareByLevelDesOrder(MyFriends x, MyFriends y)
    {
        return y.rolelevel.CompareTo(x.rolelevel);
    }

    public static int CompareByHeroLevelDesOrder(MyFriends x, MyFriends y)
    {
        return y.herolevel.CompareTo(x.herolevel);
    }

    public static int CompareByStarDesOrder(MyFriends x, MyFriends y)
    {
        return y.star.CompareTo(x.star);
    }

    public static int CompareByHonorsDesOrder(MyFriends x, MyFriends y)
    {
        return y.honors.CompareTo(x.honors);
    }

    public static int CompareByFlashDesOrder(MyFriends x, MyFriends y)
    {
        return y.flash.CompareTo(x.flash);
    }

    public static int CompareByClassicsDesOrder(MyFriends x, MyFriends y)
    {
        return y.classics.CompareTo(x.classics);
    }

    public static int CompareByQuickDesOrder(MyFriends x, MyFriends y)
    {
        return y.quick.CompareTo(x.quick);
    }
}
