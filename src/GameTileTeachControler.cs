/*
 * Runs a tutorial dialog. Update slides textSprite and levelSprite toward stored targets and moves
 * mp toward tarpos. LateUpdate steps integer stage fields (beginbgText0 1→2→0, teach 1→2→0 and
 * -1→-2→0), polling isNormal on the buttons before each next step. SetMoveUISprite starts a slide,
 * and teach stage 1 waits until that slide has ended. When both sprites arrive, the objects handed
 * to SetVisible are shown again and forgotten.
 */
using UnityEngine;

public class GameTileTeachControler : MonoBehaviour
{
	public UILabel showLabel;
	public GameObject bg;
	public UISprite textSprite;//teach text

	public UISprite levelSprite;
	public GameObject bgText;//bg bgtext

	public UIAnimationButton mp;
	public UIAnimationButton btnClose;
	public UIAnimationButton bgText0;
	public UIAnimationButton bgText1;
	public UIAnimationButton[] showTextAction;

	// Parts that only some teaching dialogs have; their callers show, hide and place them.
	public GameObject ࠨ;
	public GameObject eik;
	public GameObject mObjPerson;
	public UISprite mSprite;
	public UISprite mSpriteHand;
	public UISprite mGO_Image;
	public GameObject obj_task0;
	public GameObject obj_task1;
	public UIAnimationButton[] uis_board;
	public UIAnimationButton mExitBtn;
	
	/// <summary>
	/// Index into showTextAction that LateUpdate uses to choose which button becomes bgText0 during
	/// the open sequence.
	/// </summary>
	private int showTextIndex = 0;
	/// <summary>
	/// Stays true until both moveSprite and moveEff have cleared in Update; GetMove exposes it, and
	/// teach stage 1 waits on it.
	/// </summary>
	private bool animMove = false;
	private bool moveSprite = false;
	private bool moveEff = false;
	/// <summary>
	/// Speeds are in local units per second, because Update multiplies them by Time.deltaTime.
	/// </summary>
	private float aspeed=0;
	private float effSpeed=0;
	/// <summary>
	/// Seconds that mp has spent with currentTime equal to animTime; Update resets it after 2.5.
	/// </summary>
	private float timesave=0;

	/// <summary>
	/// Target for levelSprite, while toPostextsave is the target for textSprite.
	/// </summary>
	private Vector3 toPoskuangsave = new Vector3();
	private Vector3 toPostextsave = new Vector3();
	/// <summary>
	/// Objects hidden by SetVisible; they are reactivated and set to null when the next sprite
	/// slide completes.
	/// </summary>
	private GameObject s1 =null;
	private GameObject s2 =null;
	/// <summary>
	/// Each begin flag is 1 while LateUpdate waits for that button's isNormal, and 0 when idle.
	/// </summary>
	private int beginExit = 0;
	private int beginbtnClose = 0;
	private int beginbgText1 = 0;
	private int beginbgText0 = 0;
	private Vector3 tarpos=new Vector3();
	private bool moveAnimover = false;
	private float animovertime=0f;
	/// <summary>
	/// 1 and 2 are the appear stages, -1 and -2 the disappear stages, and 0 is idle.
	/// </summary>
	private int teach=0;

	// Use this for initialization
	void Start () 
	{
	
	}


	public void InitStart()
	{
		timesave = 0f;
	}

	//设置文本类型
	public void SetAnimShowText(int index)
	{
		showTextIndex = index;
		if (showTextAction != null && showTextAction.Length > 0)
		{
			// When the array is non-empty, index must lie inside it. Later calls and LateUpdate
			// then act on the chosen button.
			bgText0 = showTextAction[index];
		}
	}
	private void ExitOnClick(GameObject s) 
	{
		Destroy(this.gameObject);
	}
	/// <summary>
	/// Reached from OnDisable, so every disable restarts the mp idle timer.
	/// </summary>
	void HideAndReset()
	{
		gameObject.SetActive(false);
		timesave = 0f;
	}
	//关闭动画设置可见项
	//隐藏动画结束则开启layer层
	public void SetVisible(GameObject first,GameObject second)
	{
		// They stay hidden until some later slide finishes, so call SetMoveUISprite afterwards or
		// they are never shown again.
		s1 = first;
		s2 = second;
		if (s1 != null) {
			s1.SetActive(false);//关闭动画时隐藏layer层
		}
		if (s2 != null) {
			s2.SetActive(false);//关闭动画时隐藏main
		}
	}
	public void SetAnimBgCloseOpen()
	{
		// The label is re-shown only when LateUpdate finishes stage 2; the int overload does not
		// hide it but still shows it at that stage.
		showLabel.gameObject.SetActive(false);
		
		bgText0.setPressState1();
		beginbgText0 = 1;
	}
	public void SetAnimBgCloseOpen(int index)
	{
		showTextIndex = index;
		bgText0.setPressState1();
		beginbgText0=1;
	}
	/// <summary>
	/// As SetAnimBgCloseOpen(index); a text that is not null replaces the label's text first.
	/// </summary>
	public void SetAnimBgCloseOpen(int index, string text)
	{
		if (text != null)
		{
			showLabel.text = text;
		}
		SetAnimBgCloseOpen(index);
	}
	public void SetAnimPressClose()
	{
		btnClose.setPressState1();
		beginbtnClose = 1;
	}

	public void SetAnimPetClose()
	{
		bgText1.setPressState1();
		beginbgText1 = 1;
	}

	public void SetAnimBgClose()
	{
		// Unlike beginbgText0, beginExit only hides bgText0 and never re-shows it.
		bgText0.setPressState1();
		beginExit = 1;
	}


	//设置引导箭头移动位置
	public void SetMoveUISprite(Vector3 spos,Vector3 epos,float speed,Vector3 spos1,Vector3 epos1,float speed1)
	{

		animMove = true;//need

		moveSprite = true;
		moveEff = true;

		aspeed = speed;
		effSpeed = speed1;

		// This overload snaps both sprites to start positions first. For example, spos (0,800,0)
		// with spos1 at the origin and speed 1500 takes about 0.53 s.
		textSprite.transform.localPosition = spos;
		levelSprite.transform.localPosition = epos;
		toPostextsave = spos1;
		toPoskuangsave = epos1;

	}

	/// <summary>
	/// This overload slides from the sprites' current positions: textSprite toward var at svalue,
	/// levelSprite toward tay at sarg.
	/// </summary>
	public void SetMoveUISprite(float svalue,Vector3 var,Vector3 tay,float sarg)
	{
		
		animMove = true;//need
		
		moveSprite = true;
		moveEff = true;
		
		aspeed = svalue;
		effSpeed = sarg;
		
		toPostextsave = var;
		
		toPoskuangsave = tay;
		
	}
	public void setAnimMove(Vector3 p,float s)
	{
		// mp plays randomAnim[1] while travelling, and Update restores its normal state on
		// arrival.
		mp.setNormalArrayState(mp.randomAnim[1]);
		moveAnimover=true;
		tarpos = p;
		animovertime = s;
	}
	public void ClearAnimMove()
	{
		mp.setNormalState ();
		moveAnimover=false;
	}
	public bool GetAnimMove()
	{
		return moveAnimover;
	}
	public bool GetMove()
	{
		return animMove;
	}

	public void SetTeachAppear()
	{
		teach = 1;
	}
	public int GetTeachType()
	{
		return teach;
	}

	public void SetTeachDisAppear()
	{
		teach = -1;
	}

	void LateUpdate()
	{
		// Stage 1 waits for the pressed button to read normal, then swaps in the showTextAction
		// entry and presses it. Stage 2 shows the label once that entry reads normal again.
		if (beginbgText0 == 1)
		{
			if (bgText0.isNormal())
			{
				// Deactivating before the swap hides the old button if SetAnimShowText replaces
				// bgText0; the new one is then activated.
				bgText0.gameObject.SetActive(false);
				SetAnimShowText(showTextIndex);

				bgText0.gameObject.SetActive(true);
				bgText0.setPressState();
				beginbgText0 = 2;
			}
		}
		else if (beginbgText0 == 2)
		{
			if (bgText0.isNormal())
			{
				showLabel.gameObject.SetActive(true);
				beginbgText0=0;
			}
		}


		if(beginbtnClose == 1)
		{
			if(btnClose.isNormal())
			{
				
				btnClose.gameObject.SetActive(false);
				beginbtnClose=0;
			}
		}

		if(beginbgText1 == 1)
		{
			if(bgText1.isNormal())
			{
				
				bgText1.gameObject.SetActive(false);
				beginbgText1=0;
			}
		}

		
		if(beginExit == 1)
		{
			if(bgText0.isNormal())
			{
				
				bgText0.gameObject.SetActive(false);
				beginExit=0;
			}
		}

		if (teach > 0) 
		{
			if(teach == 1 && !animMove)//显示未完成时教程字体暂不显示
			{
				teach = 2;
				
				bgText0.gameObject.SetActive(true);
				// btnClose is null-checked here, but SetAnimPressClose uses it without a check.
				if(btnClose!=null){
					btnClose.gameObject.SetActive (true);
				}
			}
			else if(teach == 2 && (bgText0.isNormal()))
			{
				teach = 0;
				showLabel.gameObject.SetActive (true);
			}
		}
		else if(teach < 0)
		{
			if(teach == -1&&(bgText0.isNormal()))
			{
				teach = -2;
				bgText0.gameObject.SetActive (false);
				bgText1.setPressState1 ();
				// Slides textSprite to y=800 and levelSprite to y=-700 at 1500 units/s each; from
				// y=0, textSprite needs about 0.53 s.
				SetMoveUISprite (1500f, CTools.getVector3(0f, 800f, 0f), CTools.getVector3(0f, -700f, 0f), 1500f);
			}
			else if(teach == -2)
			{
				if(bgText1.isNormal ())
				{
					bgText1.gameObject.SetActive(false);
				}
				// Returns to idle only when the slide has ended and bgText1 has been hidden.
				if(!GetMove()&&!bgText1.gameObject.activeSelf)
				{
					teach = 0;
				}
			}
		}
	}
	void Update () 
	{

		// At 60 fps, the 2.5 s limit is about 150 frames at the end time before mp is reset.
		if (mp.currentTime == mp.animTime) 
		{

			timesave += Time.deltaTime;

			if (timesave >=2.5f) {
					timesave = 0;

					mp.setNormalState ();

				}
		}
		if (moveAnimover) {
			mp.transform.localPosition = Vector3.MoveTowards(mp.transform.localPosition, tarpos, Time.deltaTime*animovertime);
			// Arrival checks only x and y within 1 unit, then snaps to the exact target, including
			// z.
			if(Mathf.Abs(mp.transform.localPosition.x - tarpos.x)<=1.0f)
			{
				if(Mathf.Abs(mp.transform.localPosition.y-tarpos.y)<=1.0f)
				{
					moveAnimover = false;  
					mp.setNormalState();
					mp.transform.localPosition=tarpos;
				}
			}
		}


		//引导对话弹出框移动 so go
		if (animMove) {
			//气泡位置

			if(moveSprite){
				this.textSprite.transform.localPosition = Vector3.MoveTowards(this.textSprite.transform.localPosition, 
				                                                              toPostextsave, 
				                                                              Time.deltaTime*aspeed);
				if(Mathf.Abs(this.textSprite.transform.localPosition.x - toPostextsave.x)<=1.0f)
				{
					if(Mathf.Abs(this.textSprite.transform.localPosition.y-toPostextsave.y)<=1.0f)
					{   
						moveSprite = false;  
						this.textSprite.transform.localPosition=toPostextsave;
					}
				}
			}
			if(moveEff){
				this.levelSprite.transform.localPosition = Vector3.MoveTowards(this.levelSprite.transform.localPosition, 
				                                                               toPoskuangsave, 
				                                                               Time.deltaTime*effSpeed);
				if(Mathf.Abs(this.levelSprite.transform.localPosition.x - toPoskuangsave.x)<=1.0f)
				{
					
					if(Mathf.Abs(this.levelSprite.transform.localPosition.y-toPoskuangsave.y)<=1.0f)
					{ 
						
						moveEff = false;   
						this.levelSprite.transform.localPosition=toPoskuangsave;
					} 
				} 
			} 
			
			// Clearing animMove here lets teach stage 1 proceed in the next LateUpdate.
			if(!moveSprite&&!moveEff){
				animMove = false;
				if(s1 != null) 
				{
					s1.SetActive (true);
				}
				if(s2 != null) 
				{
					s2.SetActive (true);
				}	
				s1 = null;
				s2 = null;
			}
		}
		
	}

	private void OnDisable()
	{
		HideAndReset();
	}
}
