/*
 * Shows a ranking window with two tabs, one for friends and one for the world. Start calls SetUp,
 * which wires the click handlers, and SetUp then calls Init, which clears the static row caches
 * and opens the friend tab. SetViewID updates the tab buttons and the content panes, then builds
 * rows from Server_Player.FriendsList or from GameFlashWorldRankSelectControler.WorldFriendRank.
 * When the world list is empty, a coroutine first posts a request, parses the JSON reply into that
 * list and builds the rows from its callback. Closing re-enables the parent and top-bar buttons
 * and destroys the window after the current frame ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;

public class GameFlashWorldRankControler : MonoBehaviour
{
    /// <summary>
    /// The view IDs double as indexes into viewButtons, contextViews, gridRoots, itemPrefabs and
    /// gridEnds.
    /// </summary>
    public const int VIEW_FRIEND = 0;
    public const int VIEW_WORLD = 1;

    public UIEventListener exitButton;
    public UIEventListener[] viewButtons;
    public UISprite[] buttonBackSprites;
    public UISprite[] buttonTextSprites;
    public UISprite[] selectedMarks;
    public GameObject[] contextViews;
    public GameObject[] gridRoots;
    public GameFlashWorldItem[] itemPrefabs;
    public GameObject[] gridEnds;
    public GameObject parentButtonObject;

    private GameGUIControler gameGUI;
    private Animator animator;
    /// <summary>
    /// These lists are static, so they outlive an instance. A non-empty list means its rows are
    /// already built, and the build methods then skip building.
    /// </summary>
    private static List<GameFlashWorldItem> friendItems = new List<GameFlashWorldItem>();
    private static List<GameFlashWorldItem> worldItems = new List<GameFlashWorldItem>();
    private int currentViewID = 0;
    /// <summary>
    /// SetViewButtonState uses entry i as the unselected text sprite for button i and entry 2+i as
    /// its selected text sprite.
    /// </summary>
    private static string[] buttonTextSpriteNames = new string[4] { "phb-8a", "phb-9a", "phb-6a", "phb-7a" };
    /// <summary>
    /// Built lazily on the first click. It maps button GameObject names to tab indexes.
    /// </summary>
    private static Dictionary<string, int> viewButtonMap;

    private void SetUp()
    {
        // Needs a scene object named "GameGUI" that has a GameGUIControler. If either is missing,
        // this line throws NullReferenceException.
        gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        animator = GetComponent<Animator>();

        // Plain assignment replaces any handler already set on these listeners.
        exitButton.onClick = ExitOnClick;
        for (int i = 0; i < viewButtons.Length; i++)
        {
            viewButtons[i].onClick = ViewChangeOnClick;
        }
        Init();
    }

    private void Init()
    {
        gameGUI.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSePoint);

        // Clearing here makes each new window build fresh rows instead of reusing rows from a
        // destroyed instance.
        friendItems.Clear();
        worldItems.Clear();

        SetViewID(VIEW_FRIEND);
    }

    private void ExitOnClick(GameObject go)
    {
        CloseWindow(go);
    }

    private void ViewChangeOnClick(GameObject go)
    {
        // Buttons are identified only by name. Names other than "Button1" and "Button2" are
        // ignored.
        string buttonName = go.name;
        if (buttonName != null)
        {
            if (viewButtonMap == null)
            {
                Dictionary<string, int> dictionary = new Dictionary<string, int>(2);
                dictionary.Add("Button1", 0);
                dictionary.Add("Button2", 1);
                viewButtonMap = dictionary;
            }
            int index;
            if (viewButtonMap.TryGetValue(buttonName, out index))
            {
                switch (index)
                {
                    case 0:
                        // Clicking the tab that is already active does nothing, so the list is not
                        // sorted again.
                        if (currentViewID != VIEW_FRIEND)
                        {
                            SetViewID(VIEW_FRIEND);
                        }
                        break;
                    case 1:
                        if (currentViewID != VIEW_WORLD)
                        {
                            SetViewID(VIEW_WORLD);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Sets button state and pane visibility before content. An ID other than 0 or 1 leaves every
    /// button unselected, every pane hidden and no rows built.
    /// </summary>
    public void SetViewID(int viewID)
    {
        currentViewID = viewID;

        SetViewButtonState(viewID);
        SetContextView(viewID);
        switch (viewID)
        {
            case VIEW_FRIEND:
                InitFriendView();
                break;

            case VIEW_WORLD:
                InitWorldFriendView();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Assumes buttonBackSprites, buttonTextSprites and selectedMarks are at least as long as
    /// viewButtons. For viewID 1, button 1 gets "phb-5a", text entry 3 and a visible mark, while
    /// button 0 gets "phb-13a", text entry 0 and a hidden mark.
    /// </summary>
    public void SetViewButtonState(int viewID)
    {
        for (int i = 0; i < viewButtons.Length; i++)
        {
            if (viewID == i)
            {
                buttonBackSprites[i].spriteName = "phb-5a";
                buttonTextSprites[i].spriteName = buttonTextSpriteNames[2 + i];// 文字
                selectedMarks[i].gameObject.SetActive(true);
            }
            else
            {
                buttonBackSprites[i].spriteName = "phb-13a";
                buttonTextSprites[i].spriteName = buttonTextSpriteNames[i]; // 文字
                selectedMarks[i].gameObject.SetActive(false);
            }
        }
    }

    private void SetContextView(int viewID)
    {
        for (int i = 0; i < contextViews.Length; i++)
        {
            if (viewID == i)
            {
                contextViews[i].SetActive(true);
            }
            else
            {
                contextViews[i].SetActive(false);
            }
        }
    }

    private void InitFriendView()
    {
        // Sorts the shared friends list in place every time this tab opens. Rows that already
        // exist keep the data they were given.
        Server_Player.FriendsList.Sort(MyFriends.CompareByFlashDesOrder);

        // Rows stack downward one cell apart. With cellSize 100, the third row (int_i 2) sits at y
        // = -200.
        float gridCellSize = gridRoots[VIEW_FRIEND].GetComponent<UIBetterGrid>().cellSize;
        int int_i = 0;
        if (friendItems.Count == 0)
        {
            for (int i = 0; i < Server_Player.FriendsList.Count; i++)
            {
                GameFlashWorldItem item = null;

                GameObject temp = Instantiate(itemPrefabs[0].gameObject) as GameObject;
                item = temp.GetComponent<GameFlashWorldItem>();

                item.gameObject.transform.parent = gridRoots[VIEW_FRIEND].transform;
                // Assigning transform.parent keeps the world transform, so the local scale is
                // reset to 1 after reparenting.
                item.gameObject.transform.localScale = CTools.getVector3(1, 1, 1);

                item.Init(i, Server_Player.FriendsList[i], this);

                item.transform.localPosition = CTools.getVector3(0, -gridCellSize * int_i, 0);

                friendItems.Add(item);
                int_i++;
            }

            // The end marker sits one cell below the last row. With 3 friends and cellSize 100 it
            // is at y = -300, and with no friends it is at 0.
            gridEnds[VIEW_FRIEND].transform.localPosition = CTools.getVector3(0, -gridCellSize * int_i, 0);
        }
    }

    private void InitWorldFriendView()
    {
        // An empty cache triggers a fetch with type 0 and index 0, and the fetch's callback builds
        // the rows. Otherwise the cached ranking is reused.
        if (GameFlashWorldRankSelectControler.WorldFriendRank.Count == 0)
        {
            StartCoroutine(GetNetWorkRankList(VIEW_FRIEND, 0));
        }
        else
        {
            UpdataWorldFriendView();
        }
    }

    private void UpdataWorldFriendView()
    {
        // World rows are placed by i, and no end marker is moved for this view.
        GameFlashWorldRankSelectControler.WorldFriendRank.Sort(MyFriends.CompareByFlashDesOrder);

        float gridCellSize = gridRoots[VIEW_WORLD].GetComponent<UIBetterGrid>().cellSize;
        if (worldItems.Count == 0)
        {
            for (int i = 0; i < GameFlashWorldRankSelectControler.WorldFriendRank.Count; i++)
            {
                GameFlashWorldItem item = null;

                GameObject temp = Instantiate(itemPrefabs[1].gameObject) as GameObject;
                item = temp.GetComponent<GameFlashWorldItem>();

                item.gameObject.transform.parent = gridRoots[VIEW_WORLD].transform;
                item.gameObject.transform.localScale = CTools.getVector3(1, 1, 1);

                item.Init(i, GameFlashWorldRankSelectControler.WorldFriendRank[i], this);

                item.transform.localPosition = CTools.getVector3(0, -gridCellSize * i, 0);

                worldItems.Add(item);
            }
        }
    }

    /// <summary>
    /// Both dialog results re-enable this window's box collider.
    /// </summary>
    private void EnableColliderOnCancel()
    {
        CTools.SetBoxCollider(gameObject, true);
    }

    private void EnableColliderOnOk()
    {
        CTools.SetBoxCollider(gameObject, true);
    }

    public IEnumerator GetNetWorkRankList(int int_Flag, int int_t)
    {
        // Waits in one-second steps while the network is reachable, Server_Player.URL is still
        // empty and cntCheaterError equals 1. When the device is offline, this wait is skipped.
        while (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.URL) && GameGUIControler.cntCheaterError == 1)
        {
            yield return new WaitForSeconds(1f);
        }

        // Yields one frame at a time until a player ID exists. If it never gets set, the loop
        // never ends.
        while (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
        {
            yield return (0);
        }

        // Blocks clicks while the request is pending, and both callbacks turn them back on. The
        // wait box is kept in a variable so the callbacks can destroy it.
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject WaitBoxTem = gameGUI.UI_SureBuy(this.gameObject, 120, "网络连接中，请稍后。。。", -2, string.Empty, string.Empty);

        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        form.AddField("Type", int_Flag.ToString());
        form.AddField("Index", int_t.ToString());
        MyHttpsHelper helper = new MyHttpsHelper();
        bool isbool = true;

        helper.WWW(Server_Player.URL + Server_Player.B_RankGetworldRank, form,
        delegate (string string_msg, MonoBehaviour script)
        {
            GameGUIControler.isShowSureBuy = false;
            CTools.SetButtonCanOnClick(this.gameObject, true);
            CTools.SetBoxCollider(this.gameObject, true);
            if (WaitBoxTem != null)
            {
                WaitBoxTem.SetActive(false);
                Destroy(WaitBoxTem);
            }

            print(string_msg);

            // Clearing before parsing means an empty or non-array reply leaves the cache empty, so
            // the next visit fetches again.
            GameFlashWorldRankSelectControler.WorldFriendRank.Clear();
            if (!string.IsNullOrEmpty(string_msg))
            {
                JsonData jd = JsonMapper.ToObject(string_msg);

                if (jd.IsArray == true)
                {
                    // The last array element holds the player's own Rank and Score, so the loop
                    // stops one short. An 11-element reply gives 10 rank rows, and element 10 is
                    // read below.
                    for (int i = 0; i < (jd.Count - 1); i++)
                    {
                        MyFriends myf = new MyFriends();

                        myf.userid = jd[i]["UserID"].ToString();
                        myf.playername = jd[i]["NickName"].ToString();
                        // int.Parse throws on a missing or non-numeric field, which ends the
                        // callback before any rows are built.
                        myf.UserHead = int.Parse(jd[i]["UserHead"].ToString());
                        myf.herolevel = int.Parse(jd[i]["HeroLevel"].ToString());
                        myf.honors = int.Parse(jd[i]["Honors"].ToString());
                        myf.flash = int.Parse(jd[i]["Score"].ToString());
                        // The single server Score fills flash, lastGoldScore and Score. Slot 0 of
                        // each PK array is copied into slots 1 and 2.
                        myf.lastGoldScore = myf.flash;
                        myf.Score = myf.flash;
                        myf.signature = jd[i]["signature"].ToString();
                        myf.PK_Combo[0] = int.Parse(jd[i]["Combo"].ToString());
                        myf.PK_Line[0] = int.Parse(jd[i]["Line"].ToString());
                        myf.PK_Speed[0] = int.Parse(jd[i]["Speed"].ToString());
                        myf.PK_Combo[1] = myf.PK_Combo[0];
                        myf.PK_Line[1] = myf.PK_Line[0];
                        myf.PK_Speed[1] = myf.PK_Speed[0];
                        myf.PK_Combo[2] = myf.PK_Combo[0];
                        myf.PK_Line[2] = myf.PK_Line[0];
                        myf.PK_Speed[2] = myf.PK_Speed[0];

                        GameFlashWorldRankSelectControler.WorldFriendRank.Add(myf);
                    }

                    // Rank is lowered by one after parsing, so a server value of 5 becomes 4.
                    int Rank = int.Parse(jd[jd.Count - 1]["Rank"].ToString());
                    int Score = int.Parse(jd[jd.Count - 1]["Score"].ToString());//   这是你的分数
                    Rank -= 1;
                }
                // Also runs for a non-array reply, and then builds no rows because the cache is
                // empty.
                UpdataWorldFriendView();
            }
        },
        delegate (string string_err, MonoBehaviour script)
        {
            // On failure, clicks come back and the wait box is removed. The error dialog names its
            // result handlers by string, and those handlers re-enable the collider.
            GameGUIControler.isShowSureBuy = false;
            CTools.SetButtonCanOnClick(this.gameObject, true);
            if (WaitBoxTem != null)
            {
                WaitBoxTem.SetActive(false);
                Destroy(WaitBoxTem);
            }

            gameGUI.UI_SureBuy(this.gameObject, 28, "需要联网的哦,哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");

            print(string_err);
        });

        // Polls every 0.1 s. onUpdate advances the helper by that much time, and the loop exits
        // once isDone is set.
        while (isbool)
        {
            yield return new WaitForSeconds(0.1f);
            helper.onUpdate(0.1f);
            if (helper.isDone == true)//收到服务器返回的消息了
            {
                isbool = false;//取消每隔0.1秒检测
            }
        }

        helper = null;

        yield return (0);
    }

    void Update()
    {

    }

    /// <summary>
    /// Re-enables the button that opened this window and the top bar, then destroys the window
    /// through the coroutine started by name.
    /// </summary>
    public void CloseWindow(GameObject go)
    {
        if (parentButtonObject != null)
        {
            CTools.SetButtonCanOnClick(parentButtonObject, true);
        }
        gameGUI.gameShowTopData.SetButtonCanOnClick(true);
        StartCoroutine("CloseGameObject");
    }

    private IEnumerator DestroyAtEndOfFrame()
    {
        // Destruction waits until the end of the frame.
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }

    void Start()
    {
        SetUp();
    }

    private void UI_SureDialog_ResultCancel()
    {
        EnableColliderOnCancel();
    }

    private void UI_SureDialog_ResultOK()
    {
        EnableColliderOnOk();
    }

    /// <summary>
    /// Public entry point that closes the window the same way as the exit button.
    /// </summary>
    public void Close(GameObject go)
    {
        CloseWindow(go);
    }

    // 关闭游戏物体
    private IEnumerator CloseGameObject()
    {
        // Returns the inner enumerator so StartCoroutine("CloseGameObject") runs
        // DestroyAtEndOfFrame directly.
        return DestroyAtEndOfFrame();
    }
}
