/*
 * Builds and runs a friend-help popup that shows a four-column grid of item cells, either one cell
 * per friend (modes 0 and 1) or one cell per level whose star count qualifies (mode 2). InitStart
 * clears the previous rows, works out how many rows of four are needed, creates row objects under
 * grid and then item cells under those rows, keeping the cells in ALL_GFHI. In modes 0 and 1 the
 * Send button asks every cell to send; in mode 2 a cell click sets gettype and calls Close, which
 * destroys the popup and hands control back to LevelLock.
 */
using UnityEngine;
using System.Collections;

public class GameGetFriendHelpControler : MonoBehaviour {
    //0,赠送体力 1,赠送金银币 2,进度赠星
    public int gfhind;
    
    public UIEventListener ExitButton;
    public UIEventListener SendButton;
    public GameObject FriendPanel;
    public Transform grid;

    public GameObject GetNobodyHelp;
    public GameObject MiniItem;

    /// <summary>
    /// Reset to 0 by InitStart; an item click in mode 2 sets it to 1 just before calling Close, so
    /// Close takes the level-start path.
    /// </summary>
    public int gettype=0;

    public GameObject LevelLock;//进度赠星时为

    private GameGUIControler m_GGC;
    private Animator anim;

    /// <summary>
    /// Cells created by the last InitStart, walked by SendOnClick; cleared together with ALL_Grid
    /// so the two always describe the same build.
    /// </summary>
    private System.Collections.Generic.List<GameGetFriendHelpItem> ALL_GFHI = new System.Collections.Generic.List<GameGetFriendHelpItem>();
    private System.Collections.Generic.List<GameObject> ALL_Grid = new System.Collections.Generic.List<GameObject>();
    /// <summary>
    /// Level indices (0-based) that passed the star filter in mode 2; cell i shows FinishLevel[i] +
    /// 1.
    /// </summary>
    private System.Collections.Generic.List<int> FinishLevel = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Static, so shared by all instances; InitStart sets all three to true on entry and clears
    /// only the one matching gfhind at its end.
    /// </summary>
    public static bool ForceToCreatLocalMail = true;
    public static bool ForceToCreatLocalMail1 = true;
    public static bool ForceToCreatLocalMail2 = true;

    // Use this for initialization
    void Start() {

        ExitButton.onClick = new UIEventListener.VoidDelegate(ExitOnClick);
        SendButton.onClick = new UIEventListener.VoidDelegate(SendOnClick);

        // Looked up by object name, so a GameGUI object carrying GameGUIControler must exist when
        // Start runs.
        m_GGC = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        anim = GetComponent<Animator>();

        // Start runs InitStart once; other code can call it again to rebuild the grid.
        InitStart();
    }

    //初始化
    public void InitStart()
    {
        gettype = 0;

        ForceToCreatLocalMail = true;
        ForceToCreatLocalMail1 = true;
        ForceToCreatLocalMail2 = true;


        if (m_GGC != null)
        {
            m_GGC.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeMiniBlook);
        }
        // The flags were set to true just above, so this branch runs every time gfhind is 0 or 1.
        if ((ForceToCreatLocalMail == true && gfhind == 0) || (ForceToCreatLocalMail1 == true && gfhind == 1))
        {
            //强制重新创建对象，目的是为了添加新的对象
            for (int i = 0; i < ALL_Grid.Count; i++)
            {
                // Destroying a row also destroys the item cells parented to it, which is why
                // ALL_GFHI only needs Clear.
                Destroy(ALL_Grid[i].gameObject);
            }
            ALL_Grid.Clear();
            ALL_GFHI.Clear();
            // The count leaves out the player's own entry in FriendsList.
            int needwidth = Server_Player.FriendsList.Count-1;
            int offy;
            // Rounds up to whole rows of four, e.g. 9 other friends give 9 / 4 = 2 with remainder,
            // so 3 rows.
            if (needwidth % 4 == 0)
            {
                offy = needwidth / 4;
            }
            else
            {
                offy = (needwidth / 4) + 1;
            }
            int needofy = offy;
            // At least one row is always built, even when there is nothing to show.
            if(needofy==0)
            {
                needofy = 1;
            }

            if(GetNobodyHelp!=null)
            {
                // With no other friends the empty-state object is shown instead.
                if (needwidth == 0)
                {
                    GetNobodyHelp.SetActive(true);
                }
                else
                {
                    GetNobodyHelp.SetActive(false);

                }
            }

            for (int i = 0; i < needofy; i++)
            {
                GameObject pgo = CTools.CreatObj(FriendPanel,0f,-170*i,0,grid);
                ALL_Grid.Add(pgo);
            }

            // Position of the player in FriendsList; that entry gets no cell.
            int MyId = Server_Player.GetMyFriendsRankId((string)GlobalGameDate.PlayerID);

            // Walks every FriendsList entry, including the player, which is skipped by the check
            // below.
            for (int i = 0; i < needwidth + 1; i++)
            {
                if(MyId == i)
                {
                    continue;
                }

                if(MyId > i)
                {
                    // Entries before the player keep their index; columns sit at x = -240, -80,
                    // 80, 240 and each row is 170 units lower.
                    GameObject go = CTools.CreatObj(MiniItem, -240+(i%4)*160, 0, 0, ALL_Grid[i/4].transform);
                    GameGetFriendHelpItem mif = go.GetComponent<GameGetFriendHelpItem>();
                    mif.Init(i, this, Server_Player.FriendsList[i], Server_Player.FriendsList[i].UserHead, Server_Player.FriendsList[i].playername);
                    ALL_GFHI.Add(mif);
                }
                else
                {
                    // Entries after the player move back one slot to close the gap, e.g. with MyId
                    // 2, entry 3 goes to slot 2 (x = 80, row 0) and gets id 2.
                    GameObject go = CTools.CreatObj(MiniItem, -240 + ((i-1) % 4) * 160, 0, 0, ALL_Grid[(i-1) / 4].transform);
                    GameGetFriendHelpItem mif = go.GetComponent<GameGetFriendHelpItem>();
                    mif.Init(i-1, this, Server_Player.FriendsList[i], Server_Player.FriendsList[i].UserHead, Server_Player.FriendsList[i].playername);
                    ALL_GFHI.Add(mif);
                }
            }
        }
        else if (ForceToCreatLocalMail2 == true && gfhind == 2)
        {
            //强制重新创建对象，目的是为了添加新的对象
            for (int i = 0; i < ALL_Grid.Count; i++)
            {
                Destroy(ALL_Grid[i].gameObject);
            }
            ALL_Grid.Clear();
            ALL_GFHI.Clear();
            FinishLevel.Clear();

            int can_finish_mo_num = 0;

            //计算可以领取星星的关卡
            for (int i = 0; i < GlobalGameDate.array_LevelStarCount.Length; i++)
            {
                // Keeps only levels whose star count is at least 3 and below 7.
                if ((int)GlobalGameDate.array_LevelStarCount[i] < 7 && (int)GlobalGameDate.array_LevelStarCount[i] >= 3)
                {
                    can_finish_mo_num++;
                    FinishLevel.Add(i);
                }
            }

            int needwidth = can_finish_mo_num;
            int offy;
            if (needwidth % 4 == 0)
            {
                offy = needwidth / 4;
            }
            else
            {
                offy = (needwidth / 4) + 1;
            }
            int needofy = offy;
            if (needofy == 0)
            {
                needofy = 1;
            }

            if (GetNobodyHelp != null)
            {
                if (needwidth == 0)
                {
                    GetNobodyHelp.SetActive(true);
                }
                else
                {
                    GetNobodyHelp.SetActive(false);

                }
            }

            for (int i = 0; i < needofy; i++)
            {
                GameObject pgo = CTools.CreatObj(FriendPanel, 0f, -170 * i, 0, grid);
                ALL_Grid.Add(pgo);
            }


            for (int i = 0; i < FinishLevel.Count; i++)
            {
                GameObject go = CTools.CreatObj(MiniItem, -240 + (i % 4) * 160, 0, 0, ALL_Grid[i/4].transform);
                GameGetFriendHelpItem mif = go.GetComponent<GameGetFriendHelpItem>();
                // Counts of 5 or 6 get both flags; 3 or 4 get only the first.
                if (((int)GlobalGameDate.array_LevelStarCount[FinishLevel[i]]) >= 5)
                {
                    // The label carries the 1-based level number, which the item parses back when
                    // clicked.
                    mif.InitGetStars(i, this, (FinishLevel[i] + 1).ToString(), true,true);
                }
                else if (((int)GlobalGameDate.array_LevelStarCount[FinishLevel[i]]) >= 3)
                {
                    mif.InitGetStars(i, this, (FinishLevel[i]+1).ToString(), true,false);
                }
                else
                {
                    mif.InitGetStars(i, this, (FinishLevel[i]+1).ToString(), false,false);
                }
                ALL_GFHI.Add(mif);
            }
        }

        // Clearing the flag for this mode afterwards; the next InitStart sets it to true again
        // before checking.
        if (ForceToCreatLocalMail == true && gfhind == 0)
        {
            ForceToCreatLocalMail = false;
        }
        if (ForceToCreatLocalMail1 == true && gfhind == 1)
        {
            ForceToCreatLocalMail1 = false;
        }
        if (ForceToCreatLocalMail2 == true && gfhind == 2)
        {
            ForceToCreatLocalMail2 = false;
        }

    }

    /// <summary>
    /// Waits for the end of the frame before destroying the popup.
    /// </summary>
    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }

    //关闭
    public void Close(GameObject go)
    {
        // Clears the animator's Close flag that ExitOnClick sets, then schedules destruction of
        // the popup.
        anim.SetBool("Close", false);
        StartCoroutine("CloseGameObject");


        if (LevelLock != null)
        {
            // Makes LevelLock clickable again.
            CTools.SetBoxCollider(LevelLock, true);
            // Only a mode-2 cell click sets gettype to 1, so only that path continues into level
            // handling.
            if (gettype==1)
            {
                GameLevelLockControler glc = LevelLock.GetComponent<GameLevelLockControler>();
                if(glc!=null)
                {
                    // If LevelLock has a GameLevelLockControler, it handles the exit itself.
                    glc.ExitNow();
                }
                else
                {
                    // Otherwise opens the game-ready screen with LevelLock as its caller and
                    // clears the level request fields first.
                    GlobalGameDate.WantToEndLevel = 0;
                    GlobalGameDate.WantToNextLevel = 0;
                    GameObject gologo = m_GGC.UI_GameReady();
                    GameReadyControler gd = gologo.GetComponent<GameReadyControler>();
                    gd.gameMapControler = null;
                    gd.gameRoleShopStartScript = LevelLock;
                    gd.gameRunControler = null;


                    GameReadyControler.cls = 0;
                    CTools.SetButtonCanOnClick(LevelLock, false);

                }
            }
        }
    }

    //退出检测
    void Update() 
    {
        // Escape or Home acts like the exit button, but only while that button accepts clicks.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(ExitButton))
            {
                ExitOnClick(null);
            }
        }
    }
    
    public void ExitOnClick(GameObject go)
    {
        // Only sets the animator flag; destruction happens in Close.
        anim.SetBool("Close", true);
    }

    private void SendOnClick(GameObject go)
    {
        // Every cell is asked, but SendOK ignores cells that are not in the selected state.
        for(int i=0;i<ALL_GFHI.Count;i++)
        {
            ALL_GFHI[i].SendOK();
        }
    }
}
