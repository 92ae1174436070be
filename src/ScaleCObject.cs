/*
 * Scales the large transform from startScale toward toScale. It does this either over openTime
 * seconds or in step with how far this object has moved from large's starting position toward
 * targetTransform. Start records large's position once, and Update runs Ti_Scale while scale is
 * true. Both modes turn scale off when the end size is reached.
 */
using UnityEngine;

public class ScaleCObject : MonoBehaviour {
    public Transform large;
    public bool scale = false;//缩放激活
    public bool gotoTarget = false;//人物走到位置激活
    public Vector2 startScale;//开始大小比例
    public Vector2 toScale;//放大比例
    public Transform targetTransform;//目标
    public float openTime;
    float openRun = 0;
    Vector3 startLarge;
    Vector3 pos;
    void StartRun() {
        startLarge = large.localScale;
        pos = large.position;
    }
    void Ti_Scale() {
        if (scale) {
            if (gotoTarget) {
                float w = Vector2.Distance(CTools.getVector2(targetTransform.position.x, targetTransform.position.y), CTools.getVector2(pos.x, pos.y));//目标与节点之间的直线距离
                float c = Vector2.Distance(CTools.getVector2(pos.x, pos.y), CTools.getVector2(transform.position.x, transform.position.y));//人物到节点距离

                // Linear in distance: with startScale.x 1, toScale.x 2, w 10 and c 5, xScale is 1
                // - (1 - 2) * 5 / 10 = 1.5, and y is given the same value.
                float xScale = startScale.x - (startScale.x - toScale.x) * c / w;
                large.localScale = CTools.getVector3(xScale, xScale, large.localScale.z);
                if (Mathf.Abs(large.localScale.x - toScale.x) <= 0.001) {
                    if (Mathf.Abs(large.localScale.y - toScale.y) <= 0.001) {
                        large.localScale = CTools.getVector3(toScale.x, toScale.y, large.localScale.z);
                        scale = false;
                    }
                }
            } else {
                if (openRun < openTime) {
                    openRun += Time.deltaTime;
                    // Clamping openRun to openTime makes the last frame land exactly on toScale;
                    // with openTime 0.5, startScale.x 1, toScale.x 3 and openRun 0.25, x is 1 +
                    // 0.25 * 2 / 0.5 = 2.
                    if (openRun >= openTime) {
                        scale = false;
                        openRun = openTime;
                    }
                    float x = startScale.x + openRun * (toScale.x - startScale.x) / openTime;
                    float y = startScale.y + openRun * (toScale.y - startScale.y) / openTime;
                    large.localScale = CTools.getVector3(x, y, large.localScale.z);
                }
            }
        }

    }
	// Use this for initialization
	void Start () {
        StartRun();
	}
	
	// Update is called once per frame
	void Update () {
        Ti_Scale();
	}
}
