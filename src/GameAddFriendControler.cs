/*
 * Drives the add-friend panel: it shows server-recommended players in a two-column grid, up to six
 * at a time. It can send a request to one typed 12-character account, or step through every shown
 * card from Update. It also advances the tutorial steps for tasks 65 and 70. Recommended players
 * live in the shared Server_Player.friendlist: GetrecommendFriends refills it from the server and
 * InitFriend rebuilds the cards from it. ChangeFriendOnClick pages forward through the list and
 * fetches a fresh one once it is used up. SendAllInt, PassNum and PassTimer hold the send-all
 * progress and are reset at start, on paging and on a failed send.
 */
using UnityEngine;
using System.Collections;

public class GameAddFriendControler : MonoBehaviour 
{
	/// <summary>
	/// Most cards shown per page; with two columns this makes three rows.
	/// </summary>
	private const int AddFirendMax = 6;
	
	public UIEventListener BackListener;
	public UIEventListener SendListener;
	public UIEventListener ChangeFriendListener;
	public UIEventListener SendAllListener;
	public GameObject LoadACtive;
	public UIInput name;
	public Transform ItemTrans;
	public GameObject ItemObj;
	public UILabel MyName;
	
	public GameFriendControler FriendClass;
	public GameRankControler RankClass;
	public GameSettingControler SettingClass;
	public GameObject FriendObj;
	private GameGUIControler guic;
	
	/// <summary>
	/// Cards on screen in grid order; the send-all loop in Update walks it by index through
	/// PassNum.
	/// </summary>
	private System.Collections.Generic.List<GameAddFriendItem>ItemList = new System.Collections.Generic.List<GameAddFriendItem>();
	
	private Animator TheAnim;
	private GameTileTeachControler TeachControler;
	
	/// <summary>
	/// How many friendlist entries have been shown so far across pages; the current page is always
	/// the last TheNum of them.
	/// </summary>
	private int ShowFriendNum;
	
	public static bool CanRequest = true;
	/// <summary>Set by GameGUIControler when it destroys every panel.</summary>
	public static bool bAwakeInit = true;
	private static bool isShowNetTip;

	/// <summary>
	/// Send-all state: 0 idle, 1 running, -1 finished; paging is refused while it is 1.
	/// </summary>
	private int SendAllInt = 0;
	/// <summary>
	/// Index in ItemList of the next card the send-all loop will try.
	/// </summary>
	private int PassNum = 0;
	/// <summary>
	/// Countdown until the next send-all request; it starts at 0, so the first send goes out at
	/// once.
	/// </summary>
	private float PassTimer = 0;
	
	
	void Start () 
	{
		BackListener.onClick = ExitOnClick;
		SendListener.onClick = SendOnClick;
		ChangeFriendListener.onClick = ChangeFriendOnClick;
		SendAllListener.onClick = SendAllOnClick;
		
		LoadACtive.SetActive(false);
		
		// Needs an object named GameGUI carrying GameGUIControler in the scene.
		guic = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		TheAnim = this.GetComponent<Animator>();
		
		InitStart();
	}
	
	public void InitStart()
	{
		SendAllInt = 0;
		PassNum = 0;
		PassTimer = 0;
		
		MyName.text = GlobalGameDate.PlayerID;
		
		// An empty shared list means nothing is cached, so the loading overlay is shown and a
		// fetch starts; otherwise the cached list is reused.
		if(Server_Player.friendlist.Count == 0)
		{
			LoadACtive.SetActive(true);
			StartCoroutine(GetrecommendFriends());
		}
		else
		{
			InitFriend();
		}
	}
	private void InitFriend()
	{
		for(int i = 0;i < ItemList.Count;++i)
		{
			Destroy(ItemList[i].gameObject);
		}
		ItemList.Clear();

		// Only the first page is built here, so paging restarts at the top: with 14 entries
		// ShowFriendNum becomes 6.
		int TheNum = Server_Player.friendlist.Count;
		if(TheNum > AddFirendMax)
		{
			ShowFriendNum = AddFirendMax;//保存当前已经显示的数量
			TheNum = AddFirendMax;
		}
		else
		{
			ShowFriendNum = TheNum;//保存当前已经显示的数量
		}

		for(int i = 0;i < TheNum;++i)
		{
			// Even indices go to the left column at x=-155 and odd ones to the right at 155, and
			// each pair drops 140 units, so index 5 sits at (155, -353.5).
			float y = -73.5f-140*(i/2);
			int x;
			if(i%2==0)
			{
				x = -155;
			}
			else
			{
				x = 155;
			}
			GameObject item = CTools.CreatObj(ItemObj,x,
			                          y,
			                          0f,
			                          ItemTrans);//创建好友
			GameAddFriendItem itemcom = item.GetComponent<GameAddFriendItem>();
			// The entry's Metal goes into Init's Score parameter, and the last argument, 1.5 plus
			// one per slot, becomes the distance label.
			itemcom.Init(i,this,
			             Server_Player.friendlist[i].userid,Server_Player.friendlist[i].UserHead,Server_Player.friendlist[i].playername,
			             Server_Player.friendlist[i].Metal,Server_Player.friendlist[i].level,1.5f+i*1);
			ItemList.Add(itemcom);
		}
	}
	/// <summary>
	/// Clears the Close flag, destroys the panel after a short delay and re-enables clicks on the
	/// panel that opened it, checked in the order rank, settings, friend controller, then plain
	/// friend object.
	/// </summary>
	public void Close(GameObject obj)
	{
		TheAnim.SetBool("Close", false);
		StartCoroutine(CloseGameObject());
		
		if(RankClass != null)
		{
			RankClass.InitSize();
			CTools.SetButtonCanOnClick(RankClass.gameObject,true);
		}
		else if(SettingClass != null)
		{
			CTools.SetButtonCanOnClick(SettingClass.gameObject,true);
		}
		else if(FriendClass != null)
		{
			CTools.SetButtonCanOnClick(FriendClass.gameObject,true);
		}
		else if(FriendObj != null)
		{
			CTools.SetButtonCanOnClick(FriendObj,true);
			
			// The top bar's buttons are re-enabled only when the plain object carries a
			// GameFriendControler, which is also kept in FriendClass.
			FriendClass = FriendObj.GetComponent<GameFriendControler>();
			if(FriendClass != null)
			{
				guic.gameShowTopData.SetButtonCanOnClick(true);
			}
		}
	}
	
	IEnumerator CloseGameObject()
	{
		// The panel is destroyed after 0.3 s and the end of the following frame.
		yield return new WaitForSeconds(0.3f);
		yield return new WaitForEndOfFrame();
		Destroy (gameObject);
	}
	
	/// <summary>
	/// Only sets the animator's Close flag and destroys nothing itself; it does nothing while the
	/// tutorial is playing.
	/// </summary>
	void ExitOnClick( GameObject obj )
	{
		if(GlobalGameDate.isPlayTeach)
		{
			return;
		}
		TheAnim.SetBool("Close", true);
	}
	public void StartAnimOver(GameObject obj)
	{
	}
	
	//点击发送申请
	public void SendOK()
	{
		// Counts progress for task 13 and shows a success dialog; the panel's colliders stay off
		// until a dialog callback turns them back on.
		GlobalGameDate.TaskCount(13, 0);
		CTools.SetBoxCollider(gameObject,false);
		guic.UI_SureBuy(gameObject, 28, "已成功发送好友请求！",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
	}
	//发送失败
	public void SendError(string info)
	{
		// During tutorial task 70, failures are silent and the send-all state is left as it is.
		if(GlobalGameDate.currenttask == 70)
		{
			return;
		}
		// Resetting to 0 stops a running send-all, so no later cards are sent after an error.
		SendAllInt = 0;
		PassNum = 0;
		PassTimer = 0;
		CTools.SetBoxCollider(gameObject,false);
		guic.UI_SureBuy(gameObject, 28, info,100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
	}
	private void SetTeachClose()
	{
		if((GlobalGameDate.currenttask == 70) && (GlobalGameDate.teachStep == 3))
		{
			TeachControler.obj_task1.gameObject.SetActive(false);
			TeachControler.bgText0.setPressState1();
			GlobalGameDate.teachStep = 4;
		}
	}
	
	private void SendOnClick( GameObject obj )
	{
		if(GlobalGameDate.isPlayTeach)
		{
			return;
		}
		
		if(!string.IsNullOrEmpty(name.value))
		{
			// Accounts must be exactly 12 characters, and the player's own ID is refused before
			// any request is made.
			if(name.value.Length == 12)
			{
				if(name.value.Equals(GlobalGameDate.PlayerID))
				{
					CTools.SetBoxCollider(gameObject,false);
					guic.UI_SureBuy(gameObject, 28, "无法添加自己为好友哦！",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
				}
				else
				{
					StartCoroutine(Server_Player.requestFriend(this,name.value));
				}
			}
			else
			{
				CTools.SetBoxCollider(gameObject,false);
				guic.UI_SureBuy(gameObject, 28, "请输入12位游戏账号",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
			}
		}
		else
		{
			CTools.SetBoxCollider(gameObject,false);
			guic.UI_SureBuy(gameObject, 28, "输入账号不能为空",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
		}
	}
	//点击切换
	private void ChangeFriendOnClick( GameObject obj )
	{
		if(GlobalGameDate.isPlayTeach)
		{
			return;
		}
		// Also refuses while send-all is running (state 1).
		if(LoadACtive.activeSelf || (SendAllInt != 0 && SendAllInt != -1))
		{
			//防止没加载完成就点击了
			return;
		}
		SendAllInt = 0;
		PassNum = 0;
		PassTimer = 0;
		
		for(int i = 0;i < ItemList.Count;++i)
		{
			Destroy(ItemList[i].gameObject);
		}
		ItemList.Clear();
		// Entries left after those already shown. For example, 14 entries with 6 shown leaves 8,
		// capped to 6, so ShowFriendNum becomes 12 and this page shows entries 6 to 11; the next
		// click leaves 2.
		int TheNum = Server_Player.friendlist.Count-ShowFriendNum;
		if(TheNum > 0)
		{
			if(TheNum>AddFirendMax)
			{
				TheNum = AddFirendMax;
				ShowFriendNum += TheNum;
			}
			else
			{
				ShowFriendNum += TheNum;
			}

			for(int i = 0;i < TheNum;++i)
			{
				float y = -73.5f-140*(i/2);
				int x;
				if(i%2==0)
				{
					x = -155;
				}
				else
				{
					x = 155;
				}
				GameObject item = CTools.CreatObj(ItemObj,x,
				                          y,
				                          0f,
				                          ItemTrans);//创建好友
				GameAddFriendItem itemcom = item.GetComponent<GameAddFriendItem>();
				// ShowFriendNum has already moved past this page, so i+ShowFriendNum-TheNum is the
				// entry's index in friendlist.
				itemcom.Init(i,this,
				             Server_Player.friendlist[i+ShowFriendNum-TheNum].userid,Server_Player.friendlist[i+ShowFriendNum-TheNum].UserHead,Server_Player.friendlist[i+ShowFriendNum-TheNum].playername,
				             Server_Player.friendlist[i+ShowFriendNum-TheNum].Metal,Server_Player.friendlist[i+ShowFriendNum-TheNum].level,1.5f+i*1);
				ItemList.Add(itemcom);
			}
		}
		else
		{
			// Once every entry has been shown, a new recommendation list is fetched; it replaces
			// friendlist and starts again from the first page.
			LoadACtive.SetActive(true);
			StartCoroutine(GetrecommendFriends());
		}
	}
	
	/// <summary>
	/// Dialog callbacks named in the UI_SureBuy calls; both re-enable the panel's colliders and
	/// allow the next network tip.
	/// </summary>
	private void UI_SureDialog_ResultOK()
	{
		isShowNetTip = false;
		CTools.SetBoxCollider(gameObject,true);
	}
	private void UI_SureDialog_ResultCancel()
	{
		isShowNetTip = false;
		CTools.SetBoxCollider(gameObject,true);
	}
	
	public IEnumerator GetrecommendFriends()//获取好友关系
	{
		WWWForm postForm = new WWWForm();
		// Waits in one-second steps while the device has a connection, the server URL is still
		// empty and the network check is still running.
		while (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.URL) && GameGUIControler.cntCheaterError == GameGUIControler.NetWorkCheckIng)
		{
			yield return new WaitForSeconds(1.0f);
		}
		
		// With no player ID there is nothing to post, so the coroutine ends without hiding the
		// loading overlay.
		if (string.IsNullOrEmpty(GlobalGameDate.PlayerID))
		{
			yield break;
		}
		
		postForm.AddField("UserID",GlobalGameDate.PlayerID);
		
		WWW www = new WWW(Server_Player.URL+Server_Player.Server_requestRecommendFriend, postForm);
		yield return www;
		if (www.error != null)
		{
			LoadACtive.SetActive(false);
			if(GlobalGameDate.currenttask == 65 || GlobalGameDate.currenttask == 70)
			{
				//在引导中过来的，不弹出提示框
			}
			else if(!isShowNetTip)
			{
				// isShowNetTip is static, so all panels share it and only one network tip is open
				// at a time.
				isShowNetTip = true;
				guic.UI_SureBuy(gameObject, 28, "需要联网的哦,哼哧哼哧~~",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
			}
			Debug.Log(www.error);
		}
		else 
		{
			LoadACtive.SetActive(false);
			
			//重新加载好友数据
			Debug.Log(www.text);
			// The old list is cleared before parsing, so an empty reply leaves no entries and
			// InitFriend builds an empty grid.
			Server_Player.friendlist.Clear();
			string num = CTools.GetStringNoLinefeed(www.text);
			if(!string.IsNullOrEmpty(www.text))
			{
				// Records are split by '&' and fields by ',', eleven fields in the order below,
				// and empty records are skipped. A short or non-numeric record throws and ends the
				// coroutine before InitFriend runs.
				string[] str1 = num.Split('&');
				for(int i = 0;i<str1.Length;++i)
				{
					if(!string.IsNullOrEmpty(str1[i]))
					{
						MyFriends item = new MyFriends();
						string[] str = str1[i].Split(',');//逗号隔开
						item.userid = str[0];//ID
						item.playername = str[1];//昵称
						item.UserHead = int.Parse(str[2]);//头像
						item.Score = int.Parse(str[3]);//游戏分数
						item.RankScore = int.Parse(str[4]);//积分
						item.level = int.Parse(str[5]);//等级
						item.RankLevel = int.Parse(str[6]);//段位
						item.Metal = int.Parse(str[7]);//游戏金币
						item.RankMetal = int.Parse(str[8]);//竞技金币
						item.DistanceKM = int.Parse(str[9]);//好友的距离
						item.RankSeasonData = str[10];
						Server_Player.friendlist.Add(item);
						
						CanRequest = true;
					}
				}
			}
			
			InitFriend();
		}
	}
	private void SendAllOnClick( GameObject obj )
	{
		// At task 70 step 3 this tap closes the hint overlays, moves to step 4 and starts
		// send-all, even though isPlayTeach would otherwise block taps.
		if((GlobalGameDate.currenttask == 70) && (GlobalGameDate.teachStep == 3))
		{
			TeachControler.obj_task1.gameObject.SetActive(false);
			TeachControler.obj_task0.gameObject.SetActive(false);
			TeachControler.SetAnimBgClose();
			TeachControler.uis_board[0].setPressState1();
			GlobalGameDate.teachStep = 4;
			if(SendAllInt == 0)
			{
				PassNum = 0;
				SendAllInt = 1;
			}
			
			return;
		}
		if(GlobalGameDate.isPlayTeach)
		{
			return;
		}
		
		// Starts only from idle; after finishing (-1) it stays finished until InitStart, paging or
		// an error resets it to 0.
		if(SendAllInt == 0)
		{
			PassNum = 0;
			SendAllInt = 1;
		}
	}
	
	private void OnDisable()
	{
		CanRequest = true;
	}
	
	void Update () 
	{
		// Escape or Home acts as the back button, but only when that button is clickable and no
		// tutorial is playing.
		if(Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home))
		{
			if(CTools.GetCanOnClick(BackListener))
			{
				if(!GlobalGameDate.isPlayTeach)
				{
					ExitOnClick(null);
				}
			}
		}
		
		if((GlobalGameDate.currenttask == 70) && (GlobalGameDate.teachStep == 1))
		{
			if(TeachControler.bgText0.isNormal())
			{
				GlobalGameDate.teachStep = 2;
				TeachControler.obj_task1.gameObject.SetActive(true);
			}
		}

		
		//自动发送
		if(SendAllInt == 1)
		{
			// Walks ItemList from PassNum and sends to the first card still selectable, then waits
			// 0.15 s before the next send. If no card remains, or the last one was just sent, the
			// state becomes -1. With 6 cards where card 2 is already sent, requests go to 0, 1, 3,
			// 4 and 5.
			PassTimer -= Time.deltaTime;
			if(PassTimer <= 0)
			{
				SendAllInt = -1;
				for(int i = PassNum;i < ItemList.Count;++i)
				{
					if(ItemList[i].CanSelect())
					{
						PassNum = i+1;
						SendAllInt = 1;
						ItemList[i].AddFriendOnClick(null);//发送好友申请

						PassTimer = 0.15f;
						if(PassNum >= ItemList.Count)
						{
							SendAllInt = -1;
							PassTimer = 0f;
						}
						break;
					}
				}
			}
		}
	}
	
	void LateUpdate()
	{
		// Task 65 step 1: once the teach sprite stops moving, the hint and board are shown and the
		// step becomes 2.
		if(GlobalGameDate.isPlayTeach && (GlobalGameDate.currenttask == 65) && (GlobalGameDate.teachStep == 1))
		{
			if(!TeachControler.GetMove())
			{
				TeachControler.bgText0.gameObject.SetActive(true);
				TeachControler.uis_board[0].gameObject.SetActive(true);
				
				GlobalGameDate.teachStep = 2;
			}
		}
		else if(GlobalGameDate.isPlayTeach && (GlobalGameDate.currenttask == 65) && (GlobalGameDate.teachStep == 2))
		{
			// Task 65 step 2 switches to task 70 at step 3, which SendAllOnClick then handles.
			if(TeachControler.bgText0.isNormal())
			{
				TeachControler.obj_task1.gameObject.SetActive(true);
				TeachControler.obj_task0.gameObject.SetActive(true);
				
				GlobalGameDate.teachStep = 3;
				
				GlobalGameDate.currenttask = 70;
			}
		}
		
		
		else if(GlobalGameDate.isPlayTeach && (GlobalGameDate.currenttask == 70) && (GlobalGameDate.teachStep == 4))
		{
			// Task 70 step 4 hides the board and starts the teach sprite's exit move.
			if(TeachControler.uis_board[0].isNormal())
			{
				TeachControler.obj_task1.gameObject.SetActive(true);
				TeachControler.uis_board[0].gameObject.SetActive(false);
				GlobalGameDate.teachStep = 5;
				TeachControler.SetMoveUISprite(1500,
                                               CTools.getVector3(0,800,0),
				                               CTools.getVector3(0,-700,0),
				                               1500);
			}
		}
		else if(GlobalGameDate.isPlayTeach && (GlobalGameDate.currenttask == 70) && (GlobalGameDate.teachStep == 5))
		{
			// When that move ends, the tutorial finishes: its object is destroyed, task 80 is
			// queued, progress is saved and the panel closes.
			if(!TeachControler.GetMove())
			{
				GlobalGameDate.teachStep = 6;
				Destroy(TeachControler.gameObject);
				GlobalGameDate.isPlayTeach = false;
				GlobalGameDate.nexttask = 80;
				
				GlobalGameDate.SaveTeach();
				ExitOnClick(null);
			}
		}
	}
}
