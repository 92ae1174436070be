/*
 * Shows one recommended player as a card. Init fills its labels from values the controller passes,
 * and a tap, or the controller's send-all loop, posts one friend request for the card's ID.
 * isSelect holds the card state: 0 ready, 100 while a request is in flight, 1 after the server
 * accepts; a new request starts only from 0. Server reply codes become messages through
 * GFC.SendError.
 */
using UnityEngine;
using System.Collections;

public class GameAddFriendItem : MonoBehaviour 
{
	public UIEventListener AddListener;
	
	public UISprite AddSprite;
	public UISprite HeadSprite;
	public UILabel NameLabel;
	public UILabel ScoreLabel;
	public UILabel LevelLabel;
	public UILabel Distance;
	
	public GameObject LoadObj;
	
	public int Num;
	
	private int isSelect = 0;

	public string sHostID;
	
	public GameAddFriendControler GFC;
	private GameGUIControler guic;

	private static bool isShowNetTip;
	
	void Start () 
	{
		AddListener.onClick = AddFriendOnClick;
		LoadObj.SetActive(false);
		guic = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
	}

	public void Init(int num,GameAddFriendControler theclass,string ID,int Head,string Name,int Score,int Level,float dis)
	{
		sHostID = ID;
		GFC = theclass;
		Num = num;
		HeadSprite.spriteName="GameSet_Head"+Head;
		NameLabel.text = Name;
		ScoreLabel.text = "分数:"+Score;
		// The shown rank level is derived from the score passed in, not taken directly from the
		// caller.
		int levelnum = GameFlashRankControler.CheckFriendLevelNum(Score);
		LevelLabel.text = "段位:"+levelnum+"级";
		Distance.text = dis+"km";
	}
	
	public void AddFriendOnClick(GameObject obj)
	{
		// Taps are ignored while a request is pending or after one has succeeded.
		if(isSelect == 0)
		{
			isSelect = 100;
			AddSprite.gameObject.SetActive(false);
			LoadObj.SetActive(true);
			StartCoroutine(requestFriend(sHostID));
		}
	}
	//是否可以添加
	public bool CanSelect()
	{
		if(isSelect == 0)
		{
			return true;
		}
		return false;
	}
	
	//联网添加好友申请
	public IEnumerator requestFriend(string Num)
	{
		WWWForm postForm = new WWWForm();
		
		// Same wait as the controller: it holds while a connection exists but the server URL or
		// network check is not ready.
		while (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.URL) && GameGUIControler.cntCheaterError == GameGUIControler.NetWorkCheckIng)
		{
			yield return new WaitForSeconds(1.0f);
		}
		
		if (string.IsNullOrEmpty(GlobalGameDate.PlayerID))
		{
			yield break;
		}
		
		postForm.AddField("UserID",GlobalGameDate.PlayerID);
		postForm.AddField("FriendName",Num);
		
		WWW www = new WWW(Server_Player.URL+Server_Player.Server_requestFriend, postForm);
		yield return www;
		if (www.error != null)
		{
			Debug.Log(www.error);
			LoadObj.SetActive(false);
			AddSprite.gameObject.SetActive(true);
			// A network failure returns the card to ready, so a later tap can retry it.
			isSelect = 0;
			
			if(GlobalGameDate.currenttask == 70)
			{
			}
			else if(!isShowNetTip)
			{
				isShowNetTip = true;
				CTools.SetBoxCollider(GFC.gameObject,false);
				guic.UI_SureBuy(gameObject, 28, "需要联网的哦,哼哧哼哧~~",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
			}
		}
		else 
		{
			// The reply is a bare integer code; a non-numeric body throws and leaves the card
			// stuck in its loading state.
			int Basevalue = int.Parse(www.text);
			LoadObj.SetActive(false);
			AddSprite.gameObject.SetActive(true);
			isSelect = 0;
			
			switch(Basevalue)
			{
			case 1:
				Debug.Log(www.text);
				// Code 1 is success: the card locks at 1 and its button sprite changes. Every
				// other code leaves it ready, and unlisted codes are only logged.
				isSelect = 1;
				
				LoadObj.SetActive(false);
				AddSprite.gameObject.SetActive(true);
				AddSprite.spriteName="tjhy-10a";
				break;
			case -1:
				GFC.SendError("无法重新申请，请等待对方回复！");
				break;
			case -2:
				GFC.SendError("该玩家不存在，请检查账号输入是否正确！");
				break;
			case -3:
				GFC.SendError("该玩家已经是您的好友，不需要再次添加！");
				break;
			case 0:
				GFC.SendError("发送失败，请稍后再试！");
				break;
			case -100:
				GFC.SendError("您的好友已达上限，无法再添加了哦！");
				break;
			case -101:
				GFC.SendError("对方好友已达上限，无法再添加了哦！");
				break;
			}
			Debug.Log(www.text);
		}
	}
	
	private void UI_SureDialog_ResultOK()
	{
		isShowNetTip = false;
		CTools.SetBoxCollider(GFC.gameObject,true);
	}
	private void UI_SureDialog_ResultCancel()
	{
		isShowNetTip = false;
		CTools.SetBoxCollider(GFC.gameObject,true);
	}
	
	void Update () 
	{
		
	}
}
