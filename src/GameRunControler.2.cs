using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GameRunControler : MonoBehaviour
{
	public GameGUIControler mGameGUIControler;
	private float mDelayCount;
	
	void GameRunShowScoreAnimOver()
	{
		// Restores the mode-dependent widgets once the score animation ends. Level 0 enables every
		// entry in the array, level 1 only the last two, and game type 1 also enables index 3, so
		// that array needs at least 4 entries.
		dqz.Is_Have_gp = ࣈࡇ.isCrazyModel;	
		dqz.SetReset();
		if(GlobalGameDate.mCurGameLevel==0){
			for(int i=0;i<ࢡ.Length;i++){
				ࢡ[i].SetActive(true);
			}
		}else if(GlobalGameDate.mCurGameLevel==1){
			for(int i=ࢡ.Length-2;i<ࢡ.Length;i++){
				ࢡ[i].SetActive(true);
			}
		}
		if(GlobalGameDate.mCurGameType==1){
			ࢡ[3].SetActive(true);
		}
		for(int i=0;i<dqv.Length;i++){
			// The task-type value is 1-based and the array is 0-based, so task type n shows
			// element n-1. A type of 0 or one past the array shows nothing.
			if((int)GlobalGameDate.mTaskType==i+1){
				dqv[i].gameObject.SetActive(true);
			}
		}
	}
	
	public void InitSize()
	{
		if(!dvq)return;
		CTools.SetButtonCanOnClick(this.gameObject,true);
	}
	
	private void InitGameManager()
	{
		// Levels 1 to 3 load a tutorial prefab under the window root. With section teaching on,
		// the flash-teach prefab is used, otherwise a name is taken from the table starting at
		// index 34. Every other level loads "InitLevel" plus the game number under a different
		// parent.
		if(GlobalGameDate.mCurGameLevel==1 || GlobalGameDate.mCurGameLevel==2 || GlobalGameDate.mCurGameLevel==3){
			if(GameTeachData.bSectionTeach==1){
				GameObject obj= (GameObject)(UnityEngine.Object.Instantiate(dwo.GetObj("Level/", "InitLevelFlashTeach")));
				obj.transform.parent = mGameGUIControler.WindowRoot;
				obj.transform.localPosition = CTools.getVector3(5000, 0, 1100);
				ࣈࡇ = obj.GetComponent<GameManager>();
			}else{
				// Level 1 maps to index 34, level 2 to 35 and level 3 to 36.
				GameObject obj= (GameObject)(UnityEngine.Object.Instantiate(dwo.GetObj("Level/", ࢄࢸ[34+GlobalGameDate.mCurGameLevel-1])));
				obj.transform.parent = mGameGUIControler.WindowRoot;
				obj.transform.localPosition = CTools.getVector3(5000, 0, 1100);
				ࣈࡇ = obj.GetComponent<GameManager>();
			}
		}else{
			GameObject obj= (GameObject)(UnityEngine.Object.Instantiate(dwo.GetObj("Level/", "InitLevel"+GlobalGameDate.mCurGame)));
			obj.transform.parent = ࠔ.gameObject.transform;
			obj.transform.localPosition = CTools.getVector3(5000, 0, 0);
			ࣈࡇ = obj.GetComponent<GameManager>();
			
			// The steel layer is a separate prefab. It must exist before InitGameBlock, which
			// reads its BlockTile children.
			if(ࣈࡇ.IsSteelCrate){
				dvp=(GameObject)(UnityEngine.Object.Instantiate(dwo.GetObj("Level/","InitSteel"+GlobalGameDate.mCurGame)));
				dvp.transform.parent = ࠔ.gameObject.transform;
				dvp.transform.localPosition = CTools.getVector3(5000,0,0);
			}
		}
	}
	
	private void InitGameBlock()
	{
		if(ࣈࡇ.IsChestBlockState)
		{
			// Rows span ChestTypeCount and columns span Court.mMaxX. Any crate whose computed row
			// or column falls outside that range throws on the assignment below.
			ࢀ = new CourtTile[ࣈࡇ.ChestTypeCount,Court.mMaxX];
			
			BlockTile[] mBlockList =  ࣈࡇ.gameObject.GetComponentsInChildren<BlockTile>();
			foreach(BlockTile obj in mBlockList)
			{
				// Maps a crate's local position to a grid cell, with cells 100 units apart. The
				// +50 and -50 shift to the cell's edge before integer division. For example x=250
				// gives (250+50)/100 = 3, and y=-350 gives -(-350-50)/100 = 4.
				int posX = (int)obj.gameObject.transform.localPosition.x + 50;
				int posY = (int)obj.gameObject.transform.localPosition.y - 50;
				
				// Integer division truncates toward zero. A child placed left of or above the
				// origin cell would land in column or row 0 instead of going negative.
				int tilex = (posX) / 100;
				int tileY = -posY / 100;
				
				ࢀ[tileY, tilex] = new CourtTile(obj);
				ࢀ[tileY, tilex].mTileState= 1;
				
				ࢀ[tileY, tilex].mTileBlock.mIsChessRowBlock = true;
				if(tileY==13 && tilex==1)ࢀ[tileY, tilex].mTileBlock.name="Test";
				
				// Snaps each crate back onto the court's tile spacing, so a slightly misplaced
				// child in the prefab still lines up exactly with its cell.
				ࢀ[tileY, tilex].mTileBlock.transform.localPosition=CTools.getVector3(tilex*Court.mCourtTileWidth,-tileY*Court.mCourtTileHeight,0);
			}
			
			// Runs only after every crate is in the grid, because linking checks neighbouring
			// cells.
			InitBlockLink();
			
			if(ࣈࡇ.IsSlideBlock)
			{
				// Lifts the crate stack by one tile height per crate row. With a grid 20 rows
				// tall, ChestTypeCount rows show above the base position, and the rest stay
				// off-screen to slide in.
				ࣈࡇ.gameObject.transform.localPosition=CTools.getVector3(-232,462-Court.mCourtTileHeight*20+Court.mCourtTileHeight*ࣈࡇ.ChestTypeCount,0);
				
				SetInitBlockVisible();
				dxg=0f;
				dxh=600f;
			}else{
				dub=ࣈࡇ.ChestTypeCount;
				InitBlockPos(dub);
			}
		}
		
		if(ࣈࡇ.IsSteelCrate)
		{
			// Steel crates use a Court.MaxYShow by mMaxX grid indexed [row, column]. The court
			// matrix from getMatrix() is indexed [column, row], so the indices are swapped when
			// copying below.
			dua = new CourtTile[Court.MaxYShow,Court.mMaxX];
			
			BlockTile[] mBlockList =  dvp.GetComponentsInChildren<BlockTile>();
			foreach(BlockTile obj in mBlockList)
			{
				int posX = (int)obj.gameObject.transform.localPosition.x + 50;
				int posY = (int)obj.gameObject.transform.localPosition.y - 50;
				
				int tilex = (posX) / 100;
				int tileY = -posY / 100;
				
				dua[tileY, tilex] = new CourtTile(obj);
				dua[tileY, tilex].mTileState= 1;
			}
			
			for (int i = 0; i < Court.MaxYShow; i++)
			{
				for (int j = 0; j < Court.mMaxX; j++)
				{
					if (dua[i, j] != null)
					{
						// Moves each steel block under the court's parent and resets its scale.
						// The -1500 position leaves it out of view until SetOffset places it at
						// its court cell.
						dua[i, j].mTileBlock.transform.parent = ࠉ;
						dua[i, j].mTileBlock.transform.localScale=CTools.getVector3(1,1,1);
						dua[i, j].mTileBlock.transform.localPosition=CTools.getVector3(0,-1500,0);
						
						
						// Copies state and block into the court cell at column j, row i. This
						// overwrites whatever that cell held before.
						ࢿ.getMatrix()[j,i].mTileState=dua[i, j].mTileState;
						ࢿ.getMatrix()[j,i].mTileBlock =dua[i, j].mTileBlock;
						ࢿ.getMatrix()[j,i].mTileBlock.SetOffset(j,i);
					}
				}
			}
		}
	}
	
	void Button_TaskShow(GameObject go)
	{
		// While the tutorial runs, a press only advances the specific teaching steps listed below
		// and always returns before the task window opens. Any other press just resets the
		// highlighted hint button.
		if(GlobalGameDate.bCanTeach){
		if(GlobalGameDate.mCurGame==3 && GlobalGameDate.mTeachSection==6 && GlobalGameDate.mTeachStep==40){
			GlobalGameDate.mTeachStep=25;
			ClearYushe();
			// Recentres the current piece horizontally at row 8. Assuming a 5-wide piece frame,
			// (mMaxX-5)/2+1 gives column 3 when mMaxX is 10.
			ࢥ.setOffset((Court.mMaxX-5)/2+1,8);
			return;
		}else if(GlobalGameDate.mCurGame==4 && GlobalGameDate.mTeachSection==8 && GlobalGameDate.mTeachStep==80){
			GlobalGameDate.mTeachStep=85;
			ClearYushe();
			ࢥ.setOffset((Court.mMaxX-5)/2+1,8);
			return;
		}else if(GlobalGameDate.mCurGame==3 && GlobalGameDate.mTeachSection==6 && ࣈࡇ.IsSlideTeach && GlobalGameDate.mTeachStep==ࡋ){
			GlobalGameDate.mTeachStep=16;
			dwe.mTipsLabel.gameObject.SetActive(false);
			dwe.RotateUISprite.setPressState1();
			return;
		}else if(GlobalGameDate.mCurGame==3 && GlobalGameDate.mTeachSection==6 && ࣈࡇ.IsSlideTeach && GlobalGameDate.mTeachStep==17){
		}else{
			if(dwe!=null)
			if(dwe.LeftRotateUISprite.mCurState==dwe.LeftRotateUISprite.mPressState){
				dwe.LeftRotateUISprite.setNormalState1();
			}
			return;
		}
		}
		
		if(!CheckUICanPress(go))return;
		// Setting the pause state to 1 and disabling the buttons keeps further input from reaching
		// the board while the task window is open.
		dsk=1;
		ࡆ = true;
		CTools.SetButtonCanOnClick(this.gameObject,false);
		GameObject goTask = mGameGUIControler.ShowGameTask();
		GameTaskControler mGameTaskControler = goTask.GetComponent<GameTaskControler>();
		mGameTaskControler.InitReset(0);
		mGameTaskControler.mGameRunControler=this;
		dva = mGameTaskControler;
	}
	
	void Button_NewChangeMode(GameObject go)
	{
		GlobalGameDate.mSysModState=chuckModleState(go.name);
		// During teaching, the mode button only acts on level 1 mode 35 at the expected step. That
		// path forces mode 0 and lays out the next teaching prompts.
		if(GlobalGameDate.bCanTeach){
			if(GlobalGameDate.mCurGameLevel==1 && GlobalGameDate.mCurGameMode==35){
				if(GlobalGameDate.mTeachStep==ࡋ){
					GlobalGameDate.mTeachStep=20;
					GlobalGameDate.mSysModState=0;
					initModleState(GlobalGameDate.mSysModState);
					ResetButton();
					if(!ࢥ.CheckTileVisible()){
						InitCurrentTile();
					}
					CheckYuShe();
					dwe.SetAnimBgCloseOpen(5);
					dwe.mSpriteRollBack.gameObject.SetActive(true);
					dwe.mSpriteRollBack.setPressState();
					dwe.mSpritePause.gameObject.SetActive(true);
					dwe.mSpritePause.setPressState();
					dwe.LeftRotateUISprite.gameObject.SetActive(false);
					dwe.SetMoveUISprite(1500,CTools.getVector3(0,500,0),CTools.getVector3(0,-500,0),1500);
					GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","35");
				}
			}else{
				if(dwe!=null)
				if(dwe.LeftRotateUISprite.mCurState==dwe.LeftRotateUISprite.mPressState){
					dwe.LeftRotateUISprite.setNormalState1();
				}
			}
			return;
		}
		
		if(!CheckUICanPress(go))return;
		initModleState(GlobalGameDate.mSysModState);
		ResetButton();
		// Settings are saved only outside the tutorial, so the tutorial's forced mode is never
		// persisted.
		if(!GlobalGameDate.bCanTeach)GlobalGameDate.SaveGameSetting();
		ClearYushe();
		// When the state value is nonzero, the old preview is cleared but no new piece is spawned.
		if(ࢸ!=0)return;
		InitCurrentTile();
		ࢥ.SetTileVisible(true);
		CheckYuShe();
	}
	
	void chuckSlideTime()
	{
		// The checks run in this order so that a value of 1 advances only one step per call, to 2.
		// Checking 1 first would carry it straight on to 3.
		if(dxm==2)dxm=3;
		if(dxm==1)dxm=2;
	}
	
	private void SetChangeModeAnim()
	{
		if(GlobalGameDate.mSysModState == 0)
		{
			ࢭ.mStateIndex = 0; 
			ࢭ.setPressState();
		}
		if(GlobalGameDate.mSysModState == 1)
		{
			ࢭ.mStateIndex = 1; 
			ࢭ.setPressState();
		}
		// Mode 2 reuses the animation frame of mode 0.
		if(GlobalGameDate.mSysModState==2){
			Debug.Log(" void SetChangeModeAnim()");
			ࢭ.mStateIndex = 0; 
			ࢭ.setPressState();
		}
	}
	
	void Button_Pause(GameObject gs)
	{
		if(GlobalGameDate.bCanTeach){
			if(GlobalGameDate.mCurGame==3 && GlobalGameDate.mTeachSection==6 && GlobalGameDate.mTeachStep==40){
			GlobalGameDate.mTeachStep=25;
			ClearYushe();
			ࢥ.setOffset((Court.mMaxX-5)/2+1,8);
			return;
			}else if(GlobalGameDate.mCurGame==4 && GlobalGameDate.mTeachSection==8 && GlobalGameDate.mTeachStep==80){
				GlobalGameDate.mTeachStep=85;
				ClearYushe();
				ࢥ.setOffset((Court.mMaxX-5)/2+1,8);
				return;
			}else if(GlobalGameDate.mCurGame==-1 && GlobalGameDate.mTeachStep==120 && GlobalGameDate.mTeachSection==-1){
				dwd=true;
				GlobalGameDate.mTeachStep=121;
				dwe.LeftRotateUISprite.gameObject.SetActive(false);
				dwe.RotateUISprite.setPressState1();
				dwe.mTipsLabel.gameObject.SetActive(false);
				return;
			}else if(GlobalGameDate.mCurGame==-1 && GlobalGameDate.mTeachStep==123 && GlobalGameDate.mTeachSection==-1){
			}else if(GlobalGameDate.mCurGame==-1 && GlobalGameDate.bCanTeach && GlobalGameDate.mTeachSection==-1 && GlobalGameDate.mTeachStep==159){
				GlobalGameDate.mTeachStep=160;
				dwe.LeftRotateUISprite.gameObject.SetActive(false);
				dwe.RotateUISprite.setPressState1();
				dwe.SetTeachDisAppear();
				return;
			}else{
				if(dwe!=null)
				if(dwe.LeftRotateUISprite.mCurState==dwe.LeftRotateUISprite.mPressState){
					dwe.LeftRotateUISprite.setNormalState1();
				}
				return;
			}
		}
		ShowPause();
	}
	
	void ShowPause()
	{
		// The first pause picks a follow-up state: 2 or 3 from the special values, or 1 once the
		// flag is set. Setting the flag makes a second pause from state 0 take state 2. Later
		// pauses only hide the board and reopen the window.
		if(dsk == 0)
		{
			mGameGUIControler.mMusicControler.BGMusicPause();
			CTools.SetButtonCanOnClick(this.gameObject,false);
			if(ࢥ!=null)ࢥ.SetTileVisible(false);
			
			if(drp!=null)drp.gameObject.SetActive(false);
			if(ࠒ!=null)Destroy(ࠒ);
			
			
			ClearYushe();
			if(ࢡࢾ==-2)
			{

				dsk = 2;
			}
			else if(ࢡࢾ!=0)
			{
				dsk = 3;
			}
			else if(ࢆ)
			{
				dsk = 2;
			}
			else
			{
				ࢆ=true;
				dsk = 1;
			}
			
			GameObject go = mGameGUIControler.ShowGamePause();
			GamePauseControler mGamePauseControl = go.GetComponent<GamePauseControler>();
			mGamePauseControl.mGameRunControl = this;
		}else{
			mGameGUIControler.mMusicControler.BGMusicPause();
			CTools.SetButtonCanOnClick(this.gameObject,false);
			if(ࢥ!=null)ࢥ.SetTileVisible(false);
			
			if(drp!=null)drp.gameObject.SetActive(false);
			if(ࠒ!=null)Destroy(ࠒ);
			
			
			ClearYushe();
			
			GameObject go = mGameGUIControler.ShowGamePause();
			GamePauseControler mGamePauseControl = go.GetComponent<GamePauseControler>();
			mGamePauseControl.mGameRunControl = this;
		}
	}
	
	/// <summary>
	/// Tutorial presses only count when the button and the current step match the script exactly. A
	/// matching press advances mTeachStep, performs the move and repositions the hint. Every other
	/// press is swallowed.
	/// </summary>
	void Button_Rotate(GameObject go){
		if(GlobalGameDate.bCanTeach){
			if(GlobalGameDate.mCurGame==1 && GlobalGameDate.mTeachSection==0){
				// Steps 20 to 22 each accept one Left press, so three presses reach step 23. At
				// that point the hint moves to the rotate button.
				if(GlobalGameDate.mTeachStep>=20 && GlobalGameDate.mTeachStep<=22 && go.name=="Left"){
					GlobalGameDate.mTeachStep+=1;
					moveLeft();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					dwe.ClearAnimMove();
					dwe.LeftRotateUISprite.transform.localPosition=CTools.getVector3(-187,-654,0);
					
					if(GlobalGameDate.mTeachStep==23){
						dwe.LeftRotateUISprite.transform.localPosition=CTools.getVector3(180,-654,0);
					}
				}else if(GlobalGameDate.mTeachStep==23 && (go.name=="RightRotate" || go.name=="TouchRightRotate")){
					GlobalGameDate.mTeachStep=24;
					rotate_right();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					dwe.LeftRotateUISprite.transform.localPosition=CTools.getVector3(-187,-654,0);
				}else if(GlobalGameDate.mTeachStep==24 && go.name=="Left"){
					GlobalGameDate.mTeachStep=25;
					moveLeft();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					dwe.LeftRotateUISprite.transform.localPosition=CTools.getVector3(355,-475,0);
				}else if(GlobalGameDate.mTeachStep==25 && go.name=="FastDown"){
					GlobalGameDate.mTeachStep=30;
					fastDrop();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					dwe.LeftRotateUISprite.gameObject.SetActive(false);
					dwd=false;
				}else if(GlobalGameDate.mTeachStep==ࡗ){
					rotate_right();
					GlobalGameDate.mTeachStep=42;
					dwe.LeftRotateUISprite.gameObject.SetActive(false);
					dwe.RotateUISprite.setPressState1();
					dwe.SetAnimPressClose();
				}else{
					if(dwe!=null)
					if(dwe.LeftRotateUISprite.mCurState==dwe.LeftRotateUISprite.mPressState){
						dwe.LeftRotateUISprite.setNormalState1();
					}
				}
				return;
			}else if(GlobalGameDate.mCurGame==2 && GlobalGameDate.mTeachSection==5){
				if(GlobalGameDate.mTeachStep==40)
				{
					rotate_right();
					GlobalGameDate.mTeachStep=45;
					dwe.LeftRotateUISprite.gameObject.SetActive(false);
					dwe.RotateUISprite.setPressState1();
					dwe.SetAnimPressClose();
					return;
				}else if(!(GlobalGameDate.mTeachStep==20 && go.name=="FastDown")){
					if(dwe!=null)
					if(dwe.LeftRotateUISprite.mCurState==dwe.LeftRotateUISprite.mPressState){
						dwe.LeftRotateUISprite.setNormalState1();
					}
				}
				return;
			}else if(GlobalGameDate.mCurGame==3 && GlobalGameDate.mTeachSection==6){
			
				if(GlobalGameDate.mTeachStep>=40 && GlobalGameDate.mTeachStep<=ࡗ && go.name=="Left"){
					GlobalGameDate.mTeachStep+=1;
					moveLeft();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					if(GlobalGameDate.mTeachStep==42){
						dwe.LeftRotateUISprite.transform.localPosition=CTools.getVector3(350,-470,0);
					}
				}
				
				if(GlobalGameDate.mTeachStep==42 && go.name=="FastDown"){
					GlobalGameDate.mTeachStep=45;
					fastDrop();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					dwe.LeftRotateUISprite.gameObject.SetActive(false);
					Destroy(dwe.gameObject);
					dwd=false;
				}else{
					if(dwe!=null)
					if(dwe.LeftRotateUISprite.mCurState==dwe.LeftRotateUISprite.mPressState){
						dwe.LeftRotateUISprite.setNormalState1();
					}
				}
				return;
			}else if(GlobalGameDate.mCurGame==4 && GlobalGameDate.mTeachSection==8){
				if(GlobalGameDate.mTeachStep==30 && go.name=="FastDown")
				{
					fastDrop();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					dwe.LeftRotateUISprite.gameObject.SetActive(false);
					dwd=false;
					GlobalGameDate.mTeachStep=35;
					return;
				}else if(GlobalGameDate.mTeachStep==80){
					GlobalGameDate.mTeachStep=85;
					ClearYushe();
					ࢥ.setOffset((Court.mMaxX-5)/2+1,8);
					return;
				}else{
					if(dwe!=null)
					if(dwe.LeftRotateUISprite.mCurState==dwe.LeftRotateUISprite.mPressState){
						dwe.LeftRotateUISprite.setNormalState1();
					}
				}
			}else if(
				(GlobalGameDate.mCurGame==11 && GlobalGameDate.mTeachSection==85)
				|| (GlobalGameDate.mCurGame==ࡇ && GlobalGameDate.mTeachSection==100)
				|| (GlobalGameDate.mCurGame==18 && GlobalGameDate.mTeachSection==110)
				|| (GlobalGameDate.mCurGame==24 && GlobalGameDate.mTeachSection==130)
				|| (GlobalGameDate.mCurGame==28 && GlobalGameDate.mTeachSection==140)
				|| (GlobalGameDate.mCurGame==33 && GlobalGameDate.mTeachSection==150)
				)
			{
				if(GlobalGameDate.mTeachStep==25 && go.name=="FastDown")
				{
					fastDrop();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					dwd=false;
					dwe.LeftRotateUISprite.gameObject.SetActive(false);
					GlobalGameDate.mTeachStep=30;
					return;
				}else{
					if(dwe!=null)
					if(dwe.LeftRotateUISprite.mCurState==dwe.LeftRotateUISprite.mPressState){
						dwe.LeftRotateUISprite.setNormalState1();
					}
				}
			}
			
			if(!(GlobalGameDate.mCurGame==-1 && (GlobalGameDate.mTeachStep==35 
				|| GlobalGameDate.mTeachStep==40 
				|| GlobalGameDate.mTeachStep==91 
				|| GlobalGameDate.mTeachStep==92
				|| GlobalGameDate.mTeachStep==135
				|| GlobalGameDate.mTeachStep==140) && GlobalGameDate.mTeachSection==-1)){
				if(dwe!=null)
				if(dwe.LeftRotateUISprite.mCurState==dwe.LeftRotateUISprite.mPressState){
					dwe.LeftRotateUISprite.setNormalState1();
				}
			}
			return;
		}
		
		// Normal input is ignored while any of these blocking flags or states is set.
		if(ࢸ != 0 || ࢇࡑ != 0 || GlobalGameDate.bCanTeach ||  ࢆ  || ࢡࢾ>0 || dxo)return;
		
		if(!ࢆ)
		{
			string name =go.name;
			switch(name)
			{
				case "TouchRightRotate":
				case "RightRotate":
					// In the scripted steps 135 and 140 of the free tutorial, only the inputs the
					// script asks for are allowed through.
					if(GlobalGameDate.mCurGame==-1 && (GlobalGameDate.mTeachStep==135 || GlobalGameDate.mTeachStep==140) && GlobalGameDate.mTeachSection==-1){
						return;
					}
					rotate_right();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					break;
				case "LeftRotate":
					if(GlobalGameDate.mCurGame==-1 && (GlobalGameDate.mTeachStep==135 || GlobalGameDate.mTeachStep==140) && GlobalGameDate.mTeachSection==-1){
						return;
					}
					rotate_left();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					break;
				case "Left":
					if(GlobalGameDate.mCurGame==-1 && GlobalGameDate.mTeachStep==140 && GlobalGameDate.mTeachSection==-1){
						return;
					}
					if(GlobalGameDate.mCurGame==-1 && GlobalGameDate.mTeachStep==135 && GlobalGameDate.mTeachSection==-1){
						dwq++;
						// The second Left press at step 135 moves the script to 140 and points the
						// hint at the fast-drop button.
						if(dwq==2){
							GlobalGameDate.mTeachStep=140;
							dwe.mTipsLabel.text="点击快速下落按钮，将方块放入目标位置";
							dwe.LeftRotateUISprite.gameObject.SetActive(true);
							dwe.LeftRotateUISprite.transform.localPosition=CTools.getVector3(359,-657,0);
						}
					}
					moveLeft();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					break;
				case "Right":
					if(GlobalGameDate.mCurGame==-1 && (GlobalGameDate.mTeachStep==135 || GlobalGameDate.mTeachStep==140) && GlobalGameDate.mTeachSection==-1){
						return;
					}
					moveRight();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					break;
				case "Down":
					moveDown();
					dwr=0;
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					break;
				case "FastDown":
					if(GlobalGameDate.mCurGame==-1 && GlobalGameDate.mTeachStep==135 && GlobalGameDate.mTeachSection==-1){
						return;
					}
					if(GlobalGameDate.mCurGame==-1 && GlobalGameDate.mTeachStep==140 && GlobalGameDate.mTeachSection==-1){
						GlobalGameDate.mTeachStep=145;
						dwe.mSpriteHand.gameObject.SetActive(true);
						dwe.LeftRotateUISprite.gameObject.SetActive(true);
						dwe.gameObject.SetActive(false);
						// Turning off teaching here ends the scripted tutorial, and later presses
						// follow the normal path.
						GlobalGameDate.bCanTeach=false;
					}
					dwr=0;
					fastDrop();
					mGameGUIControler.mVibrateControler.SetVibrate(50);
					break;
				default:
					break;
			}
		}
	}
	
	void Button_RotatePress(GameObject go,bool IsPress)
	{
		if(IsPress){
			Button_Rotate(go);
		}
		
		if(GlobalGameDate.bCanTeach){
			if(GlobalGameDate.mCurGame==4 && GlobalGameDate.mTeachSection==8 && GlobalGameDate.mTeachStep==80){
				GlobalGameDate.mTeachStep=85;
				ClearYushe();
				ࢥ.setOffset((Court.mMaxX-5)/2+1,8);
				return;
			}
			return;
		}
		
		if(!CheckUICanPressOnMode(go))return;
		if(!ࢆ)
		{
			string name =go.name;
			switch(name)
			{
				case "Down":
					if(IsPress){
						// Holding a direction sets the repeat mode and a 0.2 s delay before
						// auto-repeat starts. Releasing it clears both. The sprite index must
						// match that button's slot in the array.
						mDelayCount=0.2f;
						dwr =3;
						dql[4].spriteName="GameRun_down2";
					}else{
						mDelayCount=0f;
						dwr =0;
						dql[4].spriteName="GameRun_down1";
					}
					break;
				case "Left":
					if(IsPress){
						mDelayCount=0.2f;
						dwr =1;
						dql[2].spriteName="GameRun_left2";
					}else{
						mDelayCount=0f;
						dwr =0;
						dql[2].spriteName="GameRun_left1";
					}
					break;
				case "Right":
					if(IsPress){
						mDelayCount=0.2f;
						dwr =2;
						dql[3].spriteName="GameRun_right2";
					}else{
						mDelayCount=0f;
						dwr =0;
						dql[3].spriteName="GameRun_right1";
					}
					break;
				case "TouchRightRotate":
				case "RightRotate":
					if(IsPress){
						dql[0].spriteName="GameRun_rotate2";
					}else{
						dql[0].spriteName="GameRun_rotate1";
					}
					break;
				case "FastDown":
					if(IsPress){
						dql[5].spriteName="GameRun_fastdown2";
					}else{
						dql[5].spriteName="GameRun_fastdown1";
					}
					break;
				default:
					mDelayCount=0.2f;
					dwr=0;
					break;
			}
		}
	}
	
	void ResetRotateButton(){
		for(int i=0;i<dql.Length;i++){
			// Restores every button to its "1" (released) sprite. mButtonSpriteNames must be
			// index-aligned with the button array.
			dql[i].spriteName=mButtonSpriteNames[i]+"1";
		}
	}
	
	public void GetMoneyGoodsOK()
	{
		// Counts down one landed coin. The tutorial step advances only when the last one arrives.
		ࣉࢄ--;
		if(ࣉࢄ==0){
			if((GlobalGameDate.mCurGame==13 && GlobalGameDate.mTeachSection==95)
				|| (GlobalGameDate.mCurGame==12 && GlobalGameDate.mTeachSection==105)
				|| (GlobalGameDate.mCurGame==8 && GlobalGameDate.mTeachSection==120)
				|| (GlobalGameDate.mCurGame==6 && GlobalGameDate.mTeachSection==135)
				)
				if(GlobalGameDate.mTeachStep==20){
					GlobalGameDate.mTeachStep=25;
				}
		}
	}
	public void GetMoneyGoods(int index,int timessteel)
	{
		ࢆ=false;
		
		dqw[index].mNumber=(int)GlobalGameDate.mSpriteUser[index];
		dqw[index].Init();
		// Sets the counter of coins still in flight. GetMoneyGoodsOK lowers it once per arrival.
		ࣉࢄ= timessteel;
		for(int i=0;i<timessteel;i++){
			GameObject go = CreatObj(dwo.GetObj(ࢄࢸ[ࡾ]),0,0,1100,mGameGUIControler.WindowRoot);
			go.transform.localScale=CTools.getVector3(0.5f,0.5f,1);
			UIAnimationLockButton aua =go.GetComponent<UIAnimationLockButton>();
			aua.mStateIndex=index+2;
			aua.setNormalState();
			MoveObject mo=go.GetComponent<MoveObject>();
			mo.mTransPos=dqx[index].gameObject.transform;
			// Each coin flies to 40 units above its counter, at the UI depth 1100.
			mo.SetVector(CTools.getVector3(dqx[index].gameObject.transform.position.x,dqx[index].gameObject.transform.position.y+40,1100));
			mo.Direct=-1;
			mo.More=false;
			dws.Add(mo);			
		}
	}
	
	public void UpdateFlyObjList()
	{
		// Releases one queued coin every 0.2 s, so a batch of n coins takes about 0.2·(n-1) s to
		// launch. The timer is reset when the queue is empty.
		if(dws.Count>0){
			if(ࢅࡍ<=0){
				ࢅࡍ=0.2f;
				dws[0].More=true;
				dws.Remove(dws[0]);
			}
			ࢅࡍ-=Time.deltaTime;
		}else{
			ࢅࡍ=0;
		}
	}
	
	void ClickSpriteDropLine(){
		dwt="BP00000007";
		OpenBuyGoods(dwt);
	}
	void ClickSpriteSquare(){
		dwt="BP00000008";
		OpenBuyGoods(dwt);
	}
	void ClickSpriteThunder(){
		dwt="BP00000009";
		OpenBuyGoods(dwt);
	}
	void ClickSpriteFullScren(){
		dwt="BP00000010";
		OpenBuyGoods(dwt);
	}
}
