/*
 * Shows a level-up panel. InitStart(true) copies a snapshot from map and fills the "before"
 * labels. ResetShow fills the "after" labels and queues experience through SetSlowAdd. Update
 * calls knockLabel, which drains the queue in steps every 0.05 s. Filling a bar raises level and
 * calls ResetShow again, so gains spanning several levels animate one bar at a time. Closing
 * notifies map, or re-enables popBtn.
 */
using UnityEngine;
using System.Collections;

public class GameUpLevelControler : MonoBehaviour
{
	public UIEventListener closeLearn;
	public UILabel showLabel;

	public UISprite headSprite;//头像显示盒
	public UILabel levelLable;//显示等级
	public UILabel experienceLb;//经验值映射label
	public UISlider experienceSlider;//经验栏选滑动

	public UILabel atLb1;//攻击标签
	public UILabel atLb2;
	public UILabel hitLb1;//命中标签
	public UILabel hitLb2;
	public UILabel snum1;//单元格数目1
	public UILabel snum2;//单元格数目2
	public UILabel hnum1;//最大车厢数目1
	public UILabel hnum2;//最大车厢数目2
	public UILabel countLb;
	public UILabel descLb;//描述标签

	public GameObject upEffect;//升级动画
	private GameObject upEffectNow;

	/// <summary>
	/// Experience still to award beyond the current bar; ResetShow subtracts each bar's remaining
	/// room from it.
	/// </summary>
	private int  getexpInLevel=0;
	private int inLevelExp = 0;
	private int level=0;
	private int inLevelmeter=0;
	
	private int sn=0;
	private int hn=0;
	private int k=0;
	private int nn=0;
	
	public GameMapControler map;
	public GameObject popBtn;
	
	private GameGUIControler cOnsoleControler;
	private Animator anim;

	private int  stateOp=0;
	private bool quickNow=false;

	
	/// <summary>
	/// True when the queued amount fills the bar, so the end of the drain triggers a level-up.
	/// </summary>
	private bool slowAddMeter = false;
	
	private bool ischeck = false;

	private float timeBeforeAdd;
	private bool startSlowAdd=false;
	private int slowAddMterInLevel;
	/// <summary>
	/// Number of steps per drain. slowAddDetal is the queued amount divided by this, with a minimum
	/// of 1.
	/// </summary>
	private int slowAddTimes = 20;
	private int slowAddDetal;
	private int intlevelToAppendMeter;

	void doStart()
	{ 
		cOnsoleControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		anim = GetComponent<Animator>();
		closeLearn.onClick = new UIEventListener.VoidDelegate(ExitOnClick);
		// With false, only the console lookup runs, so InitStart(true) with map set is needed to
		// fill the panel.
		InitStart(false);
	}
	public void InitStart(bool itn)
	{
		cOnsoleControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		stateOp = 0;
		if(map != null && itn)
		{
			// Parented next to closeLearn and destroyed in ExitOnClick.
			upEffectNow = CTools.CreatObj(upEffect,0f,0f,0f,closeLearn.transform.parent);
			countLb.text="(已使用"+GlobalGameDate.niupdateCount+"次)";
			
			slowAddMeter = false;
			quickNow = false;
			if(cOnsoleControler != null)
			{
				
				cOnsoleControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeReady2);
			}
			getexpInLevel = map.getMeter;
			inLevelmeter = map.currentMeter;
			inLevelExp = map.currentShowExp;
			level = map.crrLevel;
			intlevelToAppendMeter = map.levelMeter;
			nn= map.levelTrain;
			sn= map.newLevelTrain;
			k=map.rightPlayerNum;
			hn=map.newRightPlayerNum;
			
			// Level 7 shows 7% attack, 3.5% hit and 26 cells; levels 31 and up cap the cells at
			// 50.
			float hitValue = level/2f;
			atLb1.text=level+"%";
			hitLb1.text=hitValue+"%";
			int itemp = 19+level;
			if(itemp>=50)
			{
				itemp = 50;
				descLb.text="(已达上限)";
			}else{
				descLb.text=string.Empty;
			}
			snum1.text=(itemp).ToString();
			hnum1.text=k.ToString();
			ResetShow();
		}
		
	}

	//刷新基本项
	void ResetShow()
	{
		showLabel.text=GlobalGameDate.PlayerName;
		
		headSprite.spriteName="GameSet_Head"+GlobalGameDate.PlayerHead;
		levelLable.text=level.ToString();
		experienceLb.text=inLevelExp+"/"+GlobalGameDate.GetMaxExp(level);
		float value = inLevelExp;
		
		float value1 = value/GlobalGameDate.GetMaxExp(level);
		
		experienceSlider.value=(value1);

		float hitValue = level/2f;
		atLb2.text=level+"%";
		hitLb2.text=hitValue+"%";
		int itempa = 19+level;
		if(itempa>=50)
		{
			itempa = 50;
			descLb.text="(已达上限)";
		}else{
			descLb.text=string.Empty;
		}
		snum2.text=(itempa).ToString();
		hnum2.text=k.ToString();
		
		if(getexpInLevel>0)
		{	
			// With a max of 100, 40 held and 150 gained, this leaves 90 (≥0), so 60 is queued and
			// a level-up follows. With 30 gained it leaves -30, which is restored and queued as 30
			// without a level-up.
			getexpInLevel-=(GlobalGameDate.GetMaxExp(level)-inLevelExp);
			
			if(level == 1)
			{    
				//大于最大经验，需要并及时返回参数
				if(getexpInLevel>=0)
				{
					slowAddMeter = true;
					// Only at level 1, a bar with no room left queues one full bar.
					if((GlobalGameDate.GetMaxExp(level)-inLevelExp)<=0){
						SetSlowAdd(GlobalGameDate.GetMaxExp(level));
					}else{
						SetSlowAdd(GlobalGameDate.GetMaxExp(level)-inLevelExp);
					}
				}
				else
				{
					slowAddMeter = false;
					getexpInLevel=getexpInLevel+(GlobalGameDate.GetMaxExp(level)-inLevelExp);
					SetSlowAdd(getexpInLevel);
					getexpInLevel=0;
				}
			}else
			{
				if(getexpInLevel>=0)
				{
					slowAddMeter = true;
					SetSlowAdd(GlobalGameDate.GetMaxExp(level)-inLevelExp);
				}
				else
				{
					slowAddMeter = false;
					getexpInLevel=getexpInLevel+(GlobalGameDate.GetMaxExp(level)-inLevelExp);
					SetSlowAdd(getexpInLevel);
					getexpInLevel=0;
				}
			}
		}
	}
	//经验缓动加载函数
	public void SetSlowAdd(int i)
	{
		if(i >= 0)
		{
			startSlowAdd = true;		
			// Adds onto any pending amount and recomputes the step: 60 gives 3 per tick, 10 gives
			// 0, raised to 1.
			slowAddMterInLevel+=i;		//更新经验
			slowAddDetal = slowAddMterInLevel/slowAddTimes;
			if(slowAddDetal <= 0)
			{
				slowAddDetal = 1;
			}
		}
	}

	//经验缓动函数
	private void knockLabel()
	{
		// Esc键关闭操作
		if (Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Home))
		{
			// Escape or Home closes only when CTools.GetCanOnClick allows the close button.
			if(CTools.GetCanOnClick(closeLearn))
			{			
				ExitOnClick(null);
			}
		}


		//时间缓动	
		if(startSlowAdd && slowAddMterInLevel>0)
		{
			timeBeforeAdd -= Time.deltaTime;
			// Called every frame while a drain runs, not once per step.
			cOnsoleControler.mGameMusicAudioContronler.PlaySpecialSound(1,12);
			if(timeBeforeAdd <= 0.0f)
			{
				timeBeforeAdd = 0.05f;  
				// The last step adds whatever remains, so the total lands exactly.
				if(slowAddMterInLevel - slowAddDetal <= 0) 
				{
					inLevelExp += slowAddMterInLevel;
					slowAddMterInLevel = 0;
					timeBeforeAdd = 0.0f; 
					startSlowAdd = false; 
					experienceLb.text=inLevelExp+"/"+GlobalGameDate.GetMaxExp(level);
					float value = inLevelExp;
					
					float value1 = value/GlobalGameDate.GetMaxExp(level);
					experienceSlider.value=(value1);
					if(slowAddMeter)
					{
						slowAddMeter = false;
						// The bar restarts at 0 for the next level, and ResetShow then queues the
						// next chunk from getexpInLevel.
						inLevelExp=0;
						level ++;
						if(level%5==0)
						{
							// k, shown in hnum2, rises by one each time the new level is a
							// multiple of 5.
							k++;
						}
						cOnsoleControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeReady2);
					}
					else
					{
						// Marks the animation as finished, so QuickOnClick does nothing
						// afterwards.
						quickNow = true;
					}
					ResetShow();
				}
				else
				{
					slowAddMterInLevel -= (slowAddDetal);
					inLevelExp += slowAddDetal;
					experienceLb.text=inLevelExp+"/"+GlobalGameDate.GetMaxExp(level);
					
					float value = inLevelExp;
					
					float value1 = value/GlobalGameDate.GetMaxExp(level);
					experienceSlider.value=(value1);
				}
		    }
		}
	}
	//经验缓动函数END
	
	private void ExitOnClick(GameObject go) 
	{
		if(upEffectNow != null)
		{
			Destroy(upEffectNow);
		}
		// Unity defers Destroy to the end of the frame, so the map or popBtn handling below still
		// runs.
		Destroy(this.gameObject);
		if(map!=null)
		{
			map.InitSize();
			map.SetReadyAutoTime();
		}
		else if(popBtn != null){
			CTools.SetButtonCanOnClick(popBtn,true);
		}
	}

	//快速结束函数
	private void QuickOnClick(GameObject go)
	{
		if(!quickNow)
		{
			quickNow = true;
			// Jumps straight to the snapshot's final values (levelMeter becomes the level) and
			// drops any pending drain.
			inLevelExp = inLevelmeter;
			
			level = intlevelToAppendMeter;
			k = hn;
			nn = sn;

			getexpInLevel = 0;
			timeBeforeAdd = 0.0f; 
			startSlowAdd = false;
			slowAddMterInLevel = 0;
			slowAddDetal = 0;
			slowAddMeter = false;
			ResetShow();
		}
	}

	public void StartAnimOver(GameObject go)
	{

	}
	
	public void CloseToColseLearnControl(GameObject go)
	{
		// Destroys at the end of the frame, skipping upEffectNow cleanup and the map or popBtn
		// handling done by ExitOnClick.
		StartCoroutine("CloseGameObject");
	}
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame ();
		Destroy (this.gameObject);
	}



	// Use this for initialization
	void Start () 
	{
		doStart();
	}
	// Update is called once per frame
	void Update () 
	{
		knockLabel ();
	}

	// Close action
	public void Close(GameObject ss)
	{
		CloseToColseLearnControl (ss);
	}
}
