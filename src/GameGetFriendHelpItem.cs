/*
 * Drives one cell of the friend-help grid, which shows either a friend to receive a gift or a
 * level number for the star flow. The controller calls Init or InitGetStars after creating the
 * cell; clicks toggle selection or, in mode 2, report the level back to the controller. SendOK
 * starts SendMail for selected cells, which posts a form to the server and shows a sent mark, or
 * restores the selection and opens one shared error dialog.
 */
using UnityEngine;
using System.Collections;

public class GameGetFriendHelpItem : MonoBehaviour {
    public UIEventListener AddFriendButton;
    public UISprite HeadIcon;
    public UILabel NickName;

    public UISprite SelectIcon;
    public UISprite SelectIconLayer;

    public GameObject Wait;

    public int MiniItemId=0;
	/// <summary>
	/// Besides the listed values, SendOK sets 100 while a request is running, so clicks and further
	/// sends are ignored until it finishes.
	/// </summary>
	private int issend=0;//0,显示选择，1,显示已选，2 显示已赠送
    public GameGetFriendHelpControler gfh;//创建信件窗口

    public MyFriends mf;//好友
    GameGUIControler m_GGC;

    /// <summary>
    /// Static so that when several sends fail together only one dialog opens; the dialog's OK and
    /// Cancel handlers reset it.
    /// </summary>
    static bool SendFail = false;
    // Use this for initialization
    void Start()
    {
        AddFriendButton.onClick = new UIEventListener.VoidDelegate(SelectFriendOnClick);
        Wait.SetActive(false);

        m_GGC = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
    }

    //初始化
    public void Init(int id, GameGetFriendHelpControler the, MyFriends mf,int heagindex,string heagname)
    {
        // Called by the controller after creating the cell; the id is the cell's slot in the grid.
        MiniItemId = id; 
        this.gfh = the;
        this.mf = mf;

        //修改个人资料
        HeadIcon.spriteName = "GameSet_Head" + heagindex;//使用图片头像
        NickName.text = heagname;

        // A cell already marked as sent keeps its sent icon; any other state is reset to
        // unselected.
        if (issend == 2)
        {
            SelectIcon.transform.gameObject.SetActive(true);
            SelectIcon.spriteName = "GameEnergy_20";
        }
        else
        {
            issend = 0;
            SelectIcon.transform.gameObject.SetActive(false);
        }

        // Alpha 200 is the dimmed look of an unselected cell; selecting raises it to 255.
        CTools.SetUISpriteColor(SelectIconLayer, 255, 255, 255, 200);


    }

    public void InitGetStars(int id, GameGetFriendHelpControler the, string levelnum, bool target,bool changelook)
    {

        MiniItemId = id;
        this.gfh = the;

        // The label doubles as data: SelectFriendOnClick parses it as the level number.
        NickName.text = levelnum;

        if (target)
        {
            HeadIcon.transform.gameObject.SetActive(true);
        }
        else
        {
            HeadIcon.transform.gameObject.SetActive(false);
        }

        if (changelook)
        {
            SelectIcon.transform.gameObject.SetActive(true);
        }
        else
        {
            SelectIcon.transform.gameObject.SetActive(false);
        }

        CTools.SetUISpriteColor(SelectIconLayer, 255, 255, 255, 200);

    }


    //选中好友
    private void SelectFriendOnClick(GameObject go)
    {
        // In star mode a click picks the level and closes the popup instead of toggling selection.
        if(gfh.gfhind==2)
        {

            // Must come before Close so gettype is already 1 when Close checks it.
            GlobalGameDate.WantToGetStarsLevel = int.Parse(NickName.text);
            gfh.gettype = 1;
            gfh.Close(null);
            return;

        }

        // Toggles between 0 and 1 only; states 2 and 100 ignore clicks.
        if (issend==0)
        {
            issend = 1;
            SelectIcon.transform.gameObject.SetActive(true);
            CTools.SetUISpriteColor(SelectIconLayer, 255, 255, 255, 255);
            return;
        }
        else if (issend==1)
        {
            issend = 0;
            SelectIcon.transform.gameObject.SetActive(false);
            CTools.SetUISpriteColor(SelectIconLayer, 255, 255, 255, 200);
            return;
        }
    }


    //开始发送
    public void SendOK()
    {
        if (issend == 1)
        {
            // Marks the cell as busy before the request starts so it cannot be sent twice.
            issend = 100;
            Wait.SetActive(true);
            SelectIcon.transform.gameObject.SetActive(false);

            switch (gfh.gfhind)
            {
                case 0:
                    // Modes 0 and 1 send the same request apart from the Type field; mode 2 sends
                    // nothing.
                    StartCoroutine(SendMail("", "", mf.userid, " ", "-1","0","3"));
                    break;
                case 1:
                    StartCoroutine(SendMail("", "", mf.userid, " ", "-1", "0","5"));
                    break;
                default:
                    break;

            }
        }
    }
    /// <summary>
    /// 提示工具取消，发送函数
    /// </summary>
    private void UI_SureDialog_ResultCancel()
    {
        SendFail = false;
        CTools.SetBoxCollider(gfh.gameObject, true);
    }
    /// <summary>
    /// 提示工具确定，发送函数
    /// </summary>
    private void UI_SureDialog_ResultOK()
    {
        SendFail = false;
        CTools.SetBoxCollider(gfh.gameObject, true);
    }

    // Update is called once per frame
    void Update () {
	
	}

    


    /// <summary>
    /// 发送内容
    /// </summary>
    public IEnumerator SendMail(string title, string content, string SendId, string otherdate, string goodid, string gratfood, string type)
    {
        // Waits one second first when the network is reachable, the server URL is empty and
        // cntCheaterError is 1.
        if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.URL)&&GameGUIControler.cntCheaterError==1)
        {
            yield return new WaitForSeconds(1f);
        }
        

        // Polls once per frame until a player ID exists, since the form's From field needs it.
        while (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID) == true)
        {
            yield return 0;
        }

        WWWForm wForm = new WWWForm();

        wForm.AddField("Title", title);
        wForm.AddField("Content", content);
        wForm.AddField("From", (string)GlobalGameDate.PlayerID);
        wForm.AddField("To", SendId);
        wForm.AddField("other", otherdate);
        wForm.AddField("ItemId", goodid);
        wForm.AddField("ItemCount", gratfood);
        wForm.AddField("Type", type);

        WWW w = new WWW(Server_Player.URL + Server_Player.SendMail, wForm);

        yield return w;

        // On a network error the cell goes back to selected (issend 1) so the user can retry with
        // Send.
        if (w.error != null)
        {
            Debug.Log(w.error);
            Wait.SetActive(false);
            SelectIcon.transform.gameObject.SetActive(true);
            issend = 1;
            if (!SendFail)
            {
                SendFail = true;
                // Blocks the popup's input until the dialog is answered.
                CTools.SetBoxCollider(gfh.gameObject, false);
                m_GGC.UI_SureBuy(gameObject, 28, "需要联网的哦,哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            }
            
        }
        else
        {
            Debug.Log(w.text);
            
            // The body must be an integer; 1 means delivered, any other number is treated as a
            // refusal.
            int finish = int.Parse(w.text);
            if(finish==1)
            {
                // State 2 locks the cell as sent and shows the sent icon.
                issend = 2;
                Wait.SetActive(false);
                SelectIcon.transform.gameObject.SetActive(true);
                SelectIcon.spriteName = "GameEnergy_20";
                CTools.SetUISpriteColor(SelectIconLayer, 255, 255, 255, 200);
            }
            else
            {
                Wait.SetActive(false);
                SelectIcon.transform.gameObject.SetActive(true);
                issend = 1;
                if (!SendFail)
                {
                    SendFail = true;
                    CTools.SetBoxCollider(gfh.gameObject, false);
                    m_GGC.UI_SureBuy(gameObject, 28, "对方邮箱已满，无法发送哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                }
            }
        }
        
    }


}
