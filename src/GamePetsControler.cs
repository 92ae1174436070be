/*
 * Runs the pet screen: it shows the selected pet's name, level, two percentage bonuses and buy or
 * upgrade state, and builds a grid of GamePetsItem rows, three per row. Start wires the four
 * buttons and calls Init, which picks the first selection and fills the static items list. Clicks
 * on an item, equip or unlock change GlobalGameDate and then call RefreshAllPets, which redraws
 * the detail panel through SelectPet and each item through SetPetSelect. The static bonus helpers
 * read two columns per pet from GameReadyControler arrays and are public so other screens can use
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage;
public class GamePetsControler : MonoBehaviour
{ 
	 
	
	public UIEventListener exitButton;
	
	public UIEventListener equipButton;
	
	public UIEventListener upLevelButton;
	
	public UIEventListener lockButton;
	
	
	public UILabel petsName;
	
	public UILabel petsLv;
	
	public UISprite petsSprite;
	
	public GameObject[] arrowLeft;
	
	public UILabel petsAdd1;
	
	public UILabel petsAdd2;
	
	public UISprite[] petsAddSprite;
	
	public UILabel petsDesLabel;
	public UISprite petsAddSprite3;
	
	public UISprite petsAddSprite4;
	
	public UILabel petsNeedGoldLabel;
	
	public GameObject petsUpBoj;
	
	public UIAnimationButton ani;


	public UILabel petsNum;

	public GameObject petsObj;
	//进来的返回坐标
	private GameGUIControler gameGUIControler;
	/// <summary>
	/// Set only when the GUI user is 1, 2, 115 or 116; for any other value it keeps what an earlier
	/// opening stored, and the initial -1 falls to the main-menu exit.
	/// </summary>
	private static int inType = -1;
	/// <summary>
	/// Static, so Init clears it before refilling; GetGamePetsItem searches it by pet type.
	/// </summary>
	private static List<GamePetsItem> items = new List<GamePetsItem>();
	/// <summary>
	/// Index into the per-pet arrays, shared with GamePetsItem so each item can tell whether it is
	/// the selected one.
	/// </summary>
	public static int selectPets = -1;
	
	void Start ()
	{
		// Init reads gameCurGUIUser from this controller, so the lookup must come before it.
		gameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		exitButton.onClick = this.ExitOnClick;
		equipButton.onClick = this.EquipOnClick;
		upLevelButton.onClick = this.UpLevelOnClick;
		lockButton.onClick = this.LockOnClick;
		Init ();
	}
	
	void Init()
	{
		switch(gameGUIControler.gameCurGUIUser)
		{
		case 1:
		case 2:
		case 115:
		case 116:
				inType = gameGUIControler.gameCurGUIUser;
				break;
		default:
				break;
		}
		
		// The first selection is GlobalGameDate.ࡼ minus one; isRefresh true forces the panel to
		// draw even if selectPets already holds that value.
		SelectPet(((int)GlobalGameDate.ࡼ-1),true);
		
		petsNum.text = GetPetsNum ().ToString ();
		
		items.Clear();
		
		// Ceiling of count over three: with 7 pets, 7 / 3 = 2 and 7 % 3 = 1, so 3 rows are built.
		int num = GlobalGameDate.havePetCount.Length / 3;
		int lastNum = GlobalGameDate.havePetCount.Length % 3;
		if (lastNum > 0)
			num += 1;
		// Row 0 reuses the template object and later rows are clones; each row is placed one cell
		// size further down.
		float dis = petsObj.transform.parent.GetComponent<UIBetterGrid> ().cellSize;
		for (int i = 0; i < num; i++)
		{
			GameObject obj = null;
			if (i == 0)
			{
				obj = petsObj;
			}
			else
			{
				obj = Instantiate (petsObj.gameObject)as GameObject;
				obj.transform.parent = petsObj.transform.parent;
				obj.transform.localScale = CTools.getVector3 (1,1,1);
			}
			
			InitItems (obj,i);
			obj.transform.localPosition = CTools.getVector3 (0,-dis * i,0);
		}
	}
	
	void InitItems (GameObject obj,int index)
	{
		GamePetsItem item = null;
		
		for (int i=0; i<3; i++)
		{
			item = GetPetsItem (obj,i);
			// Slots past the last pet are hidden, so with 7 pets the second and third slots of row
			// 2 are switched off.
			if (3 * index + i <GlobalGameDate.havePetCount.Length)
			{
				// Items list pets in reverse: with 7 pets, row 0 slot 0 gets type 6 and row 2 slot
				// 0 gets type 0.
				item.Init (index,GlobalGameDate.havePetCount.Length-1- (3 * index + i),this);
				items.Add (item);
			}
			else
			{
				item.gameObject.SetActive (false);
			}
		}
	}
	
	GamePetsItem GetPetsItem (GameObject parent,int index)
	{
		// Returns the child named "Pet" plus the slot number, or null when no such child exists.
		GamePetsItem[] items = parent.GetComponentsInChildren<GamePetsItem> ();
		for (int i=0; i<items.Length; i++)
		{
			if (items [i].name.Equals ("Pet"+index))
				return items [i];
		}
		return null;
	}
	
	int GetPetsNum()
	{
		int num = 0;
		for (int i=0; i<GlobalGameDate.havePetCount.Length; i++)
		{
			if ((int)GlobalGameDate.havePetCount [i] > 0)
				num ++;
		}
		
		return num;
	}
	
	void ExitOnClick(GameObject go)
	{ 
		// Goes back to the screen that matches inType; unknown values and -1 go to the main menu.
		switch (inType)
		{
		case 115:
				gameGUIControler.ShowGameMainMeun ();
				break;
		case 116:
				GameFlashRankControler.ࢢ = 0.5f;
				gameGUIControler.ShowGameFlashRank (GameFlashRankControler.ࡁ);
				break;
		case 1:
				gameGUIControler.ShowGameMap (true, true);
				break;
		case 2:
				gameGUIControler.UI_GameReady ();
				break;
		default:
				gameGUIControler.ShowGameMainMeun ();
				break;
		}
	}
	
	public void RefreshAllPets()
	{
		SelectPet (selectPets,true);
		
		for (int i=0; i<items.Count; i++)
		{
			items [i].SetPetSelect ();
		}
	}
	void EquipOnClick(GameObject obj)
	{  
		// Equipping needs a different pet that is owned; the stored value is index plus one, the
		// same offset GamePetsItem compares against.
		if ((int)GlobalGameDate.ࡼ != (selectPets+1) && (int)GlobalGameDate.havePetCount [selectPets] > 0)
		{
			GlobalGameDate.ࡼ = selectPets+1;
			
			RefreshAllPets ();
		}
	}
	
	void UpLevelOnClick(GameObject obj)
	{
		if ((int)GlobalGameDate.havePetCount [selectPets] > 0)
		{
			// The top bar and this screen's buttons are disabled before prefab 123 opens, and the
			// new controller gets this object and the selected index.
			gameGUIControler.gameShowTopData.SetButtonCanOnClick (false);
			
			GameObject obj1 = gameGUIControler.CreateGUIPrefab (123);
			CTools.SetButtonCanOnClick (this.gameObject, false);
			GamePetsUpLevelControler control = obj1.GetComponent<GamePetsUpLevelControler>();
			control.ctrl_pets = this.gameObject;
			control.CurIndex = selectPets;
		}
	}
	
	void UI_SureDialog_ResultOK ()
	{
		CTools.SetBoxCollider (this.gameObject, true);
		gameGUIControler.ShowGameGoldNotEnough (this.gameObject);
	}
	
	void UI_SureDialog_ResultCancel ()
	{
		CTools.SetBoxCollider (this.gameObject, true);
		gameGUIControler.gameShowTopData.SetButtonCanOnClick (true);
	}
	
	
	void LockOnClick(GameObject obj)
	{
		if ((int)GlobalGameDate.havePetCount [selectPets] == 0)
		{
			// Buying is only offered for a pet with zero count; on enough gold the price is taken,
			// the count set to 1, both saved, then everything redrawn.
			if ((int)GlobalGameDate.Gold >= GameReadyControler.array_PetPrice [selectPets])
			{
				GlobalGameDate.Gold = (int)GlobalGameDate.Gold - GameReadyControler.array_PetPrice [selectPets];
				GlobalGameDate.havePetCount [selectPets] = 1;
				
				GlobalGameDate.SaveGoods ();
				GlobalGameDate.SaveGold ();
				
				RefreshAllPets ();
			}
			else
			{
				gameGUIControler.gameShowTopData.SetButtonCanOnClick (false);
				// The two method-name strings match the handlers above; keep them in step if those
				// are renamed.
				gameGUIControler.UI_SureBuy (this.gameObject, 50, "金币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
			}
		}
	}
	
	
	public GamePetsItem GetGamePetsItem (int type)
	{
		for (int i=0; i<items.Count; i++)
		{
			if (items [i].petType == type)
				return items [i];
		}
		return null;
	}
	
	
	
	public static void SetPetAddSprite1 (int type,UISprite sprite)
	{
		// Types 0 and 1 share one sprite, 2 and 3 another, and every other type the third.
		if (type == 0 || type == 1)
			sprite.spriteName = "cw-43a";
		else if (type == 2 || type == 3)
			sprite.spriteName = "cw-42a";
		else
			sprite.spriteName = "cw-41a";
	}
	
	public static void SetPetAddSprite2 (int type,UISprite sprite1,UISprite sprite2)
	{
		// Even types 0, 2 and 4 get one sprite pair; all other types get the other.
		if (type == 0 || type == 2 || type == 4)
		{
			sprite1.spriteName = "cw-14a";
			sprite2.spriteName = "cw-11a";
		}
		else
		{
			sprite1.spriteName = "cw-12a";
			sprite2.spriteName = "cw-9a";
		}
	}
	
	public void SelectPet (int index,bool isRefresh)
	{
		// Re-selecting the current pet does nothing unless isRefresh is true.
		if (selectPets != index  || isRefresh)
		{
			selectPets = index;
			petsName.text = GameReadyControler.GameRole [index];
			petsLv.text = GlobalGameDate.PetsLevel [index].ToString ();
			petsSprite.spriteName = "cw-" + GameReadyControler.array_PetLev [index] + "a";
			
			for (int i=0; i<arrowLeft.Length; i++)
			{
				if (i == index)
					arrowLeft [i].SetActive (true);
				else
					arrowLeft [i].SetActive (false);
			}
			
			// The bonus is a fraction scaled to a percentage for the label.
			float addPro = GetPetsCurLevelAddPro (index, 0, GlobalGameDate.PetsLevel [index]) * 100;
			
			petsAdd1.text = "+" + CTools.GetFloatNum (addPro ,1) + "%";
			
			addPro = GetPetsCurLevelAddPro (index, 1, GlobalGameDate.PetsLevel [index]) * 100;
			petsAdd2.text = "+" + CTools.GetFloatNum (addPro ,1) + "%";
			
			petsDesLabel.text = GameReadyControler.array_PetItems [index];
			int addType = GetPetsProType (index, 0);
			SetPetAddSprite1 (addType, petsAddSprite [0]);
			SetPetAddSprite2 (addType, petsAddSprite [1], petsAddSprite [2]);
			
			addType = GetPetsProType (index, 1);
			SetPetAddSprite1 (addType, petsAddSprite [3]);
			SetPetAddSprite2 (addType, petsAddSprite [4], petsAddSprite [5]);
			
			// Level 10 or higher hides the upgrade object.
			if ((int)GlobalGameDate.PetsLevel [index] >= 10)
			{
				petsUpBoj.SetActive (false);
			}
			else
			{
				petsUpBoj.SetActive (true);
			}
			
			// Plays a randomly picked entry of the button's press-animation array each time the
			// panel redraws.
			ani.setPressArrayState(ani.arrAnimPress[Random.Range(0,ani.arrAnimPress.Length)]);
		
			// An unowned pet shows the lock button and a greyed sprite; an owned pet shows the
			// upgrade button instead.
			if ((int)GlobalGameDate.havePetCount [index] == 0)
			{
				petsAddSprite3.spriteName = "aniu-10a";
				petsAddSprite4.spriteName = "cw-28a";
				CTools.SetUISpriteColor (petsAddSprite4, 171f, 171f, 171f, 255f);
				upLevelButton.gameObject.SetActive (false);
				lockButton.gameObject.SetActive (true);
			}
			else
			{
				petsAddSprite3.spriteName = "aniu-2a";
				petsAddSprite4.spriteName = "cw-28a";
				CTools.SetUISpriteColor (petsAddSprite4, 255f, 255f, 255f, 255f);
				upLevelButton.gameObject.SetActive (true);
				lockButton.gameObject.SetActive (false);
			}
			
			petsNeedGoldLabel.text = GameReadyControler.array_PetPrice [index].ToString ();
		}
	}
	
	
	public static float GetPetsCurLevelAddPro (int index,int proIndex,int curLv)
	{
		// Each pet owns two adjacent array entries; the bonus is base plus step times level, e.g.
		// base 0.05, step 0.01 at level 3 gives 0.08.
		float pro = 0;
		switch (proIndex)
		{
		case 0://第一列属性
				pro = GameReadyControler.btnGoodsWorthNum [2 * index];
				pro += GameReadyControler.btnGoodsWorthPrice [2 * index] * curLv;
				
				
				break;
		case 1://第2列属性
				pro = GameReadyControler.btnGoodsWorthNum [2 * index + 1];
				pro += GameReadyControler.btnGoodsWorthPrice [2 * index + 1] * curLv;
				
				
				break;
		default:
				break;
		}
		
		return pro;
	}
	
	public static int GetPetsProType (int index,int proIndex)
	{
		// The type sits at the same two-per-pet position as the bonus values, so proIndex is 0 or
		// 1.
		return GameReadyControler.btnGoodsConstWorth [2 * index + proIndex];
	}
	
	public static float GetPetsCurLevelAddPro (int proType,int index,int proTypeCellect,int lv)
	{
		// Works out both columns' bonuses and types, then returns the first column whose type fits
		// the requested target and proType, or else the second; when neither fits the result stays
		// 0.
		float pro = 0;
		
		float pro1 = GameReadyControler.btnGoodsWorthNum [2 * index];
		pro1 += GameReadyControler.btnGoodsWorthPrice [2 * index] * lv;
		int proSType1 = GameReadyControler.btnGoodsConstWorth [2 * index];
		
		float pro2 = GameReadyControler.btnGoodsWorthNum [2 * index + 1];
		pro2 += GameReadyControler.btnGoodsWorthPrice [2 * index + 1] * lv;
		int proSType2 = GameReadyControler.btnGoodsConstWorth [2 * index + 1];
		
		switch (proTypeCellect)
		{
		case 0://宠物对自身	
				// For proType 0 types 1 or 3 apply, otherwise 1 or 5; with column types 3 and 5,
				// proType 0 returns pro1 and proType 1 returns pro2.
				if (proType == 0)
				{
					if (proSType1 == 1 || proSType1 == 3)
						pro = pro1;
					else if (proSType2 == 1 || proSType2 == 3)
						pro = pro2;
				}
				else
				{
					if (proSType1 == 1 || proSType1 == 5)
						pro = pro1;
					else if (proSType2 == 1 || proSType2 == 5)
						pro = pro2;
				}
				break;
		case 1://宠物对自身及其他
				// This target always yields 0, as does any proTypeCellect other than 0, 1 or 2.
				pro = 0;
				break;
		case 2://宠物对其他
				// Here types 0 or 2 apply for proType 0, and 0 or 4 for any other proType.
				if (proType == 0)
				{
					if (proSType1 == 0 || proSType1 == 2)
						pro = pro1;
					else if (proSType2 == 0 || proSType2 == 2)
						pro = pro2;
				}
				else
				{
					if (proSType1 == 0 || proSType1 == 4)
						pro = pro1;
					else if (proSType2 == 0 || proSType2 == 4)
						pro = pro2;
				}
				break;
		}
		
		return pro;
	}

	void Update ()
	{
		// Escape or Home acts like the exit button, but only while that button is clickable.
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home))
		{
			if (CTools.GetCanOnClick(exitButton))	
					ExitOnClick (null);
		}	
	}
}
