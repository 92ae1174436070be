/*
 * Turns touch input into moves and drops of the falling piece, and also handles the preview queue,
 * scoring, end-of-game rescues and level stars. TouchEvent reads the phase of every touch and
 * shares one set of fields among them. A tap or a long press casts a ray to find an object named
 * "Touch" plus a column number, then steps the current piece left or right until it sits there.
 * Swipes go to onKeyDown as actions 5 and 6. countScore can raise rubble through
 * SetEliminateBlockRow, and isGameOver clears rows to keep a run going before it reports the end.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 游戏主控制器
/// </summary>
public partial class GameRunControler : MonoBehaviour {

    /// <summary>
    /// Its camera turns touch points into rays for every raycast in this file.
    /// </summary>
    public GameGUIControler MyGameGUI;
    private float mWaitTime;
    /// <summary>
    /// Hidden when the wild-energy count runs down to zero during a queue advance.
    /// </summary>
    public GameObject mSkillWildEnergyEffectObject;
    /// <summary>
    /// With ࡦ at 2, rubble rises once mCountForNextNoHaveEliminate reaches 2 * 3 = 6.
    /// </summary>
    private const int ADDITION_POINT = 3;
    /// <summary>
    /// Drops by one on each queue advance. While it is still 3 or more after that, the back preview
    /// slot gets a tile built with argument 0 instead of a pending one.
    /// </summary>
    private int mSkillWildEnergyindex;
    private bool mSkillWildEnergyRealBool;
    /// <summary>
    /// Holds the piece that became current at the last SetCurrentTile.
    /// </summary>
    private TileShow mCurrentTilePre;
    /// <summary>
    /// Back slot of the preview queue, parented to mNextTileTransforms[0].
    /// </summary>
    private TileShow mNext1ForNextTile;
    /// <summary>
    /// These three hold pending pieces that take the back slot before any new piece is generated.
    /// Their priority differs between SetCurrentTile and SerCurrentTile1.
    /// </summary>
    private TileShow mNext1ForBossTile;
    private TileShow mNext2ForNextTile;
    private TileShow mNextForNextTile;
    private TileShow mPreTileShow;
    private TileShow mAfterPreTileShow;
    /// <summary>
    /// Gains one tenth of the line score on the aType paths of countScore, for example 20 for every
    /// 200. It gains nothing when eos is 2 or 3.
    /// </summary>
    private int mOldPoint;
    /// <summary>
    /// Value 1 lets clears fill energy, and value 2 doubles the block count used for scoring.
    /// </summary>
    private int boolModeIndex;
    /// <summary>
    /// Energy points, kept at 7 or below.
    /// </summary>
    private int addPoint;
    private ObscuredInt mCountForNextNoHaveEliminate = 0;
    /// <summary>
    /// Set to 10 when a touch begins and to 0 on any move. A value above zero at release therefore
    /// means the finger never moved.
    /// </summary>
    private float m_TimeCountDown;
    /// <summary>
    /// Press time in seconds, added up over Moved and Stationary frames. Past 0.5 it counts as a
    /// long press, and it goes back to 0 at release.
    /// </summary>
    private float m_TimePress;
    private Vector2 firstPos;
    /// <summary>
    /// Holds the absolute start position until the first move. After that it holds the offset from
    /// firstPos.
    /// </summary>
    private Vector2 slidePos;
    private Vector2 fastDropPos;
    /// <summary>
    /// Set to 1 on touch begin and to 2 at the first release. It becomes 3 on a stationary long
    /// press or on a later release.
    /// </summary>
    private int bTouchType;
    /// <summary>
    /// While set, a release that hits no GUI-layer collider clears this flag and mIsKeyMovein.
    /// </summary>
    private bool mZhezhaoVideoBool;
    /// <summary>
    /// Set once a press has moved the piece toward a touched column. In mode 3, a release
    /// hard-drops the piece only if this is set.
    /// </summary>
    private bool mIsKeyMovein;
    /// <summary>
    /// The shape index picks an entry, which is subtracted from the touched column to get the
    /// target offset. The shape index must stay below 64.
    /// </summary>
    private int[] mOffsetLeft = new int[64];
    private bool m_TeachInvincible;
    private bool m_TeachInvincible1;
    private int m_TeachInvincibleIndex;
    private bool gameOverBool;
    private GameTileTeachControler mGameTileTeach;

    /// <summary>
    /// Moves the queue up by one: next becomes current, next-next becomes next, and the back slot
    /// becomes next-next. The back slot is then refilled from the boss slot, mNext2ForNextTile,
    /// mNextForNextTile, a replay record when ࢪ is 2, or the guide list or a random piece.
    /// </summary>
    private void SetCurrentTile()
    {
        // Counts down before the refill, so a count of 4 becomes 3 and still forces the argument-0
        // tile, while a count of 3 becomes 2 and does not.
        if (mSkillWildEnergyindex > 0)
        {
            mSkillWildEnergyRealBool = true;
            mSkillWildEnergyindex--;
            if (mSkillWildEnergyindex <= 0)
            {
                mSkillWildEnergyEffectObject.SetActive(false);
            }
        }
        
        //设置新下个方块的位置
        mCurTile = mXiaYiKuai;//设置原来的预显示方块

        mCurrentTilePre = mCurTile;
        mCurTile.SetTileParent(mMainUILayerObj);
        mXiaYiKuai = mXiaXiaYiKuai;//设置原来的预显示方块
        // Slot 2 shows the next piece, slot 1 the one after it, and slot 0 the back of the queue.
        mXiaYiKuai.SetTileParent(mNextTileTransforms[2]);
        mXiaXiaYiKuai = mNext1ForNextTile;//设置原来的下个方块
        mXiaXiaYiKuai.SetTileParent(mNextTileTransforms[1]);
        mXiaYiKuai.InitPaint();
        mXiaXiaYiKuai.InitPaint();
        if(mNext1ForBossTile!=null){//如果要下下个方块
            // On this path mNext1ForBossTile is left set, so the pending boss piece waits until
            // the wild-energy count falls below 3.
            if (mSkillWildEnergyindex >= 3)
            {
                mNext1ForNextTile = new TileShow(mNextTileTransforms[0], BuildBlockList, 0,gameManager);
                mNext1ForNextTile.UpOffsetNextTile();
                InitBlockType(mNext1ForNextTile);
            }
            else
            {
                mNext1ForNextTile = mNext1ForBossTile;
                mNext1ForNextTile.SetTileParent(mNextTileTransforms[0]);
                mNext1ForBossTile = null;
            }            
        }else if (mNext2ForNextTile != null)
        {
            mNext1ForNextTile = mNext2ForNextTile;
            mNext1ForNextTile.SetTileParent(mNextTileTransforms[0]);
            mNext2ForNextTile = null;
        }else if (mNextForNextTile != null)
        {
            mNext1ForNextTile = mNextForNextTile;
            mNext1ForNextTile.SetTileParent(mNextTileTransforms[0]);
            mNextForNextTile = null;
        }else if(GameRunControler.ࢪ==2){
            // The index goes up before it is read. Once it passes the last record, plain pieces
            // are built, but InitBlockType is not called for replay pieces.
            GameRunControler.videoIndex++;
            if (GameRunControler.videoIndex < GameRunControler.videoControlers.Count)
            {
                mNext1ForNextTile = new TileShow(mNextTileTransforms[0],BuildBlockList, gameManager, GameRunControler.videoControlers[GameRunControler.videoIndex].record, GameRunControler.videoControlers[GameRunControler.videoIndex].offsetX, GameRunControler.videoControlers[GameRunControler.videoIndex].shape, GameRunControler.videoControlers[GameRunControler.videoIndex].offsetY, GameRunControler.videoControlers[GameRunControler.videoIndex].offsetColorIndex);
                mNext1ForNextTile.m_Tileindex = videoIndex;

            }else{
                mNext1ForNextTile = new TileShow(mNextTileTransforms[0],BuildBlockList,  gameManager);
                mNext1ForNextTile.m_Tileindex = videoIndex;
            }
        }
        else
        {
            // Guide pieces come from probsArray in order, then random pieces once it is used up.
            if (isGuideTile && guideTileIndex < probsArray.Length)
            {
                mNext1ForNextTile = new TileShow(mNextTileTransforms[0],BuildBlockList, probsArray[guideTileIndex], gameManager);
                guideTileIndex++;
            }
            else
            {
                mNext1ForNextTile = new TileShow(mNextTileTransforms[0],BuildBlockList,gameManager);
                
            }
            InitBlockType(mNext1ForNextTile);
        }
        
    }
    /// <summary>
    /// Refills only the back preview slot. It leaves the current piece and the two front slots in
    /// place. Here mNextForNextTile comes first and the boss slot last, and the fallback never uses
    /// guide pieces.
    /// </summary>
    private void SerCurrentTile1()
    {
        if (mSkillWildEnergyindex > 0)
        {
            mSkillWildEnergyRealBool = true;
            mSkillWildEnergyindex--;
            if (mSkillWildEnergyindex <= 0)
            {
                mSkillWildEnergyEffectObject.SetActive(false);
            }
        }

        if (mNextForNextTile != null)
        {
            if (mSkillWildEnergyindex >= 3)
            {
                mNext1ForNextTile = new TileShow(mNextTileTransforms[0], BuildBlockList, 0, gameManager);
                mNext1ForNextTile.UpOffsetNextTile();
                InitBlockType(mNext1ForNextTile);
            }
            else
            {
                mNext1ForNextTile = mNextForNextTile;
                mNext1ForNextTile.SetTileParent(mNextTileTransforms[0]);
                mNextForNextTile = null;
            }
        }
        else if (mNext2ForNextTile != null)
        {
            mNext1ForNextTile = mNext2ForNextTile;
            mNext1ForNextTile.SetTileParent(mNextTileTransforms[0]);
            mNext2ForNextTile = null;
        }
        else if (mNext1ForBossTile != null)
        {
            mNext1ForNextTile = mNext1ForBossTile;
            mNext1ForNextTile.SetTileParent(mNextTileTransforms[0]);
            mNext1ForBossTile = null;
        }
        else if (GameRunControler.ࢪ == 2)
        {
            GameRunControler.videoIndex++;
            if (GameRunControler.videoIndex < GameRunControler.videoControlers.Count)
            {
                mNext1ForNextTile = new TileShow(mNextTileTransforms[0], BuildBlockList, gameManager, GameRunControler.videoControlers[GameRunControler.videoIndex].record, GameRunControler.videoControlers[GameRunControler.videoIndex].offsetX, GameRunControler.videoControlers[GameRunControler.videoIndex].shape, GameRunControler.videoControlers[GameRunControler.videoIndex].offsetY, GameRunControler.videoControlers[GameRunControler.videoIndex].offsetColorIndex);
            }
            else
            {
                mNext1ForNextTile = new TileShow(mNextTileTransforms[0], BuildBlockList, gameManager);
            }
            mNext1ForNextTile.m_Tileindex = videoIndex;   
            
        }
        else
        {
            mNext1ForNextTile = new TileShow(mNextTileTransforms[0], BuildBlockList, gameManager);
            InitBlockType(mNext1ForNextTile);
        }        
    }

    
    //根据预显示的方块初始化预显示方块
    private void SetYuSheTileFlicker(TileShow a, TileShow b)
    {
        // The preview copies the piece's shape and column and takes its row from where the piece
        // would land on the court.
        a.setShape(b.getShape());
        a.setOffset(b.getOffsetX(),b.GetfastDropOnCourtFlicker(court));
    }
    //根据预显示的方块初始化预显示方块
    private void SetYuSheTile(TileShow a,TileShow b){
        a.setShape(b.getShape());
        a.setOffset(b.getOffsetX(), b.GetfastDropOnCourt(court));
    }
    private void SetYuSheTile(TileShow a, TileShow b,bool g)
    {
    }

    private void setGameTeachPower(){
        // Sets energy straight to the full 7 instead of adding to it.
        addPoint = 7; //真实显示的点数+++
        ShowEnergyAnim(false, addPoint);
    }
	/// <summary>
	/// Returns the points for a clear and updates energy and mOldPoint on the way. On some calls it
	/// also raises rubble rows.
	/// </summary>
	private int countScore(int eliminateRow,int aType,int eliminateTileNum){
		// With addPoint at 5 and a 3-row clear, the sum of 8 is capped to 7.
		if (boolModeIndex == 1 && gameManager.bEveryThreeGift && addPoint < 7)
        {
            addPoint += eliminateRow;
            if (addPoint >= 7)
            {
                addPoint = 7;
            }
			ShowEnergyAnim(false,addPoint);
		}
		// The (int) cast applies to scoreRate alone, before it is multiplied by the tile count.
		int blockIndexForCount=(int)scoreRate*eliminateTileNum;//count score use blocks count;
        if (boolModeIndex == 2) 
        {
            blockIndexForCount *= 2;
        }
	    int scoreForLines=0;
        if (GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3)
        {
            // Base points double with each extra row (100, 200, 400, 800) and are scaled by
            // (int)ࡦ. Any other row count, such as 0 or 5, scores as one row.
            switch (eliminateRow)
            {
                case 1:
                    scoreForLines = 100 * blockIndexForCount * (int)ࡦ;
                    break;
                case 2:
                    scoreForLines = 200 * blockIndexForCount * (int)ࡦ;
                    break;
                case 3:
                    scoreForLines = 400 * blockIndexForCount * (int)ࡦ;
                    break;
                case 4:
                    scoreForLines = 800 * blockIndexForCount * (int)ࡦ;
                    break;
                default:
                    scoreForLines = (100) * blockIndexForCount * (int)ࡦ;
                    break;
            }
        }
        else if (aType == 0) 
        {
            switch (eliminateRow)
            {
                case 1:
                    scoreForLines = 200* blockIndexForCount;
                    mOldPoint=mOldPoint+20* blockIndexForCount;
                    break;
                case 2:
                    scoreForLines = 600 * blockIndexForCount;
                    mOldPoint = mOldPoint + 60 * blockIndexForCount;
                    break;
                case 3:
                    scoreForLines = 1000 * blockIndexForCount;
                    mOldPoint = mOldPoint + 100 * blockIndexForCount;
                    break;
                case 4:
                    scoreForLines = 1400 * blockIndexForCount;
                    mOldPoint = mOldPoint + 140 * blockIndexForCount;
                    break;
                default:
                    scoreForLines = 1400 * blockIndexForCount;
                    mOldPoint = mOldPoint + 140 * blockIndexForCount;
                    break;
            }
        }else{
            // For 1, 2, 3 and 4 rows this gives 100, 300, 600 and 1000 points for each block unit.
            scoreForLines = (100 + 50 * (eliminateRow + 2) * (eliminateRow - 1))
                    * blockIndexForCount;

            mOldPoint = mOldPoint + (10 + 5 * (eliminateRow + 2) * (eliminateRow - 1))
                    * blockIndexForCount;
        }
        // The check sits in the scoring path, so rubble can only appear on a call to countScore.
        if (gameManager.bIsAddWhenNoEliminate && (int)mCountForNextNoHaveEliminate >= (int)ࡦ * ADDITION_POINT)
        {
            SetEliminateBlockRow((int)ࡦ + 1);
        }
		// With scoreBonusPercent at 20 and epm at 0.5, a score of 1000 becomes 1000 * 1.2 * 1.5 =
		// 1800, cut to an int.
		scoreForLines=(int)(scoreForLines*(float)(1+(float)GlobalGameDate.scoreBonusPercent/100)*(float)(1+(float)GlobalGameDate.epm));
		return scoreForLines;
	}
    
    
    private bool TouchEvent()
    {
        bool tempOne = false;
        // No touch is handled while a teaching wait is running.
        if (GameTeachData.mTimeWait > 0)
        {
            return false;
        }
        // Every finger is handled in the same loop and writes the same fields, so several touches
        // at once overwrite each other's state.
        foreach (Touch t in Input.touches)
        {
            switch (t.phase)
            {
                case TouchPhase.Began:
                    m_TimeCountDown = 10f;
                    firstPos = t.position;
                    slidePos = t.position;
                    bTouchType = 1;
                    if (GlobalGameDate.mGameClassic == 3)
                    {
                        onKeyDownMode3(t.position, true);
                    }
                    // Each new touch starts its own slide-timing coroutine.
                    StartCoroutine(chuckSlideTimeHandle());
                    break;
                case TouchPhase.Moved:
                    m_TimeCountDown = 0f;
                    m_TimePress += Time.deltaTime;
                    
                    // In mode 3 the piece follows the finger on every move.
                    if (GlobalGameDate.mGameClassic == 3)
                    {
                        onKeyDownMode3(t.position, true);
                    }
                    else
                    {
                        if (m_TimePress > 0.5f)
                        {
                            if (GlobalGameDate.eos == 0 || GlobalGameDate.eos == 1)
                            {
                                if (GlobalGameDate.mGameClassic == 0 || GlobalGameDate.mGameClassic == 2)
                                {
                                    onKeyLong(t.position, -1,true);
                                }
                            }
                        }
                    }
                    // A negative y means the finger moved down the screen.
                    slidePos = t.position - firstPos;
                    break;
                case TouchPhase.Stationary:

                    // Holding still past 0.5 s is a long press, and it keeps moving the piece each
                    // frame after that.
                    m_TimePress += Time.deltaTime;
                    if (m_TimePress > 0.5f)
                    {
                        if (GlobalGameDate.eos == 0 || GlobalGameDate.eos == 1)
                        {
                            if (GlobalGameDate.mGameClassic == 0 || GlobalGameDate.mGameClassic == 2)
                            {
                                if (bTouchType == 2)
                                {
                                    bTouchType = 3;
                                }
                                if (GlobalGameDate.mGameClassic == 2)
                                {
                                    // Mode 2 clears the preview before the long press moves the
                                    // piece.
                                    ClearYushe();
                                }
                                onKeyLong(t.position, -1,true);
                            }
                        }
                    }
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    fastDropPos = t.position;
                    if (GlobalGameDate.mGameClassic == 3)
                    {
                        onKeyDownMode3(t.position, false);
                    }
                    else if (bTouchType == 2)
                    {
                        bTouchType = 3;
                        TouchCheck(t.position);
                    }
                    else if (bTouchType == 1)
                    {
                        bTouchType = 2;
                        // A swipe down of more than 30 pixels, with less than 300 pixels of
                        // sideways drift, is action 5.
                        if (slidePos.y < -30 && Mathf.Abs(slidePos.x) < 300)
                        {
                            onKeyDown(slidePos, 5, false);
                        }
                        // A touch that moved and ends more than 30 pixels to the right, with less
                        // than 300 pixels of drift up or down, is the hold swipe: action 6.
                        else if (m_TimeCountDown == 0 && slidePos.x > 30 && Mathf.Abs(slidePos.y) < 300)
                        {
                            onKeyDown(slidePos, 6, false);
                        }
                        else {
                            // A release that is neither swipe counts as a tap on the touched
                            // point.
                            TouchCheck(t.position);
                        }
                    }
                    if (mZhezhaoVideoBool)
                    {
                        Ray tempRay = MyGameGUI.camera.ScreenPointToRay(t.position);
                        // The ray is tested against the GUI layer only, out to a distance of
                        // 10000.
                        LayerMask tempLM=1<<LayerMask.NameToLayer("GUI");
                        RaycastHit tempHit;
                        bool tbool = Physics.Raycast(tempRay, out tempHit, 10000, tempLM.value);
                        if (tbool)
                        {
                            
                        }else{
                            mIsKeyMovein = false;
                            mZhezhaoVideoBool = false;
                            if (bTouchType == 2)
                            {
                                bTouchType = 3;
                            }
                        }

                    }else if (m_TimeCountDown > 0)
                    {
                        print("MouseTouchTimes");
                        //有操作 数据不处理
                    }
                    // Resets the press timers so the next touch starts from zero.
                    m_TimeCountDown = 0;
                    m_TimePress = 0;
                    break;
            }
        }
        return tempOne;
    }
    /// <summary>
    /// 四模式下的方块自动移动
    /// </summary>
    void onKeyDownMode3(Vector3 v2,bool bMove){
        // Stays 0 when nothing usable is hit, and 0 means no move.
        int indexTemp = 0;
        Ray ray;
        ray = MyGameGUI.camera.ScreenPointToRay(v2);
        //从屏幕上产生RAY
        RaycastHit[] hits = Physics.RaycastAll(ray);
        // Only a ray that hits exactly one collider can pick a column.
        if (hits.Length == 1)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                GameObject obj = hits[i].collider.gameObject; //得到碰撞到的物体
                if (obj.name.StartsWith("Touch"))
                {
                     // A name such as "Touch7" gives column 7. A suffix that is not a number makes
                     // int.Parse throw.
                     string nam = obj.name.Substring(5, obj.name.Length - 5);
                     int strIndx = int.Parse(nam);
                     indexTemp = strIndx;
                    break;
                }
            }
        }
        if (indexTemp > 0 && bMove)
        {
            Debug.Log("onKeyDownMode3:" + indexTemp);
            bool bFlag1 = true;
            int offTemp = mOffsetLeft[mCurTile.getShape()];
            // With column 7, an offset of 1 and the piece at 3, the target is 6 and the piece
            // steps right three times. The loop stops early if a move is blocked.
            while (bFlag1 && indexTemp - offTemp != mCurTile.getOffsetX())
            {
                if (indexTemp - offTemp < mCurTile.getOffsetX())
                {
                    bFlag1 = moveLeft();
                }
                else
                {
                    bFlag1 = moveRight();
                }
            }
            // Shows the landing preview under the piece at its new column.
            SetYuSheTile(mDaoItemTile1,mCurTile);
            mDaoItemTile1.SetTileVisible(true);
            mIsKeyMovein = true;
        }else if (!bMove)
            {
                // The piece drops only if this press moved it, so a release with no move does
                // nothing to it.
                if (mIsKeyMovein)
                {
                    fastDrop();
                }
                
                mDaoItemTile1.SetTileVisible(false);
                
                mIsKeyMovein = false;
            }
    }
    /// <summary>
    /// 四模式下的一边按住方块一边移动
    /// </summary>
    void onKeyLongMode3(Vector3 v2)
    {
        
    }
    void TouchCheck(Vector3 temp)
    {
        // A tap goes through onKeyDown with action -1 and bKeyDown set.
        onKeyDown(temp, -1,true);
    }

    /// <summary>
    /// 判断是否游戏结束
    /// </summary>
    public bool isGameOver()
    {
        // When the court reports the end, these rescues are tried in order. Every rescue path
        // returns false, so play goes on.
        if (court.isGameOver() && dsm == 0)
		{
			if(ࢇࡑ==3){
				// Calls court.eliminateRowsOver on each index from 0 up to COURT_HEIGHT - 22.
				for(int i = 0; i < Court.COURT_HEIGHT - 20 - 1; i++){
					court.eliminateRowsOver(i, 1, this);
				}
			}else if(dxc){
                // This is a one-shot rescue, because dxc is cleared before the rows are cleared.
                dxc = false;
                for (int i = 0; i < Court.COURT_HEIGHT - 20 + 4; i++)
                {
					court.eliminateRowsOver(i, 1, this);
				}
			}else if(m_TeachInvincible){
                if(m_TeachInvincible1){
                    int liveResult=10;
                    // With ࡦ at 12, liveResult becomes 10 + 4 = 14, so indexes up to COURT_HEIGHT
                    // - 7 are cleared.
                    if((int)ࡦ>=10){
                        liveResult+=((int)ࡦ-10)*2;
                    }
					for(int i = 0; i < Court.COURT_HEIGHT - 20 + liveResult; i++){
						court.eliminateRowsOver(i, 1, this);
					}
				}else{
                    int liveResult=4;
                    if((int)ࡦ>=10){
                        liveResult+=((int)ࡦ-10)*2;
                    }
					for(int i = 0; i < Court.COURT_HEIGHT - 20 + liveResult; i++){
						court.eliminateRowsOver(i, 1, this);
					}
				}
				if(m_TeachInvincible1&&m_TeachInvincibleIndex==0&&!GlobalGameDate.mIsTest){
                    GameTeachData.mNextTeach=4;
                    Debug.Log("m_TeachInvincible");
				}
            }else if(GlobalGameDate.canRevive){//检监测是否可以复活
                // The revive is used up here, so it can rescue only once.
                GlobalGameDate.canRevive=false;
				for(int i = 0; i < Court.COURT_HEIGHT - 20 + 4; i++)
				{
					court.eliminateRowsOver(i, 1, this);
				}
			}else{
                gameOverBool=true;
                GameTeachData.mNextTeach=3;
				// Sets dsm to -1, so this check stops running until dsm is 0 again.
				dsm = -1;
				return true;
			}
        }
        return false;
    }
    /// <summary>
    /// 游戏关卡的解锁
    /// </summary>
	public bool SetGameLevelLock()
    {
        // Fires the "FailThenWin" event when the score reaches the white line on a level that had
        // fewer than 3 points, before the count below is raised.
        if ((int)gameManager.showScore >= gameManager.cutWhiteLineTotalNum && GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] < 3)
        {
            GameTalkingData.getInstance().OnEvent("FailThenWin", GlobalGameDate.eor.ToString(), GlobalGameDate.eoy[GlobalGameDate.eor - 1].ToString());
        }

        // The diamond, gold and white lines set the level's value to 7, 5 and 3. The value is only
        // ever raised, never lowered.
        if ((int)gameManager.showScore >= gameManager.cutDiamondLineTotalNum)
        {
            // A score past the gold line on a level stored as 3 moves it to 5. The index eor - 1
            // means eor starts at 1.
            if (GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] < 7)
            {
                GameTalkingData.getInstance().OnEvent("LevelStars", GlobalGameDate.eor.ToString(), "3");
                GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] = 7;
                GlobalGameDate.TaskCount(0,0);
            }
        }
        else if ((int)gameManager.showScore >= gameManager.cutGoldLineTotalNum)
        {
            if (GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] < 5)
            {
                GameTalkingData.getInstance().OnEvent("LevelStars", GlobalGameDate.eor.ToString(), "2");
                GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] = 5;
            }
        }
        else if ((int)gameManager.showScore >= gameManager.cutWhiteLineTotalNum)
        {
            if (GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] < 3)
            {
				GameTalkingData.getInstance().OnEvent("LevelStars", GlobalGameDate.eor.ToString(), "1");
                GlobalGameDate.array_LevelStarCount[GlobalGameDate.eor - 1] = 3;
            }
        }else{
			// Below the white line nothing is saved and the method returns false.
			return false;
		}

        GlobalGameDate.SaveGold();
        GlobalGameDate.SaveLevel();
		return true;
    }
    /// <summary>
    /// 长按的处理方法
    /// </summary>
    public void onKeyLong(Vector3 v2, int aType, bool bKeyDown)
    {
        // In test mode a long press only resets the teaching animation and never moves the piece.
        if (GlobalGameDate.mIsTest)
        {
            if (mGameTileTeach != null && mGameTileTeach.mp.lastAnimName == mGameTileTeach.mp.presAnim)
            {
                mGameTileTeach.mp.setNormalState1();
            }
            return;
        }
        // Long presses are ignored while dsm is -100 or above 10.
        if (dsm == -100 || dsm > 10)
        {
            return;
        }
        int indexTemp = 0;
        Ray ray;
        ray = MyGameGUI.camera.ScreenPointToRay(v2);
        //从屏幕上产生RAY
        RaycastHit[] hits = Physics.RaycastAll(ray);
        // Uses the same single-hit column lookup and stepping loop as onKeyDownMode3.
        if (hits.Length == 1)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                GameObject tempGameObject = hits[i].collider.gameObject; //得到碰撞到的物体
                if (tempGameObject.name.StartsWith("Touch"))
                {
                    string nam = tempGameObject.name.Substring(5,
                            tempGameObject.name.Length - 5);
                    int strIndx = int.Parse(nam);
                    indexTemp = strIndx;
                    break;
                }
            }
        }
        if (indexTemp > 0 )
        {
            bool bFlag1 = true;
            int offTemp = mOffsetLeft[mCurTile.getShape()];
            while (bFlag1 && indexTemp - offTemp != mCurTile.getOffsetX())
            {
                if (indexTemp - offTemp < mCurTile.getOffsetX())
                {
                    bFlag1 = moveLeft();
                }
                else
                {
                    bFlag1 = moveRight();
                }
            }
            mIsKeyMovein = true;
        }
        //更新预显示图形 
        if (GlobalGameDate.mGameClassic == 0)
        {
			// Both branches move the preview, but only the second copies the preview reference
			// into mAfterPreTileShow.
			if(mZhezhaoVideoBool){
				MoveYushe(v2);
			}else{
				MoveYushe(v2);
				mAfterPreTileShow=mPreTileShow;
			}
        }
        if (GlobalGameDate.mGameClassic == 2)
        {
            MoveYushe1(v2);
        }

    }
    public void SetTeachContinue()
    {
		// Re-creates the current piece only when it is hidden.
		if (!mCurTile.CheckTileVisible()) {
			InitCurrentTile();
		}
    }

    /// <summary>
    /// Pieces have gone too long without a clear: rows of rubble rise from the bottom, with one
    /// gap, and the count starts again.
    /// </summary>
    private void SetEliminateBlockRow(int rows)
    {
        // When there is no rubble prefab yet, the first entry of BuildBlockList is used. If that
        // list is empty, the prefab is passed on as null.
        if (mRubblePrefab == null && BuildBlockList != null && BuildBlockList.Length > 0 && BuildBlockList[0] != null)
        {
            mRubblePrefab = BuildBlockList[0].gameObject;
        }
        court.SetCrazyMode(mRubblePrefab, mMainUILayerObj, rows, 800f, -1, this);
        // Resets the count that countScore compares against (int)ࡦ * 3.
        mCountForNextNoHaveEliminate = 0;
    }

    /// <summary>
    /// The slide window of a touch: dxm goes from 1 to 3 in two short steps, so chuckSlideTime can
    /// tell a quick swipe from a slow drag.
    /// </summary>
    IEnumerator<object> chuckSlideTimeHandle()
    {
        // Sets dxm to 1, then runs the check 0.15 s and 0.30 s after the touch began.
        dxm = 1;
        yield return new WaitForSeconds(0.15f);
        chuckSlideTime();
        yield return new WaitForSeconds(0.15f);
        chuckSlideTime();
    }
}
