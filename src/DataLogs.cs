/*
 * A Unity component forwards end-of-animation calls by SendMessage to a GameObject found by name,
 * passing onEndParam. A separate plain class only allocates parallel int arrays of one length.
 */
using UnityEngine;

public class UnityAnimationControler : MonoBehaviour {
    public Animator aniControler;
    public string objname;
    GameObject sendObj;
    public string onEndMessage;
    public GameObject onEndParam;
    bool sended = false;
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
    void Send() {
        sended = true;
        if (string.IsNullOrEmpty(onEndMessage) || string.IsNullOrEmpty(objname)) {
            return;
        }
        // The name lookup runs only while no target is cached, so a later change to objname has no
        // effect once a target is found.
        if (sendObj == null) {
            sendObj = GameObject.Find(objname);
        }
        // DontRequireReceiver means no error when the target has no method named onEndMessage.
        sendObj.SendMessage(onEndMessage, onEndParam, SendMessageOptions.DontRequireReceiver);
    }
    void Reset() {
        sended = false;
    }
    public void StopMyAnim(float a) {
        Send();
    }
    /// <summary>
    /// The method name to call comes from the argument rather than onEndMessage.
    /// </summary>
    public void StopMyAnimName(string a) {
        if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(objname)) {
            return;
        }
        if (sendObj == null) {
            sendObj = GameObject.Find(objname);
        }
        sendObj.SendMessage(a, onEndParam, SendMessageOptions.DontRequireReceiver);
    }
    void OnDisable() {
        this.Reset();
    }

}

public class VideoCrazyControler {
    public int[] preIndex;
    public int[] randLen;
    public int[] posArrMap;
    public int[] posIndex;

    /// <summary>
    /// Only preIndex and randLen are allocated; posArrMap and posIndex stay null.
    /// </summary>
    public VideoCrazyControler(int length) {
        this.preIndex = new int[length];
        this.randLen = new int[length];

    }
    /// <summary>
    /// Allocates randLen, posArrMap and posIndex, leaving preIndex null.
    /// </summary>
    public VideoCrazyControler(int length, bool a) {
        this.randLen = new int[length];
        this.posArrMap = new int[length];
        this.posIndex = new int[length];
    }

}
