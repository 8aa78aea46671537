// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms, with Unity's
// null semantics, Instantiate, Destroy and the Awake/OnEnable/OnDestroy messages. Only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);

        /// <summary>
        /// Deep copy of the original's object tree; references inside the tree point at the copies.
        /// Awake and OnEnable run once the copy is under its parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            GameObject src = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map);
            foreach (var pair in map)
            {
                if (pair.Value is Component comp && !(comp is Transform))
                {
                    CopyFields(pair.Key, comp, map);
                }
            }
            copy.name = src.name + "(Clone)";
            copy.transform.SetParent(parent, worldPositionStays);
            copy.Register();
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { activeSelf = src.activeSelf, tag = src.tag, layer = src.layer };
            map[src] = go;
            RectTransform a = src.rect, b = go.rect;
            map[a] = b;
            b.localPosition = a.localPosition; b.localScale = a.localScale; b.localEulerAngles = a.localEulerAngles;
            b.anchorMin = a.anchorMin; b.anchorMax = a.anchorMax; b.sizeDelta = a.sizeDelta;
            foreach (Component comp in src.components.Skip(1))
            {
                map[comp] = go.Attach((Component)Activator.CreateInstance(comp.GetType()));
            }
            foreach (Transform child in a.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(b, false);
            }
            return go;
        }

        /// <summary>
        /// Copies what Unity would serialize: the stand-in's own fields, and the game's public and
        /// [SerializeField] fields of serializable kinds. Other fields keep their initial values.
        /// </summary>
        static void CopyFields(Object from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = to.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool own = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    // List<T> fields and fields of [Serializable] classes are not counted as
                    // serializable, so a clone keeps its own initial values for them, unlike
                    // Unity, which copies them into the clone.
                    bool serial = ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft) || ft.IsArray
                        || ft == typeof(UnityEvent);
                    if (own || serial && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is UnityEvent e) return e.Copy(map);
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            return v;
        }

        /// <summary>
        /// Destroyed at the end of the frame, or t seconds later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Player.destroys.Add((obj, Player.now + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go) go.Kill();
            else if (obj is Component c && !c.destroyed)
            {
                // Destroying a component sends it neither OnDisable nor OnDestroy, unlike Unity,
                // which sends OnDestroy to a MonoBehaviour that has awoken.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // There are no scene loads, so there is nothing to keep.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rect;
        internal bool template = true;
        public bool activeSelf = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, false) { Register(); }

        internal GameObject(string name, bool unused)
        {
            this.name = name;
            rect = (RectTransform)Attach(new RectTransform());
        }

        public Transform transform => rect;
        public bool activeInHierarchy => !destroyed && activeSelf && (rect.parent is null || rect.parent.gameObject.activeInHierarchy);

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Attach(Activator.CreateInstance<T>());
            if (!template && activeInHierarchy && c is MonoBehaviour mb) Player.Wake(mb);
            return c;
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            // Deactivating sends no OnDisable, unlike Unity; only a change to active does anything
            // here, waking behaviours again with OnEnable, while Awake runs only once.
            activeSelf = value;
            if (!was && activeInHierarchy && !template) Activate();
        }

        /// <summary>
        /// The name is compared whole, so "a/b" matches only an object named exactly that, unlike
        /// Unity, which reads a slash as a hierarchy path.
        /// </summary>
        public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(rect.children.ToArray().SelectMany(c => c.gameObject.Tree()));

        /// <summary>
        /// The tree joins the scene; what is active in it wakes.
        /// </summary>
        internal void Register()
        {
            foreach (GameObject o in Tree())
            {
                o.template = false;
                Player.objects.Add(o);
            }
            if (activeInHierarchy) Activate();
        }

        void Activate()
        {
            foreach (GameObject o in Tree().Where(o => o.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList()) Player.Wake(mb);
            }
        }

        internal void Kill()
        {
            if (destroyed) return;
            foreach (GameObject o in Tree().ToList())
            {
                // Only OnDestroy is sent, with no OnDisable first, unlike Unity, which disables
                // enabled behaviours before destroying them.
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) Player.Send(mb, "OnDestroy");
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                Player.objects.Remove(o);
            }
            rect.parent?.children.Remove(rect);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.rect;
        internal RectTransform rectTransform => go.rect;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public bool CompareTag(string t) => go.tag == t;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it sends no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return Player.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Player.coroutines.ForEach(c => c.done |= c.owner == this && c.name == methodName);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        public Transform parent { get; private set; }

        public Transform root => parent is null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            // Rotation is ignored: position uses only the parents' positions and scales, unlike
            // Unity, which also applies each parent's rotation, so localEulerAngles never moves a
            // child.
            get => parent is null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent is null) localPosition = value;
                else
                {
                    Vector3 d = value - parent.position, s = parent.lossyScale;
                    localPosition = new Vector3(d.x / s.x, d.y / s.y, s.z == 0 ? d.z : d.z / s.z);
                }
            }
        }

        public void Translate(Vector3 translation) { position += translation; }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                Vector3 s = p is null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(scale.x / s.x, scale.y / s.y, scale.z / s.z);
            }
        }

        /// <summary>
        /// A path of child names such as "a/b"; inactive children count.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t is null) return null;
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, sizeDelta;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal double wakeAt;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
