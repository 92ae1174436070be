/*
 * Shows an integer as a row of UISprite objects, taking each digit's sprite name from names by the
 * digit's value. Init deactivates sprites past the string's end and lays out the rest. SetSlowAdd
 * and Update count the value up in steps over time, the same way NumberShow does.
 */
using UnityEngine;

public class NumberUISprite : MonoBehaviour {
    
    public int alignment;
    public UISprite[] nums;
    public string[] names;

    public int lenghtNum;

    public int hasDot;

    public int form;
    public GameObject dot;

    private float time;
    private bool isAToB;
    private int add;
    private int rate2 = 20;
    private int lenght;
    private int offset;

    public float spaceX = 30f;

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        lenght = lenghtNum;
        string str = lenghtNum.ToString();
        if (hasDot > 0)
        {
            str = CTools.getNumString(str, hasDot);
        }
        for (int i = 0; i < nums.Length; i++)
        {
            if (i < str.Length)
            {               
                nums[i].gameObject.SetActive(true);
                // Each character is parsed as an index into names, so the string must hold only
                // digits and names needs an entry for each digit used.
                nums[i].spriteName = names[int.Parse(str.Substring(i, 1))];
            }
            else
            {
                nums[i].gameObject.SetActive(false);
            }
        }
        UpdateNumberPosition(str.Length, spaceX);
    }

    public void UpdateNumberPosition(int allLen, float space)
    {
        int num = 0;
        float startX = 0;
        // With 3 digits and space 30, alignment 0 starts at -30, 1 starts at 0, and 2 starts at
        // -60 so the last digit ends at 0.
        switch (alignment)
        {
            case 0:
                startX = -space * (allLen - 1) / 2;
                break;
            case 1:
                startX = 0;
                break;
            case 2:
                startX = -space * (allLen - 1);
                break;
        }
        for (int i = 0; i < allLen; i++)
        {
            int count = nums.Length;
            if (count > i)
            {
                nums[i].transform.localPosition = CTools.getVector3(startX + space * num, 0, nums[i].transform.localPosition.z);
                num++;
            }
        }
        // form 0 puts the dot one space left of the first digit; otherwise it goes one space right
        // of the last.
        if (dot != null)
        {
            if (form == 0)
            {
                dot.transform.localPosition = CTools.getVector3(startX - space, dot.transform.localPosition.y, dot.transform.localPosition.z);
            }
            else
            {
                dot.transform.localPosition = CTools.getVector3(startX + space * allLen, dot.transform.localPosition.y, dot.transform.localPosition.z);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!Application.isPlaying)
        {
            if (lenght != lenghtNum)
            {
                Init();
            }
        }
        if (isAToB && add > 0)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = 0.05f;
                // Steps of offset are added every 0.05 seconds; once less than one step remains,
                // the rest is added at once and counting stops.
                if (add - offset < 0)
                {
                    lenghtNum += add;
                    add = 0;
                    time = 0;
                    isAToB = false;
                }
                else
                {
                    add -= offset;
                    lenghtNum += offset;
                }
                Init();
            }
        }
	}

    public void SetNumber(int actual)
    {
        lenghtNum = actual;
        Init();
    }

    public void SetSlowAdd(int _add)
    {
        if (_add > 0)
        {
            isAToB = true;
            this.add += _add;
            // offset is a twentieth of the pending total, at least 1: 100 pending counts up in
            // steps of 5.
            offset = this.add / rate2;
            if (offset <= 0)
            {
                offset = 1;
            }
        }
    }

    public int GetNum()
    {
        return lenghtNum + this.add;
    }

    /// <summary>
    /// Toggles whole GameObjects; a later Init reactivates the sprites for the digits shown.
    /// </summary>
    public void SetVisible(bool visible)
    {
        for (int i = 0; i < nums.Length; i++)
        {
            nums[i].gameObject.SetActive(visible);
        }
    }

}
