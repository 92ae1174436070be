/*
 * Shows a weekly jewel event panel: it places a marker along a progress track from
 * GlobalGameDate.JewelNumber, marks each reward box as locked, reachable or claimed, and shows
 * either the remaining free entries or a fixed entry cost. Pressing Get launches a flying icon
 * from every reachable, unclaimed box, queues the box indexes in m_FlyBox and counts them in
 * m_FlyNum. FlyOK counts arrivals down, and Update then opens one reward dialog per queued box
 * while the exit button is clickable. Once the queue empties the Start button appears, and
 * StartOnClick sets the game mode and map from JIndex. GetGoods applies a box's rewards and saves
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameJewelControler : MonoBehaviour
{
    public int JIndex;
    public UIEventListener btn_Exit;
    public UIEventListener btn_Get;
    public UIEventListener[] btns_Box;
    public UIEventListener btn_Start;
    public UILabel label_Rank;
    public UISprite sprite_Title;
    public UINumberShow number_Jewel;
    public GameObject obj_Box;
    public UIAnimationButton mGetButton;
    public UILabel label_Rank1;
    public UILabel label_Rank2;
    public UILabel label_Rank3;
    public GameObject obj_FlyGoods;
    public UIAnimationButton mStartButton;
    public GameMapControler mGameMapControler;
    
    private GameGUIControler mGameGUIControler;
    private Animator mAnimator;
    private float[] AnimationJump = new float[] { -215f, -140f, 8f, 250.0f, 223.0f };//宝石初始动画坐标
    private float[] AnimationJumpHeight = new float[] { -94f, -94f, -94f, -94f, -270f };//宝石蹦动画坐标
    private float[] AnimationGoodsPosition = new float[] { -280f, -242f, -133.0f, -3.0f, 106f, 219.0f, 260.0f, 260f, 174.0f, 66.0f, -55.0f };//向宝石 单元 移动 和 播放动画 位置
    /// <summary>
    /// Jewel thresholds for each track segment; InitStart finds the highest one reached and
    /// interpolates the marker between that segment's entries in AnimationGoodsPosition.
    /// </summary>
    private int[] AnimationCoinNumber = new int[] { 0, 15, 30, 50, 80, 120, 130, 170, 240, 320, 1000 };//金币 数量
    /// <summary>
    /// Box x positions by box index, shared by the preview in BoxOnClick and the icon start points
    /// in GetOnClick.
    /// </summary>
    private float[] AnimationBoxPosition = new float[] { -240f, -133.0f, -3.0f, 106f, 219.0f, 260.0f, 174.0f, 66.0f, -55.0f };//宝箱 奖励位置
    private float[] AnimationBoxDesktopY = new float[] { -10f, -10f, -10f, -10f, -5f, -120f, -120f, -120f, -120f };//宝箱高度
    private int CurMapNumber;
    private string m_Rank1;
    private int m_Rank2;
    private int m_Rank3;
    /// <summary>
    /// Score of the first rank entry read by GetFriendBeforeWeekRank, kept as an ObscuredInt.
    /// </summary>
    private ObscuredInt m_Next;
    private GameObject m_BoxObj;
    /// <summary>
    /// Flying icons launched by GetOnClick that FlyOK has not yet counted down; Update waits for
    /// zero before showing reward dialogs.
    /// </summary>
    private int m_FlyNum = 0;
    private bool m_GetGoodFly = false;	
    /// <summary>
    /// Box indexes waiting for a reward dialog, in launch order; it also stops GetOnClick queueing
    /// the same box twice.
    /// </summary>
    private List<int> m_FlyBox = new List<int>();
    
    void Start()
    {
        mGameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>() as GameGUIControler;
        mAnimator = this.GetComponent<Animator>() as Animator;
        btn_Exit.onClick = ExitOnClick;
        btn_Start.onClick = StartOnClick;
        btn_Get.onClick = GetOnClick;
        for (int i = 0; i < btns_Box.Length; i++)
        {
            btns_Box[i].onClick = BoxOnClick;
        }
        InitStart();
    }
    
    public void InitStart()
    {
        m_FlyNum = 0;
        m_GetGoodFly = false;
        // Start stays hidden until all queued rewards have been shown.
        mStartButton.gameObject.SetActive(false);
		CurMapNumber=0;
		// All setup below, including the marker and box states, runs only when a map controller
		// was assigned.
		if(mGameMapControler != null)
		{
			if(mGameGUIControler != null)
            {
                mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSePoint);
            }

			// Get is shown only while the map controller reports an openable box.
			if(mGameMapControler.GetBoxOpen()==true)
			{
				btn_Get.gameObject.SetActive(true);
			}else{
				btn_Get.gameObject.SetActive(false);
			}
			
			number_Jewel.number=GlobalGameDate.JewelNumber;
			number_Jewel.Init();
			
			int LayerState=0;
			int CoinGet=(int)GlobalGameDate.JewelNumber;
			// Scans from the top, so LayerState is the highest segment reached; 60 jewels gives 3
			// because 50 ≤ 60 < 80. A negative count matches nothing and leaves 0.
			for (int i=AnimationCoinNumber.Length-1;i>=0;i--)
			{
				if (CoinGet>=AnimationCoinNumber[i])
				{
					LayerState=i;
					break;
				}
			}
			
			// Segment 6 (130 to 169) moves the marker downward at x 260: for 150 jewels x = 20, y
			// = 40, z = -58.5, placing it at (260, -124.5).
			if (LayerState==6)
			{
				float x=CoinGet-AnimationCoinNumber[LayerState];
				float y=AnimationCoinNumber[LayerState+1]-AnimationCoinNumber[LayerState];
				float z=-117*x/y;
				obj_Box.transform.localPosition = CTools.getVector3(AnimationGoodsPosition[LayerState], -66 + z, 0);
			}
			else  if (LayerState==10)
			{
				obj_Box.transform.localPosition = CTools.getVector3(AnimationGoodsPosition[10], -177, 0);
			}
			else  if (LayerState>6)
			{
				float x=CoinGet-AnimationCoinNumber[LayerState];
				float y=AnimationCoinNumber[LayerState+1]-AnimationCoinNumber[LayerState];

				float Y1=AnimationGoodsPosition[LayerState+1] - AnimationGoodsPosition[LayerState];      
				float End = AnimationGoodsPosition[LayerState] + Y1 * x/(float)y;
				
				obj_Box.transform.localPosition = CTools.getVector3(End, -177, 0);
			}else{
				float x=CoinGet-AnimationCoinNumber[LayerState];
				float y=AnimationCoinNumber[LayerState+1]-AnimationCoinNumber[LayerState];
				
				float Y1=AnimationGoodsPosition[LayerState + 1] - AnimationGoodsPosition[LayerState];      
				float End = AnimationGoodsPosition[LayerState] + Y1 * x/(float)y;
				
				obj_Box.transform.localPosition = CTools.getVector3(End, -60, 0);
			}
			
			
			
			
			// btns_Box must hold at least as many entries as GoodsJewelBuyGet; showType 2 marks an
			// unclaimed box whose threshold is reached, 0 one not yet reached, 1 a claimed box.
			for (int i=0;i<GlobalGameDate.GoodsJewelBuyGet.Length;i++)
			{
				UIAnimationLockButton aThisUIAnimationLockButton = btns_Box[i].GetComponent<UIAnimationLockButton>() as UIAnimationLockButton;
				if (aThisUIAnimationLockButton != null)
				{
					if((int)GlobalGameDate.GoodsJewelBuyGet[i] == 0)
					{
						if (GlobalGameDate.JewelNumber >= GameMapControler.GoodsJewelBox[i])
						{
							aThisUIAnimationLockButton.showType=2;
							aThisUIAnimationLockButton.setNormalState();
						}else
						{
							aThisUIAnimationLockButton.showType=0;
							aThisUIAnimationLockButton.setNormalState();
						}
					}else
					{
						aThisUIAnimationLockButton.showType=1;
						aThisUIAnimationLockButton.setNormalState();
					}
				}
				UISprite aThisUISprite = btns_Box[i].GetComponentInChildren<UISprite>() as UISprite;
				if (aThisUISprite != null)
				{
					if((int)GlobalGameDate.GoodsJewelBuyGet[i] == 0)
					{
						aThisUISprite.spriteName = "GameJewel27";
					}else
					{
						aThisUISprite.spriteName = "GameJewel28";
					}
				}
			}



            // With no remaining entries the cost of 20 is shown, matching the Gold check in
            // StartOnClick; otherwise the remaining count is shown.
            if (GlobalGameDate.remaining <= 0)
            {
                label_Rank3.transform.parent.gameObject.SetActive(true);
                label_Rank1.transform.parent.gameObject.SetActive(false);
                label_Rank3.text = "20";
            }
            else
            {
                label_Rank3.transform.parent.gameObject.SetActive(false);
                label_Rank1.transform.parent.gameObject.SetActive(true);
                label_Rank1.text = GlobalGameDate.remaining.ToString();
            }


            
    		// JIndex picks which of the two weekly events the title describes; StartOnClick uses
    		// it again to choose the map.
    		if(JIndex==0)
    		{
    			label_Rank.text="本周赛事：无双乱舞";
    			sprite_Title.spriteName="GameJewel21";
    			
    		}else{
    			label_Rank.text="本周赛事：生死时速";
    			sprite_Title.spriteName="GameJewel23";
    		}
		}
	}
	
    void FlyOK(GameObject obj)
    {
        // Each arrival lowers the pending count once and presses the Get button animation; the
        // guard keeps the count from going below zero.
        if (m_FlyNum > 0)
        {
            m_FlyNum--; mGetButton.setPressState();
        }
    }
    void Update()
    {
        // Gold is redrawn every frame so changes from reward dialogs or purchases show at once.
        label_Rank2.text = GlobalGameDate.Gold.ToString();
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(btn_Exit) == true)
            {
                ExitOnClick(null);
            }
        }
        // Dialogs appear one at a time: opening one disables this panel's buttons, so the
        // exit-button check holds the next box until they are re-enabled.
        if (m_GetGoodFly == true && m_FlyNum == 0 && CTools.GetCanOnClick(btn_Exit) == true)
        {
            if (m_FlyBox.Count > 0)
            {
                // The front box index goes to the dialog through haveClick, with this panel as
                // haveObject, and is then removed from the queue.
                int num = m_FlyBox[0];
                CTools.SetButtonCanOnClick(this.gameObject, false);
                GameObject newObj = mGameGUIControler.CreateGUIPrefab(69);
                GameGoodsJewelOKControler mGameGoodsJewelOKControler = newObj.GetComponent<GameGoodsJewelOKControler>() as GameGoodsJewelOKControler;
                mGameGoodsJewelOKControler.haveObject = gameObject;
                mGameGoodsJewelOKControler.haveClick = num;
                mGameGoodsJewelOKControler.InitStart();
                m_FlyBox.Remove(num);
            }else
            {
                // With the queue empty, Get is replaced by the Start button at a fixed position
                // and the flag is cleared so this branch runs once.
                btn_Get.gameObject.SetActive(false);
                mStartButton.gameObject.SetActive(true);
                mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeLightning);
                mStartButton.setPressArrayState(1.ToString());
                mStartButton.transform.localPosition = CTools.getVector3(-207, -244, 0);
                m_GetGoodFly = false;
            }
        }
    }

	//=================================================
	//点击退出
	//=================================================
    void ExitOnClick(GameObject obj)
    {
        // Removes any open box preview before the close animation starts.
        if (m_BoxObj != null && m_BoxObj.activeSelf)
        {
            Destroy(m_BoxObj);
            m_BoxObj = null;
        }
        CurMapNumber = 1;
        mAnimator.SetBool("Close", true);
    }
	
	//=================================================
	//关闭UI_SureDialog
	//=================================================
    void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(this.gameObject, true);
        
        // With TotalGold above zero the panel closes and the gold shop opens; otherwise a buy-gold
        // panel opens with this panel as its return target.
        if((int)GlobalGameDate.TotalGold > 0)
        {
			Close(null);
            mGameGUIControler.GoldShophGame();
        }else
        {
            CTools.SetButtonCanOnClick(this.gameObject, false);
            GameObject newObj = mGameGUIControler.CreateGUIPrefab(10);
            GameBuyGoldControler mGameBuyGoldControler = newObj.GetComponent<GameBuyGoldControler>() as GameBuyGoldControler;
            mGameBuyGoldControler.m_ButtonExit = this.gameObject;
        }
    }
    void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }

	//=================================================
	//开启游戏
	//=================================================
    void StartOnClick(GameObject Start)
    {
        if (m_BoxObj != null && m_BoxObj.activeSelf)
        {
            Destroy(m_BoxObj);
            m_BoxObj = null;
        }
		
		// Entry needs a remaining free entry or at least 20 Gold; without either a buy-gold panel
		// opens and this panel stays.
		if((int)GlobalGameDate.remaining <= 0 && (int)GlobalGameDate.Gold < 20)
		{
            CTools.SetButtonCanOnClick(this.gameObject, false);
            GameObject newObj = mGameGUIControler.CreateGUIPrefab(10);
            GameBuyGoldControler mGameBuyGoldControler = newObj.GetComponent<GameBuyGoldControler>() as GameBuyGoldControler;
            mGameBuyGoldControler.m_ButtonExit = this.gameObject;
            return;
		}
        // Destroy takes effect after the current frame, so the setup below still runs.
        Destroy(this.gameObject);
        // Both events use game mode 4; JIndex 0 chooses map size 1 and map 1, any other value map
        // size 3 and map 2.
        if (JIndex == 0)
        {
            GlobalGameDate.GameModeNumber = 4;
            GlobalGameDate.GameMapSize = 1;
            GlobalGameDate.GameMapID = 1;
            GameObject newObj = mGameGUIControler.UI_GameReady();
            GameReadyControler mGameReadyControler = newObj.GetComponent<GameReadyControler>() as GameReadyControler;
            mGameReadyControler.gameMapControler = mGameMapControler;
            mGameReadyControler.gameRunControler = null;
            mGameReadyControler.gameRoleShopStartScript = null;
            GameReadyControler.cls = 0;
        }
        else
        {
            GlobalGameDate.GameModeNumber = 4;
            GlobalGameDate.GameMapSize = 3;
            GlobalGameDate.GameMapID = 2;
            GameObject newObj = mGameGUIControler.UI_GameReady();
            GameReadyControler mGameReadyControler = newObj.GetComponent<GameReadyControler>() as GameReadyControler;
            mGameReadyControler.gameMapControler = mGameMapControler;
            mGameReadyControler.gameRunControler = null;
            mGameReadyControler.gameRoleShopStartScript = null;
            GameReadyControler.cls = 0;
        }
    }
    public void GetGoods(int Number)
    {
		// Marks the box claimed, so InitStart and GetOnClick treat it as claimed from now on.
		GlobalGameDate.GoodsJewelBuyGet[Number] = 1;
        // The reward tables are indexed by box: dianshu adds to Gold and TempGold, glodCount to
        // Silver and mTotalUpgrADE.
        GlobalGameDate.Gold += GameGoodsJewelOKControler.dianshu[Number];
		GlobalGameDate.TempGold+=GameGoodsJewelOKControler.dianshu[Number];
	
		GlobalGameDate.Silver += GameGoodsJewelOKControler.glodCount[Number];
		GlobalGameDate.mTotalUpgrADE += GameGoodsJewelOKControler.glodCount[Number];

		// Item index comes from type; a value outside CrudeOilPacks would throw.
		GlobalGameDate.CrudeOilPacks[GameGoodsJewelOKControler.type[Number]] += GameGoodsJewelOKControler.power_count[Number];
		
        // The analytics reward is logged only while Gold ≤ 1000 × (WeeklyType + 1) or TempGold ≤
        // 250000 × (WeeklyType + 1); WeeklyType 1 gives limits of 2000 and 500000.
        if(GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.TempGold <= 250000 * (GlobalGameDate.WeeklyType + 1))
        {
		    //TD获得
		    GameTalkingData.getInstance().OnReward(GameGoodsJewelOKControler.dianshu[Number],"宝石周赛");
		    GameTalkingData.getInstance().OnEvent("GetSilver","SilverNum",GameGoodsJewelOKControler.dianshu[Number], "SilverType", "宝石周赛");
        }
		
        

        
        // Gold, goods and diamonds are saved after each claim, then the map's jewel button is
        // refreshed.
        GlobalGameDate.SaveGold();
        GlobalGameDate.SaveGoods();
        GlobalGameDate.SaveDiamond();
        if (mGameMapControler != null)
        {
            mGameMapControler.UpdateJewelButton();
        }
    }
    void GetOnClick(GameObject obj)
    {
        for (int i = 0; i < GlobalGameDate.GoodsJewelBuyGet.Length; i++)
        {
            // A box flies only when unclaimed, reached by JewelNumber and not already queued, so
            // pressing Get again adds nothing new.
            if ((int)GlobalGameDate.GoodsJewelBuyGet[i] == 0 && GlobalGameDate.JewelNumber >= GameMapControler.GoodsJewelBox[i] && !m_FlyBox.Contains(i))
            {
                int ny = 0;
                // Indexes 0 to 4 start on the upper row and higher ones on the lower row; each
                // icon flies toward Get at depth 1100.
                if (i <= 4)
                {
                    ny = -113;
                }
                else
                {
                    ny = -237;
                }
                GameObject newObj = CTools.CreatObj(obj_FlyGoods, AnimationBoxPosition[i], ny, 1100, mGameGUIControler.GUIParent);
                MoveObject mMoveObject = newObj.GetComponent<MoveObject>() as MoveObject;
                mMoveObject.TimeBool = true;
                mMoveObject.SetVector(CTools.getVector3(btn_Get.transform.position.x, btn_Get.transform.position.y, 1100));
                m_FlyNum++;
                m_GetGoodFly = true;
                // OpenBox only changes the button state and sprite; GoodsJewelBuyGet is not
                // touched here.
                OpenBox(i);
                m_FlyBox.Add(i);
            }
        }
    }
    void OpenBox(int nums)
    {
        UIAnimationLockButton aThisUIAnimationLockButton = btns_Box[nums].GetComponent<UIAnimationLockButton>() as UIAnimationLockButton;
        if (aThisUIAnimationLockButton != null)
        {
            aThisUIAnimationLockButton.showType = 1;
            aThisUIAnimationLockButton.setPressState();
        }
        UISprite aThisUISprite = btns_Box[nums].GetComponentInChildren<UISprite>() as UISprite;
        if (aThisUISprite != null)
        {
            aThisUISprite.spriteName = "GameJewel28";
        }
    }
	
	//=================================================
	//领取奖励打开宝箱动画结束次调用 游戏状态
	//=================================================
    void GameOpenBoxAnimOver(GameObject obj)
    {
    }
	
	//=================================================
	//点击宝箱事件
	//=================================================
    void BoxOnClick(GameObject obj)
    {
        int i = 0;
        // Maps the clicked button's name to a box index; an unmatched name keeps index 0.
        switch (obj.name)
        {
            case "Box1":
                {
                    i = 0;
                    break;
                }
            case "Box2":
                {
                    i = 1;
                    break;
                }
            case "AnimationButton1":
                {
                    i = 2;
                    break;
                }
            case "Box3":
                {
                    i = 3;
                    break;
                }
            case "AnimationButton2":
                {
                    i = 4;
                    break;
                }
            case "Box4":
                {
                    i = 5;
                    break;
                }
            case "AnimationButton3":
                {
                    i = 6;
                    break;
                }
            case "Box5":
                {
                    i = 7;
                    break;
                }
            case "AnimationButton4":
                {
                    i = 8;
                    break;
                }
        }
        // Only one preview exists at a time; a new click replaces the previous one.
        if (m_BoxObj != null && m_BoxObj.activeSelf)
        {
            Destroy(m_BoxObj);
            m_BoxObj = null;
        }
        m_BoxObj = mGameGUIControler.CreateGUIPrefab(59);
        m_BoxObj.transform.localPosition = CTools.getVector3(AnimationBoxPosition[i], AnimationBoxDesktopY[i], 1100);
        GameTileControler temp = m_BoxObj.GetComponent<GameTileControler>() as GameTileControler;
        temp.runObj = gameObject;
        temp.fotLabel.text = "宝箱奖励";
		
		
		// Reward type 2 uses a different icon on the first row; the three rows show power_count,
		// dianshu and glodCount for the box.
		if(GameGoodsJewelOKControler.type[i] == 2)
		{
			temp.moveT[0].spriteName="GameShop_Buy2";
		}else
        {
            temp.moveT[0].spriteName = "GameEnergy_bg4";
        }
		temp.moveTL[0].text="X"+GameGoodsJewelOKControler.power_count[i];
		temp.moveTL[1].text="X"+GameGoodsJewelOKControler.dianshu[i];
		temp.moveTL[2].text="X"+GameGoodsJewelOKControler.glodCount[i];
      }
	
	//=================================================
	//打开UI动画结束
	//=================================================
    public void StartAnimOver(GameObject obj)
	{
	}
	
public IEnumerator GetFriendBeforeWeekRank(int number){
	
	// When online but Server_Player.URL is still empty and cntCheaterError is 1, waits one second
	// before sending.
	if (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.URL) && GameGUIControler.cntCheaterError == 1)
	{
		yield return new WaitForSeconds(1f);
	}
	if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
	{
		yield return 0;
	}

	WWWForm form = new WWWForm ();


	// Posts the player ID and requested type to the previous-week friend rank endpoint.
	form.AddField ("UserID", (string)GlobalGameDate.PlayerID);
	form.AddField("Type",number.ToString());

	
	WWW w = new WWW (Server_Player.URL+Server_Player.getFriendBeforeWeekRank,form);
	yield return w;
	
	
	if (w.error!= null)
	{
		Debug.Log(w.error);
		yield break;
	}else
	{
		Debug.Log(w.text);
		if(!string.IsNullOrEmpty(w.text))
		{
			// Only the first element of a JSON array is read; its nickname, head, hero level and
			// score fill m_Rank1, m_Rank2, m_Rank3 and m_Next, and int.Parse throws on non-numeric
			// text.
			JsonData json=JsonMapper.ToObject(w.text);
			if(json.IsArray==true)
			{
				for (int i = 0; i < json.Count; i++)
				{
					m_Rank1 = json[0]["NickName"].ToString();
					m_Rank2 = int.Parse(json[0]["UserHead"].ToString());
                    m_Rank3 = int.Parse(json[0]["HeroLevel"].ToString());
					m_Next = (int)(int.Parse(json[0]["Score"].ToString()));
					break;
				}
			}
		}
	}
}
	
	//=================================================
	//关闭
	//=================================================
    public void Close(GameObject obj)
    {
        // Clears the Close flag, destroys the panel at the end of the frame and has the map
        // controller refresh its size.
        mAnimator.SetBool("Close", false);
        StartCoroutine("CloseGameObject");
        if (mGameMapControler != null)
        {
            mGameMapControler.InitSize();
        }
	}
    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }
}
