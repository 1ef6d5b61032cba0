// Stand-in for NGUI 2.x: tweens (UITweener, TweenPosition, TweenScale, TweenRotation, TweenColor, TweenAlpha).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float mFactor;

    // Runs on the engine clock; at the end applies the final value, disables itself, then notifies.
    void Update()
    {
        // Always plays once, forward and linearly: this stub has none of NGUI's play styles (Loop,
        // PingPong) and none of its easing methods.
        mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
        if (mFactor < 1f) { Sample(mFactor); return; }
        mFactor = 1f;
        Sample(1f);
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    // factor 0..1; at 1 the exact end value.
    protected abstract void Sample(float factor);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mFactor = 0f;
        comp.duration = duration;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }

    protected void FinishIfInstant()
    {
        if (duration > 0f) return;
        Sample(1f);
        enabled = false;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float f) { transform.localPosition = f >= 1f ? to : Vector3.Lerp(from, to, f); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition c = Begin<TweenPosition>(go, duration);
        c.from = go.transform.localPosition;
        c.to = pos;
        c.FinishIfInstant();
        return c;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void Sample(float f) { transform.localScale = f >= 1f ? to : Vector3.Lerp(from, to, f); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale c = Begin<TweenScale>(go, duration);
        c.from = go.transform.localScale;
        c.to = scale;
        c.FinishIfInstant();
        return c;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    Quaternion mFrom = Quaternion.identity, mTo = Quaternion.identity;

    protected override void Sample(float f)
    {
        // Slerps the quaternions stored by Begin, so writing from or to afterwards has no effect
        // here. NGUI slerps between Quaternion.Euler(from) and Quaternion.Euler(to) instead.
        transform.localRotation = f >= 1f ? mTo : Quaternion.Slerp(mFrom, mTo, f);
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation c = Begin<TweenRotation>(go, duration);
        c.mFrom = go.transform.localRotation;
        c.mTo = rot;
        c.from = c.mFrom.eulerAngles;
        c.to = rot.eulerAngles;
        c.FinishIfInstant();
        return c;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;

    protected override void Sample(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = f >= 1f ? to : Color.Lerp(from, to, f);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor c = Begin<TweenColor>(go, duration);
        UIWidget w = go.GetComponent<UIWidget>();
        c.from = w != null ? w.color : Color.white;
        c.to = color;
        c.FinishIfInstant();
        return c;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p.alpha : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) { w.alpha = value; return; }
            UIPanel p = GetComponent<UIPanel>();
            if (p != null) p.alpha = value;
        }
    }

    protected override void Sample(float f) { value = f >= 1f ? to : Mathf.Lerp(from, to, f); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha c = Begin<TweenAlpha>(go, duration);
        c.from = c.value;
        c.to = alpha;
        c.FinishIfInstant();
        return c;
    }
}
