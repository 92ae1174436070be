/*
 * Plays a timed list of sound effects after the object is enabled: Num holds effect ids and Time
 * the matching elapsed seconds, in order. At most one effect plays per frame, each only once, and
 * disabling resets the clock so the list replays on the next enable.
 */
using UnityEngine;

//播放音效
public class GamePlayEffect : MonoBehaviour {
	public int[] Num;
	public float[] Time;
	
	private GameGUIControler m_GameGUIControler;
	private float m_CurTime;
	private int m_CurIndex;
	// Use this for initialization
	private void InitPage()		//初始化
	{
		m_GameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
	}
	
	private void ResetData()	//重置数据
	{
		m_CurTime = 0;
		m_CurIndex = 0;
	}
	
	private void PlayEffect()
	{
		if(m_CurIndex < Num.Length)
		{
			// The fully qualified name is needed because the field Time hides UnityEngine.Time.
			m_CurTime += UnityEngine.Time.deltaTime;
			// Time must have an entry for each entry of Num, in rising order of seconds.
			if(m_CurTime >= Time[m_CurIndex])
			{
				m_GameGUIControler.mGameMusicAudioContronler.PlayEffectSound(Num[m_CurIndex]);
				m_CurIndex ++;
			}
		}
	}
	
	void Start () {
		InitPage();
	}
	
	void OnDisable()
	{
		ResetData();
	}
	
	// Update is called once per frame
	void Update () {
		PlayEffect();
	}
}
