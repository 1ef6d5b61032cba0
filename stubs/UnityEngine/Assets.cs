// Stand-in for the Unity 4.3 engine (UnityEngine): Resources, TextAsset, AssetBundle, WWW and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string m_text;
        internal byte[] m_bytes;
        public string text => m_text ?? (m_bytes != null ? Encoding.UTF8.GetString(m_bytes) : "");
        internal static TextAsset From(string name, byte[] data)
        {
            var t = new TextAsset { m_bytes = data };
            var s = Encoding.UTF8.GetString(data);
            t.m_text = s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            t.name = name;
            return t;
        }
        public override string ToString() => text;
    }

    public sealed class Resources
    {
        internal static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance ?? typeof(Object);
            var key = path + "|" + type.FullName;
            if (s_cache.TryGetValue(key, out var hit)) return hit;
            var result = LoadUncached(path, type);
            if ((object)result != null) result.m_isAsset = true;
            s_cache[key] = result;
            return result;
        }

        static Object LoadUncached(string path, Type type)
        {
            var full = Folders(Path.Combine(EngineHost.AssetsRoot ?? "", "Resources"), path);
            var leaf = Path.GetFileName(path);
            bool wantsObject = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsObject && File.Exists(full + ".layout"))
            {
                var go = Template(path, full + ".layout");
                if (type == typeof(Object) || type == typeof(GameObject)) return go;
                return go.GetComponent(type);
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                var dir = Path.GetDirectoryName(full);
                if (Directory.Exists(dir))
                    foreach (var f in Directory.GetFiles(dir, leaf + ".*"))
                        if (Path.GetFileNameWithoutExtension(f) == leaf && !f.EndsWith(".meta") && (type == typeof(TextAsset) || !f.EndsWith(".layout")))
                            return TextAsset.From(leaf, File.ReadAllBytes(f));
            }
            // Unlike Unity, whose Resources.Load gives null for a path with no asset, this stub
            // prints a warning and returns a blank object of the asked type. It still gives null
            // for an abstract type or one not derived from Object.
            var ph = Placeholder(path, leaf, type);
            Console.Error.WriteLine("Warning: Resources.Load(\"" + path + "\"): no asset here; using a blank " + (ph == null ? "(none)" : ph.GetType().Name));
            return ph;
        }

        // Unity's Resources paths ignore case ("Prefabs/world/..." and "Prefabs/World/..." are one folder).
        static string Folders(string dir, string path)
        {
            var parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                var next = Path.Combine(dir, parts[i]);
                if (!Directory.Exists(next) && Directory.Exists(dir))
                    foreach (var d in Directory.GetDirectories(dir))
                        if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) next = d;
                dir = next;
            }
            return Path.Combine(dir, parts[^1]);
        }

        static GameObject Template(string path, string file)
        {
            var key = path + "|template";
            if (s_cache.TryGetValue(key, out var t)) return (GameObject)t;
            var roots = Layout.Build(File.ReadAllText(file), file, false);
            GameObject go;
            if (roots.Count == 1) go = roots[0];
            else
            {
                go = new GameObject(Path.GetFileName(path), false);
                foreach (var r in roots) { r.m_transform.m_parent = go.m_transform; go.m_transform.m_children.Add(r.m_transform); }
            }
            go.name = Path.GetFileName(path);
            s_cache[key] = go;
            return go;
        }

        internal static Object Placeholder(string path, string leaf, Type type)
        {
            if (type == typeof(Object))
            {
                var first = path.Split('/')[0];
                if (first == "Sound" || first == "Sounds" || first == "Audio") return new AudioClip { name = leaf };
                return new GameObject(leaf, false);
            }
            if (type == typeof(GameObject)) return new GameObject(leaf, false);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                var go = new GameObject(leaf, false);
                return go.AddComponent(type);
            }
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = leaf;
            return o;
        }

        /// <summary>
        /// Unity unloads assets no longer referenced here, but this stub frees nothing and returns
        /// an operation that has already finished.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_done = true, m_progress = 1f };
    }

    public sealed class AssetBundle : Object
    {
        readonly List<(string file, byte[] data)> m_entries = new List<(string, byte[])>();
        readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();
        bool m_unloaded;

        internal AssetBundle(byte[] zip)
        {
            using var archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read);
            foreach (var e in archive.Entries)
            {
                if (e.FullName.EndsWith("/")) continue;
                using var s = e.Open();
                var ms = new MemoryStream();
                s.CopyTo(ms);
                m_entries.Add((e.FullName, ms.ToArray()));
            }
        }

        /// <summary>
        /// In this stub the main asset is the first zip entry, read as a TextAsset. In Unity it is
        /// the asset chosen as main when the bundle was built, of whatever type it has.
        /// </summary>
        public Object mainAsset => m_unloaded || m_entries.Count == 0 ? null : Get(m_entries[0], typeof(TextAsset));

        public Object Load(string name, Type type)
        {
            if (m_unloaded) { Debug.LogError("AssetBundle.Load(\"" + name + "\") on an unloaded bundle"); return null; }
            var e = Find(name);
            return e == null ? null : Get(e.Value, type ?? typeof(Object));
        }

        (string file, byte[] data)? Find(string name)
        {
            foreach (var e in m_entries) if (Path.GetFileNameWithoutExtension(e.file) == name) return e;
            foreach (var e in m_entries) if (string.Equals(Path.GetFileNameWithoutExtension(e.file), name, StringComparison.OrdinalIgnoreCase)) return e;
            return null;
        }

        Object Get((string file, byte[] data) e, Type type)
        {
            bool layout = e.file.EndsWith(".layout");
            bool asObject = layout && (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type));
            var key = e.file + (asObject ? "|go" : "|text");
            if (!m_loaded.TryGetValue(key, out var o))
            {
                var leaf = Path.GetFileNameWithoutExtension(e.file);
                if (asObject)
                {
                    var roots = Layout.Build(Encoding.UTF8.GetString(e.data), e.file, false);
                    var go = roots.Count == 1 ? roots[0] : new GameObject(leaf, false);
                    if (roots.Count != 1) foreach (var r in roots) { r.m_transform.m_parent = go.m_transform; go.m_transform.m_children.Add(r.m_transform); }
                    go.name = leaf;
                    o = go;
                }
                else o = TextAsset.From(leaf, e.data);
                o.m_isAsset = true;
                m_loaded[key] = o;
            }
            if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            return type.IsInstanceOfType(o) ? o : null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            m_unloaded = true;
            if (unloadAllLoadedObjects) foreach (var o in m_loaded.Values) o.m_destroyed = true;
            m_loaded.Clear();
            m_entries.Clear();
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        volatile bool m_done;
        volatile float m_progress;
        string m_error;
        byte[] m_bytes;
        AssetBundle m_bundle;
        readonly string url;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(() => Fetch(url));
        }

        async Task Fetch(string u)
        {
            try
            {
                using var resp = await s_http.GetAsync(u, HttpCompletionOption.ResponseHeadersRead);
                // Progress here only steps from 0 to 0.1 once headers arrive and to 1 when the
                // download ends, unlike Unity, which reports progress as bytes arrive.
                m_progress = 0.1f;
                var data = await resp.Content.ReadAsByteArrayAsync();
                m_bytes = data;
                if (!resp.IsSuccessStatusCode) m_error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { m_error = e.InnerException?.Message ?? e.Message; m_bytes = new byte[0]; }
            m_progress = 1f;
            m_done = true;
        }

        /// <summary>
        /// The version is ignored and nothing is cached, so every call downloads again. Unity keeps
        /// the bundle in its cache by version and reuses it.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);

        public bool isDone => m_done;
        public float progress => m_progress;
        public string error => m_done ? m_error : null;
        public byte[] bytes => m_done ? m_bytes : new byte[0];
        public string text => m_done && m_bytes != null ? Encoding.UTF8.GetString(m_bytes) : "";
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_done || m_error != null || m_bytes == null) return null;
                if (m_bundle == null)
                {
                    try { m_bundle = new AssetBundle(m_bytes) { name = url }; }
                    catch (Exception e) { Debug.LogError("WWW.assetBundle: " + url + " is not an asset bundle (" + e.Message + ")"); return null; }
                }
                return m_bundle;
            }
        }
        public void Dispose() { }
    }

    public sealed class PlayerPrefs
    {
        internal static string s_loadedFrom;
        static readonly Dictionary<string, object> s_data = new Dictionary<string, object>();

        static Dictionary<string, object> Data
        {
            get
            {
                var file = EngineHost.PrefsFile ?? "";
                if (s_loadedFrom == file) return s_data;
                s_loadedFrom = file;
                s_data.Clear();
                if (file.Length > 0 && File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                    {
                        var p = line.Split('\t');
                        if (p.Length != 3) continue;
                        var k = Unescape(p[1]); var v = Unescape(p[2]);
                        if (p[0] == "i" && int.TryParse(v, out var i)) s_data[k] = i;
                        else if (p[0] == "f" && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f)) s_data[k] = f;
                        else if (p[0] == "s") s_data[k] = v;
                    }
                return s_data;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every Set writes the whole file at once through Save. Unity keeps changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        static void Put(string key, object value) { Data[key] = value; Save(); }
        public static void SetInt(string key, int value) => Put(key, value);
        public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static void SetString(string key, string value) => Put(key, value ?? "");
        public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void Save()
        {
            var file = EngineHost.PrefsFile;
            if (string.IsNullOrEmpty(file)) return;
            var sb = new StringBuilder();
            foreach (var kv in Data)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string val = kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            var dir = Path.GetDirectoryName(Path.GetFullPath(file));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(file, sb.ToString());
        }
    }
}
