/*
 * Admin form that posts mail requests over HTTP. Clicking Sendok reads the inputs: SendOption "0"
 * sends a system mail with title, content, item id and count, and any other value sends a user
 * mail that also needs a user id. Each request runs as a coroutine that posts a WWWForm and logs
 * either the error or the response text.
 */
using UnityEngine;
using System.Collections;

public class TetrisServer : MonoBehaviour {
    public static string SendSystemMail_url = "http://203.0.113.10:8012/MyTetris/createSystemMail.jsp";
    public static string SendUserMail_url = "http://203.0.113.10:8012/MyTetris/createUserMail.jsp";

    public UIEventListener Sendok;
    public UIInput SendOption;
    public UIInput UserId;
    public UIInput Title;
    public UIInput Content;
    public UIInput ItemId;
    public UIInput ItemCount;
	// Use this for initialization
	void Start () {
        // Assignment replaces any click handler already on the listener rather than adding to it.
        Sendok.onClick = SendOKOnClick;
	}

    void SendOKOnClick(GameObject e)
    {
        if (SendOption.value == "0")
        {
            // If any required field is empty, the click does nothing and shows no message.
            if (!string.IsNullOrEmpty(Title.value) &&
                !string.IsNullOrEmpty(Content.value) &&
                !string.IsNullOrEmpty(ItemId.value) &&
                !string.IsNullOrEmpty(ItemCount.value))
            {
                StartCoroutine(SendSystemMail(Title.value, Content.value, ItemId.value, ItemCount.value));
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(UserId.value) &&
                !string.IsNullOrEmpty(Title.value) &&
                !string.IsNullOrEmpty(Content.value) &&
                !string.IsNullOrEmpty(ItemId.value) &&
                !string.IsNullOrEmpty(ItemCount.value))
            {
                StartCoroutine(SendUserMail(UserId.value,Title.value, Content.value, ItemId.value, ItemCount.value));
            } 
        }
    }

    public IEnumerator SendSystemMail(string Title, string Content, string ItemId, string ItemCount)
    {
        WWWForm form = new WWWForm();
        form.AddField("Title", Title);
        form.AddField("Content", Content);
        form.AddField("ItemId", ItemId);
        form.AddField("ItemCount", ItemCount);
        // Yielding the WWW suspends the coroutine until the request finishes; error is non-null
        // when it fails.
        WWW www = new WWW(SendSystemMail_url, form);
        yield return www;
        if (www.error != null)
            Debug.Log(www.error);
        else
        {
            Debug.Log(www.text);
        }
    }

    public IEnumerator SendUserMail(string userid, string Title, string Content, string ItemId, string ItemCount)
    {
        WWWForm form = new WWWForm();
        // Same form as the system mail plus a UserID field, posted to the user-mail address
        // instead.
        form.AddField("UserID", userid);
        form.AddField("Title", Title);
        form.AddField("Content", Content);
        form.AddField("ItemId", ItemId);
        form.AddField("ItemCount", ItemCount);
        WWW www = new WWW(SendUserMail_url, form);
        yield return www;
        if (www.error != null)
            Debug.Log(www.error);
        else
        {
            Debug.Log(www.text);
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
