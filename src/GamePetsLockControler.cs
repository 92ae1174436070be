/*
 * Shows one pet at a time with left and right buttons, and lets the player buy it with gold from
 * the petsGold table. Holding an arrow sets a press code that Update turns into repeated steps.
 * Buying, exiting and the gold dialogs end in Close, which destroys this object at end of frame,
 * re-enables whichever caller is set (control or gui), and refreshes a GamePetsControler found on
 * gui.
 */
using UnityEngine;
using System.Collections;

public class GamePetsLockControler : MonoBehaviour
{

	public int showPets = 0;

	public UIEventListener exitButton;
	public UIEventListener exitButton2;

	public UIEventListener openNowButton;

	public UIEventListener leftButton;

	public UIEventListener rightButton;

	public UILabel lockPetsName;
	
	public UILabel lockPetsCommon;
	
	public UILabel noUnLockDes;
	
	public UILabel noUnLockShowNeedLabel;

	public UILabel noUnLockShowDesLabel;

	public GameObject[] lockPetsTexture;
	
	public GameObject[] NoUnLockDesTexture;

	public GameObject[] NoUnLockShowTexutre;

	public GameReadyControler control;


	public GameObject gui;

	private GameGUIControler gameGUIControler;

	Animator animCom;

	/// <summary>
	/// Price per pet index, read by showPets, so it needs an entry for every lockPetsTexture index.
	/// </summary>
	int[] petsGold = new int[12] {0,100,150,200,300,400,100,150,200,300,400,500};

	void Start ()
	{
		gameGUIControler = GameObject.Find ("GameGUI").GetComponent<GameGUIControler>();
		animCom = GetComponent<Animator>();
		exitButton.onClick = this.ExitOnClick;
		exitButton2.onClick = this.ExitOnClick;
		openNowButton.onClick = this.OpenNowOnClick;

		leftButton.onPress = this.LeftOnPress;

		rightButton.onPress = this.RightOnPress;

		InitStart ();

	}

	public void InitStart ()
	{
		gameGUIControler = GameObject.Find ("GameGUI").GetComponent<GameGUIControler>();
		press = 0;
		back = 0;

		// The sound and the first draw happen only when a caller reference is set.
		if (control != null || gui != null)
		{
			if (gameGUIControler != null)
				gameGUIControler.mGameMusicAudioContronler.PlayEffectSound (GameMusicAudioContronler.mSeCoin);
			
		    ResetPets ();
		}
	}
	
	void ResetPets ()
	{
		// Arrows hide at the ends: at index 0 only right shows, at the last texture only left.
		if (showPets <= 0)
		{
			leftButton.gameObject.SetActive (false);
			rightButton.gameObject.SetActive (true);
		} 
		else if (showPets >= lockPetsTexture.Length - 1)
		{
			leftButton.gameObject.SetActive (true);
			rightButton.gameObject.SetActive (false);
		} 
		else
		{
			leftButton.gameObject.SetActive (true);
			rightButton.gameObject.SetActive (true);
		}
		
		for (int i = 0; i < lockPetsTexture.Length; i++)
		{
			if (i == showPets)
				lockPetsTexture [i].gameObject.SetActive (true);
			else
				lockPetsTexture [i].gameObject.SetActive (false);
		}

		if ((int)GlobalGameDate.havePetCount [showPets] > 0)
		{
			for (int i = 0; i < NoUnLockDesTexture.Length; i++)
			{
				NoUnLockDesTexture [i].SetActive (false);
			}
			
			for (int i = 0; i < NoUnLockShowTexutre.Length; i++)
			{
				NoUnLockShowTexutre [i].SetActive (true);
			}

			noUnLockShowDesLabel.text = "想让宠物祝你一臂之力，就快快去体验吧！";
			noUnLockDes.text = "已解锁";
		} 
		else
		{
			for (int i = 0; i < NoUnLockDesTexture.Length; i++)
			{
				NoUnLockDesTexture [i].SetActive (true);
			}
			
			for (int i = 0; i < NoUnLockShowTexutre.Length; i++)
			{
				NoUnLockShowTexutre [i].SetActive (false);
			}
			
			noUnLockShowDesLabel.text = "想让宠物祝你一臂之力，就快快解锁吧！";
			
			noUnLockDes.text = "只需" + petsGold [showPets] + "金币解锁。";
		}
		
		lockPetsName.text = GameReadyControler.GameRole [showPets];
		lockPetsCommon.text = GameReadyControler.array_PetItems [showPets];
		
		noUnLockShowNeedLabel.text = petsGold [showPets].ToString ();
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home))
		{
			if (CTools.GetCanOnClick (exitButton))
				ExitOnClick (null);
		}

		// Pressing sets duringPress to 0, so the first step fires on the next frame and then every
		// 0.1 seconds; holding for about 0.35 seconds gives roughly four steps.
		if (press > 0)
		{
			duringPress -= Time.deltaTime;
			if (duringPress <= 0)
			{
				duringPress = 0.1f;
				switch (press)
				{
				case 1:
						LeftOnClick (null);
						break;
				case 2:
						RightOnClick (null);
						break;
				}
			}
		}
		else
		{
			duringPress = 0;
		}
	}

	void ExitOnClick (GameObject obj)
	{
		back = 1;
		Close (null);
	}

	int press = 0;
	float duringPress;

	void LeftOnPress (GameObject go, bool state)
	{
		if (state)
		{
			duringPress = 0;
			press = 1;
		} 
		else
		{
			duringPress = 0;
			press = 0;
		}
	}

	void RightOnPress (GameObject go, bool state)
	{
		if (state)
		{
			duringPress = 0;
			press = 2;
		} 
		else
		{
			duringPress = 0;
			press = 0;
		}
	}

	void LeftOnClick (GameObject obj)
	{
		if (showPets > 0)
		{
			showPets--;
			
			ResetPets ();
		}
	}

	void RightOnClick (GameObject obj)
	{
		if (showPets < lockPetsTexture.Length - 1)
		{
			showPets++;
			ResetPets ();
		}
	}

	void UI_SureDialog_ResultOK ()
	{
		CTools.SetBoxCollider (this.gameObject, true);
        
		if (control != null || gui != null)
		{
			// A positive goldShopOpen closes this screen and goes to the gold shop; otherwise
			// prefab 10 opens over it with this object as its exit target.
			if ((int)GlobalGameDate.goldShopOpen > 0)
			{
				Close (null);
				if (control != null)
				{
					control.ExitNow ();
				}
                gameGUIControler.GoldShophGame();
			}
			else
			{
				CTools.SetButtonCanOnClick (this.gameObject, false);
				
				GameObject obj = gameGUIControler.CreateGUIPrefab (10);
				GameBuyGoldControler buy = obj.GetComponent<GameBuyGoldControler>();

                buy.m_ButtonExit = this.gameObject;
			}
		}
	}

	void UI_SureDialog_ResultCancel ()
	{
		CTools.SetBoxCollider (this.gameObject, true);
	}

	void OpenNowOnClick (GameObject obj)
	{


		if (showPets == 1)
		{
			if ((int)GlobalGameDate.Gold >= petsGold [showPets])
			{
				GlobalGameDate.Gold = (int)GlobalGameDate.Gold - petsGold [showPets];

				// The purchase is reported only when gold after paying is at most 1000 times
				// (WeeklyType + 1) or silver at most 250000 times (WeeklyType + 1); with
				// WeeklyType 0 the limits are 1000 and 250000.
				if ((int)GlobalGameDate.Gold <= 1000 * ((int)GlobalGameDate.WeeklyType + 1) || (int)GlobalGameDate.Silver <= 250000 * ((int)GlobalGameDate.WeeklyType + 1))
				{
					GameTalkingData.getInstance().OnPurchase("购买宠物1", 1, petsGold [showPets]);
				}
                
				// Ownership is set before exiting because Close refreshes the pets screen and must
				// already see the count.
				GlobalGameDate.havePetCount [showPets] = 1;
				
				ExitOnClick (null);

				// Saving after ExitOnClick still runs, since destruction waits until end of frame.
				GlobalGameDate.SaveGoods ();
				GlobalGameDate.SaveGold ();
			}
			else
			{
				// Not enough gold: this screen's buttons are disabled and prefab 10 opens, told to
				// return to this object.
				CTools.SetButtonCanOnClick (this.gameObject, false);
				
				GameObject obj1 = gameGUIControler.CreateGUIPrefab (10);
                GameBuyGoldControler control = obj1.GetComponent<GameBuyGoldControler>();
				
				control.m_ButtonExit = this.gameObject;
			}
		} 
		else
		{
			if ((int)GlobalGameDate.Gold >= petsGold [showPets])
			{
				GlobalGameDate.Gold = (int)GlobalGameDate.Gold - petsGold [showPets];

				if ((int)GlobalGameDate.Gold <= 1000 * ((int)GlobalGameDate.WeeklyType + 1) || (int)GlobalGameDate.Silver <= 250000 * ((int)GlobalGameDate.WeeklyType + 1))
				{
					GameTalkingData.getInstance().OnPurchase("购买宠物2", 1, petsGold [showPets]);
				}
				
				GlobalGameDate.havePetCount [showPets] = 1;
				
				ExitOnClick(null);

				GlobalGameDate.SaveGoods ();
				GlobalGameDate.SaveGold ();
			}
			else
			{
				CTools.SetButtonCanOnClick (this.gameObject, false);
				
				GameObject obj1 = gameGUIControler.CreateGUIPrefab (10);

				GameBuyGoldControler control = obj1.GetComponent<GameBuyGoldControler>();
				
				control.m_ButtonExit = this.gameObject;
			}
		}
	}

	public void StartAnimOver (GameObject obj)
	{
		
	}
	
	/// <summary>
	/// Delaying destroy to end of frame lets the rest of the current handler finish.
	/// </summary>
	IEnumerator CloseGameObject ()
	{
		yield return new WaitForEndOfFrame ();
		Destroy (this.gameObject);
	}
	public void Close (GameObject obj)
	{
		
		// Started by method name, so it must match CloseGameObject.
		StartCoroutine ("CloseGameObject");
		
		if (control != null)
			CTools.SetButtonCanOnClick (control.gameObject, true);

		if (gui != null)
		{
			CTools.SetButtonCanOnClick (gui, true);

			GamePetsControler con = gui.GetComponent<GamePetsControler> ();
			
			if (con != null)
			{
				con.RefreshAllPets ();
			}
		}
	}
	
	int back = 0;
}
