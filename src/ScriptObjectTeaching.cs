/*
 * Runs a small data-driven script each frame. Once the GUI controller is found and three frames
 * have passed, Update checks the entries in Rule against global or local variables through
 * checkCondition. It then walks ActionType from the index held in flag, either writing a variable
 * or spawning a GUI label at an NPC position. Action_Conut is shared: checkCondition uses it to
 * index the condition arrays and the action loop uses it to index the value arrays, so each resets
 * it before use.
 */
using UnityEngine;
using System.Collections;

public class ScriptObjectTeaching : MonoBehaviour {
    
    const int RULE_STATE_BEGIN = 0;
    const int RULE_STATE_END = 1;
    
    const int key_index_error = -1;
    
    const int ACTION_CHANGE_V = 0;
    const int ACTION_CALL_TAG = 1;
 
	public int[]  ActionType;
    
    public static bool StopSwipe = false;
    
    
    /// <summary>
    /// Shared cursor: checkCondition uses it for IndexList, Condition and Value, and the action
    /// loop uses it for the Action_Value_* arrays and Action_Tag_Action_Value, each counting only
    /// entries of its own kind.
    /// </summary>
    int Action_Conut = 0;
    int Rule_Start_Conut = 0;
    int Action_Tag_Conut = 0;
 
    public int[] Rule;//条件列表 0 := 1 1
    
 
    public int[] ValueType;//标识是player 还是 npc
    public int[] IndexList;//变量列表
    public int[] Condition;//如果是变量的话 : 条件
    public int[] Value;//如果是变量的话 : 值
    public int[] Action_Tag_Action_Value;//表示操作取值
    /// <summary>
    /// Index of the next ActionType entry, kept across frames. Only InitScript and a
    /// key_index_error entry set it back to zero, so once it reaches ActionType.Length the action
    /// loop does not run again until one of them does.
    /// </summary>
    public int flag;
    public bool flag_Action;
	/// <summary>
	/// Parallel arrays read through Action_Conut: the target variable index, a column where zero
	/// picks the global table and anything else the local one, and the value to assign or add.
	/// </summary>
	public int[] Action_Value_Index;
	public int[] Action_Value_Col_Index;
	public int[] Action_Value_Value;

	public GameObject CCR;
	public string[] textName;
	public Vector3[] npcPositions;
	public static bool CheckGameObject = true;
    bool  gammerdata_ok=false;
	GameGUIControler uicontroler;
    float downTime;
	// Use this for initialization
	IEnumerator Start () {
		uicontroler =GameObject.Find ("GameGUI").GetComponent<GameGUIControler>();
        // Update returns early until this sets gammerdata_ok after three end-of-frame waits.
        for (int i = 0; i < 3;i++ )
            yield return new WaitForEndOfFrame();

		gammerdata_ok = true;

	}

	void InitScript(){
        // While StopSwipe is set, every frame drops any paused run and rewinds to the first
        // action.
        if (StopSwipe)
        {
            flag = 0;
            flag_Action = false;
        }
	}
    void LateUpdate()
    {
    }
    void Update()
	{
		if (!gammerdata_ok || GlobalGameDate.root_load_scene)
			return;
		InitScript ();
		// The short-circuit skips checkCondition while a run is open, so it cannot reset
		// Action_Conut mid-run.
		if (flag_Action || checkCondition())
        {//如果完全符合状态条件
            if (!flag_Action)
            {
                Action_Conut = 0;
                Rule_Start_Conut = 0;
                Action_Tag_Conut = 0;
            }
            // Runs actions back to back until one sets ScriptGlobleDate.init, which halts the
            // loop until that flag is cleared; flag_Action then skips the condition check so the
            // step resumes at the current action.
            while (!ScriptGlobleDate.init && flag < ActionType.Length)
            {
                switch (ActionType[flag])
                {
                    case key_index_error:
                        flag = 0;
                        flag_Action = false;
                        return;
                    case ACTION_CHANGE_V://如果是调用变量
                        if (Action_Value_Col_Index[Action_Conut] == 0)
                        {
                            // An empty Action_Tag_Action_Value means every change assigns. A 1
                            // adds, so a value of 3 on a variable holding 5 gives 8, while any
                            // other entry gives 3.
                            if (Action_Tag_Action_Value.Length > 0 && Action_Tag_Action_Value[Action_Conut] == 1)
                                ScriptGlobleDate.GlobalSystemVariates[Action_Value_Index[Action_Conut]] += Action_Value_Value[Action_Conut];
                            else
                                ScriptGlobleDate.GlobalSystemVariates[Action_Value_Index[Action_Conut]] = Action_Value_Value[Action_Conut];
                        }
                        else
                        {
                            if (Action_Tag_Action_Value.Length > 0 && Action_Tag_Action_Value[Action_Conut] == 1)
                                ScriptGlobleDate.LocalSystemVariates[Action_Value_Index[Action_Conut]] += Action_Value_Value[Action_Conut];
                            else
                                ScriptGlobleDate.LocalSystemVariates[Action_Value_Index[Action_Conut]] = Action_Value_Value[Action_Conut];
                        }
                        Action_Conut++;
                        break;
                    case ACTION_CALL_TAG:
                        // With ActionType {0,1,0}, the first pass writes one variable and spawns
                        // textName[0]. Once init is cleared, the next pass runs the third entry
                        // using Action_Conut 1.
                        flag_Action = true;
                        CheckGameObject = false;
                        ScriptGlobleDate.init = true;
                        GameObject CC = uicontroler.CreateGUIPrefabNoInList(32);
                        CC.transform.localPosition = CTools.getVector3(npcPositions[Action_Tag_Conut].x,
                                                                    npcPositions[Action_Tag_Conut].y,
                                                                    npcPositions[Action_Tag_Conut].z);
                        GameTileControler scrip = CC.GetComponent<GameTileControler>();
                        scrip.fotLabel.text = textName[Action_Tag_Conut];
                        Action_Tag_Conut++;
                        break;
                }
                flag++;
                // If the label action is the last entry, this clears flag_Action at once, so the
                // next frame checks the rules again.
                if (flag == ActionType.Length)
                {
                    flag_Action = false;
                }
                // CheckGameObject turns true again once a label has been made for each textName
                // entry. With an empty textName it is set after every action.
                if (Action_Tag_Conut >= textName.Length)
                    CheckGameObject =true;
            }
        }

	}
    bool checkCondition()
    {
        bool flag_;
        flag_= true;
        int index;
        index = 0;
        Action_Conut = 0;
        Rule_Start_Conut = 0;
        // Stops at the first failing comparison. An empty Rule leaves flag_ true.
        while (flag_ && index < Rule.Length)
        {
            switch (Rule[index])
            {
                case 0://如果是变量	
                    // ValueType is indexed by rule position and the compared arrays by
                    // Action_Conut. So with Rule {1,0,0}, the rule at position 1 reads
                    // ValueType[1] together with IndexList[0].
                    if (ValueType[index] == 0)
                    {
                        flag_ = CTools.compare(ScriptGlobleDate.GlobalSystemVariates[IndexList[Action_Conut]], Condition[Action_Conut], Value[Action_Conut]);
                    }
                    else
                    {
                        flag_ = CTools.compare(ScriptGlobleDate.LocalSystemVariates[IndexList[Action_Conut]], Condition[Action_Conut], Value[Action_Conut]);
                    }
                    Action_Conut++;
                    break;
                   
                case 1:
                    Rule_Start_Conut++;
                    break;
                    
            }
            index++;
        }
        if(flag_)
			ScriptObject.Execute = false;
        return flag_;
    }
	
	bool IsCosObject(GameObject _tempCube)
    {
        return false;
    }
	
    bool TouchObject(GameObject _tempCube)
	{
        bool flag;
        flag = false; 
        // Stores the object's box in CTools.boxColRect2 for the hit test below.
        CTools.boxColRect2 =CTools.GetBoxCol(_tempCube,CTools.boxColRect2);
        foreach(Touch touch in Input.touches)
		{
            // Converting to Vector2 drops z, so the hit test uses only x and y.
            Vector2 vector = Camera.main.ScreenToWorldPoint(touch.position);
            switch (touch.phase)
			{
				case TouchPhase.Began:
					downTime = 10.0f;
					 // Only a touch that begins inside the box counts. The method returns true if
					 // any such touch exists this frame.
					 if (CTools.isCon(vector.x, vector.y, CTools.boxColRect2))
					 {
                        flag = true; 
                     }
					break; 
				case TouchPhase.Ended:
				downTime = 0.0f;
					break; 
				case TouchPhase.Moved:
					break; 
				case TouchPhase.Stationary:
					downTime = 0.0f;
					break; 
				case TouchPhase.Canceled:
					break; 
			}
		}
        return flag;
    }
	
    bool IsDialog(GameObject obj)
    {
        return false;
    }
}
