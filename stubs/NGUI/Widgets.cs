// Stand-in for NGUI 2.x: widgets (UIWidget, UILabel, UISprite and its sliced/filled kinds), UIAtlas, UISpriteAnimation, UIPanel.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    [SerializeField] protected Color mColor = Color.white;

    public Color color { get => mColor; set => mColor = value; }
    public float alpha { get => mColor.a; set { Color c = mColor; c.a = value; mColor = c; } }

    // Size in the widget's own units (its transform's scale gives pixels), centred on its position.
    internal virtual Vector2 localSize => Vector2.one;
}

public class UILabel : UIWidget
{
    static readonly Regex Codes = new Regex(@"\[([0-9a-fA-F]{6}|-)\]");
    [SerializeField] protected string mText = "";
    [SerializeField] protected int mLineWidth;

    public string text { get => mText; set => mText = value ?? ""; }
    public int lineWidth { get => mLineWidth; set => mLineWidth = value; }

    // Printed size in units of the font size: a full-width glyph is 1 wide, others 0.5; wraps at lineWidth pixels.
    public Vector2 relativeSize
    {
        get
        {
            float sx = transform.localScale.x, max = mLineWidth > 0 && sx > 0f ? mLineWidth / sx : 0f, w = 0f;
            int lines = 0;
            foreach (string para in Codes.Replace(mText, "").Split('\n'))
            {
                float cur = 0f;
                lines++;
                foreach (char c in para)
                {
                    float cw = c >= 0x1100 ? 1f : 0.5f;
                    if (max > 0f && cur > 0f && cur + cw > max) { w = Math.Max(w, cur); cur = 0f; lines++; }
                    cur += cw;
                }
                w = Math.Max(w, cur);
            }
            return new Vector2(w, lines);
        }
    }

    internal override Vector2 localSize => relativeSize;
}

public class UISprite : UIWidget
{
    [SerializeField] protected string mSpriteName = "";
    [SerializeField] protected UIAtlas mAtlas;
    [SerializeField] protected float mFillAmount = 1f;

    public string spriteName { get => mSpriteName; set => mSpriteName = value ?? ""; }
    public UIAtlas atlas { get => mAtlas; set => mAtlas = value; }
    public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite { }

public class UIAtlas : MonoBehaviour { }

public class UISpriteAnimation : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
    [SerializeField] protected Vector4 mClipRange;
    [SerializeField] protected float mAlpha = 1f;

    // x, y: centre of the clipped area in the panel's local space; z, w: its size (0 = no clipping).
    public Vector4 clipRange { get => mClipRange; set => mClipRange = value; }
    public float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }

    internal bool clipped => mClipRange.z > 0f && mClipRange.w > 0f;

    // Moves the panel while its clipped area stays where it is on screen.
    internal static void MoveRelative(GameObject go, Vector3 delta)
    {
        go.transform.localPosition += delta;
        UIPanel p = go.GetComponent<UIPanel>();
        if (p != null) { Vector4 c = p.mClipRange; c.x -= delta.x; c.y -= delta.y; p.mClipRange = c; }
    }
}
