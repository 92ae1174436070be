/*
 * Shows six fixed offers that are bought with gold. Each slot index selects an item id from midArr
 * and a {gold cost, amount} row from moneyArr, and showGoodsInfo uses these to fill that slot's
 * icon, name and price. Clicking a button named Button_Get1 to Button_Get6 spends gold and credits
 * the item through buyGood, or opens the gold shop if gold is short.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Game shop controler.
/// </summary>
public class GameShopControler : MonoBehaviour 
{
	/// <summary>
	/// Item id per slot, read alongside the matching moneyArr row. For example, slot 3 has id 14
	/// with row {20,5000}, which gives 5000 silver for 20 gold.
	/// </summary>
	private int[] midArr = new int[]{10,11,12,14,14,14};
	private int[,] moneyArr = new int[,]
	{
		{10,10},
		{20,5},
		{30,1},
		{20,5000},
		{180,50000},
		{320,100000}
	};
	public UIEventListener mClose;
	private GameGUIControler GUICS;
	public UIEventListener[] mButton;
	public UIEventListener mGoldShop;
	public UIEventListener mSilverShop;
	public UILabel[] mName;
	public UILabel[] mCost;
	public UISprite[] mIcon;
	public UILabel mMyGold;
	public UILabel mMySilver;
	public GameObject readyControl;
	// Use this for initialization
	void Start () 
	{
		GUICS= GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		InitStart();
	}

	public void StartAnimOver(GameObject go)
	{

	}

	public void InitStart ()
	{
		addListionHandle();
	}

	void addListionHandle()
	{
		mClose.onClick = Shop_Exit;
		mGoldShop.onClick = openGoldShop;
		// Each button index reads both arrays, so mButton can hold at most six entries.
		for (int i = 0; i < mButton.Length; i++) 
		{
			mButton[i].onClick = Shop_Buy;
			int id = midArr[i];
			int num = moneyArr[i,1];
			int cost = moneyArr[i,0];
			showGoodsInfo(i,id,num,cost);
		}

		mMyGold.text = GlobalGameDate.Gold.ToString();
		mMySilver.text = GlobalGameDate.Silver.ToString();
	}

	public void openGoldShop(GameObject go)
	{
		//去充值面板
		GUICS.GoldShophGame();
	}

	///购买物品
	void Shop_Buy(GameObject go)
	{
		// The button's name, not its position in mButton, picks the row: "Button_Get4" maps to row
		// 3.
		for (int i = 1; i <= 6; i++) 
		{
			if (go.name=="Button_Get"+i)
			{
				int index = i-1;
				if (GlobalGameDate.Gold >= moneyArr[index,0])
				{
					int id = midArr[index];
					int num = moneyArr[index,1];
					GlobalGameDate.Gold -= moneyArr[index,0];
					buyGood(id,num);
				}
				else
				{
					// 打开商店购买
					GUICS.GoldShophGame();
				}
			}
		}
	}

	void buyGood(int id,int num)
	{
		// Ids 10 to 12 map to CrudeOilPacks[0] to CrudeOilPacks[2].
		if (id>9 && id <= 12)
		{
			GlobalGameDate.CrudeOilPacks[id-10] += num;
		}

		// Id 13 credits gold and TempGold, though midArr holds no 13.
		if (id == 13)
		{
			GlobalGameDate.Gold += num;
			GlobalGameDate.TempGold += num;
		}
		if (id == 14)
		{
			GlobalGameDate.Silver += num;
			GlobalGameDate.mTotalUpgrADE += num;
		}
		GlobalGameDate.SaveGold();
		GlobalGameDate.SaveGoods();
		GlobalGameDate.SaveSignIn();
		mMyGold.text = GlobalGameDate.Gold.ToString();
		mMySilver.text = GlobalGameDate.Silver.ToString();
	}

	///给物品赋值头像图标不还有价钱
	private void showGoodsInfo(int count,int id,int num,int cost)
	{
		if(id == 14)
		{
			// Amounts above 50000 get Buy4, so 100000 uses Buy4 while 5000 and 50000 use Buy3.
			if(num > 50000)
			{
				mIcon[count].spriteName = "GameShop_Buy4";
			}
			else
			{
				mIcon[count].spriteName = "GameShop_Buy3";
			}
		}
		else
		{
			mIcon[count].spriteName = GameReadyControler.gameShopBuyGoodBg[id];
		}
		
		mName[count].text = GameReadyControler.btnGoodsName[id]+"+"+num;
		mCost[count].text = cost.ToString();
	}

	void Shop_Exit(GameObject go)//商店关闭按钮
	{
		if (readyControl!=null)
		{
			CTools.SetButtonCanOnClick(readyControl, true);
		}
		// Clicks on readyControl are re-enabled at once, while this object is destroyed at the end
		// of the frame by the coroutine.
		StartCoroutine(CloseGameObject());
	}

	IEnumerator CloseGameObject()
	{
		// Waits until then end of the frame
		yield return new WaitForEndOfFrame();
		
		// Destroy this GameObject
		Destroy(gameObject);
	}

	void Update () 
	{
	}
}
