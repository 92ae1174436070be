/*
 * Sound settings control: it shows on/off sprites for background music (GlobalGameDate.eoa) and
 * effects, and toggles each one. The music toggle starts or pauses the track through the
 * GameAudioBg object, and the effects toggle switches NGUI sound.
 */
using UnityEngine;
using System.Collections;

public class GameBgMusic : MonoBehaviour 
{
	public static bool isPlayAnim = false;
	
	public UISprite BgMusicSprite;
	public UISprite EffectMusicSprite;
	
	private GameMusicAudioContronler GMA;
	
	private bool canControl = true;
	
	void Awake()
	{
		GMA = GameObject.Find("GameAudioBg").GetComponent<GameMusicAudioContronler>();
		
		GameMuiscControl();
	}

	private void GameMuiscControl()
	{
		if(GlobalGameDate.eoa)
		{
			BgMusicSprite.spriteName = "uigamerunmusic1";
		}
		else
		{
			BgMusicSprite.spriteName = "uigamerunmusic2";
		}
		if(GlobalGameDate.isEffectMusic)
		{
			EffectMusicSprite.spriteName = "uigameruneffect1";
		}
		else
		{
			EffectMusicSprite.spriteName = "uigameruneffect2";
		}
	}
	
	// Use this for initialization
	IEnumerator Start () 
	{
		// While canControl is true both toggles return early; it turns false after three
		// end-of-frame waits.
		for(int i = 0;i < 3;++i)
		{
			yield return new WaitForEndOfFrame();
		}
		canControl = false;
	}
	
	public void MusicControl()
	{
		if(canControl)
		{
			return ;
		}
		
		if(!GlobalGameDate.eoa)
		{
			GlobalGameDate.eoa = true;
			GMA.BGMusicPlay();
		}
		else
		{
			GlobalGameDate.eoa = false;
			GMA.BGMusicPause();
		}
		
		GameMuiscControl();
	}
	
	public void SoundControl()
	{
		if(canControl)
		{
			return ;
		}
		
		if(!GlobalGameDate.isEffectMusic)
		{
			GlobalGameDate.isEffectMusic = true;
		}
		else
		{
			GlobalGameDate.isEffectMusic = false;
		}
		
		// NGUI sound follows the new flag, and GameMuiscControl then refreshes the sprites.
		NGUITools.SetSoundOpen(GlobalGameDate.isEffectMusic);
		
		GameMuiscControl();
	}
}
