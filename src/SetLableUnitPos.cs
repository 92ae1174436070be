/*
 * Keeps a background sprite aligned with a label's printed width, and moves it horizontally only
 * on frames when that width has changed.
 */
using UnityEngine;

public class SetLableUnitPos : MonoBehaviour
{
    public UILabel targetLabel;
    public UISprite panelBG;
    public float defaultPos;
    public float offsetPos = 0;
    private float curPos;

    // Use this for initialization
    void Start ()
    {
        curPos = defaultPos;
    }
	
	// Update is called once per frame
	void Update ()
	{
	    if (panelBG != null)
	    {
            if (curPos != targetLabel.printedSize.x)
	        {
                // New x is printed width minus defaultPos plus offsetPos; for example, width 120,
                // defaultPos 100 and offsetPos 5 give x 25, while y and z are kept.
                panelBG.transform.localPosition = CTools.getVector3(targetLabel.printedSize.x - defaultPos + offsetPos, panelBG.transform.localPosition.y, panelBG.transform.localPosition.z);
	            curPos = targetLabel.printedSize.x;
	        }
        }
	}
}
