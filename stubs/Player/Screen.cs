// The host's part: the text screen. Lists the active objects that carry a widget (and the objects above them) as an
// indented tree, and finds an active object by name or by (partial) path from its root.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Player
{
    static class Screen
    {
        // root == null: the whole scene.
        public static void Print(TextWriter w, GameObject root)
        {
            if (root != null) { Print(w, root, 0, true); return; }
            foreach (var r in EngineHost.Roots) if (r.activeSelf) Print(w, r, 0, false);
        }

        static bool Print(TextWriter w, GameObject go, int depth, bool always)
        {
            var lines = new StringWriter();
            bool any = false;
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) any |= Print(lines, child.gameObject, depth + 1, false);
            string what = Describe(go);
            if (!any && what.Length == 0 && !always) return false;
            w.WriteLine(new string(' ', 2 * depth) + go.name + what);
            w.Write(lines.ToString());
            return true;
        }

        // label text, input text, checkbox state, sprite name, slider value; "(button)" for a collider NGUI would click.
        static string Describe(GameObject go)
        {
            var parts = new List<string>();
            var label = go.GetComponent<UILabel>();
            if (label != null) parts.Add(Quote(label.text));
            var sprite = go.GetComponent<UISprite>();
            if (sprite != null) parts.Add(sprite.spriteName.Length > 0 ? "sprite " + sprite.spriteName : "sprite");
            var input = go.GetComponent<UIInput>();
            if (input != null) parts.Add("input " + Quote(input.text));
            var check = go.GetComponent<UICheckbox>();
            if (check != null) parts.Add(check.isChecked ? "checked" : "unchecked");
            var slider = go.GetComponent<UISlider>();
            if (slider != null) parts.Add("slider " + slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
            var col = go.GetComponent<Collider>();
            if (col != null) parts.Add(col.enabled ? "(button)" : "(button off)");
            return parts.Count == 0 ? "" : " " + string.Join(" ", parts);
        }

        // As NGUI prints it: without its colour codes ([rrggbb], [-]).
        static string Quote(string s) => "\"" + Codes.Replace(s, "").Replace("\r", "").Replace("\n", "\\n") + "\"";
        static readonly Regex Codes = new Regex(@"\[([0-9a-fA-F]{6}|-)\]");

        // The first active object (depth first, roots in order) whose name is that, or whose path ends with that path;
        // "NAME#N" (or "PATH#N") the Nth of them, from 1.
        public static GameObject Find(string nameOrPath)
        {
            int hash = nameOrPath.LastIndexOf('#'), nth = 1;
            if (hash > 0 && int.TryParse(nameOrPath.Substring(hash + 1), NumberStyles.None, CultureInfo.InvariantCulture, out nth) && nth > 0)
                nameOrPath = nameOrPath.Substring(0, hash);
            else nth = 1;
            bool path = nameOrPath.Contains('/');
            foreach (var go in Active())
            {
                if ((!path ? go.name == nameOrPath : ("/" + PathOf(go)).EndsWith("/" + nameOrPath.Trim('/'))) && --nth == 0) return go;
            }
            return null;
        }

        static IEnumerable<GameObject> Active()
        {
            var stack = new Stack<GameObject>(EngineHost.Roots.Where(r => r.activeSelf).Reverse());
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                yield return go;
                var children = new List<GameObject>();
                foreach (Transform c in go.transform) if (c.gameObject.activeSelf) children.Add(c.gameObject);
                for (int i = children.Count - 1; i >= 0; i--) stack.Push(children[i]);
            }
        }

        // Where the object is: its position in the world, and the scale it is drawn at (its parents' scale; 1 = as laid out).
        public static string Placed(GameObject go)
        {
            float scale = 1f;
            for (var t = go.transform.parent; t != null; t = t.parent) scale *= t.localScale.x;
            var p = go.transform.position;
            return string.Format(CultureInfo.InvariantCulture, "it is now at ({0:0.###}, {1:0.###}), scale {2:0.###}", p.x, p.y, scale);
        }

        public static string PathOf(GameObject go)
        {
            var names = new List<string>();
            for (var t = go.transform; t != null; t = t.parent) names.Insert(0, t.name);
            return string.Join("/", names);
        }
    }
}
