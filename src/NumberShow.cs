/*
 * Shows an integer as a row of Spine digit skeletons, one per character. Init writes each
 * character either as a skin (type 1) or as an animation named by that character. It hides the
 * skeletons past the string's end and lays out the rest. SetSlowAdd and Update count the value up
 * in steps over time. The same skeletons also act as a button: the press methods record
 * STATE_PRESS, and Update returns them to a normal animation once the press animation finishes.
 */
using UnityEngine;
using Spine;

public class NumberShow : MonoBehaviour {
	public int type;
	public int pos;
	public int alignment;
	public float spaceX = 30f;

	public SkeletonAnimation[] nums;
	public UIAnimationButton btn;

	public string idle_anim = "animation";
	public string idle_anim2 = "animation2";
	public string stand_anim = "stand2";
	public string anim1 = "animation4";
	
	private const int STATE_IDLE = 0; 
	private const int STATE_PRESS = 1;

	private int state = STATE_IDLE;
	private string nowState;
	public bool isReset = true;

	public int actual;
	private int offset;
	private int add;
	private float time_jiazhi;
	private bool isAToB;
	private int rate2 = 20;

	/// <summary>
	/// The value last drawn; outside play mode it is compared against lenghtNum so an Inspector
	/// edit triggers a redraw.
	/// </summary>
	private int lenght;

	public int form;
	public GameObject dot;
	public int lenghtNum;
	public int hasDot;

	void Start(){
		Init();
	}
	
	public void Init()
	{
        lenght = lenghtNum;
        string str = lenghtNum.ToString();
		if (hasDot > 0) {
			str = CTools.getNumString(str, hasDot);
		}
		for (int i = 0; i < nums.Length; i++) {
			if(i < str.Length){
				nums[i].renderer.enabled = true;
				if(type == 1)SetSkin(nums[i],str.Substring(i,1));
				else setAnimation(nums[i],0,str.Substring(i,1),false);
			}else{
				nums[i].renderer.enabled = false;
			}
		}
		// pos picks the spacing: 1 uses 37, 0 and 2 use 30, -1 skips layout, and any other value
		// uses spaceX.
		if(pos == 1) UpdateNumberPosition(str.Length,37);
		else if(pos == 0)UpdateNumberPosition(str.Length,30);
		else if(pos == 2)UpdateNumberPosition(str.Length,30);
		else if(pos != -1)UpdateNumberPosition(str.Length,spaceX);
	}
	
	public void UpdateNumberPosition(int allLen,float space){
		int num = 0;
		float startX = 0;
		// For pos 1 the spacing is scaled by the world X scale of the first skeleton's root bone.
		if(pos == 1){
			Bone temp = nums[0].skeleton.FindBone("root");
			space *= temp._worldScaleX;
		}
		// With 3 digits and space 30, alignment 0 starts at -30 (digits at -30, 0, 30), 1 starts
		// at 0, and 2 starts at -60 so the last digit sits at 0. Other values start at 0.
		switch(alignment){
		case 0:
			startX = -space*(allLen-1)/2;
			break;
		case 1:
			startX = 0;
			break;
		case 2:
			startX = -space*(allLen-1);
			break;
		}
		for(int i=0;i<allLen;i++){
			int count = nums.Length;
			if(count > i){
				nums[i].transform.localPosition = CTools.getVector3(startX+space*num,0,nums[i].transform.localPosition.z);
				num++;
			}
		}
		// form 0 puts the dot one space before the first digit; any other value puts it one space
		// after the last.
		if(dot != null){
			if(form == 0){
				dot.transform.localPosition = CTools.getVector3(startX-space,dot.transform.localPosition.y,dot.transform.localPosition.z);
			}else{
				dot.transform.localPosition = CTools.getVector3(startX+space*allLen,dot.transform.localPosition.y,dot.transform.localPosition.z);
			}
		}
	}

	public void SetNumber(int _actual){
		lenghtNum = _actual;
		Init();
	}
	
	/// <summary>
	/// Pending amounts accumulate in add, and the step is a twentieth of add, at least 1. Adding
	/// 100 gives steps of 5 every 0.05 seconds, about one second in total; adding 7 gives steps of
	/// 1. Non-positive values are ignored.
	/// </summary>
	public void SetSlowAdd(int _add){
		if(_add > 0){
			isAToB = true;
			this.add += _add ;
			offset = this.add / rate2;
			if(offset <= 0){
				offset = 1;
			}
		}
	}

	/// <summary>
	/// Returns the target value, including any amount not yet counted up.
	/// </summary>
	public int GetNum(){
		return lenghtNum + this.add;
	}

	void Update(){
		if(!Application.isPlaying){
			if(lenght != lenghtNum){
				Init();
			}
		}
		if(isAToB && add > 0){
			time_jiazhi -= Time.deltaTime;
			// time_jiazhi starts at 0, so the first step happens on the next frame.
			if(time_jiazhi <= 0){
				time_jiazhi = 0.05f;
				// When less than one step remains, the remainder is added at once and counting
				// stops.
				if(add - offset < 0){
					lenghtNum += add;
					add =0;
					time_jiazhi =0;
					isAToB =false;
				}else{
					add-=offset;
					lenghtNum +=offset;
				}
				Init();
			}
		}
		switch(state)
		{
			case STATE_IDLE:
			ai_normal();
			break;
		    case STATE_PRESS:
			ai_press();
			break;
		}
	}
	
	void ai_normal(){
	}

	void ai_press(){
			// Only the first skeleton is checked; the others are switched along with it.
			if(testPlayerOver(nums[0])){
				if(nowState == anim1){
					SetAnim2_Normal();
				}else{
					SetAnim_Normal1();
				}
			}
	}
	
	public void SetSkin(SkeletonAnimation skeletonAnimation,string skinName){
		if(skeletonAnimation != null&&skeletonAnimation.skeleton != null&&skeletonAnimation.skeleton.Data.FindSkin(skinName) != null){
			skeletonAnimation.skeleton.SetSkin(skinName);
			skeletonAnimation.skeleton.SetToSetupPose();
		}
	}
	
	public void SetAnim_Normal1(){
		for(int i = 0;i< nums.Length;i++){
			setAnimation(nums[i],0,idle_anim, true);
		}
		
	}
	public void SetAnim_Normal2(){
		for(int i = 0;i< nums.Length;i++){
			setAnimation(nums[i],0,idle_anim2, true);
		}
		
	}

	public void SetAnim_Press(){
		for(int i = 0;i< nums.Length;i++){
			setAnimation(nums[i],1,idle_anim2, true);
		}
		if(btn!=null)btn.setPressState();
	}
	public void SetAnim2_Press(){
		for(int i = 0;i< nums.Length;i++){
			setAnimation(nums[i],1,anim1, true);
		}
		if(btn != null)btn.setPressState();

	}
	public void SetAnim2_Normal(){
		for(int i = 0;i< nums.Length;i++){
			setAnimation(nums[i],0,stand_anim, true);
		}
		if(btn != null)btn.setNormalState();
		
	}
	public void SetAnim1_Press(){
		for(int i = 0;i< nums.Length;i++){
			setAnimation(nums[i],1,idle_anim2, true);
		}
		if(btn!=null)btn.setPressState();
	}
	public void SetAnim1_Normal(){
		for(int i = 0;i< nums.Length;i++){
			setAnimation(nums[i],0,idle_anim, true);
		}
		if(btn!=null)btn.setNormalState();
	}

	public void SetVisible(bool visible){
		for(int i = 0;i< nums.Length;i++){
			nums[i].renderer.enabled = visible;
		}
	}

	
	
    public void setAnimation(SkeletonAnimation skeletonAnimation,int animState,string animName,bool loop)
	{
		if(skeletonAnimation == null){
			Debug.Log("Error:skeletonAnimation is null");
			return;
		}
		if(string.IsNullOrEmpty(animName)){
			Debug.Log("Error:animName is null");
			return;
		}
		state = animState; 	
		nowState = animName;
		if(isReset)skeletonAnimation.skeleton.SetToSetupPose();
		skeletonAnimation.state.SetAnimation(0,animName, loop);
	}
    /// <summary>
    /// Unlike setAnimation, always resets to the setup pose regardless of isReset.
    /// </summary>
    public void setAnimation1(SkeletonAnimation skeletonAnimation,int animState,string animName,bool loop)
	{
		if(skeletonAnimation == null){
			Debug.Log("Error:skeletonAnimation is null");
			return;
		}
		if(string.IsNullOrEmpty(animName)){
			Debug.Log("Error:animName is null");
			return;
		}
		state = animState; 	
		nowState = animName;
		skeletonAnimation.skeleton.SetToSetupPose();
		skeletonAnimation.state.SetAnimation(0,animName, loop);
	}
	
	bool testPlayerOver(SkeletonAnimation skeletonAnimation){
		if(skeletonAnimation.state.GetCurrent(0) == null){
			return true;
		}else{
			if(skeletonAnimation.state.GetCurrent(0).animation.name == nowState
			   && skeletonAnimation.state.GetCurrent(0).IsComplete()){

				return true;
			}
		}
		return false;
	}
}
