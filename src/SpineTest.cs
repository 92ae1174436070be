/*
 * Test driver for a SkeletonAnimation on the same object: the W and S keys reset to setup pose and
 * switch track 0 between two looping clips, and each mouse press toggles between two skins and
 * restarts the first clip.
 */
using UnityEngine;

public class SpineTest : MonoBehaviour {

    private bool onOff = false;
    SkeletonAnimation skeletonAnim;

	// Use this for initialization
	public void Start () 
    {
        skeletonAnim = this.GetComponent<SkeletonAnimation>();
    }
	
	// Update is called once per frame
	void Update () 
    {
	    if (Input.GetKeyDown(KeyCode.W))
	    {
            skeletonAnim.skeleton.SetToSetupPose();
            skeletonAnim.state.SetAnimation(0, "lan", true);
        }
        else if (Input.GetKeyDown(KeyCode.S))
	    {
            skeletonAnim.skeleton.SetToSetupPose();
            skeletonAnim.state.SetAnimation(0, "wushuang", true);
	    }
	}

    public void OnMouseDown()
    {
        Debug.Log("OnMouseDown");
        skeletonAnim.skeleton.SetSkin(onOff ? "skin0" : "skin15");
        skeletonAnim.skeleton.SetSlotsToSetupPose();
        skeletonAnim.state.SetAnimation(0, "lan", true);
        // onOff starts false, so the first click applies skin15 and the next applies skin0.
        onOff = !onOff;
    }
}
