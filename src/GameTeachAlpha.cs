/*
 * Fades a label's or sprite's alpha over time: SetAlpha picks the widget and sets the start alpha,
 * Update interpolates linearly each frame, and the component then removes itself.
 */
using UnityEngine;

public class GameTeachAlpha:MonoBehaviour {
    private bool isFading = false;
    private float duration;
    private float elapsed;
    private float fromAlpha;
    private float toAlpha;
    private UIWidget widget;

    public void SetAlpha(float time, float from, float to) {
        isFading = true;
        duration = time;
        fromAlpha = from;
        toAlpha = to;
        elapsed = 0.0f;
        // A UILabel on the same object takes precedence over a UISprite.
        UILabel label = GetComponent<UILabel>();
        if(label == null) {
            UISprite sprite = GetComponent<UISprite>();
            widget = sprite;
        } else {
            widget = label;
        }
        // from and to are on a 0–255 scale; dividing by 255 maps them to the 0–1 alpha of Color.
        widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, from / 255.0f);
    }

    void Update() {
        if(isFading) {
            bool finished = false;
            elapsed += Time.deltaTime;
            // Clamping elapsed makes the last frame land exactly on toAlpha instead of
            // overshooting.
            if(elapsed >= duration) {
                elapsed = duration;
                finished = true;
            }
            // For example, from 255 to 0 over 2 s at elapsed 0.5 gives 191.25, which is alpha
            // 0.75.
            float alpha = fromAlpha + ((toAlpha - fromAlpha) * elapsed / duration);
            widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, alpha / 255.0f);
            if(finished) {
                alpha = toAlpha;
                widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, alpha / 255.0f);
                isFading = false;
                // Removes only this component; the widget keeps its final alpha.
                Destroy(this);
            }
        }
    }
}
