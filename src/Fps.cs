/*
 * Shows frames per second on gameFPS, averaged over each updateInterval window. SetFpsCount starts
 * a session that collects the next 100 window results. It then averages them, reports the average
 * with the level to GameTalkingData, and keeps it for GetFps.
 */
using UnityEngine;

public class Fps : MonoBehaviour {
	static System.Collections.Generic.List<int> fpsArr = null;
	private static bool beginCount = false;
	private static int eCount = 0;
	
	public UILabel gameFPS;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat updateInterval = 0.5F;
	
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat gameTime;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat floatTimeScale = 0f;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat totalFPS = 0f;
	
	private static int resultFps;
	
	void Start ()
	{
		// Disables the component when no label is set, so Update never runs.
		if (!gameFPS)
		{
			Debug.LogError("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		gameTime = updateInterval;
	}
	
	private static int GetFpsAVG()
	{
		int count = 0;
		for( int i=0; i<fpsArr.Count; i++ )
		{
			count += fpsArr[i];
		}
		
		// Integer average. It is called only once 100 entries exist, so the divisor is never zero.
		return count / fpsArr.Count;
	}
	
	public static void SetFpsCount( int level )
	{
		// Calls made during a running session are ignored until its 100 samples finish.
		if( beginCount == false )
		{
			eCount = level;
			
			if (fpsArr == null)
				fpsArr = new System.Collections.Generic.List<int>();
			fpsArr.Clear();
			
			beginCount = true;
		}
	}
	
	public static int GetFps()
	{
		return resultFps;
	}
	
	void Update ()
	{
		gameTime -= Time.deltaTime;
		// Adds timeScale/deltaTime per frame. For example, three frames of 0.02 s at timeScale 1
		// add 150.
		floatTimeScale += Time.deltaTime > 0f ? Time.timeScale/Time.deltaTime : 0f;
		totalFPS ++;
		
		if ((float)gameTime <= 0.0 )
		{
			// Frames with zero delta still count in totalFPS.
			float fps = floatTimeScale/(float)totalFPS;
			gameFPS.text = ""+fps.ToString("f2");
			gameTime = updateInterval;
			floatTimeScale = 0f;
			totalFPS = 0f;
			
			if( beginCount && fpsArr.Count < 100 )
			{
				fpsArr.Add(Mathf.RoundToInt(fps));
				
				if( fpsArr.Count >= 100 )
				{
					beginCount = false;
					
					int fpsValue = GetFpsAVG();
					GameTalkingData.getInstance().OnEvent( "FPS" , "Num", fpsValue.ToString() , "Level", eCount.ToString() );
					resultFps = fpsValue;
					UnityEngine.Debug.Log("FPS AVG :" + fpsValue );
				}
			}
		}
	}
}
