/*
 * On Start, takes the Camera on the object three parents above this one and assigns it as uiCamera
 * on every anchor in targetAnchors.
 */
using UnityEngine;

public class SetAnchorUICamera : MonoBehaviour {

    public UIAnchor[] targetAnchors;

    // Use this for initialization
    void Start () {
        Init();

    }
    

    private void Init()
    {
     
        Camera parentCamera = transform.parent.parent.parent.GetComponent<Camera>();

        foreach (UIAnchor uiAnchor in targetAnchors)
        {
            uiAnchor.uiCamera = parentCamera;
        }
    }
}
