/*
 * Shows one pet slot in the grid: its name, sprites, level number and the selected, locked and
 * equipped marks. GamePetsControler calls Init to bind the slot to a pet type and itself, and
 * calls SetPetSelect again whenever data changes. Clicking a slot moves the shared selection and
 * redraws the old and new slots.
 */
using UnityEngine;

public class GamePetsItem : MonoBehaviour
{ 
	 
	
	public UIEventListener petListener;
	
 
	/// <summary>
	/// Index into the per-pet arrays in GameReadyControler and GlobalGameDate.
	/// </summary>
	public int petType;
	
	public int arrayLine = 0;
	
	public UILabel petName;
	
	public UISprite pet;
	 
	public UISprite newDes;
	
	public UISprite equipedSprite;
	 
	public UISprite lockSprite;
	
	public UISprite need;
	 
	public UISprite selectSprite;
	
	public NumberUISprite numSprite;
	
	GamePetsControler control;

	void Start ()
	{	
		petListener.onClick = this.PetOnClick;
	}
	
	void Update()
	{
	}
	
	
	void PetOnClick (GameObject go)
	{
		// The old slot is fetched before SelectPet, because SelectPet overwrites selectPets; both
		// slots are then redrawn so the highlight moves.
		if (GamePetsControler.selectPets != petType)
		{
			
			GamePetsItem item = control.GetGamePetsItem (GamePetsControler.selectPets);
			control.SelectPet (petType,false);
			SetPetSelect ();
			item.SetPetSelect ();
		}
	}
	
	public void Init (int index,int petType,GamePetsControler con)
	{  
		arrayLine = index;
		this.petType = petType;
		control = con;
		
		petName.text = GameReadyControler.GameRole [this.petType];
		pet.spriteName = "cw-" + GameReadyControler.array_PetLev [this.petType] + "a";
		newDes.spriteName = GameReadyControler.GameRoleDress [this.petType];
		
		SetPetSelect ();
		
	}
	
	public void SetPetSelect ()
	{
		// The level digit is refreshed on every call, so it shows upgrades done on other screens.
		numSprite.SetNumber ((int)GlobalGameDate.PetsLevel [petType]); 
		if (GamePetsControler.selectPets == petType)
		{
			selectSprite.spriteName = "cw-35a";
		}
		else
		{
			selectSprite.spriteName = "cw-36a";
		}
		
		// A count of zero shows both the lock and the price marks.
		if ((int)GlobalGameDate.havePetCount [petType] > 0)
		{
			need.gameObject.SetActive (false);
			lockSprite.gameObject.SetActive (false);
		}
		else
		{
			need.gameObject.SetActive (true);
			lockSprite.gameObject.SetActive (true);
		}
		
		// Matches the index-plus-one value that equipping stores.
		if ((int)GlobalGameDate.ࡼ == (petType+1))
		{
			equipedSprite.gameObject.SetActive (true);
		}
		else
		{
			equipedSprite.gameObject.SetActive (false);
		}
	}
	
}
