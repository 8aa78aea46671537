// Stand-in for the Unity engine (UnityEngine): Resources.Load from the Resources folder beside the program, with
// prefabs as JSON (see DESIGN.md), PNG sprites, WAV clips and text assets; and PlayerPrefs kept in a text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.UI;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
        internal Vector2 size;
    }

    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>
        /// The same object every time; null when no file holds it.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            foreach (string ext in new[] { ".json", ".png", ".wav", ".txt" })
            {
                string file = Path.Combine(root, path + ext);
                if (!File.Exists(file)) continue;
                if (!loaded.TryGetValue(file, out Object obj))
                {
                    obj = ext == ".json" ? Prefab(JsonDocument.Parse(File.ReadAllText(file)).RootElement)
                        : ext == ".png" ? Png(file)
                        : ext == ".wav" ? AudioClip.FromWav(File.ReadAllBytes(file))
                        : new TextAsset { text = File.ReadAllText(file) };
                    obj.name = Path.GetFileName(path);
                    loaded[file] = obj;
                }
                if (type.IsInstanceOfType(obj)) return obj;
            }
            return null;
        }

        static Sprite Png(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            return new Sprite { size = new Vector2(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) };
        }

        static GameObject Prefab(JsonElement json)
        {
            var fields = new List<(Component, JsonElement)>();
            GameObject go = Build(json, null, fields);
            foreach (var (c, e) in fields) Bind(c, e, go);
            return go;
        }

        static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> fields)
        {
            var go = new GameObject(e.GetProperty("name").GetString(), false);
            go.transform.SetParent(parent, false);
            if (e.TryGetProperty("active", out JsonElement v)) go.activeSelf = v.GetBoolean();
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
            if (e.TryGetProperty("pos", out v)) go.transform.localPosition = (Vector3)Value(v, typeof(Vector3), go);
            if (e.TryGetProperty("scale", out v)) go.transform.localScale = (Vector3)Value(v, typeof(Vector3), go);
            if (go.transform.localScale.z == 0) go.transform.localScale = new Vector3(go.transform.localScale.x, go.transform.localScale.y, 1);
            if (e.TryGetProperty("size", out v)) go.rect.sizeDelta = (Vector2)Value(v, typeof(Vector2), go);
            if (e.TryGetProperty("components", out v))
            {
                foreach (JsonElement c in v.EnumerateArray())
                {
                    fields.Add((go.Attach((Component)Activator.CreateInstance(TypeNamed(c.GetProperty("type").GetString()))), c));
                }
            }
            if (e.TryGetProperty("children", out v))
            {
                foreach (JsonElement c in v.EnumerateArray()) Build(c, go.transform, fields);
            }
            return go;
        }

        static Type TypeNamed(string name)
        {
            if (!types.TryGetValue(name, out Type t))
            {
                t = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a == typeof(Component).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "Stubs"))
                    .SelectMany(a => a.GetTypes())
                    .First(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                types[name] = t;
            }
            return t;
        }

        /// <summary>
        /// Sets each named field or property; onClick takes persistent listeners "PATH:Component.Method".
        /// </summary>
        static void Bind(Component c, JsonElement e, GameObject root)
        {
            foreach (JsonProperty p in e.EnumerateObject().Where(p => p.Name != "type"))
            {
                if (c is Button button && p.Name == "onClick")
                {
                    foreach (JsonElement call in p.Value.EnumerateArray())
                    {
                        string[] s = call.GetString().Split(':', '.');
                        var target = (Component)Part(Find(root, s[0]).gameObject, TypeNamed(s[1]));
                        button.onClick.persistent.Add((target, target.GetType().GetMethod(s[2])));
                    }
                    continue;
                }
                MemberInfo m = null;
                for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMember(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault();
                }
                if (m is FieldInfo f) f.SetValue(c, Value(p.Value, f.FieldType, root));
                else if (m is PropertyInfo pi) pi.SetValue(c, Value(p.Value, pi.PropertyType, root));
                else throw new MissingMemberException(c.GetType().Name, p.Name);
            }
        }

        static object Value(JsonElement v, Type t, GameObject root)
        {
            if (t == typeof(bool)) return v.GetBoolean();
            if (t == typeof(int)) return v.GetInt32();
            if (t == typeof(float)) return v.GetSingle();
            if (t == typeof(string)) return v.GetString();
            if (t.IsEnum) return Enum.Parse(t, v.ToString());
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color))
            {
                float[] n = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
                if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
                Vector3 vec = new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
                return t == typeof(Vector2) ? (object)(Vector2)vec : vec;
            }
            if (t.IsArray)
            {
                JsonElement[] items = v.EnumerateArray().ToArray();
                Array a = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Value(items[i], t.GetElementType(), root), i);
                return a;
            }
            string s = v.GetString();
            if (s.StartsWith("res:"))
            {
                Object o = Load(s.Substring(4), typeof(Component).IsAssignableFrom(t) ? typeof(GameObject) : t);
                return o is GameObject g ? Part(g, t) : o;
            }
            return Part(Find(root, s).gameObject, t);
        }

        static Transform Find(GameObject root, string path) =>
            path == "" ? root.transform : root.transform.Find(path) ?? throw new ArgumentException("no object " + path + " in " + root.name);

        static object Part(GameObject go, Type t) => t == typeof(GameObject) ? go : go.components.FirstOrDefault(t.IsInstanceOfType);
    }

    public static class PlayerPrefs
    {
        static string file;
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
            {
                values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out string s) && int.TryParse(s, out int v) ? v : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) =>
            values.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;

        public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }

        public static void Save()
        {
            // When Reset is given no file, nothing is written, so values last only until the next
            // Reset, unlike Unity, which keeps PlayerPrefs between runs.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
