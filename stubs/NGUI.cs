// Stand-in for the NGUI UI toolkit: widgets keep what the code sets and reads; UIEventListener
// takes NGUI's OnPress/OnClick messages (Host.Click sends them) and calls its delegates, and
// UIButtonMessage passes a click on to a view's handler.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mDepth, mWidth = 100, mHeight = 100;
    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public string luaName;
    /// <summary>The text's printed size, at a plain 20 units a character and a line.</summary>
    public Vector2 printedSize { get { return new Vector2(20f * mText.Length, 20f); } }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    [SerializeField] float mFillAmount = 1f;
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

/// <summary>A button's listener: its object has the collider that takes the touch.</summary>
[RequireComponent(typeof(BoxCollider))]
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public bool can = true;
    bool zero;
    Vector3 savedSize = Vector3.one;

    public bool GetZero() { return zero; }
    public void SetZero(bool isZero) { zero = isZero; }
    public void SetButtonSize(Vector3 size)
    {
        if (!zero) savedSize = transform.localScale;
        transform.localScale = size;
    }
    public void ResetButtonSize() { transform.localScale = savedSize; }

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
}

/// <summary>NGUI's button message: a click on its object sends functionName to target, with the
/// clicked object, as views wire buttons to a screen's handlers.</summary>
[RequireComponent(typeof(BoxCollider))]
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick() { if (target != null && !string.IsNullOrEmpty(functionName)) target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver); }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";
    public string value { get { return mValue; } set { mValue = value ?? ""; } }
}

public class UISlider : UIWidget
{
    [SerializeField] float mValue;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIPanel : MonoBehaviour
{
    public delegate void OnClippingMoved(UIPanel panel);
    public OnClippingMoved onClipMove;
    public int depth;
    public Vector2 clipOffset;
    /// <summary>The clipped area's corners in world space: the panel's own size about its position.</summary>
    public Vector2 size = new Vector2(720f, 1280f);
    public Vector3[] worldCorners
    {
        get
        {
            Vector3 p = transform.position;
            float w = size.x / 2f, h = size.y / 2f;
            return new[] { p + new Vector3(-w, -h), p + new Vector3(-w, h), p + new Vector3(w, h), p + new Vector3(w, -h) };
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public Movement movement = Movement.Horizontal;
    public bool shouldMove;
    public void ResetPosition() { }
}

public class UIFont : MonoBehaviour
{
    public Font dynamicFont = new Font();
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}

public class UICamera : MonoBehaviour
{
    public enum ControlScheme { Mouse, Touch, Controller }
    public static ControlScheme currentScheme = ControlScheme.Touch;
    /// <summary>Presses end within Host.Click, so nothing stays pressed between frames.</summary>
    public static bool IsPressed(GameObject go) { return false; }
}

public static class NGUITools
{
    /// <summary>Whether the UI's sounds play (the game's switch).</summary>
    public static bool soundOpen = true;
    public static void SetSoundOpen(bool open) { soundOpen = open; }
    public static void SetActive(GameObject go, bool state, bool compatibilityMode) { go.SetActive(state); }
    public static T FindInParents<T>(GameObject go) where T : Component { return go == null ? null : go.GetComponentInParent<T>(); }
}
