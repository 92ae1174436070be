using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The mail box: lists the player's mails (unread first marked), opens one to show its text and
/// marks it read on the server. A mail that carries goods gives them through the reward popup; a
/// friend request mail is accepted by reading it, and the friends are read again.
/// </summary>
public class GameMailControler : MonoBehaviour
{
    /// <summary>Set when GameGUIControler destroys every panel: the next box builds its rows anew.</summary>
    public static bool bAwakeInit = true;

    /// <summary>Set when a round starts: mails may have come meanwhile, so the box reads them again.</summary>
    public static bool bReloadMails = true;

    /// <summary>A mail of this type asks the player to become the sender's friend.</summary>
    public const int MAIL_FRIEND_REQUEST = 1;

    public UIEventListener exitButton;
    public Transform mailGrid;
    /// <summary>One row: its UILabel shows the mail, a click on it opens the mail.</summary>
    public GameObject mailItemPrefab;
    public UILabel contentLabel;
    public GameObject noMailObject;

    private GameGUIControler gameGUI;
    private readonly List<GameObject> rows = new List<GameObject>();
    private readonly Dictionary<GameObject, MyMail> rowMails = new Dictionary<GameObject, MyMail>();

    void Start()
    {
        gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        exitButton.onClick = new UIEventListener.VoidDelegate(ExitOnClick);
        InitStart();
    }

    public void InitStart()
    {
        if (gameGUI == null)
        {
            return;
        }
        contentLabel.text = string.Empty;
        StartCoroutine(LoadMails());
    }

    private IEnumerator LoadMails()
    {
        if (bReloadMails || bAwakeInit || Server_Player.MailList.Count == 0)
        {
            bReloadMails = false;
            bAwakeInit = false;
            yield return StartCoroutine(Server_Player.GetMails());
        }
        BuildRows();
    }

    private void BuildRows()
    {
        for (int i = 0; i < rows.Count; i++)
        {
            Destroy(rows[i]);
        }
        rows.Clear();
        rowMails.Clear();

        noMailObject.SetActive(Server_Player.MailList.Count == 0);
        for (int i = 0; i < Server_Player.MailList.Count; i++)
        {
            MyMail mail = Server_Player.MailList[i];
            GameObject row = CTools.CreatObj(mailItemPrefab, 0, -100 * i, 0, mailGrid);
            UILabel label = row.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = (mail.state == 0 ? "[新]" : string.Empty) + mail.title + " - " + mail.sendername + " " + mail.senddate;
            }
            UIEventListener.Get(row).onClick = new UIEventListener.VoidDelegate(MailOnClick);
            rows.Add(row);
            rowMails[row] = mail;
        }
    }

    private void MailOnClick(GameObject row)
    {
        MyMail mail;
        if (!rowMails.TryGetValue(row, out mail))
        {
            return;
        }
        contentLabel.text = mail.content;
        if (mail.state == 0)
        {
            StartCoroutine(ReadMail(mail));
        }
    }

    private IEnumerator ReadMail(MyMail mail)
    {
        yield return StartCoroutine(Server_Player.ReadMail(mail));
        // Only a mail that the server marked read gives what it carries, so it gives it once.
        if (mail.state == 0)
        {
            yield break;
        }
        if (mail.mailtype == MAIL_FRIEND_REQUEST)
        {
            StartCoroutine(Server_Player.GetFriends());
        }
        else if (mail.itemid >= 0 && mail.itemid <= 17 && mail.value > 0)
        {
            CTools.SetButtonCanOnClick(gameObject, false);
            GameObject popup = gameGUI.CreateGUIPrefab(51);
            GameGoodsLockOKControler reward = popup.GetComponent<GameGoodsLockOKControler>();
            // Credited when the popup closes; it gives this box its buttons back.
            reward.Init(gameObject, 1, false, new int[] { mail.itemid }, new int[] { mail.value });
        }
        BuildRows();
    }

    private void ExitOnClick(GameObject go)
    {
        gameGUI.gameShowTopData.SetTopDataVisible(0, true);
        gameGUI.ShowGameMainMeun();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(exitButton))
            {
                ExitOnClick(null);
            }
        }
    }
}
