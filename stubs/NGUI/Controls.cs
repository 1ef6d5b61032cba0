// Stand-in for NGUI 2.x: input components (UIEventListener, buttons, UICheckbox, UIInput, UISlider, UIScrollBar).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponent<UIEventListener>();
        if (l == null) l = go.AddComponent<UIEventListener>();
        return l;
    }
}

public class UIButton : MonoBehaviour { }

public class UIButtonScale : MonoBehaviour { }

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    [SerializeField] bool mEnabled = true;

    // Follows the collider when there is one (a disabled collider takes no clicks), as in NGUI.
    public bool isEnabled
    {
        get { Collider c = collider; return c != null ? c.enabled : mEnabled; }
        set
        {
            mEnabled = value;
            Collider c = collider;
            if (c != null) c.enabled = value;
            UpdateImage();
        }
    }

    void Awake() { FindTarget(); }
    void OnEnable() { UpdateImage(); }
    void OnPress(bool pressed) { if (isEnabled) SetSprite(pressed ? pressedSprite : normalSprite); }

    void FindTarget()
    {
        if (target != null) return;
        UISprite[] s = GetComponentsInChildren<UISprite>(true);
        if (s.Length > 0) target = s[0];
    }

    void UpdateImage() { SetSprite(isEnabled ? normalSprite : disabledSprite); }

    void SetSprite(string sprite)
    {
        FindTarget();
        if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
    }
}

public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);
    public static UICheckbox current;

    public UISprite checkSprite;
    public bool startsChecked = true;
    public Transform radioButtonRoot;
    public OnStateChange onStateChange;
    bool mChecked = true, mStarted;

    // A started radio button cannot be turned off directly, only by checking another one of its group.
    public bool isChecked
    {
        get => mChecked;
        set { if (radioButtonRoot == null || value || !mStarted) Set(value); }
    }

    void Awake() { mChecked = startsChecked; ShowCheck(); }

    void Start()
    {
        mChecked = !startsChecked;
        mStarted = true;
        Set(startsChecked);
    }

    void OnClick() { if (enabled) isChecked = !isChecked; }

    void Set(bool state)
    {
        if (!mStarted) { mChecked = state; startsChecked = state; ShowCheck(); return; }
        if (mChecked == state) return;
        if (state && radioButtonRoot != null)
            foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
                if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
        mChecked = state;
        ShowCheck();
        current = this;
        if (onStateChange != null) onStateChange(state);
        current = null;
    }

    void ShowCheck() { if (checkSprite != null) checkSprite.alpha = mChecked ? 1f : 0f; }
}

public class UICheckboxControlledComponent : MonoBehaviour
{
    public MonoBehaviour target;

    void Start()
    {
        UICheckbox cb = GetComponent<UICheckbox>();
        if (cb == null) return;
        cb.onStateChange += OnState;
        OnState(cb.isChecked);
    }

    void OnState(bool on) { if (enabled && target != null) target.enabled = on; }
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    [SerializeField] string mText = "";
    string mDefaultText;
    bool mSelected;

    // The label shows the typed text, or the text it started with while nothing is typed.
    public string text
    {
        get => mText;
        set { mText = value ?? ""; ShowText(); }
    }

    public bool selected { get => mSelected; set => mSelected = value; }

    void Awake() { if (mText.Length > 0) ShowText(); else FindLabel(); }

    void ShowText()
    {
        if (FindLabel()) label.text = mText.Length > 0 ? mText : mDefaultText;
    }

    bool FindLabel()
    {
        if (label == null) { UILabel[] l = GetComponentsInChildren<UILabel>(true); if (l.Length > 0) label = l[0]; }
        if (label == null) return false;
        if (mDefaultText == null) mDefaultText = label.text;
        return true;
    }
}

public class UISlider : MonoBehaviour
{
    public delegate void OnValueChange(float val);
    public OnValueChange onValueChange;
    public GameObject eventReceiver;                  // a prefab's listener: functionName(float) is sent to it on a change
    public string functionName = "OnSliderChange";
    [SerializeField] float rawValue = 1f;

    public float sliderValue
    {
        get => rawValue;
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == rawValue) return;
            rawValue = v;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
            if (onValueChange != null) onValueChange(v);
        }
    }
}

public class UIScrollBar : MonoBehaviour
{
    [SerializeField] float mScroll;

    public float scrollValue { get => mScroll; set => mScroll = Mathf.Clamp01(value); }
}
