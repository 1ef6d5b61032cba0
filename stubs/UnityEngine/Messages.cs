// Stand-in for the Unity 4.3 engine (UnityEngine): messages found by name (Awake, Update, SendMessage...) and class look-up by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        internal sealed class Set
        {
            public MethodInfo Awake, Start, Update, FixedUpdate, LateUpdate, OnEnable, OnDisable, OnDestroy, OnApplicationQuit, OnApplicationPause;
        }
        static readonly Dictionary<Type, Set> sets = new Dictionary<Type, Set>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Set Of(Type t)
        {
            if (sets.TryGetValue(t, out var s)) return s;
            s = new Set
            {
                Awake = Find0(t, "Awake"), Start = Find0(t, "Start"), Update = Find0(t, "Update"),
                FixedUpdate = Find0(t, "FixedUpdate"), LateUpdate = Find0(t, "LateUpdate"),
                OnEnable = Find0(t, "OnEnable"), OnDisable = Find0(t, "OnDisable"), OnDestroy = Find0(t, "OnDestroy"),
                OnApplicationQuit = Find0(t, "OnApplicationQuit"),
            };
            var p = FindMethod(t, "OnApplicationPause");
            if (p != null && p.GetParameters().Length == 1 && p.GetParameters()[0].ParameterType == typeof(bool)) s.OnApplicationPause = p;
            sets[t] = s;
            return s;
        }

        static MethodInfo Find0(Type t, string name)
        {
            var m = FindMethod(t, name);
            return m != null && m.GetParameters().Length == 0 ? m : null;
        }

        /// Most-derived method of that name with 0 or 1 parameter, of any accessibility, below MonoBehaviour/Component.
        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var found)) return found;
            for (var c = t; c != null && c.Assembly != typeof(Object).Assembly; c = c.BaseType)
            {
                foreach (var m in c.GetMethods(Flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) { found = m; break; }
                if (found != null) break;
            }
            methods[(t, name)] = found;
            return found;
        }

        internal static object Call(object target, MethodInfo m, params object[] args)
        {
            try { return m.Invoke(target, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { EngineHost.Report(e.InnerException ?? e); }
            catch (Exception e) { EngineHost.Report(e); }
            return null;
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if ((object)go == null || go.m_destroyed) return;
            bool received = false;
            if (go.activeInHierarchy)
                foreach (var c in go.m_components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.m_destroyed) continue;
                    var m = FindMethod(c.GetType(), name);
                    if (m == null) continue;
                    received = true;
                    var ps = m.GetParameters();
                    if (ps.Length == 0) Call(c, m);
                    else if (hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) Call(c, m, value);
                    else if (!hasValue) Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + "\nCalling function " + name + " with no parameters but the function requires 1.");
                    else Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + ": argument of type " + value.GetType().Name + " does not match " + ps[0].ParameterType.Name);
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }

    internal static class TypeResolver
    {
        static Dictionary<string, Type> byName;
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();

        internal static Type FindComponent(string name)
        {
            if (byName == null) { byName = new Dictionary<string, Type>(); LoadReferenced(); }
            if (byName.TryGetValue(name, out var t)) return t;
            Scan();
            byName.TryGetValue(name, out t);
            return t;
        }

        static void LoadReferenced()
        {
            var seen = new HashSet<string>();
            var queue = new Queue<Assembly>();
            var entry = Assembly.GetEntryAssembly();
            if (entry != null) queue.Enqueue(entry);
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) queue.Enqueue(a);
            while (queue.Count > 0)
            {
                var a = queue.Dequeue();
                if (!seen.Add(a.FullName) || IsSystem(a.GetName().Name)) continue;
                foreach (var r in a.GetReferencedAssemblies())
                {
                    if (IsSystem(r.Name) || seen.Contains(r.FullName)) continue;
                    try { queue.Enqueue(Assembly.Load(r)); } catch { }
                }
            }
            Scan();
        }

        static bool IsSystem(string n) => n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard" || n.StartsWith("xunit");

        static void Scan()
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!scanned.Add(a) || IsSystem(a.GetName().Name)) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var t in types)
                {
                    if (t == null || t.IsAbstract || t.IsGenericTypeDefinition || !typeof(Component).IsAssignableFrom(t)) continue;
                    // prefer global-namespace (game, NGUI) and UnityEngine types over same-named nested/namespaced ones
                    if (!byName.TryGetValue(t.Name, out var old) || Rank(t) < Rank(old)) byName[t.Name] = t;
                    else if (old != t && Rank(t) == Rank(old)) Console.Error.WriteLine("Warning: component name '" + t.Name + "' is ambiguous: " + old.AssemblyQualifiedName + " / " + t.AssemblyQualifiedName);
                }
            }
        }
        static int Rank(Type t) => t.IsNested ? 3 : string.IsNullOrEmpty(t.Namespace) ? 0 : t.Namespace == "UnityEngine" ? 1 : 2;
    }
}
