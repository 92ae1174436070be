using UnityEngine;
using Type = System.Type;
public class GameTileControler : MonoBehaviour {
	public UIEventListener bgEL;
	public UISprite bgSprite;
	public UILabel fotLabel;
    public UILabel secLabel;
    public UILabel[] tipLabel;
    public GameObject floatObj;
    public GameObject clsRun;
    public UISprite[] moveT;
    public UILabel[] moveTL;
    public GameObject runObj;
    float delayDestroy;
    public bool runState = true;
    /// <summary>
    /// A guide popup points at a button and stays until it is tapped, so it never closes itself
    /// after the 5 seconds.
    /// </summary>
    public bool mbIsGuide;
    // Use this for initialization
    void Start () {
        bgEL.onClick = ExitOnClick;
        if (mbIsGuide) {
            runState = false;
        }
    }
    public void InitStart() {
        delayDestroy = 0;
    }
    void ExitOnClick(GameObject go) {
        Destroy(gameObject);
        if (runObj != null) {
            CTools.SetButtonCanOnClick(runObj, true);
        }
    }
    private void _TopExit() {
        Destroy(gameObject);
        if (runObj != null) {
            CTools.SetButtonCanOnClick(runObj, true);
        }
    }
    void _checkSec() {
        if (runState) {
            delayDestroy += Time.deltaTime;
            // Closes itself after 5 seconds while runState is true; every close path re-enables
            // runObj's click.
            if (delayDestroy > 5f) {
                Destroy(gameObject);
                if (runObj != null) {
                    CTools.SetButtonCanOnClick(runObj, true);
                }
            }
        }
        if(Input.GetKeyDown(KeyCode.Escape) ||
            Input.GetKeyDown(KeyCode.Home)){
            // Back or Home closes the popup only while its background listener accepts clicks.
            if (CTools.GetCanOnClick(bgEL)) {
                ExitOnClick(null);
            }
        }
    }
    /// <summary>
    /// Disabling runs the same close path, so a disabled popup is destroyed and runObj is
    /// re-enabled.
    /// </summary>
    void OnDisable() {
        _TopExit();
    }
	// Update is called once per frame
	void Update () {
        _checkSec();
    }
}
