/*
 * Holds one player's profile and stats for friend and ranking lists. Public fields are set
 * directly after construction, or through Init for the identity fields. The static comparers fit
 * List.Sort's Comparison delegate and all sort descending by one int field, so the higher value
 * comes first.
 */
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
    /// <summary>
    /// Levels start at 1 and strings at empty, so a record built by the parameterless constructor
    /// has usable defaults.
    /// </summary>
    public int level = 1;
    public int herolevel = 1;
    public int rolelevel = 1;
    public string headurl = string.Empty;
    public int[] equiphead = new int[3];
    public int[] rolehead = new int[3];
    public int[] equipbattle = new int[3];
    public int qqdiamond;

    /// <summary>Number of the head sprite ("GameSet_Head" + number).</summary>
    public int UserHead;
    public string signature = string.Empty;
    /// <summary>Best combo, lines and speed the server reports; slot 0 is sent, 1 and 2 are copies.</summary>
    public int[] PK_Combo = new int[3];
    public int[] PK_Line = new int[3];
    public int[] PK_Speed = new int[3];
    /// <summary>1-based place in the list it was ranked in.</summary>
    public int Rank;
    public int Score;
    public int lastGoldScore;
    public int CurrentBestHistoryRecord;
    public int OriginBestHistoryRecord;
    /// <summary>Reward state of a chosen rival (0 not beaten yet, 1 beaten, 2 reward taken).</summary>
    public int MyFlashGetState;
    public int RankScore;
    public int RankLevel;
    public int Metal;
    public int RankMetal;
    public int DistanceKM;
    public string RankSeasonData = string.Empty;

    public MyFriends(){
    }

    public MyFriends(string _userid, string _nickname, int _level, int _herolevel, int _rolelevel, string _headurl)
    {
        Init(_userid, _nickname, _level, _herolevel, _rolelevel, _headurl);
    }

	/// <summary>
	/// Overwrites only the six identity fields; the stat and rank fields keep their current values.
	/// </summary>
	public void Init(string _userid,string _nickname, int _level, int _herolevel, int _rolelevel,string _headurl)
	{
		userid = _userid;
		playername = _nickname;
		level = _level;
		herolevel = _herolevel;
		rolelevel = _rolelevel;
		headurl = _headurl;
	}

    /// <summary>
    /// Compares rolelevel, not level or herolevel. The arguments are swapped so the larger value
    /// comes first: x.rolelevel 5 and y.rolelevel 3 gives 3.CompareTo(5) = -1, which puts x before
    /// y.
    /// </summary>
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
