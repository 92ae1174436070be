/*
 * Drives a four-tab shop panel: on Start it finds the shared GameGUIControler, wires the button
 * callbacks and opens the tab held in the static curShowPage. SetViewID is the single entry for
 * switching tabs: it highlights the tab button, shows the matching content root and fills that
 * tab. The first three tabs build their rows once per opening from parallel static tables, reusing
 * a template ShopItems entry as row 0 and cloning it for the rest. The energy tab spends stored
 * packs into GlobalGameDate.ࡢ, and the gift tab lays out paid packs and starts them through
 * MiPayControler, whose callbacks credit GlobalGameDate and save it. Exit and the back key return
 * to the screen chosen by gameGUI.gameCurGUIUser.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameGoldSliverShopControler : MonoBehaviour {
		

		/// <summary>
		/// Tab ids; each is both a page number and an index into ShopItems, ViewContexts and the
		/// tab button arrays, so their order in the scene has to match these values.
		/// </summary>
		public const int ShowViewMoney           = 0;
		public const int ShowViewGold	       	 = 1;
		public const int ShowViewEnergy	       	 = 2;
		public const int ShowViewGift            = 3;		
       //-------------------------------------
        public UIEventListener                   Exit;

        /// <summary>
        /// Tab buttons, told apart by GameObject name (Button1 to Button4) in ViewChangeOnClick;
        /// their count also decides which half of LifeBuyPriceSprite supplies the icons.
        /// </summary>
        public UIEventListener[]                 ViewChangeButtons;

        public UIEventListener[]                 EnergyUseButtons;

        /// <summary>
        /// InitGiftView moves and hides these by index 0 to 2, while GiftOnClick tells them apart
        /// by the names Gift1 to Gift3.
        /// </summary>
        public UIEventListener[]                 GiftButtons;

        public UISprite[]                        ViewChangeButtonsBackground;

        public UISprite[]                        ViewChangeButtonsIcon;
       
        public UISprite[]                        ViewChangeContexts;

        public GameObject[]                      ViewContexts;

        /// <summary>
        /// One template item per list tab, indexed by the ShowView constants; each Init*View method
        /// reuses its template as row 0 and clones it for the other rows.
        /// </summary>
        public GameGlodSliverShopItem[]          ShopItems;

        //体力
        public UILabel[]                         EnergyPackCount;

        /// <summary>
        /// EnergyViewRefrash picks each button's state from arrAnimPress: [0] when packs exist and
        /// GlobalGameDate.ࡢ is at or under that pack's threshold, [1] when packs exist above it,
        /// [2] when none are left.
        /// </summary>
        public UIAnimationButton[]               EnergyUseBtns;

        //金币
        public NumberUISprite[]                  ButtonCount;

        public UILabel[]                         ButtonMoney;

        //礼包 
        public NumberUISprite                    GiftMoney;

        public UISprite[]                        GHead;

        public NumberUISprite                    GCount;

        /// <summary>
        /// ---------金币礼包-------
        /// </summary>
        public static int GoldGiftIconTxt        = 1;

        /// <summary>
        /// Index of the silver gift on offer, 0 to 3 since silverGiftCount has four entries;
        /// InitGiftView reads rows 2*SelectGold and 2*SelectGold+1 of silverGiftHeadPng, and Gift3
        /// passes it on as itemType.
        /// </summary>
        public static int SelectGold             = 0;

        /// <summary>
        /// Buy-button look of the pack dialogs (GameBuyGoldControler, GameBuyGiftControler): 0 plays
        /// their press animation, any other value the second one.
        /// </summary>
        public static int mIsLock                = 0;

        /// <summary>
        /// Tab currently shown; ViewChangeOnClick compares against it so clicking the open tab does
        /// nothing.
        /// </summary>
        private int CurViewPage                 = 0;

        private GameGUIControler gameGUI;

        private Animator AmtChange;

        /// <summary>
        /// Built rows per list tab. They are static, but Init clears them on every opening, and the
        /// non-empty check in each Init*View method stops a tab being built twice while the panel
        /// stays open.
        /// </summary>
        private static List<GameGlodSliverShopItem> listGlodItem            = new List<GameGlodSliverShopItem>();

        private static List<GameGlodSliverShopItem> listSliverItem          = new List<GameGlodSliverShopItem>();

        private static List<GameGlodSliverShopItem> listEnergyItem          = new List<GameGlodSliverShopItem>();

        /// <summary>
        /// Tab to open next; set before the panel starts and copied into CurViewPage by Init.
        /// </summary>
        public static int curShowPage                                       = ShowViewMoney;

        /// <summary>
        /// Set by Init only when gameCurGUIUser is 1, 2, 115 or 116; any other caller leaves the
        /// previous value.
        /// </summary>
        private static int ResetClickCount                                  = -1;


        /// <summary>
        /// 3个登陆礼包价格
        /// 首次礼包
        /// </summary>
        private static string[] LifeBuyPriceSprite                          = new string[] { "sc-7a", "sc-8a", "sc-9a", "sc-43a", "sc-4a", "sc-5a", "sc-6a", "sc-42a" };

        /// <summary>
        /// The LifeBuyPrice* tables are parallel by row 0 to 4; InitGoldView shows Count1 for a row
        /// never bought (LifePackBuyCount[i] == 0) and Count2 after, e.g. row 2 shows 200 first,
        /// then 20.
        /// </summary>
        private static int[] LifeBuyPricePrice                              = new int[] { 120, 160, 200, 300, 600 };

        private static int[] LifeBuyPriceCount1                             = new int[] { 120, 160, 200, 300, 600 };

        public static int[] LifeBuyPriceCount2                              = new int[] { 0, 10, 20, 40, 100 };

        private static int[] LifeBuyPriceMinitue                            = new int[] { 6, 8, 10, 15, 30 };



        /// <summary>
        /// 银币礼包
        /// </summary>
        private static string[] SilverBuyPriceSprite                        = new string[] { "sc-22a", "sc-23a", "sc-24a", "sc-25a", "sc-26a" };

        /// <summary>
        /// SilverBuyPrices* and SilverBuyItemSprite are parallel by row, five entries each, read
        /// together by InitSliverView.
        /// </summary>
        private static int[] SilverBuyPricesPrice                            = new int[] { 5000, 25000, 55000, 120000, 240000 };

        public static int[] SilverBuyPricesCount2                            = new int[] { 0, 2500, 11000, 36000, 120000 };

        private static int[] SilverBuyPricesCount1                           = new int[] { 20, 100, 220, 480, 960 };

        private static string[] SilverBuyItemSprite                          = new string[] { "sc-27a", "sc-28a", "sc-29a", "sc-30a", "sc-31a" };



        /// <summary>
        /// ---------体力礼包--------
        /// </summary>
        private static string[] giftEnergyText                               = new string[] { "GameEnergy_bg4", "GameShop_Buy1", "GameShop_Buy1", "GameShop_Buy2", "GameShop_Buy2" };

        /// <summary>
        /// The giftEnergy* tables are parallel by row and give InitEnergyView its five rows.
        /// </summary>
        private static int[] giftEnergyTypeCount1                            = new int[] { 10, 5, 10, 1, 5 };

        private static int[] giftEnergyTypeCount2                            = new int[] { 0, 1, 1, 2, 2 };

        private static int[] giftEnergyMoney                                 = new int[] { 10, 20, 33, 30, 100 };



        /// <summary>
        /// ---------金币-------
        /// </summary>
        private static int[] goldGiftCount                                    = new int[] { 10, 30 };

        /// <summary>
        /// Together with goldGiftCount, fills the first two gift buttons; InitGiftView writes the
        /// value into an original-price label in yuan.
        /// </summary>
        private static int[] goldGiftWorthMoney                               = new int[] { 37, 60 }; 




        /// <summary>
        ///   银币精灵
        /// </summary>

        public static int[] silverGiftCount                                  = new int[] { 8, 10, 15, 20 };
       
        public static int[] silverGiftWorthMoney                             = new int[] { 20, 25, 38, 50 };

        /// <summary>
        /// Two rows per SelectGold value: column 1 of row 2*SelectGold goes to GiftMoney, and row
        /// 2*SelectGold+1 gives a gameShopBuyGoodBg index and the GCount number; e.g. SelectGold 1
        /// uses {13,7} then {10,5}.
        /// </summary>
        public static int[,] silverGiftHeadPng                               = new int[,] { { 13, 5 }, { 10, 3 }, { 13, 7 }, { 10, 5 }, { 13, 13 }, { 11, 2 }, { 13, 16 }, { 11, 4 } };


	// Use this for initialization
        void Start()
        {
            InitStart();
        }


        /// <summary>
        /// gameGUI is looked up first because Init and every handler use it; GameObject.Find
        /// matches the scene object named GameGUI, and the chained GetComponent throws if that
        /// object is missing.
        /// </summary>
        void InitStart()
	{
         gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();

         AmtChange                   = GetComponent<Animator>();
         //------------------------------
         Exit.onClick                = ExitOnClick;

         for (int i = 0; i < ViewChangeButtons.Length; i++)
         {
             ViewChangeButtons[i].onClick = ViewChangeOnClick;
         }

         for (int i = 0; i < EnergyUseButtons.Length; i++)
         {
             EnergyUseButtons[i].onClick = EnergyUseOnClick;
         }

         for (int i = 0; i < GiftButtons.Length; i++)
         {
             GiftButtons[i].onClick      = GiftOnClick;
         }
         //------------------------------------

         Init();
	}


        private void Init()
        {
         // Only these four callers are recorded in ResetClickCount; other values leave it
         // untouched.
         switch (gameGUI.gameCurGUIUser)
         {
             case 1:
             case 2:
             case 115:
             case 116:
                 ResetClickCount         = gameGUI.gameCurGUIUser;
                 break;
                     
         }


         gameGUI.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSePoint);

         // The opening tab comes from the static curShowPage, so a caller picks the tab before
         // creating the panel.
         CurViewPage             = curShowPage;

         // Clearing the static lists makes the non-empty checks in the Init*View methods start
         // fresh for this instance, so each tab builds its rows again on this opening.
         listGlodItem.Clear();

         listSliverItem.Clear();

         listEnergyItem.Clear();

         //-----------------

         AmtChange.SetInteger("State", CurViewPage);

         SetViewID(CurViewPage);
        }

 
    /// <summary>
    /// 改变背景精灵
    /// </summary>
    public void SetViewButtonState(int ID)
    {
       // Assumes ViewChangeButtonsBackground, ViewChangeButtonsIcon and ViewChangeContexts are at
       // least as long as ViewChangeButtons.
       for (int i = 0; i < ViewChangeButtons.Length; i++)
       {
           if (ID == i)
           {
               ViewChangeButtonsBackground[i].spriteName = "sc-2a";
               
               // Selected icons come from the second half of LifeBuyPriceSprite: with four
               // buttons, tab 2 uses index 6 when selected and index 2 otherwise.
               ViewChangeButtonsIcon[i].spriteName       = LifeBuyPriceSprite[ViewChangeButtons.Length + i];

               ViewChangeContexts[i].gameObject.SetActive(true);
           }
           else
           {
               ViewChangeButtonsBackground[i].spriteName = "sc-3a";

               ViewChangeButtonsIcon[i].spriteName       = LifeBuyPriceSprite[i];

               ViewChangeContexts[i].gameObject.SetActive(false);
           }
       }
    }




    public void EnergyViewRefrash()
    {
        // Assumes EnergyUseBtns is at least as long as EnergyPackCount.
        for (int i = 0; i < EnergyPackCount.Length; i++)
        {
            EnergyPackCount[i].text = "x" + GlobalGameDate.CrudeOilPacks[i];

            if ((int)GlobalGameDate.CrudeOilPacks[i] > 0)
            {
                // Thresholds differ per pack: index 0 keeps state [0] up to 39, index 1 up to 35,
                // index 2 up to 20; e.g. with GlobalGameDate.ࡢ at 30, packs 0 and 1 get [0] but
                // pack 2 gets [1].
                if (i == 0 && (int)GlobalGameDate.ࡢ <= 39)
                {
                    EnergyUseBtns[i].setPressArrayState(EnergyUseBtns[i].arrAnimPress[0]);
                }
                else if (i == 1 && (int)GlobalGameDate.ࡢ <= 35)
                {
                    EnergyUseBtns[i].setPressArrayState(EnergyUseBtns[i].arrAnimPress[0]);
                }
                else if (i == 2 && (int)GlobalGameDate.ࡢ <= 20)
                {
                    EnergyUseBtns[i].setPressArrayState(EnergyUseBtns[i].arrAnimPress[0]);
                }
                else
                {
                    EnergyUseBtns[i].setPressArrayState(EnergyUseBtns[i].arrAnimPress[1]);
                }
            }
            else
            {
                // With no packs left the state is [2], whatever GlobalGameDate.ࡢ is.
                EnergyUseBtns[i].setPressArrayState(EnergyUseBtns[i].arrAnimPress[2]);
            }       
        }
    }


    /// <summary>
    /// Records the page, updates tab buttons and content roots, then fills the tab; the energy tab
    /// also refreshes counts on every visit, because its rows are built once while the pack counts
    /// change.
    /// </summary>
    public void SetViewID(int ID)
    {
       CurViewPage = ID;

       SetViewButtonState(ID);

       SetContextView(ID);

       switch (ID)
       {
           case ShowViewMoney:
               InitGoldView();
               break;

           case ShowViewGold:
               InitSliverView();
               break;

           case ShowViewEnergy:
               InitEnergyView();
               EnergyViewRefrash();
               break;

           case ShowViewGift:
               InitGiftView();
               break;
       }
    }


   private void SetContextView(int ID)
   {
       // An ID outside 0 to ViewContexts.Length - 1 hides every content root.
       for (int i = 0; i < ViewContexts.Length; i++)
       {
           if (ID == i)
           {
               ViewContexts[i].SetActive(true);
           }
           else
           {
               ViewContexts[i].SetActive(false);
           }
       }
   } 


    private void InitGoldView()
	{
        // Row spacing comes from the UIBetterGrid on the template's parent; it is read on every
        // visit, even when the rows already exist.
        float h = ShopItems[0].transform.parent.GetComponent<UIBetterGrid>().cellSize;

        if (listGlodItem.Count == 0)
        {
            
            for (int i = 0; i < LifeBuyPricePrice.Length; i++)
            {
                GameGlodSliverShopItem shopItem = null;

                if (i == 0)   //首先放置的一个物品
                {
                    shopItem = ShopItems[ShowViewMoney];
                }
                else
                {
                    // Clones go under the template's parent with their scale reset to 1, so they
                    // share the template's grid.
                    GameObject goldItem = (GameObject)Instantiate(ShopItems[ShowViewMoney].gameObject);
                    goldItem.transform.parent = ShopItems[ShowViewMoney].transform.parent;
                    goldItem.transform.localScale = CTools.getVector3(1.0f, 1.0f, 1.0f);

                    shopItem = goldItem.GetComponent<GameGlodSliverShopItem>();
                }

                int mCount = 0;

                // A row never bought shows LifeBuyPriceCount1, otherwise LifeBuyPriceCount2; e.g.
                // row 1 shows 160, then 10 once bought.
                if ((int)GlobalGameDate.LifePackBuyCount[i] == 0)
                {
                    mCount = LifeBuyPriceCount1[i];
                }
                else
                {
                    mCount = LifeBuyPriceCount2[i];
                }

                shopItem.Init(i, SilverBuyPriceSprite[i], LifeBuyPricePrice[i], mCount, LifeBuyPriceMinitue[i],this);

                // Rows stack downward from the template: with a cellSize of 100, row 3 sits at y =
                // -300.
                shopItem.transform.localPosition = CTools.getVector3(0, -h * i, 0);

                listGlodItem.Add(shopItem);
            }
        }
	}




    private void InitSliverView()
    {
        float h = ShopItems[ShowViewGold].transform.parent.GetComponent<UIBetterGrid>().cellSize;

        if (listSliverItem.Count == 0)
        {
            for (int i = 0; i < SilverBuyPricesPrice.Length; i++)
            {
                GameGlodSliverShopItem shopItem = null;

                if (i == 0)   //首先放置的一个物品
                {
                    shopItem = ShopItems[ShowViewGold];
                }
                else
                {
                    GameObject goldItem = (GameObject)Instantiate(ShopItems[ShowViewGold].gameObject);
                    goldItem.transform.parent = ShopItems[ShowViewGold].transform.parent;
                    goldItem.transform.localScale = CTools.getVector3(1.0f, 1.0f, 1.0f);

                    shopItem = goldItem.GetComponent<GameGlodSliverShopItem>();
                }

                // Argument order differs from the gold tab: SilverBuyPricesCount2 comes before
                // SilverBuyPricesCount1, so row 1 gets 25000, then 2500, then 100.
                shopItem.Init(i, SilverBuyItemSprite[i], SilverBuyPricesPrice[i], SilverBuyPricesCount2[i], SilverBuyPricesCount1[i],this);

                shopItem.transform.localPosition = CTools.getVector3(0, -h * i, 0);

                listSliverItem.Add(shopItem);
            }
        }
    }



    private void InitEnergyView()
    {
        float h = ShopItems[ShowViewEnergy].transform.parent.GetComponent<UIBetterGrid>().cellSize;

        if (listEnergyItem.Count == 0)
        {
            for (int i = 0; i < giftEnergyTypeCount1.Length; i++)
            {
                GameGlodSliverShopItem shopItem = null;

                if (i == 0)   //首先放置的一个物品
                {
                    shopItem = ShopItems[ShowViewEnergy];
                }
                else
                {
                    GameObject goldItem = (GameObject)Instantiate(ShopItems[ShowViewEnergy].gameObject);
                    goldItem.transform.parent = ShopItems[ShowViewEnergy].transform.parent;
                    goldItem.transform.localScale = CTools.getVector3(1.0f, 1.0f, 1.0f);

                    shopItem = goldItem.GetComponent<GameGlodSliverShopItem>();
                }

                // Energy rows pass a text sprite, both counts and the money value; e.g. row 2 gets
                // GameShop_Buy1, 10, 1 and 33.
                shopItem.Init(i, giftEnergyText[i], giftEnergyTypeCount1[i], giftEnergyTypeCount2[i], giftEnergyMoney[i],this);

                shopItem.transform.localPosition = CTools.getVector3(0, -h * i, 0);

                listEnergyItem.Add(shopItem);
            }
        }
    }




    private void InitGiftView()
    {
        // Fills the first goldGiftCount.Length buttons; then the last entries of ButtonCount and
        // ButtonMoney are overwritten with the silver gift chosen by SelectGold, so ButtonMoney
        // must be at least as long as ButtonCount.
        for (int i = 0; i < goldGiftCount.Length; i++)
        {
            ButtonMoney[i].text   = "原价"+goldGiftWorthMoney[i]+"元";
            ButtonCount[i].SetNumber(goldGiftCount[i]);
        }

        ButtonCount[ButtonCount.Length - 1].SetNumber(silverGiftCount[SelectGold]);
        ButtonMoney[ButtonCount.Length - 1].text = "原价" + silverGiftWorthMoney[SelectGold] + "元";

        int siliverPngX = silverGiftHeadPng[2 * SelectGold, 0];

        int siliverPngY = silverGiftHeadPng[2 * SelectGold, 1];

        // E.g. SelectGold 0: row 0 is {13,5}, so GiftMoney shows 5; row 1 is {10,3}, so every
        // GHead gets gameShopBuyGoodBg[10] and GCount shows 3.
        GiftMoney.SetNumber(siliverPngY);

        siliverPngX = silverGiftHeadPng[2 * SelectGold + 1, 0];

        siliverPngY = silverGiftHeadPng[2 * SelectGold + 1, 1];

        for (int i = 0; i < GHead.Length; i++)
        {
            GHead[i].spriteName = GameReadyControler.gameShopBuyGoodBg[siliverPngX];
        }

        GCount.SetNumber(siliverPngY);

        // Once the first-payment pack is bought, its button is hidden and the other two move up to
        // y 0 and -250; before that, the three sit at 0, -245 and -495.
        if (GlobalGameDate.mFirstPayed) //购买首充礼包
        {
            GiftButtons[0].gameObject.SetActive(false);

            GiftButtons[1].transform.localPosition = CTools.getVector3(0, 0, 0);

            GiftButtons[2].transform.localPosition = CTools.getVector3(0, -250, 0);

            // The third gift is hidden, and reset to y 0, when GlobalGameDate.GameZhuangshiGift is
            // above zero or MiPayControler did not initialise successfully.
            if ((int)GlobalGameDate.GameZhuangshiGift > 0 || !MiPayControler.isSucessInit)
            {
                GiftButtons[2].transform.localPosition = CTools.getVector3(0, 0, 0);
                GiftButtons[2].gameObject.SetActive(false);
            }
        }
        else
        {
            GiftButtons[0].transform.localPosition      = CTools.getVector3(0, 0, 0);
            
            GiftButtons[1].transform.localPosition     = CTools.getVector3(0, -245, 0);

            GiftButtons[2].transform.localPosition  = CTools.getVector3(0, -495, 0);

            if ((int)GlobalGameDate.GameZhuangshiGift > 0 || !MiPayControler.isSucessInit)
            {
                GiftButtons[2].transform.localPosition = CTools.getVector3(0, 0, 0);
                GiftButtons[2].gameObject.SetActive(false);
            }
        }
    }




    //触摸返回按钮执行该事件
    private void ExitOnClick(GameObject Object)
    {
        // The return target depends on which screen opened the shop, through gameCurGUIUser;
        // unknown values fall back to the main menu, as 115 does. The parameter is never read, so
        // Update can pass null.
        switch (gameGUI.gameCurGUIUser)
        {
            case 115:
                gameGUI.ShowGameMainMeun();
                break;

            case 116:
                GameFlashRankControler.ࢢ = 0.5f;      //回到运营活动,并且不隐藏运营活动界面
                gameGUI.ShowGameFlashRank(GameFlashRankControler.ࡁ);
                break;

            case 1:
                gameGUI.ShowGameMap(true,true);
                break;

            case 122:
                gameGUI.ShowGamePets();
                break;

            case 2:
                gameGUI.UI_GameReady();
                break;
            default:
                gameGUI.ShowGameMainMeun();
                break;
        }
    }



    //显示对话框 响应ok按钮点击   
    private void UI_SureDialog_ResultOK()
    {
        // Both dialog results only restore input on this panel; their names are passed as strings
        // to gameGUI.UI_SureBuy, so renaming them has to be matched in those strings.
        CTools.SetBoxCollider(this.gameObject, true);

        CTools.SetButtonCanOnClick(this.gameObject, true);
    }




    //显示对话框 响应cancel按钮点击   
    private void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(this.gameObject, true);

        CTools.SetButtonCanOnClick(this.gameObject, true);
    } 



    /// <summary>
    /// Named as the success callback in GiftOnClick's MiPay call. It re-enables the collider that
    /// GiftOnClick turned off, then credits the pack matching the returned code and saves; any
    /// other code only re-enables the collider.
    /// </summary>
    private void MiPayOK(string string1)
    {
        CTools.SetBoxCollider(this.gameObject, true);

        if(string1.Equals("BP00000018"))
        {
            Debug.Log("payCode18 首充礼包成功");

            GlobalGameDate.Gold    += 588;

            GlobalGameDate.TempGold     += 588;

            GlobalGameDate.Silver  += 88888;

            GlobalGameDate.mTotalUpgrADE += 88888;

            GlobalGameDate.ࡢ   += 18;

            GlobalGameDate.CrudeOilPacks[1] += 8;

            GlobalGameDate.mFirstPayAmount += 1;

            GlobalGameDate.mFirstPayed = true;

            GlobalGameDate.mPayGoods[6] = 1;

            GlobalGameDate.SaveGoods();

            GlobalGameDate.SaveGold();

            // With mFirstPayed now true, rebuilding the gift tab hides the first-payment button
            // and moves the others up.
            SetViewID(ShowViewGift);
        }
        else if (string1.Equals("BP00000019"))
        {
            Debug.Log("payCode19 超值礼包成功");

            GlobalGameDate.Gold += 288;

            GlobalGameDate.TempGold += 288;

            GlobalGameDate.Silver += 8888;

            GlobalGameDate.mTotalUpgrADE += 8888;

            GlobalGameDate.CrudeOilPacks[4] += 20;

            GlobalGameDate.CrudeOilPacks[3] += 20;

            GlobalGameDate.CrudeOilPacks[1] += 20;

            // This pack does not refresh the view, so the gift buttons keep their layout.
            GlobalGameDate.SaveGoods();

            GlobalGameDate.SaveGold();
        }
    }



    private void MiPayFail(string mesage)
    {
        // Failure only restores the collider and logs; nothing is credited.
        CTools.SetBoxCollider(this.gameObject, true);

        Debug.Log("payCode 失败:" + mesage);

    }



    private void GiftOnClick(GameObject Object)
    {
        // In the free build every gift button only shows a notice, and the dialog callbacks
        // restore input.
        if (MiPayControler.isFree)
        {
            gameGUI.UI_SureBuy(this.gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            return;
        }

        switch (Object.name)
        {
            case "Gift1":
                // The collider stays off until MiPayOK or MiPayFail runs, which blocks repeat taps
                // during payment. The array carries the code, entry 17 of actionPoint and
                // eventStringname, and a fourth string.
                CTools.SetBoxCollider(this.gameObject, false);
                //发起购买
                gameGUI.mMiPayControler.MiPay(new string[] { "BP00000018", MiPayControler.actionPoint[17].ToString(), MiPayControler.eventStringname[17], "588" }, this.gameObject, "MiPayOK", "MiPayFail");
                break;

            case "Gift2":
                CTools.SetBoxCollider(this.gameObject, false);
                //发起购买
                gameGUI.mMiPayControler.MiPay(new string[] { "BP00000019", MiPayControler.actionPoint[18].ToString(), MiPayControler.eventStringname[18], "288" }, this.gameObject, "MiPayOK", "MiPayFail");
                break;

            case "Gift3":
                // Gift3 opens a separate purchase dialog rather than paying directly; the top bar
                // and this panel stop taking clicks, and the dialog gets this object as itemCaller
                // and SelectGold as itemType.
                gameGUI.gameShowTopData.SetButtonCanOnClick(false);
                CTools.SetButtonCanOnClick(this.gameObject, false);
                GameObject geme = gameGUI.CreateGUIPrefab(138);
                GameBuyGiftControler mGitf = geme.GetComponent<GameBuyGiftControler>();
                mGitf.itemCaller = this.gameObject;
                mGitf.itemType = SelectGold;   
                break;
        }
    }


    private void EnergyUse(int index)
    {
        // Refuses at 40 or more with a notice. Below that, one pack of the given index is spent
        // and GameReadyControler.PetsPrice[index] is added, clamped to 40, so 38 plus 5 is stored
        // as 40. With no packs of that index, nothing happens.
        if ((int)GlobalGameDate.ࡢ >= 40)
        {
            gameGUI.UI_SureBuy(this.gameObject, 28, "精力已满，尽情玩耍吧！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            return;
        }

        if ((int)GlobalGameDate.CrudeOilPacks[index] > 0)
        {
            GlobalGameDate.CrudeOilPacks[index] -= 1;

            GlobalGameDate.ࡢ += GameReadyControler.PetsPrice[index];

            if ((int)GlobalGameDate.ࡢ >= 40)
            {
                GlobalGameDate.ࡢ = 40;
            }

            GlobalGameDate.SaveGold();

            GlobalGameDate.SaveGoods();

            EnergyViewRefrash();
        }
    }



    private void EnergyUseOnClick(GameObject Object)
    {
        // Only Buy1 to Buy3 map to packs 0 to 2; other names are ignored.
        switch (Object.name)
        {
            case "Buy1":
                EnergyUse(0);
                break;

            case "Buy2":
                EnergyUse(1);
                break;

            case "Buy3":
                EnergyUse(2);
                break;
        }
    }



    ////触摸界面转换背景   响应事件
    private void ViewChangeOnClick(GameObject Object)
    {
        // Each case switches only when the tab differs, so clicking the open tab keeps its state.
        switch (Object.name)
        {
            case "Button1":

                if (CurViewPage != ShowViewMoney)
                {
                    SetViewID(ShowViewMoney);
                }
                break;

            case "Button2":

                if (CurViewPage != ShowViewGold)
                {
                    SetViewID(ShowViewGold);
                }
                break;

            case "Button3":

                if (CurViewPage != ShowViewEnergy)
                {
                    SetViewID(ShowViewEnergy);
                }
                break;

            case "Button4":

                if (CurViewPage != ShowViewGift)
                {
                    SetViewID(ShowViewGift);
                }
                break;
        }
    }



    // Update is called once per frame
    void Update()
    {

        //判断返回按钮

        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            // The back and Home keys act as Exit only when CTools.GetCanOnClick reports the Exit
            // button clickable, tying the key to the button's state.
            if (CTools.GetCanOnClick(Exit))
            {
                ExitOnClick(null);
            }
        }
    }
}
