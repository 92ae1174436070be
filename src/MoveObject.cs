/*
 * Moves an object toward a target each frame. On arrival it snaps the object there, sends one
 * message and can destroy it. SetVector chooses a straight move to a fixed point, and SetCurve
 * chooses a timed arc after a delay; with neither, the object chases MoveDestinationGo. NotReturn
 * switches all three modes between local and world positions. Speed in the straight and chase
 * modes grows over time by TimeCount.
 */
using UnityEngine;
using System.Collections;

public class MoveObject : MonoBehaviour {

    public int type; //1表示移动

    public float MoveSpeed=0;

    /// <summary>
    /// Acceleration: NowSpeed gains TimeCount per second. For example, MoveSpeed 100 with TimeCount
    /// 50 gives a speed of 200 after two seconds.
    /// </summary>
    public float TimeCount = 0;

    public bool TimeBool = false;

    /// <summary>
    /// True moves in local coordinates; false moves in world coordinates.
    /// </summary>
    public bool NotReturn = false;

    public int MoveType = 0;

    /// <summary>
    /// Delay in seconds before a curve starts, set by SetCurve.
    /// </summary>
    private float Countdown = 0;

    private bool ToMove = false;

    /// <summary>
    /// Seconds flown along the curve, clamped to NotUseBezier.
    /// </summary>
    private float timecurve = 0;

    public Transform MoveDestinationGo;

    /// <summary>
    /// Built on the first curve frame, so the arc starts from wherever the object is when the delay
    /// ends.
    /// </summary>
    private Bezier LocMoveTo_Line;

    private float NowSpeed = 0;

    public string SendGameObjLoadName;

    private GameObject SendGameObjLoad;

    public string SendMessageString;
    public GameObject CallBackSend;

    /// <summary>
    /// Makes Send fire at most once per enable; OnEnable clears it.
    /// </summary>
    private bool overSendBool;

    //移动初始化 包含速度 
    public bool ObjectMovebool = true;

    private Vector3 MoveDestination = new Vector3();

    public bool ObjectDestroy = true;

    /// <summary>
    /// Curve duration in seconds. The curve is sampled at timecurve / NotUseBezier, a fraction from
    /// 0 to 1, so this must not be 0.
    /// </summary>
    public float NotUseBezier = 1;

    /// <summary>
    /// Distance of both control points from the destination's y, on the side chosen by Direct.
    /// </summary>
    public float CurveHeight = 400;

    /// <summary>
    /// Side of the arc: 1 bends the curve CurveHeight above the destination, -1 bends it below.
    /// </summary>
    public int Direct = 1;

    /// <summary>
    /// Court column and row that a flyer aims at, kept for whoever receives it on arrival.
    /// </summary>
    public int ࡺ;
    public int exf;

    IEnumerator Start () {
        NowSpeed = MoveSpeed;
        for (int i = 0; i < 3; i++) {
            yield return new WaitForEndOfFrame();
        }
    }

	void Update () {
        if (!ObjectMovebool) {
            return;
        }
        // NowSpeed grows on every active frame, including during the curve delay, but the curve
        // modes never use it.
        NowSpeed += Time.deltaTime * TimeCount;
        if (NotReturn) {
            if (TimeBool) {
                if(Countdown >0) {
                    Countdown -= Time.deltaTime;
                    return;
                }

                if(LocMoveTo_Line == null) {
                    // Control points sit at one third and two thirds of the horizontal distance,
                    // both at the destination's y plus CurveHeight * Direct. For example, from x 0
                    // to x 300 at y 0 with height 400, they are (100, 400) and (200, 400).
                    LocMoveTo_Line = new Bezier(this.transform.localPosition, CTools.getVector3(this.transform.localPosition.x + (MoveDestination.x - this.transform.localPosition.x) / 3.0f, MoveDestination.y + CurveHeight * Direct, this.transform.localPosition.z), CTools.getVector3(this.transform.localPosition.x + 2.0f * (MoveDestination.x - this.transform.localPosition.x) / 3.0f, MoveDestination.y + CurveHeight * Direct, this.transform.localPosition.z), MoveDestination);
                }
                timecurve += Time.deltaTime;
                if (timecurve >= NotUseBezier) {
                    timecurve = NotUseBezier;
                }
                this.transform.localPosition = LocMoveTo_Line.GetPointAtTime(timecurve / NotUseBezier);
                // The local arc ends on time, once the full duration has passed, and then snaps
                // exactly onto the destination.
                if (timecurve >= NotUseBezier) {
                    ObjectMovebool = false;
                    this.transform.localPosition = MoveDestination;

                    Send();
                    if (ObjectDestroy) {
                        Destroy(this.gameObject);
                    }

                }
            } else if (ToMove) {
                // MoveTowards never overshoots. Arrival is judged only on x and y, each within 1
                // unit; z is ignored.
                this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, MoveDestination, Time.deltaTime * NowSpeed);
                if ( Mathf.Abs(this.transform.localPosition.x - MoveDestination.x) <=1) {
                    if (Mathf.Abs(this.transform.localPosition.y - MoveDestination.y) <= 1) {
                        ObjectMovebool = false;
                        this.transform.localPosition = MoveDestination;

                        Send();
                        if (ObjectDestroy) {
                            Destroy(this.gameObject);
                        }
                    }
                }
            } else {
                // Follow mode reads the target's position every frame, so a moving target is
                // tracked. MoveDestinationGo must be set.
                this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition,MoveDestinationGo.localPosition , Time.deltaTime * NowSpeed);
                if (Mathf.Abs(this.transform.localPosition.x - MoveDestinationGo.localPosition.x) <=1) {
                    if (Mathf.Abs(this.transform.localPosition.y - MoveDestinationGo.localPosition.y) <= 1) {
                        ObjectMovebool = false;
                        this.transform.localPosition = MoveDestinationGo.localPosition;
                        Send();
                        if (ObjectDestroy) {
                            Destroy(this.gameObject);
                        }
                    }
                }
            }
        } else {
            if (TimeBool) {
                if (Countdown >0) {
                    Countdown -= Time.deltaTime;
                    return;
                }

                if (LocMoveTo_Line == null) {
                    LocMoveTo_Line = new Bezier(this.transform.position, CTools.getVector3(this.transform.position.x + (MoveDestination.x - this.transform.position.x) / 3.0f   , MoveDestination.y + CurveHeight * Direct, this.transform.position.z), CTools.getVector3(this.transform.position.x + 2.0f * ( MoveDestination.x - this.transform.position.x) / 3.0f  , MoveDestination.y + CurveHeight * Direct, this.transform.position.z), MoveDestination);
                }
                timecurve += Time.deltaTime;
                if(timecurve>= NotUseBezier) {
                    timecurve = NotUseBezier;
                }
                this.transform.position = LocMoveTo_Line.GetPointAtTime(timecurve / NotUseBezier);
                // Unlike the local arc, the world arc ends by distance: within 1 unit of the
                // destination in both x and y.
                if (Mathf.Abs(this.transform.position.x - MoveDestination.x) <=1) {
                    if (Mathf.Abs(this.transform.position.y - MoveDestination.y) <= 1) {
                        ObjectMovebool = false;
                        this.transform.position = MoveDestination;
                        Send();
                        if (ObjectDestroy) {
                            Destroy(this.gameObject);
                        }
                    }
                }
            } else if (ToMove) {
                this.transform.position = Vector3.MoveTowards(this.transform.position, MoveDestination,  Time.deltaTime * NowSpeed);
                if (Mathf.Abs(this.transform.position.x - MoveDestination.x) <=1) {
                    if (Mathf.Abs(this.transform.position.y - MoveDestination.y) <= 1) {
                        ObjectMovebool = false;
                        this.transform.position = MoveDestination;
                        Send();
                        if (ObjectDestroy) {
                            Destroy(this.gameObject);
                        }
                    }
                }
            } else {
                this.transform.position = Vector3.MoveTowards(this.transform.position, MoveDestinationGo.position, Time.deltaTime * NowSpeed);
                if (Mathf.Abs(this.transform.position.x - MoveDestinationGo.position.x) <=1) {
                    if (Mathf.Abs(this.transform.position.y - MoveDestinationGo.position.y) <= 1) {
                        ObjectMovebool = false;
                        this.transform.position = MoveDestinationGo.position;
                        Send();
                        if (ObjectDestroy) {
                            Destroy(this.gameObject);
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// Resets speed and selects straight movement to a fixed point. If SetCurve was also called,
    /// the curve wins, because Update checks TimeBool first.
    /// </summary>
    public void SetVector(Vector3 LocV) {
        NowSpeed = MoveSpeed;
        ToMove = true;
        MoveDestination = LocV ;  //移动
    }

    
    /// <summary>
    /// times is the delay before the arc starts; the arc then lasts NotUseBezier seconds.
    /// </summary>
    public void SetCurve(Vector3 Vections,float times) {
        NowSpeed = MoveSpeed;
        Countdown = times;
        TimeBool = true;
        MoveDestination = Vections;//弧线
    }

    /// <summary>
    /// An empty message name still uses up the one send. The receiver is found by name once and
    /// cached; if none is found, nothing is sent. RequireReceiver makes Unity log an error when the
    /// receiver lacks the method, and CallBackSend is passed as the argument.
    /// </summary>
    private void Send() {
        if (overSendBool) {
            return;
        }
        overSendBool = true;

        if (string.IsNullOrEmpty(SendMessageString)) {
            return;
        }
        if(SendGameObjLoad == null) {
            SendGameObjLoad = GameObject.Find(SendGameObjLoadName);
        }
        if(SendGameObjLoad != null) {
            SendGameObjLoad.SendMessage(SendMessageString, CallBackSend, SendMessageOptions.RequireReceiver);
        }
    }

    /// <summary>
    /// Re-enabling the object allows one more arrival message.
    /// </summary>
    void OnEnable(){
        overSendBool = false;
    }
}
