// Stand-in for NGUI 2.x: layout and scrolling (UIGrid, UIDraggablePanel, UIDragPanelContents, UICenterOnChild, SpringPanel).
using System;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;
    bool mStarted;

    void Start() { mStarted = true; Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    // Active children in cells: x to the right, y downwards, maxPerLine per line (0 = one line); z is kept.
    public void Reposition()
    {
        if (!mStarted) { repositionNow = true; return; }
        int x = 0, y = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; }
        }
    }
}

public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();
    public OnDragFinished onDragFinished;
    /// <summary>
    /// Never read by this stub: the bar is not updated as the content moves and cannot move the
    /// content. NGUI's panel keeps the two in step.
    /// </summary>
    public UIScrollBar horizontalScrollBar;

    // Bounds of the active widgets below the panel, in the panel's local space.
    public Bounds bounds
    {
        get
        {
            Transform root = transform;
            bool any = false;
            Bounds b = new Bounds(Vector3.zero, Vector3.zero);
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
            {
                Vector2 s = w.localSize * 0.5f;
                for (int c = 0; c < 4; c++)
                {
                    Vector3 p = root.InverseTransformPoint(w.transform.TransformPoint(new Vector3(c < 2 ? -s.x : s.x, c % 2 == 0 ? -s.y : s.y, 0f)));
                    if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
                    else b.Encapsulate(p);
                }
            }
            return b;
        }
    }

    // Puts the content's top-left corner at the top-left of the clipped area.
    public void ResetPosition()
    {
        UIPanel p = GetComponent<UIPanel>();
        if (p == null || !p.clipped) return;
        Bounds b = bounds;
        Vector4 c = p.clipRange;
        StopSpring();
        UIPanel.MoveRelative(gameObject, new Vector3(c.x - c.z * 0.5f - b.min.x, c.y + c.w * 0.5f - b.max.y, 0f));
    }

    internal void Press(bool pressed)
    {
        if (pressed) { StopSpring(); return; }
        RestrictWithinBounds();
        if (onDragFinished != null) onDragFinished();
    }

    /// <summary>
    /// Adds the screen delta straight to the local position on both axes and keeps no momentum.
    /// NGUI's panel projects the touch onto its plane and scales the move by its scale vector. With
    /// its default drag effect it also keeps momentum after release.
    /// </summary>
    internal void Drag(Vector2 delta) { UIPanel.MoveRelative(gameObject, new Vector3(delta.x, delta.y, 0f)); }

    void StopSpring() { SpringPanel sp = GetComponent<SpringPanel>(); if (sp != null) sp.enabled = false; }

    // Springs the content back so it covers the clipped area (or lies inside it when smaller).
    void RestrictWithinBounds()
    {
        UIPanel p = GetComponent<UIPanel>();
        if (p == null || !p.clipped) return;
        Bounds b = bounds;
        Vector4 c = p.clipRange;
        Vector3 d = new Vector3(Constrain(b.min.x, b.max.x, c.x - c.z * 0.5f, c.x + c.z * 0.5f),
            Constrain(b.min.y, b.max.y, c.y - c.w * 0.5f, c.y + c.w * 0.5f), 0f);
        if (d.x != 0f || d.y != 0f) SpringPanel.Begin(gameObject, transform.localPosition + d, 13f);
    }

    static float Constrain(float min, float max, float cmin, float cmax)
    {
        bool fits = max - min <= cmax - cmin;
        if (fits ? min < cmin : min > cmin) return cmin - min;
        if (fits ? max > cmax : max < cmax) return cmax - max;
        return 0f;
    }
}

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    void Start() { if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject); }
    void OnPress(bool pressed) { if (enabled && draggablePanel != null) draggablePanel.Press(pressed); }
    void OnDrag(Vector2 delta) { if (enabled && draggablePanel != null) draggablePanel.Drag(delta); }
}

public class UICenterOnChild : MonoBehaviour
{
    // This game's NGUI: an offset added to the clipped area's centre.
    public Vector2 AddCenter;
    UIDraggablePanel mDrag;

    void OnEnable() { Recenter(); }
    void DragFinished() { if (enabled) Recenter(); }

    // Springs the panel so that the active child nearest the centre sits on it.
    void Recenter()
    {
        if (mDrag == null)
        {
            mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
            if (mDrag == null) return;
            mDrag.onDragFinished += DragFinished;
        }
        UIPanel p = mDrag.GetComponent<UIPanel>();
        if (p == null) return;
        Transform pt = mDrag.transform;
        Vector3 centre = new Vector3(p.clipRange.x + AddCenter.x, p.clipRange.y + AddCenter.y, 0f), best = Vector3.zero;
        float bestDist = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            Vector3 lp = pt.InverseTransformPoint(t.position);
            lp.z = 0f;
            float dist = (lp - centre).sqrMagnitude;
            if (dist < bestDist) { bestDist = dist; best = lp; }
        }
        if (bestDist == float.MaxValue) return;
        SpringPanel.Begin(mDrag.gameObject, pt.localPosition - (best - centre), 8f);
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    // Eases the panel to target on the engine clock (clipped area kept in place), then disables itself.
    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - (float)Math.Exp(-strength * Time.deltaTime));
        if ((after - target).sqrMagnitude < 1e-4f) { after = target; enabled = false; }
        UIPanel.MoveRelative(gameObject, after - before);
    }

    internal static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
