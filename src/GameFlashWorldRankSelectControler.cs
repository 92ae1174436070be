/*
 * Drives a two-tab ranking picker: a friend tab built from Server_Player.FriendsList and a world
 * tab filled from a server rank request, each listing GameFlashWorldRankSelectItem rows stacked
 * downward by the grid's cell size. Start wires the buttons and calls Init, which clears the
 * static row caches and opens the friend tab; SetViewID then swaps the tab sprites, toggles the
 * content views and builds that tab's rows only while its cache is empty. The chosen players live
 * in the GlobalGameDate.SelectMyFriend* parallel arrays, which the static helpers search, compact
 * and save. Close saves them, refreshes the rank screen and destroys this object one frame later.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class GameFlashWorldRankSelectControler : MonoBehaviour {

    /// <summary>
    /// Tab indexes that also index ViewChangeButtons, ContextViews, UIParents, SelectItemPrefabs
    /// and FadeOutDropNodes, so each of those arrays must be ordered friend first, world second.
    /// </summary>
    public const int ViewStateFriend = 0;
    public const int ViewStateWorld = 1;

    public UIEventListener SureBTOnClick;
    public UIEventListener CancelBTOnClick;
    public UIEventListener[] ViewChangeButtons;

    /// <summary>
    /// Parallel to ViewChangeButtons: SetViewButtonState indexes all three of these by button
    /// index, so each needs at least as many entries as there are buttons.
    /// </summary>
    public UISprite[] SelectViewBKSprite;
    public UISprite[] SelectViewTextSprite;
    public UISprite[] SelectViewOriginalTextSprite;
    public GameObject[] ContextViews;
    public GameObject[] UIParents;
    public GameFlashWorldRankSelectItem[] SelectItemPrefabs;
    public GameObject[] FadeOutDropNodes;

    public UILabel TextComboNum;

    public GameObject FlashRank;   //赛车排行榜

    private GameGUIControler myGameGUIControler;

    /// <summary>
    /// Static row caches that outlive this component. Init clears them, and a view builds rows only
    /// while its cache is empty, so switching back to a tab does not add duplicate rows.
    /// </summary>
    private static List<GameFlashWorldRankSelectItem> MyFriendList = new List<GameFlashWorldRankSelectItem>();
    private static List<GameFlashWorldRankSelectItem> WorldFriendList = new List<GameFlashWorldRankSelectItem>();

    /// <summary>
    /// Static and not cleared by Init, so reopening the picker reuses it. InitWorldFriendView
    /// requests from the server only while it is empty, and GetSelectWorldFriend resolves selected
    /// world players from it.
    /// </summary>
    public static List<MyFriends> WorldFriendRank = new List<MyFriends>();//世界

    /// <summary>
    /// SetViewButtonState reads entry i for an unselected tab and entry 2 + i for the selected one,
    /// so this table covers exactly two tabs.
    /// </summary>
    private static string[] SelectViewTextSpriteLinks = new string[] { "phb-8a",
                                                                        "phb-9a",
                                                                        "phb-6a",
                                                                        "phb-7a"};   

    private Animator animatorComponent;

    private int SelectViewID = 0;

    private static List<MyFriends> TeachMyFriendRank = new List<MyFriends>();
    /// <summary>
    /// Score offsets above the player's best record for the three generated rivals in
    /// InitFriendViewTeach.
    /// </summary>
    private static int[] TipMyFriendScoreFloat = new int[3] { 10000, 50000, 100000 };
    /// <summary>
    /// Scratch list rebuilt on each SaveSelectMyFriend call.
    /// </summary>
    private static List<MyFriends> SelectMyFriend = new List<MyFriends>();

    // Use this for initialization
    void Start () {
        // Requires a scene object named "GameGUI" carrying GameGUIControler; Init uses it straight
        // away for the sound effect.
        myGameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();

        animatorComponent = this.GetComponent<Animator>();

        // Confirm and cancel both close, and closing saves the selection either way.
        SureBTOnClick.onClick = ExitOnClick;
        CancelBTOnClick.onClick = ExitOnClick;

        for (int i = 0; i <  ViewChangeButtons.Length; i++)
        {
            ViewChangeButtons[i].onClick = ViewChangeOnClick;
        }

        Init();
    }

    void Init()
    {
        myGameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSePoint);
        // Clearing the row caches here forces each open to rebuild rows. These lists still
        // reference the previous open's rows.
        MyFriendList.Clear();
        WorldFriendList.Clear();
        SetViewID(ViewStateFriend);
        
    }
    void ExitOnClick(GameObject go)
    {
        Close(go);
    }

    void ViewChangeOnClick(GameObject go)
    {
        // Tabs are told apart by GameObject name, and any other name is ignored. Clicking the
        // current tab is ignored too, so its rows are not rebuilt.
        switch (go.name)
        {
            case "Button1":
                if (SelectViewID != ViewStateFriend)
                {
                    SetViewID(ViewStateFriend);
                }
                break;
            case "Button2":
                if (SelectViewID != ViewStateWorld)
                {
                    SetViewID(ViewStateWorld);
                }
                break;
        }
    }

    public void SetViewID(int _ViewID)
    {
        SelectViewID = _ViewID;
        SetViewButtonState(_ViewID);
        SetContextView(_ViewID);

        switch (_ViewID)
        {
                    case ViewStateFriend:
                        InitFriendView();
                        break;
                    case ViewStateWorld:
                        InitWorldFriendView();
                        break;
        }
    }

    /// <summary>
    /// Example with _ViewID 1 and two buttons: button 0 gets background "phb-13a" and text entry 0
    /// with its original-text sprite hidden, while button 1 gets "phb-5a" and text entry 3 with its
    /// original-text sprite shown.
    /// </summary>
    public void SetViewButtonState(int _ViewID)
    {
        for (int i = 0; i < ViewChangeButtons.Length; i++)
        {
            if (_ViewID == i)
            {
                SelectViewBKSprite[i].spriteName = "phb-5a";
                SelectViewTextSprite[i].spriteName = SelectViewTextSpriteLinks[2 + i];
                SelectViewOriginalTextSprite[i].gameObject.SetActive(true);
            }
            else {
                SelectViewBKSprite[i].spriteName = "phb-13a";
                SelectViewTextSprite[i].spriteName = SelectViewTextSpriteLinks[i];
                SelectViewOriginalTextSprite[i].gameObject.SetActive(false);
            }
        }
    }

    void SetContextView(int _ViewID)
    {
        // Only the view whose index equals _ViewID stays active; an out-of-range id hides them
        // all.
        for (int i = 0; i < ContextViews.Length; i++)
        {
            if (_ViewID == i)
            {
                ContextViews[i].SetActive(true);
            }
            else {
                ContextViews[i].SetActive(false); 
            }
        }
    }

    void InitFriendView()
    {
        // Sorts FriendsList in place before building. Friends with flash 0 or below get no row,
        // but a row's ID is its FriendsList index i while drapNum counts only the rows made. So
        // IDs and on-screen positions drift apart whenever a skipped entry precedes a shown one.
        Server_Player.FriendsList.Sort(MyFriends.CompareByFlashDesOrder);

        float cardWidthX = UIParents[ViewStateFriend].GetComponent<UIBetterGrid>().cellSize;
        int drapNum = 0;

        if (MyFriendList.Count == 0)
        {
            for (int i = 0; i < Server_Player.FriendsList.Count; i++)
            {
                GameFlashWorldRankSelectItem nGameFlashWorldRankSelectItem = null;
                if (Server_Player.FriendsList[i].flash > 0)
                {
                    GameObject go = Instantiate(SelectItemPrefabs[ViewStateFriend].gameObject) as GameObject;
                    nGameFlashWorldRankSelectItem = go.GetComponent<GameFlashWorldRankSelectItem>();

                    nGameFlashWorldRankSelectItem.gameObject.transform.parent = UIParents[ViewStateFriend].transform;
                    nGameFlashWorldRankSelectItem.gameObject.transform.localScale = CTools.getVector3(1,1,1);
                    nGameFlashWorldRankSelectItem.Init(i,Server_Player.FriendsList[i],this);
                    nGameFlashWorldRankSelectItem.transform.localPosition = CTools.getVector3(0, -cardWidthX * drapNum, 0);
                    MyFriendList.Add(nGameFlashWorldRankSelectItem);

                    drapNum++;

                }
            }


            // Parks the fade-out node directly under the last row: with 4 rows and a cellSize of
            // 100 it sits at y = -400.
            FadeOutDropNodes[ViewStateFriend].transform.localPosition = CTools.getVector3(0,-cardWidthX*drapNum, 0);
   
        }
    }

    /// <summary>
    /// Practice variant of the friend list. It destroys the current friend rows and generates three
    /// rivals with random names and scores. It merges them with every friend whose flash is above
    /// zero, sorts the merged list and gives every entry a row named by its index. It ends with a
    /// grid refresh, which InitFriendView does not do.
    /// </summary>
    void InitFriendViewTeach()
    {
        for (int i = MyFriendList.Count - 1; i >= 0; i--)
        {
            Destroy(MyFriendList[i].gameObject);
        }

        // Emptying the list after destroying the rows lets the MyFriendList.Count == 0 check below
        // pass.
        MyFriendList.Clear();

        int nMyBestHistoryRecord = GlobalGameDate.era[0];
        Server_Player.FriendsList.Sort(MyFriends.CompareByFlashDesOrder);

        ////////////开始数据处理///////////////
        //首先TUTU生成3个竞争对手
        TeachMyFriendRank.Clear();

        for (int i = 0; i < 3; i++)
        {
            MyFriends mMyFriend = new MyFriends();


            mMyFriend.playername = GlobalGameDate.getRandomName();
            // Random.Range with ints excludes the maximum, so heads fall in 1..10.
            mMyFriend.UserHead = Random.Range(1, 11);
            // Rival i scores in [best + offset, best + offset + 10000). For example, with a best
            // of 20000, rival 1 lands in 70000..79999.
            mMyFriend.flash = Random.Range(nMyBestHistoryRecord + TipMyFriendScoreFloat[i] , nMyBestHistoryRecord + TipMyFriendScoreFloat[i] + 10000);
            mMyFriend.userid = Random.Range(1000000,9999999).ToString();

            TeachMyFriendRank.Add(mMyFriend);
        }
        for (int i = 0; i < Server_Player.FriendsList.Count; i++)
        {

            if (Server_Player.FriendsList[i].flash > 0)
            {
                TeachMyFriendRank.Add(Server_Player.FriendsList[i]);
            }
        }

        TeachMyFriendRank.Sort(MyFriends.CompareByFlashDesOrder);
        Server_Player.FriendsList.Sort(MyFriends.CompareByFlashDesOrder);

        float cardWidthX = UIParents[ViewStateFriend].GetComponent<UIBetterGrid>().cellSize;
        int drapNum = 0;

        if (MyFriendList.Count == 0)
        {
            for (int i = 0; i < TeachMyFriendRank.Count; i++)
            {
                GameFlashWorldRankSelectItem nGameFlashWorldRankSelectItem = null;

                GameObject go = Instantiate(SelectItemPrefabs[ViewStateFriend].gameObject) as GameObject;
                nGameFlashWorldRankSelectItem = go.GetComponent<GameFlashWorldRankSelectItem>();

                nGameFlashWorldRankSelectItem.gameObject.transform.parent = UIParents[ViewStateFriend].transform;
                nGameFlashWorldRankSelectItem.gameObject.transform.localScale = CTools.getVector3(1, 1, 1);
                nGameFlashWorldRankSelectItem.Init(i, TeachMyFriendRank[i],this);
                nGameFlashWorldRankSelectItem.transform.localPosition = CTools.getVector3(0, -cardWidthX * drapNum, 0);
                nGameFlashWorldRankSelectItem.name = "GameFlashRankShowWorldItem" + i;
                MyFriendList.Add(nGameFlashWorldRankSelectItem);

                drapNum++;
            }
            FadeOutDropNodes[ViewStateFriend].transform.localPosition = CTools.getVector3(0, -cardWidthX * drapNum, 0);
        }

        StartCoroutine(RefreshUIGrid(ViewStateFriend));
    }

    void InitWorldFriendView()
    {
        // An empty cache means nothing was fetched yet, or the last reply was empty, so a request
        // with Type 0 and Index 0 goes out. Otherwise rows are built from the cached data.
        if (WorldFriendRank.Count == 0)
        {
            StartCoroutine(GetNetWorkRankList(0, 0));
        }
        else {
            UpdataWorldFriendView();
        }
    }

    void UpdataWorldFriendView()
    {
        // Every entry gets a row, so position comes from i directly; no fade-out node is moved
        // here.
        WorldFriendRank.Sort(MyFriends.CompareByFlashDesOrder);

        float cardWidthX = UIParents[ViewStateWorld].GetComponent<UIBetterGrid>().cellSize;

        if (WorldFriendList.Count == 0)
        {
            for (int i = 0; i < WorldFriendRank.Count; i++)
            {
                GameFlashWorldRankSelectItem nGameFlashWorldRankSelectItem = null;

                GameObject go = Instantiate(SelectItemPrefabs[ViewStateWorld].gameObject) as GameObject;
                nGameFlashWorldRankSelectItem = go.GetComponent<GameFlashWorldRankSelectItem>();

                nGameFlashWorldRankSelectItem.gameObject.transform.parent = UIParents[ViewStateWorld].transform;
                nGameFlashWorldRankSelectItem.gameObject.transform.localScale = CTools.getVector3(1, 1, 1);
                nGameFlashWorldRankSelectItem.Init(i,WorldFriendRank[i],this);
                nGameFlashWorldRankSelectItem.transform.localPosition = CTools.getVector3(0, -cardWidthX * i, 0);
                WorldFriendList.Add(nGameFlashWorldRankSelectItem);

            }

            // The grid refresh starts only when rows were just created.
            StartCoroutine(RefreshUIGrid(ViewStateWorld));
        }
    }

    IEnumerator RefreshUIGrid(int gridIndext)
    {
        // Waits for the end of the frame so the newly parented rows are in place before
        // UIBetterGrid reorders and wraps them.
        yield return new WaitForEndOfFrame();
        UIBetterGrid nUIBetterGrid = UIParents[gridIndext].GetComponent<UIBetterGrid>();
        nUIBetterGrid.SortBasedOnScrollMovement();
        nUIBetterGrid.WrapContent();
    }


    /// <summary>
    /// Invoked by name through the method-name strings passed to UI_SureBuy in the failure
    /// callback; both results only re-enable the collider.
    /// </summary>
    void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }

    void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }


    public IEnumerator GetNetWorkRankList(int Type, int Index)
    {
        // Nothing happens without network reachability. Otherwise it polls once per second while
        // Server_Player.URL is empty and cntCheaterError equals 1, then shows a 120-wide waiting
        // dialog and posts UserID, Type and Index.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            while (string.IsNullOrEmpty(Server_Player.URL) && GameGUIControler.cntCheaterError == 1)
            {
                yield return new WaitForSeconds(1);
            }
            if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
            {
                yield return 0;
            }
            // Buttons stay disabled until one of the two callbacks re-enables them.
            CTools.SetButtonCanOnClick(this.gameObject, false);
            GameObject go = myGameGUIControler.UI_SureBuy(this.gameObject, 120, "网络连接中，请稍后。。。",-2, string.Empty, string.Empty);
            WWWForm nWWWForm = new WWWForm();
            nWWWForm.AddField("UserID", (string)GlobalGameDate.PlayerID);
            nWWWForm.AddField("Type", Type.ToString());
            nWWWForm.AddField("Index", Index.ToString());
            MyHttpsHelper nMyWWWHelper = new MyHttpsHelper();

            // The success callback closes the waiting dialog, restores input and replaces
            // WorldFriendRank with the parsed reply.
            nMyWWWHelper.WWW(Server_Player.URL + Server_Player.B_RankGetworldRank, nWWWForm, delegate (string v, MonoBehaviour monoBehaviourWWW)
            {

                GameGUIControler.isShowSureBuy = false;
                CTools.SetButtonCanOnClick(this.gameObject , true);
                CTools.SetBoxCollider(this.gameObject, true);
                if (go != null)
                {

                    go.SetActive(false);
                    //Release Cash
                    DestroyImmediate(go);
                }

                Debug.Log(v);
                // Cleared before parsing, so an empty reply leaves the cache empty and the next
                // world-tab open sends a new request; rows are built only for a non-empty reply.
                WorldFriendRank.Clear();
                if (!string.IsNullOrEmpty(v)) {
                    JsonData jsonData = JsonMapper.ToObject(v);

                    if (jsonData.IsArray)
                    {
                        // The last array element is a summary holding Rank and Score, so player
                        // entries stop one short: an 11-element reply yields 10 players.
                        for (int j = 0; j < jsonData.Count - 1; j++)
                        {
                            MyFriends nMyFriends = new MyFriends();

                            nMyFriends.userid = jsonData[j]["UserID"].ToString();
                            nMyFriends.playername = jsonData[j]["NickName"].ToString();
                            // int.Parse throws on a non-numeric field, and the rest of this
                            // callback, including the row build, then does not run.
                            nMyFriends.UserHead = int.Parse(jsonData[j]["UserHead"].ToString());
                            nMyFriends.herolevel = int.Parse(jsonData[j]["HeroLevel"].ToString());
                            nMyFriends.honors = int.Parse(jsonData[j]["Honors"].ToString());
                            nMyFriends.flash = int.Parse(jsonData[j]["Score"].ToString());
                            // The single Score fills flash and both best-record fields, and the
                            // single Combo, Line and Speed values are copied into all three PK
                            // slots.
                            nMyFriends.CurrentBestHistoryRecord = nMyFriends.flash;
                            nMyFriends.OriginBestHistoryRecord = nMyFriends.flash;
                            nMyFriends.signature = jsonData[j]["signature"].ToString();
                            nMyFriends.PK_Combo[0] = int.Parse(jsonData[j]["Combo"].ToString());
                            nMyFriends.PK_Line[0] = int.Parse(jsonData[j]["Line"].ToString());
                            nMyFriends.PK_Speed[0] = int.Parse(jsonData[j]["Speed"].ToString());
                            nMyFriends.PK_Combo[1] = nMyFriends.PK_Combo[0];
                            nMyFriends.PK_Line[1] = nMyFriends.PK_Line[0];
                            nMyFriends.PK_Speed[1] = nMyFriends.PK_Speed[0];

                            nMyFriends.PK_Combo[2] = nMyFriends.PK_Combo[0];
                            nMyFriends.PK_Line[2] = nMyFriends.PK_Line[0];
                            nMyFriends.PK_Speed[2] = nMyFriends.PK_Speed[0];

                            WorldFriendRank.Add(nMyFriends);
                        }
                        int rank = int.Parse(jsonData[jsonData.Count - 1]["Rank"].ToString());
                        int score = int.Parse(jsonData[jsonData.Count - 1]["Score"].ToString());
                        rank--;
   
                    }
                    UpdataWorldFriendView();
                }
                
            },
            delegate (string v, MonoBehaviour monoBehaviourWWW)
            {

                // The failure callback closes the waiting dialog and re-enables the buttons. It
                // then reuses go for a notice dialog whose two results call the
                // UI_SureDialog_Result methods by name.
                GameGUIControler.isShowSureBuy = false;
                CTools.SetButtonCanOnClick(this.gameObject, true);

                if (go != null)
                {
                    go.SetActive(false);
                    //Release Cash
                    DestroyImmediate(go);
                }
                go = myGameGUIControler.UI_SureBuy(this.gameObject, 28, "需要联网的哦,哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                Debug.Log(v);


            });

            // The coroutine drives the helper itself, advancing it in 0.1 s steps through onUpdate
            // until isRun turns false.
            while (nMyWWWHelper.isRun)
            {
                yield return new WaitForSeconds(0.1f);
                nMyWWWHelper.onUpdate(0.1f);
            }

            nMyWWWHelper = null;

            yield return 0;
        }
    }




    public void RefreshSelectNum()
    {
        // Six slots are hard-coded here. For example, with 2 slots filled the label reads
        // "还可以选定4个目标".
        int selectNum = 6 - CheckSelectFriendNum();

        TextComboNum.text = "还可以选定" + selectNum + "个目标";
    }

    public static int CheckSelectFriendNum()
    {
        int MyFriendSelectNum = 0;
        // Counts filled slots wherever they sit; null and empty strings both count as free.
        for (int i = 0; i < GlobalGameDate.SelectMyFriendList.Length; i++)
        {
            if (!string.IsNullOrEmpty(GlobalGameDate.SelectMyFriendList[i]))
            {
                MyFriendSelectNum++;
            }
        }
        return MyFriendSelectNum;
    }

    //检查是否在已经选定的好友
    public static int CheckSelectMyFriend(string strFriend)
    {
        // Returns the first slot whose user id equals strFriend, or -1. Equals is called on
        // strFriend, so a null argument throws, while null slots simply don't match.
        for (int i = 0; i < GlobalGameDate.SelectMyFriendList.Length; i++)
        {
            if (strFriend.Equals(GlobalGameDate.SelectMyFriendList[i]))
            {
                return i;
            }
        }
        return -1;
    }

    //检查是否能选定好友
    public static int CheckCanAddSelectMyFriend()
    {
        // Returns the first null or empty slot, or -1 when every slot is taken; the row click
        // treats -1 as "cannot add".
        for (int i = 0; i < GlobalGameDate.SelectMyFriendList.Length; i++)
        {
            if (string.IsNullOrEmpty(GlobalGameDate.SelectMyFriendList[i]))
            {
                return i;
            }
        }
        return -1;
    }

    //获取好选定世界好友
    public static MyFriends GetSelectWorldFriend(string UserID)
    {
        // Linear search of the cached world ranking by user id; returns null when the id is
        // absent, including when the cache was never filled.
        for (int i = 0; i < WorldFriendRank.Count; i++)
        {
            if (WorldFriendRank[i].userid.Equals(UserID))
            {
                return WorldFriendRank[i];
            }
        }
        return null;
    }

    //保存选定的好友
    public static void SaveSelectMyFriend()
    {
        // Each filled slot is resolved to a MyFriends, trying the friends list first, then the
        // world cache, then a new record built from the stored name, head and score. Every slot is
        // then cleared and the resolved entries are rewritten from slot 0, closing gaps: [a, null,
        // b] becomes [a, b, null].
        SelectMyFriend.Clear();
        for (int i = 0; i < GlobalGameDate.SelectMyFriendList.Length; i++)
        {
            if (!string.IsNullOrEmpty(GlobalGameDate.SelectMyFriendList[i]))
            {
                MyFriends nMyFriends = Server_Player.GetMyFriends(GlobalGameDate.SelectMyFriendList[i]);
                if (nMyFriends == null)
                {
                    nMyFriends = GetSelectWorldFriend(GlobalGameDate.SelectMyFriendList[i]);
                }
                if (nMyFriends != null)
                {
                    // The claim state is written onto the found shared record. For a found player,
                    // the stored slot score is then refreshed from that record's current flash.
                    nMyFriends.MyFlashGetState = (int)GlobalGameDate.FlashSelectMyFriendState[i];
                    SelectMyFriend.Add(nMyFriends);
                }
                else
                {
                    nMyFriends = new MyFriends();
                    nMyFriends.userid = GlobalGameDate.SelectMyFriendList[i];
                    nMyFriends.playername = GlobalGameDate.SelectMyFriendNameList[i];
                    nMyFriends.UserHead = GlobalGameDate.SelectMyFriendHeadList[i];
                    nMyFriends.flash = GlobalGameDate.SelectMyFriendScoreList[i];
                    nMyFriends.MyFlashGetState = (int)GlobalGameDate.FlashSelectMyFriendState[i];
                    SelectMyFriend.Add(nMyFriends);
                }
            }
        }

        for (int i = 0; i < GlobalGameDate.SelectMyFriendList.Length; i++)
        {
            GlobalGameDate.SelectMyFriendList[i] = null;
            GlobalGameDate.SelectMyFriendNameList[i] = null;
            GlobalGameDate.SelectMyFriendHeadList[i] = 0;
            GlobalGameDate.SelectMyFriendScoreList[i] = 0;
            GlobalGameDate.FlashSelectMyFriendState[i] = 0;
        }

        for (int i = 0; i < SelectMyFriend.Count; i++)
        {
            GlobalGameDate.SelectMyFriendList[i] = SelectMyFriend[i].userid;
            GlobalGameDate.SelectMyFriendNameList[i] = SelectMyFriend[i].playername;
            GlobalGameDate.SelectMyFriendHeadList[i] = SelectMyFriend[i].UserHead;
            GlobalGameDate.SelectMyFriendScoreList[i] = SelectMyFriend[i].flash;
            GlobalGameDate.FlashSelectMyFriendState[i] = SelectMyFriend[i].MyFlashGetState;
        }
        // Persists the compacted slots. Close calls this before the rank screen reads them.
        GlobalGameDate.SaveFlashRank();
    }


    //检查是否收获
    public static void CheckFlashRankGet(int MyScore)
    {
        // Every filled slot still in state 0 flips to 1 once MyScore reaches its stored score. For
        // example, against a stored 50000, a MyScore of 50000 flips it and 49999 does not. Slots
        // already above 0 are left alone.
        for (int i = 0; i < GlobalGameDate.SelectMyFriendList.Length; i++)
        {
            if (!string.IsNullOrEmpty(GlobalGameDate.SelectMyFriendList[i]))
            {
                Debug.Log("Get i = " + GlobalGameDate.FlashSelectMyFriendState[i]);
                Debug.Log("Score i = " + GlobalGameDate.SelectMyFriendScoreList[i]);
                if ((int)GlobalGameDate.FlashSelectMyFriendState[i] == 0 && MyScore >= GlobalGameDate.SelectMyFriendScoreList[i])
                {
                    GlobalGameDate.FlashSelectMyFriendState[i] = 1;
                }
            }
        }

        GlobalGameDate.SaveFlashRank();
    }
    
	// Update is called once per frame
	void Update () {
        
	}


    public void Close(GameObject go)
    {
        // Saving comes first so that UpdataFriendRank reads the compacted slots; then the rank
        // screen's and the top bar's buttons are re-enabled.
        SaveSelectMyFriend();
        if (FlashRank != null)
        {
            GameFlashRankControler nGameFlashRankControler = FlashRank.GetComponent<GameFlashRankControler>();
            if (nGameFlashRankControler != null)
            {
                nGameFlashRankControler.UpdataFriendRank();
            }
            CTools.SetButtonCanOnClick(FlashRank, true);
        }
        myGameGUIControler.gameShowTopData.SetButtonCanOnClick(true);
        // Started by name; the object is destroyed only at the end of the frame, after this click
        // has been handled.
        StartCoroutine("CloseGameObject");
    }

    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }
}
