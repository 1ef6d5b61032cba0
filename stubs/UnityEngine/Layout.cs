// Stand-in for the Unity 4.3 engine (UnityEngine): reader of the text layouts (*.layout) that stand in for scenes and prefabs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // One object a line, two spaces of indent a level: "[-]Name[: Component Component ...][ = text]".
    // '-' = starts inactive; text goes to the first component with a public settable string 'text'; "\n" in text = newline.
    // "Component(field=value,...)" sets public fields of primitive, string or enum type (no spaces) before the object wakes; a field
    // holding an object (GameObject, Transform, a component) takes the path of an object under this one (Transform.Find; a leading
    // ".." is the parent), bound once the whole layout is built, as a prefab's serialized reference.
    // "Transform(localScale=X;Y;Z)" sets the object's scale.
    internal static class Layout
    {
        internal static List<GameObject> Build(string source, string origin, bool intoScene)
        {
            var roots = new List<GameObject>();
            var stack = new List<GameObject>();
            var bindings = new List<Action>();
            var lines = source.Replace("\r", "").Split('\n');
            for (int n = 0; n < lines.Length; n++)
            {
                var raw = lines[n];
                var trimmed = raw.Trim();
                if (trimmed.Length == 0 || trimmed[0] == '#') continue;
                int spaces = 0;
                while (spaces < raw.Length && raw[spaces] == ' ') spaces++;
                int depth = spaces / 2;
                if (depth > stack.Count)
                {
                    Console.Error.WriteLine("Warning: " + origin + ":" + (n + 1) + ": indent too deep, placed one level below the previous object");
                    depth = stack.Count;
                }
                string text = null, head = trimmed;
                int eq = trimmed.IndexOf(" = ", StringComparison.Ordinal);
                if (eq >= 0) { head = trimmed.Substring(0, eq); text = trimmed.Substring(eq + 3); }
                else if (trimmed.EndsWith(" =")) { head = trimmed.Substring(0, trimmed.Length - 2); text = ""; }
                bool inactive = head.StartsWith("-");
                if (inactive) head = head.Substring(1);
                int colon = head.IndexOf(':');
                string name = (colon >= 0 ? head.Substring(0, colon) : head).Trim();
                var comps = colon >= 0 ? head.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];

                var go = new GameObject(name, false);
                go.m_activeSelf = !inactive;
                if (depth == 0) roots.Add(go);
                else { var p = stack[depth - 1].m_transform; go.m_transform.m_parent = p; p.m_children.Add(go.m_transform); }
                if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);

                foreach (var spec in comps)
                {
                    int paren = spec.IndexOf('(');
                    string cname = paren < 0 ? spec : spec.Substring(0, paren);
                    if (cname == "Transform") { if (paren >= 0) SetScale(go.m_transform, spec.Substring(paren + 1).TrimEnd(')'), origin, n + 1); continue; }
                    var t = TypeResolver.FindComponent(cname);
                    if (t == null) { Console.Error.WriteLine("Warning: " + origin + ":" + (n + 1) + ": unknown component '" + cname + "' on " + name); continue; }
                    Component c;
                    try { c = go.AddComponent(t); }
                    catch (Exception e) { EngineHost.Report(e); continue; }
                    if (paren >= 0 && c != null) SetFields(c, spec.Substring(paren + 1).TrimEnd(')'), origin, n + 1, bindings);
                }
                if (text != null) SetText(go, text.Replace("\\n", "\n"), origin, n + 1);
            }
            foreach (var b in bindings) b();
            if (intoScene)
                foreach (var r in roots) { SetInScene(r); Scene.roots.Add(r); }
            return roots;
        }

        static void SetInScene(GameObject g)
        {
            g.m_inScene = true;
            foreach (var c in g.m_transform.m_children) SetInScene(c.m_gameObject);
        }

        static void SetFields(Component c, string assignments, string origin, int line, List<Action> bindings)
        {
            foreach (var a in assignments.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = a.IndexOf('=');
                // Only public instance fields are looked up here, and only primitive, string, enum
                // and object-reference fields are filled, whereas Unity's serializer also fills
                // private fields marked SerializeField and fields such as Vector3, Color, arrays
                // and lists; all of those get the warning below instead.
                var f = eq < 0 ? null : c.GetType().GetField(a.Substring(0, eq), BindingFlags.Public | BindingFlags.Instance);
                var ft = f?.FieldType;
                if (f != null && !f.IsInitOnly && typeof(Object).IsAssignableFrom(ft)) { string path = a.Substring(eq + 1); bindings.Add(() => Bind(c, f, path, origin, line)); continue; }
                if (f == null || f.IsInitOnly || !(ft.IsPrimitive || ft.IsEnum || ft == typeof(string)))
                { Console.Error.WriteLine("Warning: " + origin + ":" + line + ": " + c.GetType().Name + " has no public primitive, string, enum or object field for '" + a + "'"); continue; }
                string v = a.Substring(eq + 1);
                try { f.SetValue(c, ft.IsEnum ? Enum.Parse(ft, v) : ft == typeof(string) ? v : Convert.ChangeType(v, ft, System.Globalization.CultureInfo.InvariantCulture)); }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
                { Console.Error.WriteLine("Warning: " + origin + ":" + line + ": bad value for " + c.GetType().Name + "." + f.Name + ": " + v); }
            }
        }

        // "Transform(localScale=X;Y;Z)": an object's size where the code reads it (an NGUI 2 widget's size is its scale).
        static void SetScale(Transform t, string assignment, string origin, int line)
        {
            // Only the scale is read, whereas a Unity scene or prefab also stores each Transform's
            // position and rotation, which a layout has no way to set.
            var v = assignment.StartsWith("localScale=") ? assignment.Substring(11).Split(';') : null;
            var f = new float[3];
            if (v == null || v.Length != 3 || !Array.TrueForAll(new[] { 0, 1, 2 }, i => float.TryParse(v[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f[i])))
            { Console.Error.WriteLine("Warning: " + origin + ":" + line + ": Transform takes only localScale=X;Y;Z, not '" + assignment + "'"); return; }
            t.localScale = new Vector3(f[0], f[1], f[2]);
        }

        static void Bind(Component c, FieldInfo f, string path, string origin, int line)
        {
            var t = c.transform;   // leading "../" steps go up, for a reference to an ancestor (an NGUI radio group's root)
            for (; path.StartsWith("..") && t != null; path = path.Substring(2).TrimStart('/')) t = t.parent;
            t = t?.Find(path);
            object v = t == null ? null : f.FieldType == typeof(GameObject) ? t.gameObject : f.FieldType == typeof(Transform) ? t : t.GetComponent(f.FieldType);
            if (v == null) Console.Error.WriteLine("Warning: " + origin + ":" + line + ": no " + f.FieldType.Name + " at '" + path + "' for " + c.GetType().Name + "." + f.Name);
            else f.SetValue(c, v);
        }

        static void SetText(GameObject go, string text, string origin, int line)
        {
            foreach (var c in go.m_components)
            {
                var t = c.GetType();
                var p = t.GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
                try
                {
                    if (p != null && p.PropertyType == typeof(string) && p.CanWrite && p.SetMethod.IsPublic) { p.SetValue(c, text); return; }
                    var f = t.GetField("text", BindingFlags.Public | BindingFlags.Instance);
                    if (f != null && f.FieldType == typeof(string) && !f.IsInitOnly) { f.SetValue(c, text); return; }
                }
                catch (TargetInvocationException e) { EngineHost.Report(e); return; }
            }
            Console.Error.WriteLine("Warning: " + origin + ":" + line + ": no component of " + go.name + " takes a text");
        }
    }
}
