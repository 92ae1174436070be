/*
 * Drives a tutorial overlay: top and bottom sprites slide to targets, a pointer button moves to a
 * point, and text, press and background buttons play their animations. The setters only record
 * targets and state codes; Update moves the sprites and pointer with MoveTowards, and LateUpdate
 * advances the text-switch, press-close and appear/disappear sequences by polling each button's
 * isNormal(). Appearing waits for the sprite move to end before showing text, and disappearing
 * starts a new sprite move itself, so both rely on Update clearing isMoving. Objects passed to
 * SetVisible stay hidden until the next sprite move finishes.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class GameTeachLevelControler : MonoBehaviour {
    [FormerlySerializedAs("efa")]
    public UISprite topSprite;
    [FormerlySerializedAs("efb")]
    public UISprite bottomSprite;
    [FormerlySerializedAs("ࣄ")]
    public UIAnimationButton pointerButton;
    [FormerlySerializedAs("ࡊ")]
    public UIAnimationButton pressButton;
    [FormerlySerializedAs("ࣂ")]
    public UIAnimationButton[] textButtons;
    [FormerlySerializedAs("ࡁ")]
    public UIAnimationButton backgroundButton;

    /// <summary>
    /// True while either sprite is still sliding; Update clears it only once both have arrived.
    /// </summary>
    private bool isMoving = false;
    private Vector3 topTarget = new Vector3();
    private Vector3 bottomTarget = new Vector3();
    private bool isTopMoving = false;
    private bool isBottomMoving = false;
    private float topSpeed;
    private float bottomSpeed;
    /// <summary>
    /// Seconds the pointer has been in its press animation; at 2.5 it is put back to normal.
    /// </summary>
    private float pressTimer = 0;
    [FormerlySerializedAs("ࢸ")]
    public UIAnimationButton currentTextButton;
    /// <summary>
    /// Index into textButtons of the text to show next; LateUpdate applies it after the current
    /// text's close animation ends.
    /// </summary>
    private int textIndex;

    //移动显示的文字
    private GameObject firstHiddenObject;
    /// <summary>
    /// Both objects are re-shown and forgotten when the sprite move completes.
    /// </summary>
    private GameObject secondHiddenObject;


    void Start() {

    }

    public void InitStart() {

        pressTimer = 0.0f;
    }

    public void SetAnimShowText(int index) {
        textIndex = index;
        // index must be valid for textButtons; the previous text button is not hidden here.
        currentTextButton = textButtons[index];
    }

    /// <summary>
    /// Destroys the whole overlay GameObject, not just this component.
    /// </summary>
    private void ExitOnClick(GameObject go) {
        Destroy(this.gameObject);
    }

    void OnDisable() {

        this.gameObject.SetActive(false);
        // Restarts the press countdown for the next time the overlay is enabled.
        pressTimer = 0;
    }



    //设置窗口显示和隐藏
    public void SetVisible(GameObject first, GameObject second) {
        firstHiddenObject = first;
        secondHiddenObject = second;
        // Either object may be null and is then skipped.
        if(firstHiddenObject != null) {
            firstHiddenObject.SetActive(false);
        }
        if(secondHiddenObject != null) {
            secondHiddenObject.SetActive(false);
        }

    }

    public void SetAnimBgCloseOpen(int index) {
        textIndex = index;
        // Plays the current text's close animation; LateUpdate waits for it to end before swapping
        // in textButtons[index].
        currentTextButton.setPressState1();
        // 0 idle, 1 waiting for the old text to close, 2 waiting for the new text to open.
        textSwitchState = 1;
    }

    private int textSwitchState = 0;
    public void SetAnimPressClose() {
        // LateUpdate deactivates the press button once this animation ends.
        pressButton.setPressState1();
        pressCloseState = 1;
    }
    private int pressCloseState = 0;
    /// <summary>
    /// Places both sprites at their start positions first; the overload below moves them from
    /// wherever they are now.
    /// </summary>
    public void SetMoveUISprite(Vector3 topStart, Vector3 bottomStart, float topMoveSpeed, Vector3 topEnd, Vector3 bottomEnd, float bottomMoveSpeed) {
        isMoving = true;
        isTopMoving = true;
        isBottomMoving = true;
        topSpeed = topMoveSpeed;
        bottomSpeed = bottomMoveSpeed;
        topSprite.transform.localPosition = topStart;
        bottomSprite.transform.localPosition = bottomStart;
        topTarget = topEnd;
        bottomTarget = bottomEnd;
    }

    public void SetMoveUISprite(float topMoveSpeed, Vector3 topEnd, Vector3 bottomEnd, float bottomMoveSpeed) {
        isMoving = true;
        isTopMoving = true;
        isBottomMoving = true;
        topSpeed = topMoveSpeed;
        bottomSpeed = bottomMoveSpeed;
        topTarget = topEnd;
        bottomTarget = bottomEnd;
    }

    public void setAnimMove(Vector3 endPos, float moveSpeed) {
        // The pointer loops randomAnim[1] while moving, so randomAnim needs at least two entries.
        pointerButton.setNormalArrayState(pointerButton.randomAnim[1]);
        isAnimMoving = true;
        animMoveEndPos = endPos;
        animMoveSpeed = moveSpeed;
    }

    /// <summary>
    /// Stops the pointer where it is, without snapping it to the end position.
    /// </summary>
    public void ClearAnimMove() {
        pointerButton.setNormalState();
        isAnimMoving = false;
    }
    private bool isAnimMoving = false;
    private Vector3 animMoveEndPos = new Vector3();
    private float animMoveSpeed = 0.0f;
    public bool GetAnimMove() {
        return isAnimMoving;
    }

    public bool GetMove() {
        return isMoving;
    }
    //显示和消除动画
    private int teachVisibleState = 0;
    /// <summary>
    /// States: 1 waiting for the sprites to arrive, 2 text opening, 0 idle, -1 text closing, -2
    /// background closing while sprites slide out.
    /// </summary>
    public void SetTeachAppear() {
        teachVisibleState = 1;
    }

    /// <summary>
    /// Returns teachVisibleState; 0 means no appear or disappear sequence is running.
    /// </summary>
    public int GetTeachType() {
        return teachVisibleState;
    }

    public void SetTeachDisAppear() {
        teachVisibleState = -1;
    }

    void LateUpdate() {
        if(textSwitchState == 1) {
            if(currentTextButton.isNormal()) {
                currentTextButton.gameObject.SetActive(false);
                // The old text is deactivated first, then the new one is shown and plays its
                // opening animation.
                SetAnimShowText(textIndex);
                currentTextButton.gameObject.SetActive(true);
                currentTextButton.setPressState();
                textSwitchState = 2;
            }
        } else if(textSwitchState == 2) {
            if(currentTextButton.isNormal()) {
                textSwitchState = 0;
            }
        }

        if(pressCloseState == 1) {
            if(pressButton.isNormal()) {
                pressButton.gameObject.SetActive(false);
                pressCloseState = 0;
            }
        }

        if(teachVisibleState > 0) {
            if(teachVisibleState == 1) {
                // Text and press button appear only after the sprites stop; pressButton may be
                // null here.
                if(!GetMove()) {
                    teachVisibleState = 2;
                    currentTextButton.gameObject.SetActive(true);
                    if(pressButton != null) {
                        pressButton.gameObject.SetActive(true);
                    }
                }
            } else if(teachVisibleState == 2) {
                if(currentTextButton.isNormal()) {
                    teachVisibleState = 0;
                }
            }
        } else if(teachVisibleState < 0) {
            if(teachVisibleState == -1) {
                if(currentTextButton.isNormal()) {
                    teachVisibleState = -2;
                    currentTextButton.gameObject.SetActive(false);
                    backgroundButton.setPressState1();
                    // Slides the top sprite toward (0, 800) and the bottom toward (0, -700) at
                    // 1500 per second; a top sprite starting at y 0 needs about 0.53 s.
                    SetMoveUISprite(1500.0f, CTools.getVector3(0, 800), CTools.getVector3(0, -700), 1500.0f);
                }
            } else if(teachVisibleState == -2) {
                if(backgroundButton.isNormal()) {
                    backgroundButton.gameObject.SetActive(false);
                }
                // The sequence ends only when the sprites have stopped and the background has been
                // hidden after its animation.
                if((!GetMove()) && (!backgroundButton.gameObject.activeSelf)) {
                    teachVisibleState = 0;
                }
            }
        }
    }

    //更新
    void Update() {
        // The timer runs only while the press animation plays and is not reset if that animation
        // ends early, so the remainder carries over.
        if(pointerButton.lastAnimName == pointerButton.presAnim) {
            pressTimer += Time.deltaTime;
            if(pressTimer >= 2.5f) {
                pressTimer = 0.0f;
                pointerButton.setNormalState();
            }
        }
        if(isAnimMoving) {
            // MoveTowards never overshoots; at speed 600 and 60 fps the pointer moves 10 units per
            // frame.
            pointerButton.transform.localPosition = Vector3.MoveTowards(pointerButton.transform.localPosition, animMoveEndPos, Time.deltaTime * animMoveSpeed);
            // Being within 1 unit on x and y counts as arrival, then the position is snapped
            // exactly; z is not checked.
            if(Mathf.Abs(pointerButton.transform.localPosition.x - animMoveEndPos.x) <= 1.0f) {
                if(Mathf.Abs(pointerButton.transform.localPosition.y - animMoveEndPos.y) <= 1.0f) {
                    isAnimMoving = false;
                    pointerButton.setNormalState();
                    pointerButton.transform.localPosition = animMoveEndPos;
                }
            }
        }
        if(isMoving) {
            if(isTopMoving) {
                topSprite.transform.localPosition = Vector3.MoveTowards(topSprite.transform.localPosition, topTarget, Time.deltaTime * topSpeed);
                if(Mathf.Abs(topSprite.transform.localPosition.x - topTarget.x) <= 1.0f) {
                    if(Mathf.Abs(topSprite.transform.localPosition.y - topTarget.y) <= 1.0f) {
                        isTopMoving = false;
                        topSprite.transform.localPosition = topTarget;
                    }
                }
            }
            if(isBottomMoving) {
                bottomSprite.transform.localPosition = Vector3.MoveTowards(bottomSprite.transform.localPosition, bottomTarget, Time.deltaTime * bottomSpeed);
                if(Mathf.Abs(bottomSprite.transform.localPosition.x - bottomTarget.x) <= 1.0f) {
                    if(Mathf.Abs(bottomSprite.transform.localPosition.y - bottomTarget.y) <= 1.0f) {
                        isBottomMoving = false;
                        bottomSprite.transform.localPosition = bottomTarget;
                    }
                }
            }

            // Shows the hidden objects once and drops the references so later moves do not show
            // them again.
            if((!isTopMoving) && (!isBottomMoving)) {
                isMoving = false;
                if(firstHiddenObject != null) {
                    firstHiddenObject.SetActive(true);
                }

                if(secondHiddenObject != null) {
                    secondHiddenObject.SetActive(true);
                }

                firstHiddenObject = null;
                secondHiddenObject = null;
            }
        }
    }
}
