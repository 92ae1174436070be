/*
 * Drives a first-run naming panel: it proposes a random name from shared name tables, lets the
 * player switch gender and pick an avatar, and checks typed names against a filter. The last
 * accepted name is kept in m_InputNameStr so a rejected entry can be rolled back. Closing the
 * panel writes gender and name into GlobalGameDate, saves and uploads the player, and logs a
 * tutorial step. It then opens a newbie reward panel, and the naming panel destroys itself at the
 * end of the frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameInitNameControler : MonoBehaviour
{
    public UIEventListener btn_Exit;
    public UIEventListener btn_RandomName;
    public UIEventListener btn_Hand;
    public UIEventListener btn_Man;
    public UIEventListener btn_WoMan;
    public UIInput input_Name;
    public UISprite sprite_Head;
    public UISprite sprite_GenderMan;
    public UISprite sprite_GenderWoman;
    public GameObject obj_Foward;
    
    private GameGUIControler mGameGUIControler;
    private Animator mAnimator;
    private GameSettingHead mGameSettingHead;
    private string m_InputNameStr;
    private bool bInputYesDate;	
    private int GenderType;	
    private GameObject NewbieRewardsObj;	
    /// <summary>
    /// Wires the five button callbacks and caches the GUI controller and animator, then resets the
    /// panel through InitStart.
    /// </summary>
    void Start()
    {
        btn_Exit.onClick = ExitOnClick;
        btn_RandomName.onClick = RandomNameOnClick;   
        btn_Hand.onClick = HandIconOnClick;
        btn_Man.onClick = ManOnClick;
        btn_WoMan.onClick = WoManOnClick;
		
        mGameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>() as GameGUIControler;
        mAnimator = this.GetComponent<Animator>() as Animator;
        InitStart();
    }
    
    //=================================================
    //创建代码
    //=================================================
    public void InitStart()
    {
        // GenderType 0 is the male choice and 1 the female one; it must be reset before RandomName
        // so the male suffix list is used.
        GenderType = 0;
		
        // Both sprites swap the same pair of names to mark the selected gender; WoManOnClick
        // assigns them the other way round.
        sprite_GenderMan.spriteName = "GameName5";
        sprite_GenderWoman.spriteName = "GameName6";
		
        RandomName();
		
        sprite_Head.spriteName = "GameSet_Head" + GlobalGameDate.PlayerHead;
        if(mGameGUIControler != null)
		{
            mGameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeMiniBlook);
		}
		//TD教学步骤
		GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","1");
    }
	
	//=================================================
	//随机昵称
	//=================================================
    void RandomName()
    {
		// Joins one prefix from m_NameDate with one suffix from the current gender's list; the int
		// upper bound is exclusive, so each list must be non-empty.
		int firstIndex = UnityEngine.Random.Range(0, GlobalGameDate.m_NameDate.Count);
        if (GenderType == 0)
		{
			int EndIndex = UnityEngine.Random.Range(0, GlobalGameDate.m_NameEndMan.Count);
            input_Name.value = GlobalGameDate.m_NameDate[firstIndex] + GlobalGameDate.m_NameEndMan[EndIndex];
		}
        else
		{
			int EndIndex = UnityEngine.Random.Range(0, GlobalGameDate.m_NameEndWoman.Count);
            input_Name.value = GlobalGameDate.m_NameDate[firstIndex] + GlobalGameDate.m_NameEndWoman[EndIndex];
		}
        // The generated name becomes the fallback that InputOK and Close restore when a typed name
        // is rejected by the filter.
        m_InputNameStr = input_Name.value;
    }
	
	//=================================================
	//开启返回
	//=================================================
    public void ResetSetting()
    {
        // Rebuilds the head sprite from the current PlayerHead, so a choice made in the avatar
        // picker shows here.
        sprite_Head.spriteName = "GameSet_Head" + GlobalGameDate.PlayerHead;
    }
	
	//=================================================
	//关闭UI_SureDialog
	//=================================================
    void UI_SureDialog_ResultOK()
    {
        // Re-enables the panel's colliders once the warning dialog is dismissed; the cancel result
        // does the same.
        CTools.SetBoxCollider(gameObject, true);
    }
	
	//=================================================
	//关闭UI_SureDialog
	//=================================================
    void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(gameObject, true);
    }
	
	//=================================================
	//确定输入昵称
	//=================================================
    public void InputOK()
    {
		
		// Empty input skips the filter and is stored as an empty name below.
		if (input_Name.value.Length>0)
		{
			// A filtered name is rolled back to the last accepted one and a warning dialog opens
			// with this panel as owner, its result callbacks named by string.
			if (GlobalGameDate.CheckFilterSpecialConfig(input_Name.value) == true)
			{
				input_Name.value = m_InputNameStr;
                mGameGUIControler.UI_SureBuy(this.gameObject, 28, "该字符禁止输入！请重新输入其它昵称！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
			}
			else
			{
				// Once set, gender changes no longer replace the name with a random one.
				bInputYesDate = true;
			}
		}
		
        // In either branch the field now holds an accepted or empty name, which becomes the new
        // fallback and the saved player name.
        m_InputNameStr = input_Name.value;
        GlobalGameDate.PlayerName = m_InputNameStr;
        Debug.Log("InputOK");
    }
	
    void StartAnimOver(GameObject obj)
    {
		
	}
	
	//=================================================
	//关闭
	//=================================================
    public void Close(GameObject obj)
    {
        mAnimator.SetBool("Close",false);
        StartCoroutine("CloseGameObject");
		
		GlobalGameDate.SexNumberStr = GenderType;
        // Runs the filter again so a filtered name that was never confirmed falls back to
        // m_InputNameStr.
        GlobalGameDate.PlayerName = GlobalGameDate.CheckFilterSpecialConfig(input_Name.value) ? m_InputNameStr : input_Name.value;
        GlobalGameDate.SavePlayer();
        StartCoroutine(Server_Player.UpdatePlayerDate());
		//TD教学步骤
		GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","2");
		// Opens a reward panel from prefab index 51, initialised with obj_Foward and two paired
		// int arrays.
		GameObject newObj = mGameGUIControler.CreateGUIPrefab(51);

		GameGoodsLockOKControler mGameGoodsLockOKControler = newObj.GetComponent<GameGoodsLockOKControler>() as GameGoodsLockOKControler;
        mGameGoodsLockOKControler.Init(obj_Foward,2,false,new int[] { 10, 14 }, new int[] { 10, 600 });
		mGameGoodsLockOKControler.GoodsDesc.text = "新手奖励"; 
		
		// The analytics account calls run only once the player has an ID.
		if(!string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
		{
			Server_Player.SetPlayerTDGAAccount();
        	Server_Player.SetGenderTDGAAccount();
		}
    	
    }
	
    IEnumerator CloseGameObject()
    {
        // Waiting for the end of the frame lets the current frame finish before the object is
        // destroyed.
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }
	
	//=================================================
	//点击事件
	//=================================================
    void ExitOnClick(GameObject obj)
    {
        Close(null);
    }
	
    void RandomNameOnClick(GameObject obj)
    {
		RandomName();
    }
    
	//=================================================
	//点击事件
	//=================================================
    void HandIconOnClick(GameObject obj)
    {
        // Disables this panel's buttons while the avatar picker is open; backform tells the picker
        // which panel to return to.
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject newObj = mGameGUIControler.ShowGameSettingHead();
        mGameSettingHead = newObj.GetComponent<GameSettingHead>() as GameSettingHead;
        mGameSettingHead.backform = this.gameObject;

    }
	

	void ManOnClick(GameObject obj)
	{
		// Acts only when the gender actually changes, so repeated taps keep the current name.
		if(GenderType == 1)
		{
			GenderType = 0;
            sprite_GenderMan.spriteName = "GameName5";
            sprite_GenderWoman.spriteName = "GameName6";
			if (bInputYesDate == false)
			{
				RandomName();
			}
		}
		
	}
    void WoManOnClick(GameObject obj)
    {
		if(GenderType == 0)
		{
			GenderType = 1;
            sprite_GenderMan.spriteName = "GameName6";
            sprite_GenderWoman.spriteName = "GameName5";
			
			if (bInputYesDate == false)
			{
				RandomName();
			}
		}
		
		
    }
	
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Home))
        {
            if(CTools.GetCanOnClick(btn_Exit) == true)
            {
                // Escape or Home sets the animator's Close flag only while the exit button is
                // clickable.
                mAnimator.SetBool("Close", true);
            }
        }
        // Close runs on the same key press, and like the animation only while the exit button
        // is clickable (not while the avatar picker or a dialog is open).
        if ((Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Home)) && CTools.GetCanOnClick(btn_Exit))
        {
            Close(null);
        }
    }
}
