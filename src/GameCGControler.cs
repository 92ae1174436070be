/*
 * Runs the opening cutscene and records first-run progress in PlayerPrefsX before loading the main
 * menu. Start logs step 1 the first time, then skips straight to the menu if SaveCG is already 1,
 * otherwise it may play music. The cutscene ends either by a button or by Update seeing the press
 * button back in its normal state. Either way CGOver sets SaveCG to 1, advances the step from 1 to
 * 2 with analytics events, and loads the main menu.
 */
using UnityEngine;

public class GameCGControler : MonoBehaviour {
	
	public UIEventListener m_ExitButton;
	public UIEventListener m_MusicButton;
	public UIAnimationButton m_PressButton;
	public GameMusicAudioContronler itemAudioController;
	private int m_Count;
	
	public static string CGDateSaveKey1 = "SaveCG";
	public static string CGDateSaveKey2 = "SaveInitGame";
	
	// Use this for initialization
	void Start () {
		m_ExitButton.onClick = ButtonExitOnClick;
		m_MusicButton.onClick = ButtonPressOnClick;
		
		m_Count = 0;
		
		GameTalkingData.getInstance().OnStart();
		
		int InitStep = 0;
		
		// A missing key counts as step 0.
		if(PlayerPrefsX.HasKey(CGDateSaveKey2))
		{
			InitStep = PlayerPrefsX.GetInt(CGDateSaveKey2);
		}
		if(InitStep == 0)
		{
			InitStep = 1;
			GameTalkingData.getInstance().OnEvent("InitGameStep","Step",InitStep.ToString(),InitStep.ToString(),Fps.GetFps().ToString());
			PlayerPrefsX.SetInt(CGDateSaveKey2, InitStep);
		}
		
		m_PressButton.setPressState();
		
		int CGReadedKey = 0;
		
		if(PlayerPrefsX.HasKey(CGDateSaveKey1))
		{
			CGReadedKey = PlayerPrefsX.GetInt(CGDateSaveKey1);
		}
		
		if(CGReadedKey == 1)
		{
			m_PressButton.gameObject.SetActive(false);
			Application.LoadLevel(Loading.UIMainMeun);
		}
		else if(GlobalGameDate.eoa)
		{
			this.itemAudioController.mBGMusic.Play();
		}
	}
	
	void OnDestory()
	{
	}
	
	void ButtonPressOnClick(GameObject ID ) {
		CGOver(1);
	}
	
	void ButtonExitOnClick(GameObject ID ) {
		CGOver(1);
	}
	
	void CGOver(int ErrorEnd)
	{
		PlayerPrefsX.SetInt(CGDateSaveKey1, 1);
		
		int InitStep = 0;
		
		if(PlayerPrefsX.HasKey(CGDateSaveKey2))
		{
			InitStep = PlayerPrefsX.GetInt(CGDateSaveKey2);
		}
		// Only step 1 advances, so later runs do not resend the event.
		if(InitStep == 1)
		{
			InitStep = 2;
			GameTalkingData.getInstance().OnEvent("InitGameStep","Step",InitStep.ToString(),InitStep.ToString(),Fps.GetFps().ToString());
			PlayerPrefsX.SetInt(CGDateSaveKey2, InitStep);
			
			// Both buttons pass 1 and Update passes 0, so CancelCG is logged only for a button
			// skip.
			if(ErrorEnd == 1){
				GameTalkingData.getInstance().OnEvent("CancelCG","Step", InitStep.ToString());
				PlayerPrefsX.SetInt(CGDateSaveKey2, InitStep);
			}
			
		}
		m_PressButton.gameObject.SetActive(false);
        Application.LoadLevel(Loading.UIMainMeun);
	}
	
	// Update is called once per frame
	void Update () {
		// Polling only while the button is active stops CGOver from firing again after it has
		// deactivated the button.
		if(m_PressButton.gameObject.activeSelf)
		{
		if(m_PressButton.isNormal()){
			CGOver(0);
		}
		}
	}
}
