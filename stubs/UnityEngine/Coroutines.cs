// Stand-in for the Unity 4.3 engine (UnityEngine): coroutines, yield instructions and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal double waitUntil;
        internal bool done;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_done;
        internal float m_progress;
        public bool isDone => m_done;
        public float progress => m_progress;
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        sealed class Invocation { public MonoBehaviour owner; public string name; public double at; public bool cancelled; }
        static readonly List<Invocation> invokes = new List<Invocation>();

        internal static void Reset() { running.Clear(); invokes.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.m_gameObject == null || !owner.m_gameObject.IsLive || owner.m_destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            running.Add(c);
            Step(c);
            return c;
        }

        static void Finish(Coroutine c)
        {
            if (c.done) return;
            c.done = true;
            c.stack.Clear();
            running.Remove(c);
            foreach (var w in c.waiters.ToArray()) if (!w.done && w.wait == c) Step(w);
            c.waiters.Clear();
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { EngineHost.Report(e); Finish(c); return; }
                if (c.done) return; // stopped from inside
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is Coroutine other)
                {
                    if (other.done) continue;
                    c.wait = other; other.waiters.Add(c); return;
                }
                c.wait = y;
                c.waitFrame = Time.s_frame;
                if (y is WaitForSeconds ws) c.waitUntil = Time.s_time + ws.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.s_time + Time.Eps >= c.waitUntil;
                case WWW w: return w.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return Time.s_frame > c.waitFrame;
            }
        }

        internal static void Resume()
        {
            foreach (var c in running.ToArray())
            {
                if (c.done) continue;
                if (c.owner.m_destroyed) { Finish(c); continue; }
                if (Ready(c)) { c.wait = null; Step(c); }
            }
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (var c in running.ToArray()) if (c.owner == (object)owner && c.methodName == methodName) Finish(c);
        }
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in running.ToArray()) if (ReferenceEquals(c.owner, owner)) Finish(c);
        }

        internal static void Invoke(MonoBehaviour owner, string name, float time)
        {
            invokes.Add(new Invocation { owner = owner, name = name, at = Time.s_time + Math.Max(0f, time) });
        }
        internal static void CancelInvoke(MonoBehaviour owner)
        {
            foreach (var i in invokes) if (ReferenceEquals(i.owner, owner)) i.cancelled = true;
            invokes.RemoveAll(i => i.cancelled);
        }
        internal static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.cancelled || i.at > Time.s_time + Time.Eps) continue;
                if (i.owner.m_destroyed) { i.cancelled = true; continue; }
                i.cancelled = true;
                var m = Messages.FindMethod(i.owner.GetType(), i.name);
                if (m == null || m.GetParameters().Length != 0) { Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called."); continue; }
                Messages.Call(i.owner, m);
            }
            invokes.RemoveAll(i => i.cancelled);
        }
    }
}
