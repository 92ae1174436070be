/*
 * Moves its object in local space toward a target at a given speed after SetMove, then snaps to
 * the target and removes itself.
 */
using UnityEngine;

public class GameTeachMove : MonoBehaviour {
    bool isRuning = false;
    float speed;
    Vector3 targetPos;
    public void SetMove(float s, Vector3 tpos) {
        isRuning = true;
        speed = s;
        targetPos = tpos;
    }
    void _moveLogic() {
        if (isRuning) {
            transform.localPosition = Vector3.MoveTowards(
                transform.localPosition, targetPos, Time.deltaTime * speed);
            // Arrival counts once x and y are each within 1 unit; z is not checked, and the snap
            // sets all three axes.
            if (Mathf.Abs(transform.localPosition.x - targetPos.x) <= 1) {
                if (Mathf.Abs(transform.localPosition.y - targetPos.y) <= 1) {
                    isRuning = false;
                    transform.localPosition = targetPos;
                    Destroy(this);
                }
            }
        }
    }

    // Update is called once per frame
    void Update() {
        _moveLogic();
    }
}
