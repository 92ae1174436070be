/*
 * Shows the rewards of one entry of the static jewel tables and hands that choice back on exit.
 * The spawner sets haveClick (0 to 8, indexing the parallel dianshu, glodCount, power_count and
 * type tables) and haveObject before Start. Start then finds gameGUI and fills the labels. Exit
 * destroys the popup, calls GetGoods(haveClick) on haveObject's GameJewelControler and restores
 * haveObject's buttons.
 */
using UnityEngine;
using System.Collections;

public class GameGoodsJewelOKControler : MonoBehaviour {
		
		
		public int                  haveClick;
		
		public UIEventListener      btnExit;
		
		public UILabel[]            countText;
		
		
		//对象
		private GameGUIControler    gameGUI;
		
		private Animator            amitChange;
	    //------------------------
		
		public UISprite[]      colorText;
		
        public GameObject      haveObject;
		
		private int            timgClick;
				
	   //--------------首充类型       0. 2元珠宝    1.5元珠宝    2. 25元珠宝   3.80元珠宝 4. 200元珠宝   5.250元珠宝  6.  元珠宝  7.520元珠宝 8.1200元珠宝
		
		public static int[]     dianshu            = new int[]{ 1,2,5,4,12,6,24,8,100};               //点数
		
		public static int[]     glodCount          = new int[]{ 250,500,2500,800,5000,2000,10000,4000,50000};     //金币
		
		public static int[]     power_count        = new int[]{ 1,2,1,4,2,5,3,10,10};
		
		public static int[]     type               = new int[]{ 1,1,2,1,2,1,2,1,2};
		
	
		
		
		private void Initialize()
		{
			   gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
			
		       amitChange                   = GetComponent<Animator>();
		
			   btnExit.onClick              = ExitOnClick;
			
			   InitStart();
		}
		
		
		public void InitStart()
		{
			   // Looks gameGUI up again, because this public method can be called on its own.
			   gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		
			   timgClick                    = 0;
			
		       // Without haveObject, no labels are set and no sound plays.
		       if(haveObject!= null)
			   { 
					
					if(gameGUI != null)
					{
						gameGUI.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeReady2);
					}
					
					// A type of 1 picks the GameShop_Buy1 sprite; any other value picks
					// GameShop_Buy2.
					if(type[haveClick] == 1)
					{
			        	colorText[1].spriteName = "GameShop_Buy1";
					}
					else
					{
						colorText[1].spriteName = "GameShop_Buy2";	
					}
					
					countText[0].text = "+" + dianshu[haveClick];
					
					countText[1].text = "+"+power_count[haveClick];
					
					// Integer division: 10000 shows +1W and 50000 shows +5W, while 5000 shows
					// +5000.
					if(glodCount[haveClick] >= 10000)
					{
			          countText[2].text = "+"+glodCount[haveClick]/10000 +"W";
					}
					else
					{
				      countText[2].text = "+"+glodCount[haveClick];	
					}
					 
			   }
				
		}
		
		
		//触摸返回按钮执行该事件
		private void ExitOnClick(GameObject Object)
		{
			// Unity's Destroy takes effect after the current frame, so the hand-back below still
			// runs.
			Destroy(this.gameObject);
			
			if(haveObject != null)         //传出去点数
			{
				GameJewelControler jewelControler  = haveObject.GetComponent<GameJewelControler>();
				
				if(jewelControler != null)
				{
					jewelControler.GetGoods(haveClick);
				}
				
				CTools.SetButtonCanOnClick(haveObject,true);
			}
			
		}
		
		
		
		
		
		public void StartAnimOver(GameObject excuteObject)
		{
			
			
		}
		
		public void Close(GameObject o)
	    {
	        StartCoroutine("CloseGameObject");
	    }
	
	    /// <summary>
	    /// Close defers destruction to the end of the frame through this coroutine.
	    /// </summary>
	    IEnumerator CloseGameObject()
	    {
	        yield return new WaitForEndOfFrame();
	
	        Destroy(gameObject);
	    }
		
		// Use this for initialization
		void Start()
		{
			Initialize();
		}
	
	    // Update is called once per frame
	    void Update()
	    {
			
			 //监听回退键按钮
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
            {
                // The back key acts as exit only when btnExit can be clicked.
                if (CTools.GetCanOnClick(btnExit))
                {
                    ExitOnClick(null);
                }
            }
            //-------------------
	    }
	}
