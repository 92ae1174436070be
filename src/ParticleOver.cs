/*
 * Watches either a particle system or a timer each frame. When it finishes, it sends one message
 * to a scene object found by name and destroys go if set. In particle mode, completion is
 * particle.time reaching its duration. In timer mode, runTime builds up from frame time: TimeSend
 * fires once it passes timeInterval, and Send fires at timeOver. Each sender latches its own flag
 * so its message goes out once. OnEnable clears only the Send latch, so re-enabling allows Send
 * again but not TimeSend.
 */
using UnityEngine;

public class ParticleOver : MonoBehaviour {
    public int type = 0;//0粒子 1GO
    public ParticleSystem particle;
    public GameObject go;
    public float timeOver;
    public float timeInterval;
    private float runTime = 0;
    public string objname;
    GameObject obj;
    public string msg;
    public string msgTime;
    public GameObject msgStr;
    bool send = false;
    bool Timesend = false;
    public bool TimeKind = true;
    // Use this for initialization
    void Start () {
	}

    void ti_Particles() {
        if (TimeKind) {
            if (particle.time >= particle.duration) {
                Send();
                if (go != null) {
                    GameObject.DestroyObject(go);
                }
            }
        } else {
            runTime += Time.deltaTime;
            if (runTime > timeInterval) {
                TimeSend();
            }
            if (runTime >= timeOver) {
                runTime = 0;
                Send();
                if (go != null) {
                    GameObject.DestroyObject(go);
                }
            }
        }
    }
    void Send() {
        if (send) {
            return;
        }
        send = true;
        if (string.IsNullOrEmpty(msg)) {
            return;
        }
        // The receiver is looked up by objname only while obj is null, and the cached object is
        // shared by both senders.
        if (obj == null) {
            obj = GameObject.Find(objname);
        }
        if (obj != null) {
            obj.SendMessage(msg, msgStr, SendMessageOptions.DontRequireReceiver);
        }
    }
    void TimeSend()
    {
        if (Timesend)
        {
            return;
        }
        Timesend = true;
        if (string.IsNullOrEmpty(msgTime))
        {
            return;
        }
        if (obj == null)
        {
            obj = GameObject.Find(objname);
        }
        if (obj != null)
        {
            obj.SendMessage(msgTime, msgStr, SendMessageOptions.DontRequireReceiver);
        }
    }
    void Ti_updateStatus() {
        send = false;
    }

    // Update is called once per frame
    void Update () {
        ti_Particles();
    }
    void OnEnable() {
        Ti_updateStatus();
    }
}
