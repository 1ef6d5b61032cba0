// Stand-in for the Unity 4.3 engine (UnityEngine): the frame loop, scene, life cycle, Time and the host API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string AssetsRoot = "Assets";
        public static string PrefsFile;
        public static SystemLanguage SystemLanguage = SystemLanguage.English; // the device's language (Application.systemLanguage)
        public static bool QuitRequested { get; internal set; }
        public static List<Exception> Errors { get; } = new List<Exception>();
        public static IEnumerable<GameObject> Roots => Scene.roots.ToArray();

        public static void LoadLevel(string name) => Scene.LoadLevelNow(name);
        public static void PressKey(KeyCode key) => Input.s_pending.Add(key);
        public static void PressMouseButton(int button) => Input.s_pendingButtons.Add(button);
        // The fingers on the screen (screen positions), held until set again; none lifts them all.
        public static void SetTouches(params Vector2[] positions) => Input.s_touches = Array.ConvertAll(positions, p => new Touch(p));

        public static void Frame(float deltaTime)
        {
            Time.s_frame++;
            Time.s_delta = deltaTime;
            Time.s_time += deltaTime;
            Input.BeginFrame();
            Scene.RunStarts();
            // FixedUpdate runs exactly once per Frame with that frame's delta; Unity runs it zero
            // or more times per frame on a fixed time step.
            Scene.RunMessage(m => m.FixedUpdate);
            Scene.RunMessage(m => m.Update);
            Coroutines.Resume();
            Scene.RunMessage(m => m.LateUpdate);
            Coroutines.RunInvokes();
            Scene.EndOfFrame();
        }

        public static void Pause(bool paused)
        {
            foreach (var mb in Scene.Behaviours())
                if (!mb.m_destroyed && mb.m_gameObject.IsLive) { var m = Messages.Of(mb.GetType()).OnApplicationPause; if (m != null) Messages.Call(mb, m, paused); }
        }

        // The app sent to the background for that long and back: the real clock runs on while no frame runs (Time.time stands still).
        public static void Background(float seconds) { Pause(true); Time.s_background += seconds; Pause(false); }

        public static void Quit()
        {
            foreach (var mb in Scene.Behaviours())
                if (!mb.m_destroyed && mb.m_gameObject.IsLive) { var m = Messages.Of(mb.GetType()).OnApplicationQuit; if (m != null) Messages.Call(mb, m); }
            // Only OnApplicationQuit is sent and the scene stays, so no OnDisable or OnDestroy
            // follows, unlike Unity, which destroys the scene's objects when it quits.
            PlayerPrefs.Save();
        }

        /// Drops the whole scene and all engine state (for running several sessions in one process).
        public static void Reset()
        {
            Scene.Reset();
            Coroutines.Reset();
            Resources.s_cache.Clear();
            Input.s_pending.Clear(); Input.s_now.Clear(); Input.s_pendingButtons.Clear(); Input.s_nowButtons.Clear();
            Time.s_time = Time.s_levelTime = Time.s_background = 0; Time.s_delta = 0f; Time.s_frame = 0;
            QuitRequested = false;
            Errors.Clear();
            PlayerPrefs.s_loadedFrom = null;
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
            Errors.Add(e);
            Console.Error.WriteLine(e.ToString());
        }
    }

    public sealed class Time
    {
        internal static double s_time, s_levelTime, s_background;
        internal static float s_delta;
        internal static int s_frame;
        internal const double Eps = 1e-4;
        public static float time => (float)s_time;
        public static float deltaTime => s_delta;
        public static float realtimeSinceStartup => (float)(s_time + s_background);
        public static float timeSinceLevelLoad => (float)(s_time - s_levelTime);
    }

    internal static class Scene
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();
        internal static string pendingLevel;
        internal static AsyncOperation pendingOp;
        internal static string loadedLevel = "";

        internal static MonoBehaviour[] Behaviours() => behaviours.ToArray();

        internal static void Reset()
        {
            foreach (var r in roots.ToArray()) MarkDestroyed(r);
            roots.Clear(); behaviours.Clear(); pendingDestroy.Clear();
            pendingLevel = null; pendingOp = null; loadedLevel = "";
        }

        // ---- life cycle ----
        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            var go = mb.m_gameObject;
            if (mb.m_destroyed || go == null || !go.IsLive) return;
            var msgs = Messages.Of(mb.GetType());
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                if (!mb.m_registered) { mb.m_registered = true; behaviours.Add(mb); }
                if (msgs.Awake != null) Messages.Call(mb, msgs.Awake);
            }
            if (mb.m_enabled && !mb.m_live && !mb.m_destroyed && go.IsLive)
            {
                mb.m_live = true;
                if (msgs.OnEnable != null) Messages.Call(mb, msgs.OnEnable);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_live) return;
            mb.m_live = false;
            var m = Messages.Of(mb.GetType()).OnDisable;
            if (m != null) Messages.Call(mb, m);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_enabled) AwakeAndEnable(mb); else Disable(mb);
        }

        internal static void OnLiveChanged(GameObject go, bool was)
        {
            bool now = go.IsLive;
            if (was == now) return;
            if (now) Activate(go); else Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.IsLive) return;
            foreach (var c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && mb.m_gameObject == go) AwakeAndEnable(mb);
            foreach (var ch in go.m_transform.m_children.ToArray())
                if (ch.m_gameObject.m_activeSelf) Activate(ch.m_gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
                if (c is MonoBehaviour mb) { Disable(mb); Coroutines.StopAll(mb); }
            foreach (var ch in go.m_transform.m_children.ToArray())
                if (ch.m_gameObject.m_activeSelf) Deactivate(ch.m_gameObject);
        }

        // ---- frame ----
        internal static void RunStarts()
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.m_started || !mb.m_live || mb.m_destroyed) continue;
                mb.m_started = true;
                var m = Messages.Of(mb.GetType()).Start;
                if (m == null) continue;
                var r = Messages.Call(mb, m);
                if (r is System.Collections.IEnumerator en && !mb.m_destroyed) Coroutines.Start(mb, en, "Start");
            }
        }

        internal static void RunMessage(Func<Messages.Set, MethodInfo> pick)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (!mb.m_started || !mb.m_live || mb.m_destroyed) continue;
                var m = pick(Messages.Of(mb.GetType()));
                if (m != null) Messages.Call(mb, m);
            }
        }

        internal static void EndOfFrame()
        {
            if (pendingDestroy.Count > 0)
            {
                var due = new List<Object>();
                for (int i = 0; i < pendingDestroy.Count; i++)
                    if (pendingDestroy[i].at <= Time.s_time + Time.Eps) { due.Add(pendingDestroy[i].obj); pendingDestroy.RemoveAt(i--); }
                foreach (var o in due) DestroyNow(o);
            }
            behaviours.RemoveAll(b => b.m_destroyed);
            if (pendingLevel != null)
            {
                var name = pendingLevel; var op = pendingOp;
                pendingLevel = null; pendingOp = null;
                LoadLevelNow(name);
                if (op != null) { op.m_done = true; op.m_progress = 1f; }
            }
        }

        // ---- destroy ----
        internal static bool MayDestroy(Object obj, bool assetsToo)
        {
            if ((object)obj == null || obj.m_destroyed) return false;
            if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead."); return false; }
            var go = obj as GameObject ?? (obj as Component)?.m_gameObject;
            if (assetsToo || !(obj.m_isAsset || (go != null && !go.m_inScene))) return true;
            Debug.LogError("Destroying assets is not permitted to avoid data loss (" + obj.name + ").");
            return false;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!MayDestroy(obj, false)) return;
            pendingDestroy.Add((obj, Time.s_time + Math.Max(0f, t)));
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            var go = c.m_gameObject;
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                Coroutines.StopAll(mb); Coroutines.CancelInvoke(mb);
                if (mb.m_awoken) { var m = Messages.Of(mb.GetType()).OnDestroy; if (m != null) Messages.Call(mb, m); }
            }
            c.m_destroyed = true;
            go?.m_components.Remove(c);
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.IsLive) Deactivate(go);
            CallOnDestroy(go);
            var tr = go.m_transform;
            if (tr.m_parent != null) tr.m_parent.m_children.Remove(tr); else roots.Remove(go);
            MarkDestroyed(go);
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed)
                {
                    Coroutines.StopAll(mb); Coroutines.CancelInvoke(mb);
                    if (mb.m_awoken) { var m = Messages.Of(mb.GetType()).OnDestroy; if (m != null) Messages.Call(mb, m); }
                }
            foreach (var ch in go.m_transform.m_children.ToArray()) CallOnDestroy(ch.m_gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true;
            foreach (var c in go.m_components) { c.m_destroyed = true; if (c is MonoBehaviour mb) mb.m_live = false; }
            foreach (var ch in go.m_transform.m_children) MarkDestroyed(ch.m_gameObject);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_gameObject;
            if (go != null) go.m_transform.root.m_gameObject.m_dontDestroy = true;
        }

        // ---- levels ----
        internal static void LoadLevelNow(string name)
        {
            foreach (var r in roots.ToArray())
                if (!r.m_dontDestroy) DestroyNow(r);
            behaviours.RemoveAll(b => b.m_destroyed);
            // Levels here are text layout files under the Views folder of AssetsRoot, not Unity
            // scenes from the build settings.
            var path = Path.Combine(EngineHost.AssetsRoot ?? "", "Views", name + ".layout");
            loadedLevel = name;
            Time.s_levelTime = Time.s_time;
            // By now the old roots are destroyed and the level name and level time are updated, so
            // a missing file leaves an empty scene; Unity rejects a level it cannot find and keeps
            // the current one.
            if (!File.Exists(path)) { Debug.LogError("Level '" + name + "' not found: " + path); return; }
            var built = Layout.Build(File.ReadAllText(path), path, true);
            foreach (var go in built) Activate(go);
        }

        // ---- look-ups ----
        internal static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') >= 0)
            {
                var path = name.TrimStart('/');
                int i = path.IndexOf('/');
                string first = i < 0 ? path : path.Substring(0, i), rest = i < 0 ? "" : path.Substring(i + 1);
                bool rootOnly = name[0] == '/';
                foreach (var r in roots.ToArray()) { var g = FindPath(r, first, rest, rootOnly); if (g != null) return g; }
                return null;
            }
            foreach (var r in roots.ToArray()) { var g = FindRec(r, name); if (g != null) return g; }
            return null;
        }
        static GameObject FindPath(GameObject g, string first, string rest, bool rootOnly)
        {
            if (!g.m_activeSelf) return null;
            if (g.name == first)
            {
                var t = rest.Length == 0 ? g.m_transform : g.m_transform.Find(rest);
                if (t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
            }
            if (rootOnly) return null;
            foreach (var c in g.m_transform.m_children) { var r = FindPath(c.m_gameObject, first, rest, false); if (r != null) return r; }
            return null;
        }
        static GameObject FindRec(GameObject g, string name)
        {
            if (!g.m_activeSelf) return null;
            if (g.name == name) return g;
            foreach (var c in g.m_transform.m_children) { var r = FindRec(c.m_gameObject, name); if (r != null) return r; }
            return null;
        }

        internal static Object[] FindObjectsOfType(Type type, bool firstOnly)
        {
            var list = new List<Object>();
            foreach (var r in roots.ToArray()) Collect(r, type, list, firstOnly);
            return list.ToArray();
        }
        static void Collect(GameObject g, Type type, List<Object> list, bool firstOnly)
        {
            if (!g.m_activeSelf || (firstOnly && list.Count > 0)) return;
            if (type.IsInstanceOfType(g)) list.Add(g);
            foreach (var c in g.m_components) if (type.IsInstanceOfType(c)) list.Add(c);
            foreach (var ch in g.m_transform.m_children) Collect(ch.m_gameObject, type, list, firstOnly);
        }
    }
}
