/*
 * Drives full-screen overlay effects chosen by ActionID. Mode 1 fades in, mode 2 fades out, mode 3
 * flashes and then stops itself, and mode 4 is a timer that keeps topMaskEffection set. Update
 * advances LastTime and EffectAlpha each frame. OnPostRender then draws a black quad at that alpha
 * with immediate-mode GL, which Unity calls only when the script sits on a camera. The class also
 * spawns coloured overlay prefabs and passes camera-scale values to shared static state.
 */
using UnityEngine;

public class EffectScreen : MonoBehaviour
{

	public Material screenMaterial ;
	public GameObject blackWhite;
	public int ActionID = 0;
	public float TotalTime = 0; //动作总时间
	private float LastTime = 0; //动作正在进行中的时间
	private float EffectAlpha = 0 ; //变化中效果的alpha
	private bool CloseEffectState = false ; //关闭效果过程
	
	public static bool topMaskEffection = false ;//使用了某些效果，会屏蔽引导

	private bool cameraScale = false;
	private float testTimer = 5f;
	
	
	void UpdateValue()
	{
		// ActionID 0 means idle; ids outside 1–4 change nothing.
		if (ActionID > 0)
		{
			switch (ActionID)
			{
				//渐亮
				case 1:
				LastTime += Time.deltaTime;
				if(LastTime>= TotalTime)
					LastTime = TotalTime ;
				// LastTime is clamped so alpha holds at 1 after the fade. For example, TotalTime 2
				// and LastTime 0.5 give 0.25.
				EffectAlpha = LastTime/TotalTime ;
				break ;
				//渐灭
				case 2:
				LastTime += Time.deltaTime;
				if(LastTime >= TotalTime)
					LastTime = TotalTime ;
				EffectAlpha = 1 - LastTime/TotalTime ;
				break ;
				//闪烁
				case 3:
				LastTime += Time.deltaTime;
				if(LastTime >= TotalTime)
				{
					// When the flash ends, it stops the effect and resets the shared ChangeScreen
					// and cameraColor values.
					CloseEffect();
					ScriptObject.ChangeScreen = 0;
					ScriptGlobleDate.cameraColor = false;
					LastTime = TotalTime ;
					EffectAlpha = 1 - LastTime/TotalTime ;
				}
				else
				{
					// Rises then falls. With TotalTime 1, LastTime 0.25 gives 0.5, 0.5 gives 1,
					// and 0.75 gives 0.5.
					if(LastTime>= TotalTime/2)
						EffectAlpha = 1 - (LastTime - TotalTime/2) * 2/TotalTime;
					else
						EffectAlpha = LastTime * 2/TotalTime;
				}
				break ;
				case 4 :
				// Mode 4 draws nothing; it only times how long the mask flag stays true.
				LastTime += Time.deltaTime;
				if(LastTime >= TotalTime)
				{
					topMaskEffection = false ;
					CloseEffect();
					LastTime = TotalTime ;
				}
				break ;
			}
		}
	}

	public void SetFadeBack(int typeId , float time)
	{
		// Switching away from mode 4 clears the mask flag early, and starting mode 4 sets it.
		// Every call restarts LastTime at 0.
		if(ActionID == 4 && typeId != 4)
			topMaskEffection = false ;
		ActionID = typeId;
		TotalTime = time;
		LastTime = 0;
		if(typeId == 4)
			topMaskEffection = true ;
	}

	public bool GetCamareScale()
	{
		return cameraScale;
	}

	public void SetCamareScale(bool type ,float fov ,float cameraSize)
	{
		// Enabling always applies the values. Disabling applies them only when scaling was on, so
		// a false call while already off changes nothing.
		if(type == true)
		{
			cameraScale = true;
			ScriptGlobleDate.cameraToScale = true;
			ScriptObject.moveSpeed = fov;
			ScriptObject.movePos = cameraSize;
			// A speed from 399 to 401 selects move kind 2; any other speed selects kind 1.
			if(ScriptObject.moveSpeed >= 399 && ScriptObject.moveSpeed <= 401)
			{
				ScriptObject.CamearMoveKind = 2;
			}
			else
			{
				ScriptObject.CamearMoveKind = 1;
			}
		}
		else if(cameraScale == true)
		{
			cameraScale = false;
			ScriptGlobleDate.cameraToScale = false;
			ScriptObject.moveSpeed = fov;
			ScriptObject.movePos = cameraSize;
			if(ScriptObject.moveSpeed >= 399 && ScriptObject.moveSpeed <= 401)
			{
				ScriptObject.CamearMoveKind = 2;
			}
			else
			{
				ScriptObject.CamearMoveKind = 1;
			}
		}
	}

	public void SetScreenEffect(int colorId , float time)
	{
		SetShowScreen(colorId , time);
	}

	void SetShowScreen(int type , float time)
	{
		// Every call creates a new overlay, parented to the main camera at local x,y 0 with its z
		// kept.
		GameObject myMana_GameObject = Instantiate(blackWhite) as GameObject;
		myMana_GameObject.transform.parent = Camera.main.transform;
		myMana_GameObject.transform.localPosition = CTools.getVector3(0,0 ,myMana_GameObject.transform.position.z);
		Screen_WhiteBlack myMana_Mrg = myMana_GameObject.GetComponent<Screen_WhiteBlack>();
		// 0 is white, 1 black, 2 red; any other value gets no colour call.
		switch(type)
		{
			case 0 :
			myMana_Mrg.setwhite(time);
			break ;
			case 1 :
			myMana_Mrg.setblack(time);
			break ;
			case 2 :
			myMana_Mrg.setred(time);
			break ;
		}
	}

	public void CloseEffect()
	{
		// Makes the next post-render emit one transparent quad.
		CloseEffectState = true ;
		ActionID = 0 ;
		LastTime = 0 ;
	}

	public int EffectID()
	{
		return ActionID;
	}

	public bool EffectOver()
	{
		return LastTime >= TotalTime;
	}

	public bool EffectShowTime(float totaltime)
	{
		// Reports whether the current effect has reached half of TotalTime.
		return LastTime >= TotalTime/2;
	}
	
	void DrawRect(float fX,float fY,float w,float h ,Color _color)
	{
		// Flips a top-left pixel rectangle into GL's bottom-left 0–1 space. For example, on a
		// 1080-high screen, fY 0 with h 1080 maps to 0–1.
		fY = Screen.height-fY-h;
		GL.Color(_color);
		GL.Vertex3(fX/Screen.width,fY/Screen.height,0);
		GL.Vertex3(fX/Screen.width,(fY+h)/Screen.height,0);
		GL.Vertex3((fX+w)/Screen.width,(fY+h)/Screen.height,0);
		GL.Vertex3((fX+w)/Screen.width,fY/Screen.height,0);
		
	}
	
	
	void Update()
	{
		UpdateValue();
	}
	
	void OnPostRender()
	{
		OnDrawGUI();
	}

	void OnDrawGUI()
	{ 
		// With no material, it logs every frame and draws nothing.
		if (!screenMaterial)
		{
			Debug.LogError ("Please Assign a material on the inspector");
			return;
		}
		GL.PushMatrix(); 
		screenMaterial.SetPass(0);
		GL.LoadOrtho (); 
		
		GL.Begin(GL.QUADS);
		// Only modes 1–3 draw the overlay, using the alpha from UpdateValue.
		if(ActionID == 1 || ActionID == 2 || ActionID == 3)
		{
			//设置屏幕特效
			DrawRect(0,0,Screen.width,Screen.height,new Color(0,0,0,EffectAlpha));
		}

	

		if(CloseEffectState == true)
		{
			CloseEffectState = false ;
			DrawRect(0,0,Screen.width,Screen.height,new Color(0,0,0,0));
		}

		GL.End();
		GL.PopMatrix();
	}
}
