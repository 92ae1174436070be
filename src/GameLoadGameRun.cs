/*
 * Acts as a short-lived loading object: after 0.5 seconds it clears the top bar and every GUI,
 * then builds the screen picked by the static LoadGuanKaType. A second timer destroys it, and for
 * a game run also reports the run as shown.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CoreUtils.Collections;
using SimpleJSON;
using LitJson;

public class GameLoadGameRun : MonoBehaviour
{
	public SkeletonAnimation mSkeletonAnimation;

	GameGUIControler mGameGUIControler;
	
	/// <summary>
	/// Set before this object is created: 0 builds the game run, 2 the flash rank, any other value
	/// the map.
	/// </summary>
	public static int LoadGuanKaType = 0;
	
	int ShowLeftTime;
	
	/// <summary>
	/// Static, so only the first load in the process forces tip 0; later loads pick 0 to 2 at
	/// random.
	/// </summary>
	static bool NewGameFirstToGame = false;

	Vector3 OldSkeletonPos = new Vector3();

	float CurrentTime;

	int CreatGameRun;

	GameObject mUI_GameRun;

	string[] showTextName = new string[]{
		
		"首次进入时间较长，请耐心等待！",
		"宝石周赛大酬宾，每局最少获得3枚宝石。",
		"升级还可以获得“免费抽奖”哦！"
	};
	
	void Start()
	{
		mGameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		
		OldSkeletonPos = mSkeletonAnimation.transform.position;
		
		InitStart();
	}
	
	public void InitStart()
	{
		CurrentTime = 0;
		
		CreatGameRun = 0;
		
		ShowLeftTime = UnityEngine.Random.Range(0,showTextName.Length);
		
		if(NewGameFirstToGame == false)
		{
			NewGameFirstToGame = true;
			ShowLeftTime = 0;
		}

		GameTeachData.InitGameTeach ();
	}
	
	void Update ()
	{
		if(CreatGameRun == 0)
		{
			CurrentTime += Time.deltaTime;
			if(CurrentTime >= 0.5f)
			{
				CurrentTime = 0.0f;
				CreatGameRun = 1;
				
				mGameGUIControler.gameShowTopData.SetTopDataVisible(0,false);
				mGameGUIControler.DestroyAllGUIs();

				if(LoadGuanKaType == 0)
				{
					// Clears newerTeaching only when Store_DengJi_Value is 35.
					if(GlobalGameDate.newerTeaching && GlobalGameDate.Store_DengJi_Value == 35)
						GlobalGameDate.newerTeaching = false;
				
					mUI_GameRun = mGameGUIControler.ShowGameRun();
					// Moves the loading animation far off screen once the run exists.
					mSkeletonAnimation.transform.position = new Vector3(-10100,-10100,0);
				}else if(LoadGuanKaType == 2)
				{
					GameFlashRankControler.ࢢ = 1.5f;
					mGameGUIControler.ShowGameFlashRank(0);
				}else
				{
					//load map again 
					mGameGUIControler.ShowGameMap(false, false);
				}
			}

		}else if(CreatGameRun == 1)
		{
			CurrentTime += Time.deltaTime;
			
			if(LoadGuanKaType == 0)
			{
				// Type 0 waits another 1.0 seconds, 1.5 in all; other types finish after 0.2.
				if(CurrentTime >= 1.0f)
				{
					Destroy(this.gameObject);
					CreatGameRun = 2;

					GameRunControler mGameRunControler = mUI_GameRun.GetComponent<GameRunControler>();
					mGameRunControler.GameRunShowOK(null);
				}
			}else
			{
				if(CurrentTime >= 0.2f)
				{
					Destroy(this.gameObject);
					CreatGameRun = 2;
				}
			}
		}
	}


}
