/*
 * Runs a quantity picker for one shop item and applies the purchase. Start wires the four buttons
 * and calls InitStart, which resets the quantity to 1 and may preselect 3 or 2. Shop_Add and
 * Shop_Reduce then move mNumber within its limits and refresh the count and total labels. Shop_Buy
 * checks the balance against mNumber*cost, then either credits the goods, deducts the price, saves
 * and closes, or opens a top-up path that later returns through UI_SureDialog_ResultOK. mID, cost,
 * npcId, mType, DayMaxNum and the two parent references are read by InitStart, so they need to be
 * set before it runs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// Quantity dialog for one shop item: mShopControl set means a gold purchase, readyControl set
/// means a silver purchase of the ready screen's goods; with neither set, Buy does nothing.
/// </summary>
public class GameShopBuyControler : MonoBehaviour
{
	public int mType = 0;//1,银币商店，2,物品商店,0.补给品
	public UIEventListener mClose;
	public UIEventListener mBuy;//购买
	public UIEventListener mSubtraction;//减少
	public UIEventListener mAdd;//增加
	public UILabel mName;
	public UILabel mNum;
	public UILabel mProgress;
	public UILabel mHave;//已有金币
	public UILabel mHaveSilver;//已有银币
	public UILabel mDayNum;//每日可买数量
	public UILabel mKuang;//矿机
	public UILabel mAllNum;
	public UISprite mIcon;
	public UISprite mAddButton;
	public UISprite mSubtractionButton;
	public UISprite mCostIcon;
	public int mID;
	public int cost;
	public int npcId;
	public GameShopControler mShopControl;
	public GameReadyControler readyControl;
	/// <summary>
	/// Selected quantity. Every label refresh writes mNumber*cost into mAllNum, and Shop_Buy
	/// charges that same product.
	/// </summary>
	int mNumber = 1;
	/// <summary>
	/// Caps the quantity only when mType is 0 and npcId is above 0. Every other item uses a fixed
	/// range of 1 to 99 that wraps around.
	/// </summary>
	public int DayMaxNum = 99;
	GameGUIControler GUICS;
	/// <summary>
	/// Set to 0 when a gold shortfall opens the gold-buying prefab and to 1 when a silver shortfall
	/// opens the confirm dialog. UI_SureDialog_ResultOK branches on this value.
	/// </summary>
	int buyType = 0;   //1,确认是否购买
	// Use this for initialization
	void Start ()
	{
		AddListioEvent();
	}

	void AddListioEvent()//增加监听
	{
		mClose.onClick = Shop_Exit;
		mBuy.onClick = Shop_Buy;
		mAdd.onClick = Shop_Add;
		mSubtraction.onClick = Shop_Reduce;
		GUICS = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		InitStart();
	}

	public void InitStart()
	{
		// Looked up again here so that a direct call to InitStart, without Start, still has GUICS.
		GUICS = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		mNumber = 1; 
		mNum.text = mNumber.ToString();
		mSubtractionButton.spriteName = "GameShop_Reduce2";
		mAddButton.spriteName = "GameShop_add";
		mAllNum.text = (mNumber*cost).ToString();
		if (GUICS!=null)
			GUICS.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSePoint);

		// A ready-screen item with a negative id stops here at quantity 1, leaving the count row,
		// mHave and the preselection untouched.
		if (readyControl!=null&&mID<0)
		{
			return;
		}
		mNum.gameObject.transform.parent.gameObject.SetActive(true);
		if(mID < 0)
		{
			mHave.gameObject.SetActive(false);
		}
		else
		{
			mHave.gameObject.SetActive(true);
		}
		if (mShopControl!=null)
		{
			// mType 2 keeps quantity 1. mType 0 with npcId 0, and any other mType, preselects the
			// largest of 3 or 2 that gold covers. For example, with gold 250 and cost 100, i=3
			// needs 300 and fails, while i=2 needs 200 and passes, so mNumber becomes 2 and the
			// total shows 200. Below 2*cost the quantity stays 1.
			if (mType == 2)
			{
				mNumber = 1;
			}
			else if(mType == 0)
			{
				if (npcId == 0)
				{
					mKuang.text = string.Empty;
					for(int i = 3; i>=2;i--)
					{
						if(GlobalGameDate.Gold>= i*cost)
						{
							mNumber = i;
							mNum.text = mNumber.ToString();
							mAllNum.text = (mNumber*cost).ToString();
							break;
						}
					}
				}
				else
				{
					// Daily-limited item: the quantity starts at 1, and the label shows DayMaxNum
					// as the amount still buyable today. With DayMaxNum of 1 or less, the add
					// sprite switches at once because no increase is possible.
					mNumber = 1;
					mSubtractionButton.spriteName = "GameShop_Reduce1";
					mAddButton.spriteName = "GameShop_add";
					mKuang.text = "今日还可购买" + DayMaxNum + "个";
					if (DayMaxNum<=1)
					{
						mAddButton.spriteName = "GameShop_add1";
					}
				}
				// The progress label depends only on mID: empty below 2, fixed text for 2 and 3,
				// and "+3" for anything higher.
				if (mID < 2)
				{
					mProgress.text = string.Empty;
				}
				else if (mID == 2)
				{
					mProgress.text = "+5000";
				}
				else if (mID == 3)
				{
					mProgress.text = "+5W";
				}
				else
				{
					mProgress.text = "+3";
				}
			}
			else
			{
				for(int i = 3; i>=2;i--)
				{
					if(GlobalGameDate.Gold>=i*cost)
					{
						mNumber = i;
						mNum.text = mNumber.ToString();
						mAllNum.text = (mNumber*cost).ToString();
						break;
					}
				}
			}

		}
		else if (readyControl!=null)
		{
			// Same 3-then-2 preselection as the gold shop, but measured against Silver, which is
			// the currency Shop_Buy spends on this path.
			for(int i = 3; i>=2;i--)
			{
				if(GlobalGameDate.Silver>=i*cost)
				{
					mNumber = i;
					mNum.text = mNumber.ToString();
					mAllNum.text = (mNumber*cost).ToString();
					break;
				}
			}
		}
	}
	/// <summary>
	/// 关闭界面
	/// </summary>
	/// <param name="go">Go.</param>
	void Shop_Exit(GameObject go)
	{
		// Unity's Destroy takes effect after the current frame's update, so the parent re-enable
		// below still runs.
		Destroy(gameObject);
		if (mShopControl!=null)
		{
			// Re-enables clicks on whichever parent holds the reference; the gold shop is checked
			// first.
			CTools.SetButtonCanOnClick(mShopControl.gameObject, true);
		}
		else if (readyControl!=null)
		{
			CTools.SetButtonCanOnClick(readyControl.gameObject, true);
		}
	}
	#region 确定按钮买资源，去充值面板
	/// <summary>
	/// Its name is passed as a string to GUICS.UI_SureBuy in Shop_Buy, so renaming it breaks that
	/// link.
	/// </summary>
	void UI_SureDialog_ResultOK()
	{
		// Restores this dialog's box collider before either branch closes it or opens another
		// panel.
		CTools.SetBoxCollider(gameObject, true);
		if (mShopControl!=null)
		{
			// Gold shop: after a gold shortfall (buyType 0), a positive TotalGold closes the
			// dialog. Otherwise the gold-buying prefab 10 opens, this dialog's clicks are
			// disabled, and the prefab's m_ButtonExit is pointed back at this dialog.
			if (buyType==0)
			{
				if (GlobalGameDate.TotalGold>0)
				{
					Shop_Exit(null);
				}
				else
				{
					CTools.SetButtonCanOnClick(gameObject, false);
					GameObject go = GUICS.CreateGUIPrefab(10);
					GameBuyGoldControler script = go.GetComponent<GameBuyGoldControler>();
					script.m_ButtonExit = gameObject;
				}
			}
			else
			{
				Shop_Exit(null);
			}
		}
		else if (readyControl!=null)
		{
			// Ready screen: with buyType 0 and positive TotalGold, both this dialog and the ready
			// screen close and GoldShophGame opens. With buyType 1, both close and
			// ShowGameGlodSliverShop(1) opens instead.
			if (buyType==0)
			{
				if (GlobalGameDate.TotalGold>0)
				{
					Shop_Exit(null);
					readyControl.ExitNow();
					GUICS.GoldShophGame();
				}
				else
				{
					CTools.SetButtonCanOnClick(gameObject, false);
					GameObject go = GUICS.CreateGUIPrefab(10);
					GameBuyGoldControler script = go.GetComponent<GameBuyGoldControler>();
					script.m_ButtonExit = gameObject;
				}
			}
			else
			{
				Shop_Exit(null);
				readyControl.ExitNow();
				GUICS.ShowGameGlodSliverShop(1);
			}
		}
	}
	void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(gameObject, true);
	}
	#endregion
	/// <summary>
	/// 购买按钮
	/// </summary>
	/// <param name="go">Go.</param>
	void Shop_Buy(GameObject go)
	{
		if (mShopControl!=null)
		{
			// The check covers the whole order, so with cost 10 and quantity 3, at least 30 gold
			// is needed.
			if( GlobalGameDate.Gold>=mNumber*cost)
			{
				// mID is offset by 3 so negative ids reach the bundle cases: mID -3, -2 and -1 are
				// the three bundles, 0 and 1 add to CrudeOilPacks[mID+1], 2 and 3 give silver, 4 to 7 add
				// skills.
				switch (mID+3) {
				case 0:
				{
                        GlobalGameDate.CrudeOilPacks[1] += 5 * mNumber;
                        GlobalGameDate.CrudeOilPacks[2] += 2 *mNumber;
						GlobalGameDate.miPlayerGoodNum[0] += 3 * mNumber;
						GlobalGameDate.miPlayerGoodNum[1] += 3 * mNumber;
						GlobalGameDate.miPlayerGoodNum[2] += 3 * mNumber;
						GlobalGameDate.Silver += 50000 * mNumber;
						GlobalGameDate.mTotalUpgrADE += 50000*mNumber;
                        // Analytics are only reported while gold is at most 1000*(WeeklyType+1) or
                        // silver is at most 250000*(WeeklyType+1). For example, WeeklyType 0 means
                        // gold ≤ 1000 or silver ≤ 250000. Every case below uses the same test.
                        if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                        {
                            GameTalkingData.getInstance().OnPurchase("购买大礼包3", mNumber, mNumber * cost);
                            GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", 50000 * mNumber, "SilverType", "购买获得");
                        }
				}
				break;
				case 1://全屏分裂,许愿术，大雪崩
				{
						GlobalGameDate.miPlayerGoodNum[0] += 4 * mNumber;
                        GlobalGameDate.miPlayerGoodNum[1] += 5 * mNumber;
						GlobalGameDate.miPlayerGoodNum[2] += 4 * mNumber;
						GlobalGameDate.miPlayerGoodNum[3] += 5 * mNumber;
                        if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                        {
                            GameTalkingData.getInstance().OnPurchase("购买大礼包2", mNumber, mNumber * cost);
                        }
				}
				break;
				case 2://能量+15，银币25000
				{
						GlobalGameDate.CrudeOilPacks[0] += 15 * mNumber;
						GlobalGameDate.CrudeOilPacks[1] += 10 * mNumber;
						GlobalGameDate.Silver += 25000 * mNumber;
						GlobalGameDate.mTotalUpgrADE += 25000*mNumber;
                        if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                        {
                            GameTalkingData.getInstance().OnPurchase("购买大礼包1", mNumber, mNumber * cost);
                            GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", 25000 * mNumber, "SilverType", "购买获得");
                        }
				}
				break;
				case 3://精力
				case 4:
				{
						// Cases 3 and 4 mean mID 0 or 1, so this writes CrudeOilPacks[1] or CrudeOilPacks[2].
						GlobalGameDate.CrudeOilPacks[mID+1] += mNumber;
						// Daily-limited items lower their remaining daily count by the quantity
						// bought; npcId 1 maps to bobBuy[0].
						if (mType==0&&npcId>0)
						{
							GlobalGameDate.bobBuy[npcId-1]-=mNumber;
						}
                        if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                        {
                            GameTalkingData.getInstance().OnPurchase("购买精力" + (mID + 1), mNumber, mNumber * cost);
                        }
				}
				break;
				case 5://银币数量增加5000
				{
						GlobalGameDate.Silver += mNumber*5000;
						GlobalGameDate.mTotalUpgrADE += mNumber*5000;
						if (mType==0&&npcId>0)
						{
							GlobalGameDate.bobBuy[npcId-1]-=mNumber;
						}
                        if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                        {
                            GameTalkingData.getInstance().OnPurchase("购买银币1", mNumber, mNumber * cost);
                            GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", 5000 * mNumber, "SilverType", "购买获得");
                        }
				}
				break;
				case 6://银币数量增加50000
				{
						GlobalGameDate.Silver += mNumber*50000;
						GlobalGameDate.mTotalUpgrADE += mNumber*50000;
						if (mType==0&&npcId>0)
						{
							GlobalGameDate.bobBuy[npcId-1]-=mNumber;
						}
                        if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                        {
                            GameTalkingData.getInstance().OnPurchase("购买银币2", mNumber, mNumber * cost);
                            GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", 50000 * mNumber, "SilverType", "购买获得");
                        }
				}
				break;
				case 7://许愿术数量+3
				{
						GlobalGameDate.miPlayerGoodNum[1] += mNumber*3;
						if (mType==0&&npcId>0)
						{
							GlobalGameDate.bobBuy[npcId-1]-=mNumber;
						}
                        if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                        {
                            GameTalkingData.getInstance().OnPurchase("购买许愿术", mNumber, mNumber * cost);
                        }
				}
				break;
				case 8://大雪崩数量+3
				{
						GlobalGameDate.miPlayerGoodNum[2] += mNumber*3;
						if (mType==0&&npcId>0)
						{
							GlobalGameDate.bobBuy[npcId-1]-=mNumber;
						}
                        if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                        {
                            GameTalkingData.getInstance().OnPurchase("购买大雪崩", mNumber, mNumber * cost);
                        }
				}
				break;
				case 9://全屏分裂数量+3
				{
						GlobalGameDate.miPlayerGoodNum[0] += mNumber*3;
						if (mType==0&&npcId>0)
						{
							GlobalGameDate.bobBuy[npcId-1]-=mNumber;
						}
                        if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                        {
                            GameTalkingData.getInstance().OnPurchase("购买 全屏分离", mNumber, mNumber * cost);
                        }
				}
				break;
				case 10://续命数量+3
				{
						GlobalGameDate.miPlayerGoodNum[3] += mNumber*3;
						if (mType==0&&npcId>0)
						{
							GlobalGameDate.bobBuy[npcId-1]-=mNumber;
						}
                        if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                        {
                            GameTalkingData.getInstance().OnPurchase("购买续命", mNumber, mNumber * cost);
                        }
				}
				break;
				default:break;
				}
				// Gold is deducted after the goods are credited, using the same mNumber*cost that
				// passed the check above.
				Destroy(gameObject);
				GlobalGameDate.Gold -= mNumber*cost;
				if (mShopControl!=null)
				{
					CTools.SetButtonCanOnClick(mShopControl.gameObject, true);
				}
				// Both saves follow the gold change and the goods change, so each is persisted.
				GlobalGameDate.SaveGold();
				GlobalGameDate.SaveGoods();
			}
			else
			{
				// Gold shortfall: records buyType 0, blocks this dialog's clicks, and opens prefab
				// 10 with its m_ButtonExit set to this dialog so it can hand control back.
				buyType = 0;
				CTools.SetButtonCanOnClick(gameObject, false);
				GameObject buyGoldGo = GUICS.CreateGUIPrefab(10);
				GameBuyGoldControler script = buyGoldGo.GetComponent<GameBuyGoldControler>();
				script.m_ButtonExit = gameObject;

			}
		}
		else if (readyControl!=null)
		{
			if( GlobalGameDate.Silver>=mNumber*cost)
			{
				// The ready screen credits array_GoodsCount at index mID directly, one unit per
				// quantity step.
				GlobalGameDate.array_GoodsCount[mID]+= mNumber;
				Destroy(gameObject);
				GlobalGameDate.Silver -= mNumber*cost;
				// Same analytics threshold as the gold shop; it is checked after Silver has been
				// reduced.
				if (GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
                {
                    GameTalkingData.getInstance().OnEvent("UseSilver", "SilverNum", mNumber * cost, "SilverType", GameReadyControler.btnGoodsName[mID]);
                }
				CTools.SetButtonCanOnClick(readyControl.gameObject, true);
				GlobalGameDate.SaveGold();
				GlobalGameDate.SaveGoods();
			}
			else
			{
				// Silver shortfall: buyType 1 makes the confirm dialog's OK callback take the
				// branch that closes this dialog and the ready screen and opens
				// ShowGameGlodSliverShop(1).
				buyType = 1;
				GUICS.UI_SureBuy(gameObject, 50, "银币不足！是否购买？", 100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
			}
		}
	}
	/// <summary>
	/// 数量加号
	/// </summary>
	/// <param name="go">Go.</param>
	void Shop_Add(GameObject go)
	{
		// Daily-limited items stop at DayMaxNum and show the add1 sprite there. At or past the
		// cap, the count is clamped back to DayMaxNum.
		if (mType==0&&npcId>0)
		{
			if (mNumber<DayMaxNum)
			{
				mNumber=mNumber+1;
				mNum.text = mNumber.ToString();
				mSubtractionButton.spriteName = "GameShop_Reduce2";
				mAllNum.text = (mNumber*cost).ToString();
				if (mNumber==DayMaxNum)
				{
					mAddButton.spriteName = "GameShop_add1";
				}
				else
				{
					mAddButton.spriteName = "GameShop_add";
				}
			}
			else
			{
				mNumber = DayMaxNum;
				mNum.text = mNumber.ToString();
				mSubtractionButton.spriteName = "GameShop_Reduce2";
				mAddButton.spriteName = "GameShop_add1";
				if (DayMaxNum<=1)
				{
					mSubtractionButton.spriteName = "GameShop_Reduce1";
				}
				mAllNum.text = (mNumber*cost).ToString();
			}
		}
		else
		{
			// Other items count up to 99 and then wrap, so pressing add at 99 gives 1.
			if (mNumber<99)
			{
				mNumber = mNumber+1;
				mNum.text = mNumber.ToString();
				mSubtractionButton.spriteName = "GameShop_Reduce2";
				mAllNum.text = (mNumber*cost).ToString();
			}
			else
			{
				mNumber = 1;
				mNum.text = mNumber.ToString();
				mSubtractionButton.spriteName = "GameShop_Reduce2";
				mAllNum.text = (mNumber*cost).ToString();
			}
		}
	}
	/// <summary>
	/// 减少
	/// </summary>
	/// <param name="go">Go.</param>
	void Shop_Reduce(GameObject go)
	{
		// Daily-limited items floor at 1 and show the Reduce1 sprite there. The add sprite shows
		// add1 again whenever DayMaxNum is 1 or less.
		if (mType==0&&npcId>0)
		{
			if (mNumber>1)
			{
				mNumber= mNumber-1;
				mNum.text = mNumber.ToString();
				mAddButton.spriteName = "GameShop_add";
				mAllNum.text = (mNumber*cost).ToString();
				if (mNumber==1)
				{
					mSubtractionButton.spriteName = "GameShop_Reduce1";
				}
				else
				{
					mSubtractionButton.spriteName = "GameShop_Reduce2";
				}
			}
			else
			{
				mNumber = 1;
				mNum.text = mNumber.ToString();
				mSubtractionButton.spriteName = "GameShop_Reduce1";
				mAddButton.spriteName = "GameShop_add";
				if (DayMaxNum<=1)
				{
					mAddButton.spriteName = "GameShop_add1";
				}
				mAllNum.text = (mNumber*cost).ToString();
			}
		}
		else
		{
			// Other items wrap downward, so pressing reduce at 1 gives 99.
			if (mNumber>1)
			{
				mNumber=mNumber-1;
				mNum.text = mNumber.ToString();
				mAllNum.text = (mNumber*cost).ToString();
				if (mNumber==1)
				{
					mSubtractionButton.spriteName = "GameShop_Reduce2";
				}
				else
				{
					mSubtractionButton.spriteName = "GameShop_Reduce2";
				}
			}
			else
			{
				mNumber = 99;
				mNum.text = mNumber.ToString();
				mAllNum.text = (mNumber*cost).ToString();
				if (mNumber==1)
				{
					mSubtractionButton.spriteName = "GameShop_Reduce2";
				}
				else
				{
					mSubtractionButton.spriteName = "GameShop_Reduce2";
				}
			}

		}

	}
	void Update ()
	{
		// Escape or Home acts like the close button, but only when CTools.GetCanOnClick reports
		// mClose as clickable.
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
		{
			if(CTools.GetCanOnClick(mClose))
			{
				Shop_Exit(null);//退出界面
			}
		}
	}
}
