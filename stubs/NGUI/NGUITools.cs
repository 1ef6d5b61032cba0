// Stand-in for NGUI 2.x: NGUITools and the UpdateManager.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    // Instantiates prefab under parent with a reset local transform and the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// Internal in this stub, while NGUI declares NGUITools.FindInParents public.
    /// </summary>
    internal static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }
}

// Calls registered delegates every frame with the frame's delta time, lowest updateOrder first;
// entries whose MonoBehaviour is destroyed are dropped. Creates itself on first use.
public class UpdateManager : MonoBehaviour
{
    public delegate void OnUpdate(float delta);

    class Entry { public int index; public OnUpdate func; public MonoBehaviour mb; }
    class DestroyEntry { public Object obj; public float time; }

    static UpdateManager mInst;
    readonly List<Entry> mOnUpdate = new List<Entry>(), mOnLate = new List<Entry>(), mOnCoro = new List<Entry>();
    readonly List<DestroyEntry> mDest = new List<DestroyEntry>();

    static UpdateManager Instance
    {
        get
        {
            if (mInst == null)
            {
                GameObject go = new GameObject("_UpdateManager");
                DontDestroyOnLoad(go);
                mInst = go.AddComponent<UpdateManager>();
                mInst.StartCoroutine(mInst.CoroutineUpdate());
            }
            return mInst;
        }
    }

    public static void AddUpdate(MonoBehaviour mb, int updateOrder, OnUpdate func) { Add(Instance.mOnUpdate, mb, updateOrder, func); }
    public static void AddLateUpdate(MonoBehaviour mb, int updateOrder, OnUpdate func) { Add(Instance.mOnLate, mb, updateOrder, func); }
    public static void AddCoroutine(MonoBehaviour mb, int updateOrder, OnUpdate func) { Add(Instance.mOnCoro, mb, updateOrder, func); }

    public static void AddDestroy(Object obj, float delay)
    {
        if (obj == null) return;
        if (delay <= 0f) { Destroy(obj); return; }
        Instance.mDest.Add(new DestroyEntry { obj = obj, time = Time.time + delay });
    }

    static void Add(List<Entry> list, MonoBehaviour mb, int updateOrder, OnUpdate func)
    {
        foreach (Entry e in list) if (e.func == func) return;
        int i = 0;
        while (i < list.Count && list[i].index <= updateOrder) i++;
        list.Insert(i, new Entry { index = updateOrder, func = func, mb = mb });
    }

    static void Run(List<Entry> list)
    {
        float delta = Time.deltaTime;
        foreach (Entry e in list.ToArray())
        {
            if (e.mb == null) list.Remove(e);
            else if (e.mb.enabled) e.func(delta);
        }
    }

    void Update()
    {
        Run(mOnUpdate);
        for (int i = mDest.Count - 1; i >= 0; i--)
            if (mDest[i].time <= Time.time) { Object o = mDest[i].obj; mDest.RemoveAt(i); if (o != null) Destroy(o); }
    }

    void LateUpdate() { Run(mOnLate); }

    IEnumerator CoroutineUpdate()
    {
        for (;;) { Run(mOnCoro); yield return null; }
    }

    void OnDestroy() { if (mInst == this) mInst = null; }
}
