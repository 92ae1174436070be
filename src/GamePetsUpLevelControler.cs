/*
 * Runs the pet upgrade page for the pet at CurIndex: on Start it hooks the three buttons, shows
 * that pet's icon and kind animation, and fills the level, slider, bonus labels and costs from the
 * shared GlobalGameDate values. Each upgrade button checks the level cap of 10 and the matching
 * currency, then pays, raises the level, plays the success animation, redraws the page and saves.
 * When the player lacks currency, m_GoldType records which shop to open and a confirm dialog is
 * shown; its OK handler closes the page and opens that shop. Closing restores the pet list behind
 * it.
 */
using UnityEngine;
using System.Collections;

//宠物升级界面
public class GamePetsUpLevelControler : MonoBehaviour
{
	public UIEventListener		ExitButton;
	public UIEventListener		UpSliverButton;
	public UIEventListener		UpGoldButton;
	public int					CurIndex;
	public UISprite				IconSprite;
	public UIAnimationButton[]	KindAnim;
	public UISprite				MeiSprite;
	public NumberUISprite		LevelNum;
	public UISlider				LevelSlider;
	public UILabel[]			CurWeaponProLabel;
	public UILabel[]			NextWeaponProLabel;
	public UISprite[]			ProSprite;
	public UILabel				NeedSliverNum;
	public UILabel				NeedGoldNum;
	public UIAnimationButton	UpLevelSliverAnim;
	public GameObject			AddLevelButtonIcon;
	public UIAnimationButton	UpLevelGoldAnim;				//升级成功动画
	public GameObject			ctrl_pets;

	private GameGUIControler	m_GameGUIControler;				//游戏GUI方法类
	/// <summary>
	/// Set just before a "not enough" dialog opens and cleared to 0 by either result handler, so OK
	/// only opens a shop for the dialog that set it.
	/// </summary>
	private int					m_GoldType;						//金币类型 1 为银币 2 为元宝
	void InitPage()
	{
		// Needs a scene object named "GameGUI" with a GameGUIControler, or every later use of
		// m_GameGUIControler fails.
		m_GameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		ExitButton.onClick = ExitOnClick;
		UpSliverButton.onClick = SliverOnClick;
		UpGoldButton.onClick = GoldsOnClick;
		Init();
	}
	void Init()
	{
		// Picks a random entry of arrAnimPress as the button's pressed state.
		int num = Random.Range(0, UpLevelSliverAnim.arrAnimPress.Length);
		UpLevelSliverAnim.setPressArrayState(UpLevelSliverAnim.arrAnimPress[num]);
		IconSprite.spriteName = "cw-" + GameReadyControler.array_PetLev[CurIndex] + "a";
		// Only the kind animation at CurIndex stays active.
		for(int i = 0; i < KindAnim.Length; i ++)
		{
			if(i == CurIndex)
			{
				KindAnim[i].gameObject.SetActive(true);
			}
			else
			{
				KindAnim[i].gameObject.SetActive(false);
			}
		}
		// The MeiSprite is shown only when GlobalGameDate.ࡼ equals CurIndex + 1.
		if((int)GlobalGameDate.ࡼ == CurIndex + 1)
		{
			MeiSprite.gameObject.SetActive(true);
		}
		else
		{
			MeiSprite.gameObject.SetActive(false);
		}
		UpLevelGoldAnim.gameObject.SetActive(false);
		SetPetLevelUp();
	}
	void ShowUpLevelAnimOver(GameObject g)
	{
		UpLevelGoldAnim.gameObject.SetActive(false);
	}
	void SetPetLevelUp()
	{
		LevelNum.SetNumber((int)GlobalGameDate.PetsLevel[CurIndex]);
		// The slider fills a tenth per level, since 10 is the cap; level 4 gives 0.4.
		LevelSlider.value = (int)GlobalGameDate.PetsLevel[CurIndex] * 1f / 10f;
		// Each row i shows the bonus at the current and the next level as a percent with one
		// decimal, so NextWeaponProLabel needs at least as many entries as CurWeaponProLabel.
		for(int i = 0; i < CurWeaponProLabel.Length; i ++)
		{
			float temAdd =0;
			temAdd = GamePetsControler.GetPetsCurLevelAddPro(CurIndex, i,(int)GlobalGameDate.PetsLevel[CurIndex]) * 100;
			CurWeaponProLabel[i].text = "+" + CTools.GetFloatNum(temAdd, 1) + "%";
			temAdd = GamePetsControler.GetPetsCurLevelAddPro(CurIndex, i,(int)GlobalGameDate.PetsLevel[CurIndex] + 1) * 100;
			NextWeaponProLabel[i].text = "+" + CTools.GetFloatNum(temAdd, 1) + "%";
			int type = GamePetsControler.GetPetsProType(CurIndex, i);
			// Each row uses three sprites, at 3i, 3i+1 and 3i+2, so ProSprite needs three entries
			// per row.
			GamePetsControler.SetPetAddSprite1(type, ProSprite[3 * i]);
			GamePetsControler.SetPetAddSprite2(type, ProSprite[3 * i + 1], ProSprite[3 * i + 2]);
		}
		if((int)GlobalGameDate.PetsLevel[CurIndex] >= 10)
		{
			AddLevelButtonIcon.SetActive(false);
		}
		else
		{
			AddLevelButtonIcon.SetActive(true);
		}
		// Costs grow with the level: level 3 shows 6000 silver and 60 gold, the same amounts the
		// click handlers check and subtract.
		NeedSliverNum.text = (2000 * (int)GlobalGameDate.PetsLevel[CurIndex]).ToString();
		NeedGoldNum.text = (20 * (int)GlobalGameDate.PetsLevel[CurIndex]).ToString();
	}
	void ExitOnClick(GameObject g)
	{
		// Destroys the page at the end of the frame, so the restore steps below still run first.
		StartCoroutine(CloseGameObject());
		// The pet list buttons and top bar are turned back on only when the page was opened from a
		// pet list.
		if(ctrl_pets != null)
		{
			m_GameGUIControler.gameShowTopData.SetButtonCanOnClick(true);
			CTools.SetButtonCanOnClick(ctrl_pets.gameObject, true);
			GamePetsControler temPetsControler = ctrl_pets.GetComponent<GamePetsControler>();
			if(temPetsControler != null)
				temPetsControler.RefreshAllPets();
		}
	}
	void GoldsOnClick(GameObject g)		//升级按钮
	{
		// Upgrades only below level 10 with enough gold; otherwise the cap message takes
		// precedence over the shop offer.
		if((int)GlobalGameDate.PetsLevel[CurIndex] < 10 && (int)GlobalGameDate.Gold >= 20 * (int)GlobalGameDate.PetsLevel[CurIndex])
		{
			GlobalGameDate.Gold = (int)GlobalGameDate.Gold - 20 * (int)GlobalGameDate.PetsLevel[CurIndex];
			GlobalGameDate.PetsLevel[CurIndex] = (int)GlobalGameDate.PetsLevel[CurIndex] + 1;
			UpLevelGoldAnim.gameObject.SetActive(true);
			UpLevelGoldAnim.setPressState();
			SetPetLevelUp();
			// Both currencies and the pet levels are saved after any upgrade.
			GlobalGameDate.SaveGold();
			GlobalGameDate.SaveGoods();
		}
		else if((int)GlobalGameDate.PetsLevel[CurIndex] >= 10)
		{
			// The dialog is given the names of the two result handlers in the region below.
			m_GameGUIControler.UI_SureBuy(gameObject, 28 , "等级已达上限，无法升级！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
		}
		else if((int)GlobalGameDate.Gold < 20 * (int)GlobalGameDate.PetsLevel[CurIndex])
		{
			m_GoldType = 2;
			m_GameGUIControler.UI_SureBuy(gameObject, 50 , "金币不足，是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
		}
	}
		void SliverOnClick(GameObject g)	//升级按钮
	{
		// Same flow as the gold upgrade, paying 2000 silver per current level instead.
		if((int)GlobalGameDate.PetsLevel[CurIndex] < 10 && (int)GlobalGameDate.Silver >= 2000 * (int)GlobalGameDate.PetsLevel[CurIndex])
		{
			GlobalGameDate.Silver = (int)GlobalGameDate.Silver - 2000 * (int)GlobalGameDate.PetsLevel[CurIndex];
			GlobalGameDate.PetsLevel[CurIndex] = (int)GlobalGameDate.PetsLevel[CurIndex] + 1;
			UpLevelGoldAnim.gameObject.SetActive(true);
			UpLevelGoldAnim.setPressState();
			SetPetLevelUp();
			GlobalGameDate.SaveGold();
			GlobalGameDate.SaveGoods();
		}
		else if((int)GlobalGameDate.PetsLevel[CurIndex] >= 10)
		{
			m_GameGUIControler.UI_SureBuy(gameObject, 28 , "等级已达上限，无法升级！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
		}
		else if((int)GlobalGameDate.Silver < 2000 * (int)GlobalGameDate.PetsLevel[CurIndex])
		{
			m_GoldType = 1;
			m_GameGUIControler.UI_SureBuy(gameObject, 50 , "银币不足，是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
		}
	}
	#region 询问对话框处理
	void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(gameObject, true);
		if(m_GoldType == 1)
		{
			// The page is closed before the shop opens, so the shop appears over the pet list
			// instead.
			ExitOnClick(null);
			m_GameGUIControler.ShowGameGlodSliverShop(1);
		}
		else if(m_GoldType == 2)
		{
			ExitOnClick(null);
			m_GameGUIControler.ShowGameGoldNotEnough(gameObject);
		}
		m_GoldType = 0;
	}
	
	void UI_SureDialog_ResultCancel()
	{
		m_GoldType = 0;
		CTools.SetBoxCollider(gameObject, true);
	}
	#endregion
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
	
	void PressKey()
	{
        if (Input.GetKeyDown(KeyCode.Escape) ||
            Input.GetKeyDown(KeyCode.Home))
        {//android返回键
			// The back key only exits while the exit button accepts clicks.
			if(CTools.GetCanOnClick(ExitButton))
			{
				ExitOnClick(null);
			}
        }
	}
	// Use this for initialization
	void Start () 
	{
		InitPage();
	}
	
	// Update is called once per frame
	void Update () 
	{
		PressKey();
	}
}
