/*
 * Shows an SMS payment confirmation for one item and passes the answer to GameGUI.mMiPayControler.
 * Init must run before Start, because Start calls InitStart, which builds the label from the
 * fields Init fills. Confirming passes the same four values back to pay. Cancelling, or pressing
 * Back or Menu, reports the pay code as finished with "2". Either way the panel first closes,
 * re-enables the parent's buttons and destroys itself after the frame.
 */
using UnityEngine;
using System.Collections;

public class GamePaySureControler : MonoBehaviour {
	public UIEventListener CloseButton;//关闭
	public UIEventListener ExitButton;//退出
	public UILabel NameLabel;//个数
	private string IconString;
	private string paycode;
	private string Nametitle;
	private GameObject ParentPrefab;
	private string money;
	private GameGUIControler GameGUI;
	private Animator anim;
	void InitAwake()
	{
		GameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler> ();
		CloseButton.onClick = ExitOnClick;
		ExitButton.onClick = BackOnClick;		
		anim = gameObject.GetComponent<Animator>();
		InitStart();
		
	}
	public void Init(string[] StrArray,GameObject script)
	{
		// StrArray needs at least four entries in the order pay code, icon, title and money. The
		// second entry is shown as the price, e.g. "6" appears as 6.00.
		paycode=StrArray [0];
		IconString = StrArray [1];
		Nametitle =  StrArray [2]; 
		money = StrArray [3];
		ParentPrefab = script;
	}
	public void InitStart()
	{
		NameLabel.text = "获得“"+Nametitle+"”\n信息费"+IconString+".00元，发送一条短信，"+IconString+".00元/条(不含通信费)，是否发送？\n确定进行充值，返回不扣费。" +
			"\n客服电话：4000000000";
	}
	private void ExitOnClick (GameObject obj)
	{
		Close (null);
		GameGUI.mMiPayControler.finishPayProcessCode (paycode);
		GameGUI.mMiPayControler.finishPayProcess("2");
	}
	
	private void BackOnClick (GameObject obj)
	{
		Close (null);
		GameGUI.mMiPayControler.pay(new string[]{paycode,IconString,Nametitle,money});
	}
	public  void StartAnimOver(GameObject obj)
	{
	}
	public void Close(GameObject obj)
	{
		if (ParentPrefab != null) {
			CTools.SetButtonCanOnClick(ParentPrefab, true);
				}

		StartCoroutine("CloseGameObject");

	}
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame ();
		Destroy (gameObject);
	}
	void  QuitGame () {
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)) {
			if(CTools.GetCanOnClick(CloseButton))
			{
				ExitOnClick(null);
			}
		}
		
	}
	void Start () {
		InitAwake ();
	}
	void Update () {
		QuitGame ();
	}
}
