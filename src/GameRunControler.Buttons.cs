/*
 * Sets up a round's level and handles the in-round buttons. InitGameManager instantiates the level
 * prefab and its GameManager. InitGameBlock then maps that prefab's BlockTile children into crate
 * and steel grids and hands them to the court. Each button handler first checks GlobalGameDate.ࢇ:
 * while it is set, a press only moves GlobalGameDate.enx along scripted steps keyed by eor and
 * eny, and otherwise the press acts only if CheckUICanPress allows it. The task panel, the pause
 * panel and purchases set dsk and ࢆ, which the press checks test, and MiPayOK or MiPayFail clear
 * them again. Bought items fly to their counters through a queue that UpdateFlyObjList releases
 * one entry at a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GameRunControler : MonoBehaviour
{
	/// <summary>
	/// Supplies the GUI parent, the panels, the music and the pay controller used throughout these
	/// handlers.
	/// </summary>
	public GameGUIControler mGameGUIControler;
	/// <summary>
	/// Set to 0.2 while a side key is held and to 0 on release or when the layout is reset.
	/// </summary>
	private float mDelayCount;
	
	void GameRunShowScoreAnimOver()
	{
		// Copies the GameManager flag before SetReset, so the reset sees this round's value.
		dqz.Is_Have_gp = gameManager.isCrazyModel;	
		dqz.SetReset();
		// eos 0 activates every entry of ࢡ, and eos 1 activates only the last two. Any other value
		// activates none here.
		if(GlobalGameDate.eos==0){
			for(int i=0;i<ࢡ.Length;i++){
				ࢡ[i].SetActive(true);
			}
		}else if(GlobalGameDate.eos==1){
			for(int i=ࢡ.Length-2;i<ࢡ.Length;i++){
				ࢡ[i].SetActive(true);
			}
		}
		// Independent of eos, so game type 1 also activates ࢡ[3].
		if(GlobalGameDate.mCurGameType==1){
			ࢡ[3].SetActive(true);
		}
		// Activates the dqv entry whose 1-based position equals (int)GlobalGameDate.ࡼ. For
		// example, a value of 2 activates dqv[1], and 0 or an out-of-range value activates
		// nothing.
		for(int i=0;i<dqv.Length;i++){
			if((int)GlobalGameDate.ࡼ==i+1){
				dqv[i].gameObject.SetActive(true);
			}
		}
	}
	
	public void InitSize()
	{
		// Clicks are re-enabled only after showOver is set. Before that the call does nothing.
		if(!showOver)return;
		CTools.SetButtonCanOnClick(this.gameObject,true);
	}
	
	private void InitGameManager()
	{
		// For eos 1 to 3 the level prefab goes under the GUI parent at z 1100. If
		// GameTeachData.eey is 1 it is the teach prefab; otherwise it is effectNames[34+eos-1], so
		// eos 1, 2 and 3 pick entries 34, 35 and 36.
		if(GlobalGameDate.eos==1 || GlobalGameDate.eos==2 || GlobalGameDate.eos==3){
			if(GameTeachData.eey==1){
				GameObject obj= (GameObject)(UnityEngine.Object.Instantiate(resourcesManager.GetObj("Level/", "InitLevelFlashTeach")));
				obj.transform.parent = mGameGUIControler.GUIParent;
				obj.transform.localPosition = CTools.getVector3(5000, 0, 1100);
				gameManager = obj.GetComponent<GameManager>();
			}else{
				GameObject obj= (GameObject)(UnityEngine.Object.Instantiate(resourcesManager.GetObj("Level/", effectNames[34+GlobalGameDate.eos-1])));
				obj.transform.parent = mGameGUIControler.GUIParent;
				obj.transform.localPosition = CTools.getVector3(5000, 0, 1100);
				gameManager = obj.GetComponent<GameManager>();
			}
		}else{
			// Other modes load "InitLevel" followed by the eor number, so eor 7 loads
			// "InitLevel7", placed under mLevelRoot.
			GameObject obj= (GameObject)(UnityEngine.Object.Instantiate(resourcesManager.GetObj("Level/", "InitLevel"+GlobalGameDate.eor)));
			obj.transform.parent = mLevelRoot.gameObject.transform;
			obj.transform.localPosition = CTools.getVector3(5000, 0, 0);
			gameManager = obj.GetComponent<GameManager>();
			
			// The steel layer is a second prefab with the same eor suffix. InitGameBlock reads
			// mSteelLayerObj, so this method must run before it.
			if(gameManager.IsSteelCrate){
				mSteelLayerObj=(GameObject)(UnityEngine.Object.Instantiate(resourcesManager.GetObj("Level/","InitSteel"+GlobalGameDate.eor)));
				mSteelLayerObj.transform.parent = mLevelRoot.gameObject.transform;
				mSteelLayerObj.transform.localPosition = CTools.getVector3(5000,0,0);
			}
		}
	}
	
	private void InitGameBlock()
	{
		// The crate grid has ChestTypeCount rows and Court.mMaxX columns and is indexed [row,
		// column].
		if(gameManager.IsChestBlockState)
		{
			mTiles = new CourtTile[gameManager.ChestTypeCount,Court.mMaxX];
			
			BlockTile[] mBlockList =  gameManager.gameObject.GetComponentsInChildren<BlockTile>();
			foreach(BlockTile obj in mBlockList)
			{
				// Converts a block's local position into a grid cell by shifting half a cell and
				// dividing by 100. For example, x 250 gives (300)/100 = column 3, and y -350 gives
				// -(-400)/100 = row 4.
				int posX = (int)obj.gameObject.transform.localPosition.x + 50;
				int posY = (int)obj.gameObject.transform.localPosition.y - 50;
				
				int tilex = (posX) / 100;
				int tileY = -posY / 100;
				
				mTiles[tileY, tilex] = new CourtTile(obj);
				mTiles[tileY, tilex].mTileState= 1;
				
				mTiles[tileY, tilex].mBlock.mIsChessRowBlock = true;
				if(tileY==13 && tilex==1)mTiles[tileY, tilex].mBlock.name="Test";
				
				// Re-places the block on the court's own spacing: tilex columns of Court.ࣉ across
				// and tileY rows of Court.bnn down.
				mTiles[tileY, tilex].mBlock.transform.localPosition=CTools.getVector3(tilex*Court.ࣉ,-tileY*Court.bnn,0);
			}
			
			// Links are built only after every crate cell is filled, so each link sees its
			// neighbours.
			InitBlockLink();
			
			if(gameManager.IsSlideBlock)
			{
				// Puts row 0 of the stack ChestTypeCount rows of Court.bnn above 462-Court.bnn*20,
				// the line that SetInitBlockVisible treats as the court bottom. The stack then
				// starts rising at 600 units a second from distance 0.
				gameManager.gameObject.transform.localPosition=CTools.getVector3(-232,462-Court.bnn*20+Court.bnn*gameManager.ChestTypeCount,0);
				
				SetInitBlockVisible();
				mCrateSlideDistance=0f;
				mCrateSlideSpeed=600f;
			}else{
				// A stack that does not slide is handed to the court at once with all
				// ChestTypeCount rows.
				dub=gameManager.ChestTypeCount;
				InitBlockPos(dub);
			}
		}
		
		if(gameManager.IsSteelCrate)
		{
			// Steel crates use a Court.COURT_HEIGHT by mMaxX grid indexed [row, column]. The court
			// matrix from getMatrix() is indexed [column, row], so the indices are swapped when
			// copying below.
			mSteelTiles = new CourtTile[Court.COURT_HEIGHT,Court.mMaxX];
			
			BlockTile[] mBlockList =  mSteelLayerObj.GetComponentsInChildren<BlockTile>();
			foreach(BlockTile obj in mBlockList)
			{
				// Uses the same cell mapping as the crates above.
				int posX = (int)obj.gameObject.transform.localPosition.x + 50;
				int posY = (int)obj.gameObject.transform.localPosition.y - 50;
				
				int tilex = (posX) / 100;
				int tileY = -posY / 100;
				
				mSteelTiles[tileY, tilex] = new CourtTile(obj);
				mSteelTiles[tileY, tilex].mTileState= 1;
			}
			
			for (int i = 0; i < Court.COURT_HEIGHT; i++)
			{
				for (int j = 0; j < Court.mMaxX; j++)
				{
					if (mSteelTiles[i, j] != null)
					{
						// Moves each steel block onto the main UI layer at unit scale, parked at y
						// -1500 until the court uses it.
						mSteelTiles[i, j].mBlock.transform.parent = mMainUILayerObj;
						mSteelTiles[i, j].mBlock.transform.localScale=CTools.getVector3(1,1,1);
						mSteelTiles[i, j].mBlock.transform.localPosition=CTools.getVector3(0,-1500,0);
						
						
						court.getMatrix()[j,i].mTileState=mSteelTiles[i, j].mTileState;
						court.getMatrix()[j,i].mBlock =mSteelTiles[i, j].mBlock;
						// SetOffset takes column then row, matching the court's [column, row]
						// indexing.
						court.getMatrix()[j,i].mBlock.SetOffset(j,i);
					}
				}
			}
		}
	}
	
	void Button_TaskShow(GameObject go)
	{
		// While GlobalGameDate.ࢇ is set, this button never opens the goals panel. Matching eor,
		// eny and enx values only advance enx and return. Any other combination returns the
		// pointer sprite dwe.mp to its normal state. The one exception is enx 17 with eor 3 and
		// eny 6 and the ࡵ flag set, which falls through to the normal opening below.
		if(GlobalGameDate.ࢇ){
		if(GlobalGameDate.eor==3 && GlobalGameDate.eny==6 && GlobalGameDate.enx==40){
			GlobalGameDate.enx=25;
			ClearYushe();
			// Moves the current tile back to column (mMaxX-5)/2+1, row 8. For example, with mMaxX
			// 10 that is column 3.
			mCurTile.setOffset((Court.mMaxX-5)/2+1,8);
			return;
		}else if(GlobalGameDate.eor==4 && GlobalGameDate.eny==8 && GlobalGameDate.enx==80){
			GlobalGameDate.enx=85;
			ClearYushe();
			mCurTile.setOffset((Court.mMaxX-5)/2+1,8);
			return;
		}else if(GlobalGameDate.eor==3 && GlobalGameDate.eny==6 && gameManager.ࡵ && GlobalGameDate.enx==ࡋ){
			GlobalGameDate.enx=16;
			dwe.showLabel.gameObject.SetActive(false);
			dwe.bgText0.setPressState1();
			return;
		}else if(GlobalGameDate.eor==3 && GlobalGameDate.eny==6 && gameManager.ࡵ && GlobalGameDate.enx==17){
		}else{
			if(dwe!=null)
			if(dwe.mp.mCurState==dwe.mp.mPressState){
				dwe.mp.setNormalState1();
			}
			return;
		}
		}
		
		// Only a round that built its goals panel (a level or a contest) has one to show; a flash
		// round has none, and its button leaves the round running.
		if(dva==null)return;
		if(!CheckUICanPress(go))return;
		// dsk and ࢆ are set and the controller's clicks are disabled, so board presses stop until
		// the panel gives control back.
		dsk=1;
		ࢆ = true;
		CTools.SetButtonCanOnClick(this.gameObject,false);
		GameObject goTask = mGameGUIControler.ShowGameTask();
		GameTaskControler mGameTaskControler = goTask.GetComponent<GameTaskControler>();
		mGameTaskControler.InitReset(0);
		mGameTaskControler.mGameRun=this;
		// Keeps the new panel in dva, so the null check above passes on later presses.
		dva = mGameTaskControler;
	}
	
	void Button_NewChangeMode(GameObject go)
	{
		// The new mode is stored before any check, so a press rejected below still leaves it in
		// GlobalGameDate.ࢪ.
		GlobalGameDate.ࢪ=chuckModleState(go.name);
		if(GlobalGameDate.ࢇ){
			// In the ࢇ state, only step 35 of eos 1 with enx equal to ࡋ changes anything. It
			// forces mode 0, re-lays the buttons, recreates the tile if it is hidden, advances enx
			// to 20 and logs the step event.
			if(GlobalGameDate.eos==1 && GlobalGameDate.ࡔ==35){
				if(GlobalGameDate.enx==ࡋ){
					GlobalGameDate.enx=20;
					GlobalGameDate.ࢪ=0;
					initModleState(GlobalGameDate.ࢪ);
					ResetButton();
					if(!mCurTile.CheckTileVisible()){
						InitCurrentTile();
					}
					CheckYuShe();
					dwe.SetAnimBgCloseOpen(5);
					dwe.btnClose.gameObject.SetActive(true);
					dwe.btnClose.setPressState();
					dwe.bgText1.gameObject.SetActive(true);
					dwe.bgText1.setPressState();
					dwe.mp.gameObject.SetActive(false);
					dwe.SetMoveUISprite(1500,CTools.getVector3(0,500,0),CTools.getVector3(0,-500,0),1500);
					GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","35");
				}
			}else{
				if(dwe!=null)
				if(dwe.mp.mCurState==dwe.mp.mPressState){
					dwe.mp.setNormalState1();
				}
			}
			return;
		}
		
		if(!CheckUICanPress(go))return;
		initModleState(GlobalGameDate.ࢪ);
		ResetButton();
		if(!GlobalGameDate.ࢇ)GlobalGameDate.SaveGameSetting();
		ClearYushe();
		// When ࢸ is nonzero the layout and save still happen, but the current tile is not
		// recreated.
		if(ࢸ!=0)return;
		InitCurrentTile();
		mCurTile.SetTileVisible(true);
		CheckYuShe();
	}
	
	void chuckSlideTime()
	{
		// The order matters: 2 is tested before 1 is raised, so each call advances dxm by at most
		// one step (1 to 2, or 2 to 3).
		if(dxm==2)dxm=3;
		if(dxm==1)dxm=2;
	}
	
	private void SetChangeModeAnim()
	{
		// Modes 0 and 2 both use showType 0 and mode 1 uses showType 1. Any other value leaves ࢭ
		// unchanged.
		if(GlobalGameDate.ࢪ == 0)
		{
			ࢭ.showType = 0; 
			ࢭ.setPressState();
		}
		if(GlobalGameDate.ࢪ == 1)
		{
			ࢭ.showType = 1; 
			ࢭ.setPressState();
		}
		if(GlobalGameDate.ࢪ==2){
			Debug.Log(" void SetChangeModeAnim()");
			ࢭ.showType = 0; 
			ࢭ.setPressState();
		}
	}
	
	void Button_Pause(GameObject gs)
	{
		// The same scripted gate as the goals button. Pause opens only for enx 123 with eor and
		// eny -1, which falls through to ShowPause. Every other ࢇ case either advances enx or
		// returns after returning dwe.mp to its normal state.
		if(GlobalGameDate.ࢇ){
			if(GlobalGameDate.eor==3 && GlobalGameDate.eny==6 && GlobalGameDate.enx==40){
			GlobalGameDate.enx=25;
			ClearYushe();
			mCurTile.setOffset((Court.mMaxX-5)/2+1,8);
			return;
			}else if(GlobalGameDate.eor==4 && GlobalGameDate.eny==8 && GlobalGameDate.enx==80){
				GlobalGameDate.enx=85;
				ClearYushe();
				mCurTile.setOffset((Court.mMaxX-5)/2+1,8);
				return;
			}else if(GlobalGameDate.eor==-1 && GlobalGameDate.enx==120 && GlobalGameDate.eny==-1){
				dwd=true;
				GlobalGameDate.enx=121;
				dwe.mp.gameObject.SetActive(false);
				dwe.bgText0.setPressState1();
				dwe.showLabel.gameObject.SetActive(false);
				return;
			}else if(GlobalGameDate.eor==-1 && GlobalGameDate.enx==123 && GlobalGameDate.eny==-1){
			}else if(GlobalGameDate.eor==-1 && GlobalGameDate.ࢇ && GlobalGameDate.eny==-1 && GlobalGameDate.enx==159){
				GlobalGameDate.enx=160;
				dwe.mp.gameObject.SetActive(false);
				dwe.bgText0.setPressState1();
				dwe.SetTeachDisAppear();
				return;
			}else{
				if(dwe!=null)
				if(dwe.mp.mCurState==dwe.mp.mPressState){
					dwe.mp.setNormalState1();
				}
				return;
			}
		}
		ShowPause();
	}
	
	void ShowPause()
	{
		// Only a first pause chooses dsk: 2 when ࢡࢾ is -2, 3 for any other nonzero ࢡࢾ, 2 when ࢆ is
		// already set, and otherwise 1 with ࢆ set. For example, ࢡࢾ 0 with ࢆ false gives dsk 1.
		if(dsk == 0)
		{
			mGameGUIControler.mGameMusicAudioContronler.BGMusicPause();
			CTools.SetButtonCanOnClick(this.gameObject,false);
			if(mCurTile!=null)mCurTile.SetTileVisible(false);
			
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
			mGamePauseControl.mGameRunControler = this;
		}else{
			mGameGUIControler.mGameMusicAudioContronler.BGMusicPause();
			CTools.SetButtonCanOnClick(this.gameObject,false);
			if(mCurTile!=null)mCurTile.SetTileVisible(false);
			
			if(drp!=null)drp.gameObject.SetActive(false);
			if(ࠒ!=null)Destroy(ࠒ);
			
			
			ClearYushe();
			
			GameObject go = mGameGUIControler.ShowGamePause();
			GamePauseControler mGamePauseControl = go.GetComponent<GamePauseControler>();
			mGamePauseControl.mGameRunControler = this;
		}
	}
	
	void Button_Rotate(GameObject go){
		// While ࢇ is set, each eor and eny pair accepts only the next expected button and advances
		// enx on it. For eor 1 and eny 0, three Left presses take enx from 20 to 23, RightRotate
		// then gives 24, Left gives 25, and FastDown gives 30. Every path in this block ends in a
		// return.
		if(GlobalGameDate.ࢇ){
			if(GlobalGameDate.eor==1 && GlobalGameDate.eny==0){
				if(GlobalGameDate.enx>=20 && GlobalGameDate.enx<=22 && go.name=="Left"){
					GlobalGameDate.enx+=1;
					moveLeft();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					dwe.ClearAnimMove();
					dwe.mp.transform.localPosition=CTools.getVector3(-187,-654,0);
					
					if(GlobalGameDate.enx==23){
						dwe.mp.transform.localPosition=CTools.getVector3(180,-654,0);
					}
				}else if(GlobalGameDate.enx==23 && (go.name=="RightRotate" || go.name=="TouchRightRotate")){
					GlobalGameDate.enx=24;
					rotate_right();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					dwe.mp.transform.localPosition=CTools.getVector3(-187,-654,0);
				}else if(GlobalGameDate.enx==24 && go.name=="Left"){
					GlobalGameDate.enx=25;
					moveLeft();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					dwe.mp.transform.localPosition=CTools.getVector3(355,-475,0);
				}else if(GlobalGameDate.enx==25 && go.name=="FastDown"){
					GlobalGameDate.enx=30;
					fastDrop();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					dwe.mp.gameObject.SetActive(false);
					dwd=false;
				}else if(GlobalGameDate.enx==ࡗ){
					rotate_right();
					GlobalGameDate.enx=42;
					dwe.mp.gameObject.SetActive(false);
					dwe.bgText0.setPressState1();
					dwe.SetAnimPressClose();
				}else{
					if(dwe!=null)
					if(dwe.mp.mCurState==dwe.mp.mPressState){
						dwe.mp.setNormalState1();
					}
				}
				return;
			}else if(GlobalGameDate.eor==2 && GlobalGameDate.eny==5){
				if(GlobalGameDate.enx==40)
				{
					rotate_right();
					GlobalGameDate.enx=45;
					dwe.mp.gameObject.SetActive(false);
					dwe.bgText0.setPressState1();
					dwe.SetAnimPressClose();
					return;
				}else if(!(GlobalGameDate.enx==20 && go.name=="FastDown")){
					if(dwe!=null)
					if(dwe.mp.mCurState==dwe.mp.mPressState){
						dwe.mp.setNormalState1();
					}
				}
				return;
			}else if(GlobalGameDate.eor==3 && GlobalGameDate.eny==6){
			
				// Left is accepted while enx runs from 40 up to ࡗ. Once enx reaches 42, FastDown
				// drops the tile and destroys dwe.
				if(GlobalGameDate.enx>=40 && GlobalGameDate.enx<=ࡗ && go.name=="Left"){
					GlobalGameDate.enx+=1;
					moveLeft();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					if(GlobalGameDate.enx==42){
						dwe.mp.transform.localPosition=CTools.getVector3(350,-470,0);
					}
				}
				
				if(GlobalGameDate.enx==42 && go.name=="FastDown"){
					GlobalGameDate.enx=45;
					fastDrop();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					dwe.mp.gameObject.SetActive(false);
					Destroy(dwe.gameObject);
					dwd=false;
				}else{
					if(dwe!=null)
					if(dwe.mp.mCurState==dwe.mp.mPressState){
						dwe.mp.setNormalState1();
					}
				}
				return;
			}else if(GlobalGameDate.eor==4 && GlobalGameDate.eny==8){
				if(GlobalGameDate.enx==30 && go.name=="FastDown")
				{
					fastDrop();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					dwe.mp.gameObject.SetActive(false);
					dwd=false;
					GlobalGameDate.enx=35;
					return;
				}else if(GlobalGameDate.enx==80){
					GlobalGameDate.enx=85;
					ClearYushe();
					mCurTile.setOffset((Court.mMaxX-5)/2+1,8);
					return;
				}else{
					if(dwe!=null)
					if(dwe.mp.mCurState==dwe.mp.mPressState){
						dwe.mp.setNormalState1();
					}
				}
			}else if(
				(GlobalGameDate.eor==11 && GlobalGameDate.eny==85)
				|| (GlobalGameDate.eor==ࡇ && GlobalGameDate.eny==100)
				|| (GlobalGameDate.eor==18 && GlobalGameDate.eny==110)
				|| (GlobalGameDate.eor==24 && GlobalGameDate.eny==130)
				|| (GlobalGameDate.eor==28 && GlobalGameDate.eny==140)
				|| (GlobalGameDate.eor==33 && GlobalGameDate.eny==150)
				)
			{
				if(GlobalGameDate.enx==25 && go.name=="FastDown")
				{
					fastDrop();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					dwd=false;
					dwe.mp.gameObject.SetActive(false);
					GlobalGameDate.enx=30;
					return;
				}else{
					if(dwe!=null)
					if(dwe.mp.mCurState==dwe.mp.mPressState){
						dwe.mp.setNormalState1();
					}
				}
			}
			
			// Reached by the eor 4 and listed level cases that did not return. The pointer is
			// reset unless eor and eny are -1 and enx is one of the listed steps.
			if(!(GlobalGameDate.eor==-1 && (GlobalGameDate.enx==35 
				|| GlobalGameDate.enx==40 
				|| GlobalGameDate.enx==91 
				|| GlobalGameDate.enx==92
				|| GlobalGameDate.enx==135
				|| GlobalGameDate.enx==140) && GlobalGameDate.eny==-1)){
				if(dwe!=null)
				if(dwe.mp.mCurState==dwe.mp.mPressState){
					dwe.mp.setNormalState1();
				}
			}
			return;
		}
		
		// Movement is ignored while any of ࢸ, ࢇࡑ, ࢆ or dxo is set, or while ࢡࢾ is above 0.
		if(ࢸ != 0 || ࢇࡑ != 0 || GlobalGameDate.ࢇ ||  ࢆ  || ࢡࢾ>0 || dxo)return;
		
		if(!ࢆ)
		{
			string name =go.name;
			switch(name)
			{
				case "TouchRightRotate":
				case "RightRotate":
					if(GlobalGameDate.eor==-1 && (GlobalGameDate.enx==135 || GlobalGameDate.enx==140) && GlobalGameDate.eny==-1){
						return;
					}
					rotate_right();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					break;
				case "LeftRotate":
					if(GlobalGameDate.eor==-1 && (GlobalGameDate.enx==135 || GlobalGameDate.enx==140) && GlobalGameDate.eny==-1){
						return;
					}
					rotate_left();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					break;
				case "Left":
					if(GlobalGameDate.eor==-1 && GlobalGameDate.enx==140 && GlobalGameDate.eny==-1){
						return;
					}
					// At step 135 the second Left press moves enx to 140, shows the drop hint and
					// moves the pointer. dwq must equal 2 exactly, so later presses do not repeat
					// this.
					if(GlobalGameDate.eor==-1 && GlobalGameDate.enx==135 && GlobalGameDate.eny==-1){
						dwq++;
						if(dwq==2){
							GlobalGameDate.enx=140;
							dwe.showLabel.text="点击快速下落按钮，将方块放入目标位置";
							dwe.mp.gameObject.SetActive(true);
							dwe.mp.transform.localPosition=CTools.getVector3(359,-657,0);
						}
					}
					moveLeft();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					break;
				case "Right":
					if(GlobalGameDate.eor==-1 && (GlobalGameDate.enx==135 || GlobalGameDate.enx==140) && GlobalGameDate.eny==-1){
						return;
					}
					moveRight();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					break;
				case "Down":
					moveDown();
					dwr=0;
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					break;
				case "FastDown":
					if(GlobalGameDate.eor==-1 && GlobalGameDate.enx==135 && GlobalGameDate.eny==-1){
						return;
					}
					// FastDown at step 140 advances enx to 145 and clears GlobalGameDate.ࢇ, so
					// later presses take the normal path.
					if(GlobalGameDate.eor==-1 && GlobalGameDate.enx==140 && GlobalGameDate.eny==-1){
						GlobalGameDate.enx=145;
						dwe.mSpriteHand.gameObject.SetActive(true);
						dwe.mp.gameObject.SetActive(true);
						dwe.gameObject.SetActive(false);
						GlobalGameDate.ࢇ=false;
					}
					dwr=0;
					fastDrop();
					mGameGUIControler.mMiPayControler.SetVibrate(50);
					break;
				default:
					break;
			}
		}
	}
	
	void Button_RotatePress(GameObject go,bool IsPress)
	{
		// A press first acts once through Button_Rotate. The code below only tracks the held state
		// and swaps the button sprites.
		if(IsPress){
			Button_Rotate(go);
		}
		
		if(GlobalGameDate.ࢇ){
			if(GlobalGameDate.eor==4 && GlobalGameDate.eny==8 && GlobalGameDate.enx==80){
				GlobalGameDate.enx=85;
				ClearYushe();
				mCurTile.setOffset((Court.mMaxX-5)/2+1,8);
				return;
			}
			return;
		}
		
		if(!CheckUICanPressOnMode(go))return;
		// dwr records the held direction (1 left, 2 right, 3 down) and returns to 0 on release.
		// Sprites use suffix 2 while pressed and suffix 1 when released.
		if(!ࢆ)
		{
			string name =go.name;
			switch(name)
			{
				case "Down":
					if(IsPress){
						mDelayCount=0.2f;
						dwr =3;
						SideButtonSprites[4].spriteName="GameRun_down2";
					}else{
						mDelayCount=0f;
						dwr =0;
						SideButtonSprites[4].spriteName="GameRun_down1";
					}
					break;
				case "Left":
					if(IsPress){
						mDelayCount=0.2f;
						dwr =1;
						SideButtonSprites[2].spriteName="GameRun_left2";
					}else{
						mDelayCount=0f;
						dwr =0;
						SideButtonSprites[2].spriteName="GameRun_left1";
					}
					break;
				case "Right":
					if(IsPress){
						mDelayCount=0.2f;
						dwr =2;
						SideButtonSprites[3].spriteName="GameRun_right2";
					}else{
						mDelayCount=0f;
						dwr =0;
						SideButtonSprites[3].spriteName="GameRun_right1";
					}
					break;
				case "TouchRightRotate":
				case "RightRotate":
					if(IsPress){
						SideButtonSprites[0].spriteName="GameRun_rotate2";
					}else{
						SideButtonSprites[0].spriteName="GameRun_rotate1";
					}
					break;
				case "FastDown":
					if(IsPress){
						SideButtonSprites[5].spriteName="GameRun_fastdown2";
					}else{
						SideButtonSprites[5].spriteName="GameRun_fastdown1";
					}
					break;
				default:
					// Unlisted buttons set the delay and clear dwr on both press and release.
					mDelayCount=0.2f;
					dwr=0;
					break;
			}
		}
	}
	
	void ResetRotateButton(){
		for(int i=0;i<SideButtonSprites.Length;i++){
			// Resets every side button to its released "1" sprite. buttonSpriteNames must be at
			// least as long as SideButtonSprites.
			SideButtonSprites[i].spriteName=buttonSpriteNames[i]+"1";
		}
	}
	
	public void GetMoneyGoodsOK()
	{
		// Each call counts down one arrival. The last one can advance enx from 20 to 25 for the
		// listed eor and eny pairs; the inner if belongs to the pair test.
		mFlyingGoodsCount--;
		if(mFlyingGoodsCount==0){
			if((GlobalGameDate.eor==13 && GlobalGameDate.eny==95)
				|| (GlobalGameDate.eor==12 && GlobalGameDate.eny==105)
				|| (GlobalGameDate.eor==8 && GlobalGameDate.eny==120)
				|| (GlobalGameDate.eor==6 && GlobalGameDate.eny==135)
				)
				if(GlobalGameDate.enx==20){
					GlobalGameDate.enx=25;
				}
		}
	}
	public void GetMoneyGoods(int index,int timessteel)
	{
		// Clears ࢆ and refreshes the counter for slot index before the coins fly.
		ࢆ=false;
		
		NumberValues[index].lenghtNum=(int)GlobalGameDate.miPlayerGoodNum[index];
		NumberValues[index].Init();
		// The counter starts at the number of objects launched, and GetMoneyGoodsOK counts it
		// down.
		mFlyingGoodsCount= timessteel;
		for(int i=0;i<timessteel;i++){
			GameObject go = CreatObj(resourcesManager.GetObj(effectNames[ࡾ]),0,0,1100,mGameGUIControler.GUIParent);
			go.transform.localScale=CTools.getVector3(0.5f,0.5f,1);
			UIAnimationLockButton aua =go.GetComponent<UIAnimationLockButton>();
			// Slot 0 uses showType 2, slot 1 uses 3, and so on. Each object aims 40 units above
			// its ImageOrder icon and waits in the queue without moving.
			aua.showType=index+2;
			aua.setNormalState();
			MoveObject mo=go.GetComponent<MoveObject>();
			mo.MoveDestinationGo=ImageOrder[index].gameObject.transform;
			mo.SetVector(CTools.getVector3(ImageOrder[index].gameObject.transform.position.x,ImageOrder[index].gameObject.transform.position.y+40,1100));
			mo.Direct=-1;
			mo.ObjectMovebool=false;
			mFlyObjQueue.Add(mo);			
		}
	}
	
	public void UpdateFlyObjList()
	{
		// Releases the head of the queue whenever the timer is at or below 0, then restarts it at
		// 0.2. For example, three queued objects start at about 0, 0.2 and 0.4 seconds. An empty
		// queue zeroes the timer, so the next batch starts at once.
		if(mFlyObjQueue.Count>0){
			if(ࢅࡍ<=0){
				ࢅࡍ=0.2f;
				mFlyObjQueue[0].ObjectMovebool=true;
				mFlyObjQueue.Remove(mFlyObjQueue[0]);
			}
			ࢅࡍ-=Time.deltaTime;
		}else{
			ࢅࡍ=0;
		}
	}
	
	void ClickSpriteDropLine(){
		// dwt must hold the id until the payment answers, because MiPayOK reads the slot from it.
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
	
	/// <summary>
	/// Lays the buttons out again for the control mode now in GlobalGameDate.ࢪ, as InitStart does
	/// at the start of a round: the side keys and their panel only in mode 1, the menu only in mode
	/// 0. Modes 2 and 3 of eos always keep the keys.
	/// </summary>
	void ResetButton()
	{
		// Modes 2 and 3 of eos force the keys on whatever the value of ࢪ.
		bool keys = GlobalGameDate.ࢪ == 1 || GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3;
		for(int i=0;i<SideButtons.Length;i++){
			SideButtons[i].gameObject.SetActive(keys);
		}
		Object_KeyPanel.SetActive(keys);
		Button_Menu.gameObject.SetActive(GlobalGameDate.ࢪ==0 && !keys);
		// Clears the held direction and its delay, so a key held across the change stops acting.
		dwr=0;
		mDelayCount=0f;
		ResetRotateButton();
		SetChangeModeAnim();
	}
	
	/// <summary>
	/// A press on a board button counts only while a round is running: started, not paused, no
	/// intro or finish running, and, for a button, its collider enabled.
	/// </summary>
	bool CheckUICanPress(GameObject go)
	{
		if(!mbStartGame || dsk!=0 || ࢡࢾ>0 || dsm!=0)return false;
		if(go!=null){
			UIEventListener listener=go.GetComponent<UIEventListener>();
			// A button whose listener has clicks disabled is refused, while a null go skips this
			// test.
			if(listener!=null && !CTools.GetCanOnClick(listener))return false;
		}
		return true;
	}
	
	/// <summary>
	/// The held keys only act in the modes that show them: key mode 1, or the classic modes 2 and 3
	/// of eos, and like every board button only while the round runs.
	/// </summary>
	bool CheckUICanPressOnMode(GameObject go)
	{
		// In mode 0 outside eos 2 and 3, held keys are refused before the round checks run.
		if(GlobalGameDate.ࢪ!=1 && GlobalGameDate.eos!=2 && GlobalGameDate.eos!=3)return false;
		return CheckUICanPress(go);
	}
	
	/// <summary>
	/// Buys a board item (the id goes to the pay controller). The board is frozen while the payment
	/// runs; MiPayOK or MiPayFail lets it go on. The free version cannot buy.
	/// </summary>
	void OpenBuyGoods(string goodsId)
	{
		if(!CheckUICanPress(null))return;
		if(MiPayControler.isFree)return;
		// "BP00000007" is pay point 7, the 0-based index 6 of the pay tables.
		int index=int.Parse(goodsId.Substring(2))-1;
		dsk=1;
		ࢆ=true;
		CTools.SetButtonCanOnClick(this.gameObject,false);
		// Sends the id, its action point, its event name and "0", and names MiPayOK and MiPayFail
		// on this gameObject as the callbacks.
		mGameGUIControler.mMiPayControler.MiPay(new string[]{goodsId,MiPayControler.actionPoint[index].ToString(),MiPayControler.eventStringname[index],"0"},this.gameObject,"MiPayOK","MiPayFail");
	}
	
	/// <summary>
	/// The payment of dwt went through: items 7 to 10 fill the money goods slots 0 to 3, and the
	/// slot's counter is refilled by the coin flight of GetMoneyGoods.
	/// </summary>
	void MiPayOK(string paystr)
	{
		// Item 7 maps to slot 0, so "BP00000009" gives 9-7 = slot 2. An id outside the slots is
		// not added but still unfreezes the board.
		int slot=int.Parse(dwt.Substring(2))-7;
		if(slot>=0 && slot<GlobalGameDate.miPlayerGoodNum.Length){
			GlobalGameDate.miPlayerGoodNum[slot]+=1;
			GlobalGameDate.SaveGoods();
			// Adds one item, saves it, and plays the coin flight for that slot; GetMoneyGoods also
			// clears ࢆ.
			GetMoneyGoods(slot,1);
		}
		dsk=0;
		ࢆ=false;
		CTools.SetButtonCanOnClick(this.gameObject,true);
	}
	
	void MiPayFail(string paystr)
	{
		// A failed payment only releases the freeze set by OpenBuyGoods.
		dsk=0;
		ࢆ=false;
		CTools.SetButtonCanOnClick(this.gameObject,true);
	}
	
	/// <summary>
	/// Shows only the crates of a sliding stack that are inside the court's 20 visible rows; the
	/// others wait hidden below until the stack has moved them up.
	/// </summary>
	void SetInitBlockVisible()
	{
		if(mTiles==null)return;
		float stackY=gameManager.gameObject.transform.localPosition.y;
		float bottom=462-Court.bnn*20;
		for(int i=0;i<mTiles.GetLength(0);i++){
			for(int j=0;j<mTiles.GetLength(1);j++){
				if(mTiles[i,j]!=null && mTiles[i,j].mBlock!=null){
					// Row i sits i rows of Court.bnn below the stack's y and is shown only while
					// it is above the court bottom.
					float y=stackY-i*Court.bnn;
					mTiles[i,j].mBlock.gameObject.SetActive(y>bottom);
				}
			}
		}
	}
	
	/// <summary>
	/// Slides a sliding crate stack up at mCrateSlideSpeed units a second. mCrateSlideDistance keeps the distance moved; once the
	/// stack has risen by all its rows it stops and its rows are handed to the court.
	/// </summary>
	void UpdateInitBlockMove()
	{
		if(gameManager==null || !gameManager.IsSlideBlock || mCrateSlideSpeed<=0 || mTiles==null)return;
		float step=mCrateSlideSpeed*Time.deltaTime;
		float target=Court.bnn*gameManager.ChestTypeCount;
		// Clamps the last step so the total stops exactly at the target. For example, with a
		// target of 180, speed 600 and a 0.25 s frame, 150 is moved first and the next step is cut
		// to 30, which sets the speed to 0.
		if(mCrateSlideDistance+step>=target){
			step=target-mCrateSlideDistance;
			mCrateSlideSpeed=0f;
		}
		mCrateSlideDistance+=step;
		Vector3 pos=gameManager.gameObject.transform.localPosition;
		gameManager.gameObject.transform.localPosition=CTools.getVector3(pos.x,pos.y+step,pos.z);
		SetInitBlockVisible();
		// Because the speed is now 0, the early return stops later calls, so the rows are handed
		// over only once.
		if(mCrateSlideSpeed<=0f){
			dub=gameManager.ChestTypeCount;
			InitBlockPos(dub);
		}
	}
}
