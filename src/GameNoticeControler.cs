/*
 * Fills a notice panel with today's date and with player names and head sprites taken from
 * Server_Player.cesuiper, then closes itself through its Animator. Start wires the exit button and
 * fills the labels. The exit click only sets the Animator's Close flag. Close clears that flag,
 * destroys the panel after the frame ends and re-enables the button held in obj.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameNoticeControler : MonoBehaviour {
	public UIEventListener ExitButton;//返回
	public UILabel YearMouthDayLabel;//年月日
	public UILabel FristNameLabel;//第一名玩家名
	public UILabel SecondNameLabel;//第二名玩家名
	public UILabel ThirdNameLabel;//第三名玩家名
	public UISprite FristHeadImage;
	public UISprite SecondHeadImage;
	private Animator anim;
	public GameObject obj;//进来的按钮

	void InitAwake()
	{
		ExitButton.onClick = ExitOnClick;
		anim = gameObject.GetComponent<Animator>();
		InitStart();
		
	}
	public void InitStart()
	{
		//首页初始化
		YearMouthDayLabel.text = DateTime.Now.Year+"/"+DateTime.Now.Month+"/"+DateTime.Now.Day;

		int FristIndex = 0;
		int SecondIndex = 0;
		// Entries with level 0 write FristNameLabel, so if several have level 0 the last one wins.
		// Other entries fill the second and third slots in list order, and any beyond two are
		// ignored.
		for (int i=0;i<Server_Player.cesuiper.Count;i++)
		{
			if(Server_Player.cesuiper[i].level==0)
			{
				FristNameLabel.text =Server_Player.cesuiper[i].playername;
				FristIndex++;
			}
			else
			{
				if(SecondIndex==0)
				{
					SecondNameLabel.text =Server_Player.cesuiper[i].playername;
					if(Server_Player.cesuiper[i].UserHead==0)
					{
						// Head sprite names are GameSet_Head plus the UserHead number, e.g.
						// UserHead 3 gives GameSet_Head3.
						FristHeadImage.spriteName = "GameSet_Head0";
					}
					else
					{
						FristHeadImage.spriteName = "GameSet_Head"+Server_Player.cesuiper[i].UserHead;
					}
				}else if(SecondIndex==1)
				{
					ThirdNameLabel.text =Server_Player.cesuiper[i].playername;
					if(Server_Player.cesuiper[i].UserHead==0)
					{
						SecondHeadImage.spriteName = "GameSet_Head0";
					}
					else
					{
						SecondHeadImage.spriteName = "GameSet_Head"+Server_Player.cesuiper[i].UserHead;
					}
				}
				SecondIndex++;
			}
		}

		
	}
	private void ExitOnClick(GameObject obj)
	{
		anim.SetBool("Close",true);
	}
	public void Close(GameObject obj)
	{
		anim.SetBool("Close",false);
		StartCoroutine("CloseGameObject");
		if(this.obj!=null)
		{
			CTools.SetButtonCanOnClick(this.obj,true);
		}
	}
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame ();
		Destroy (gameObject);
	}

	void Update()
	{

	}
	// Use this for initialization
	void Start () {
		InitAwake ();
	}

}
