// Stand-in for the Unity engine's player loop (UnityEngine): frames of 1/60 s of game time that run Start, Update,
// coroutines, DOTween, 2D physics at 0.02 s fixed steps and end-of-frame destroys; messages by reflection; the host's
// inputs (click, slide, key, pause, quit) and a printout of the scene. A reset empties the scene, for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 1f / 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static double now;
        internal static int frame;
        static double fixedTime;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        static readonly List<bool> pauses = new List<bool>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Empties the scene, sets game time to 0 and keeps PlayerPrefs in the named file.
        /// </summary>
        public static void Reset(string prefsFile)
        {
            DG.Tweening.DOTween.KillAll();
            foreach (GameObject o in objects.Where(o => o.transform.parent is null).ToList()) o.Kill();
            coroutines.Clear();
            destroys.Clear();
            keys.Clear();
            nextKeys.Clear();
            pauses.Clear();
            now = fixedTime = 0;
            frame = 0;
            Physics2D.contacts.Clear();
            Microphone.Reset();
            PlayerPrefs.Open(prefsFile);
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            now += FrameTime;
            keys.Clear();
            keys.UnionWith(nextKeys);
            nextKeys.Clear();
            foreach (bool paused in pauses.ToList()) SendAll("OnApplicationPause", paused);
            pauses.Clear();
            // Only the physics step runs at each fixed step; behaviours get no FixedUpdate
            // message, unlike Unity.
            while (fixedTime + 0.02 <= now + 1e-9)
            {
                fixedTime += 0.02;
                Physics2D.Step(0.02f);
            }
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in live.Where(m => !m.started && Runs(m)))
            {
                mb.started = true;
                if (Send(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            // Update is the only per-frame message sent to behaviours; no LateUpdate follows,
            // unlike Unity's player loop.
            foreach (MonoBehaviour mb in live.Where(m => m.started && Runs(m))) Send(mb, "Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.frame == frame || co.wakeAt > now + 1e-6) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else Step(co);
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Update(FrameTime);
            foreach (var d in destroys.Where(d => d.at <= now + 1e-6).ToList())
            {
                destroys.Remove(d);
                Object.DestroyImmediate(d.obj);
            }
        }

        static bool Runs(MonoBehaviour mb) => mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy;

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, routine = routine, name = name };
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.frame = frame;
            try
            {
                co.done |= !co.routine.MoveNext();
            }
            catch (Exception e)
            {
                co.done = true;
                Debug.LogException(e);
            }
            // Any other yielded value, such as a Coroutine or another IEnumerator, resumes the
            // routine on the next frame, unlike Unity, which waits for a yielded coroutine to
            // finish.
            co.wakeAt = co.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        /// <summary>
        /// Calls the most derived declaration of a message method, whatever its access.
        /// </summary>
        internal static object Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                }
                messages[(type, message)] = m;
            }
            try
            {
                return m?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().Where(Runs).ToList()) Send(mb, message, arg);
        }

        static void SendAll(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(Runs).ToList())
            {
                Send(mb, message, args);
            }
        }

        /// <summary>
        /// A path under Canvas; a number in it is a child's index, for children of one name.
        /// </summary>
        public static Transform Find(string path)
        {
            Transform t = GameObject.Find("Canvas")?.transform;
            foreach (string part in path.Split('/'))
            {
                t = t == null ? null : int.TryParse(part, out int i) ? (i < t.childCount ? t.GetChild(i) : null) : t.Find(part);
            }
            return t;
        }

        /// <summary>
        /// A click on the Button at the path under Canvas does something only while the button is enabled and active.
        /// </summary>
        public static bool Click(string path)
        {
            Button button = Find(path)?.GetComponent<Button>();
            if (button == null || !button.enabled || !button.gameObject.activeInHierarchy) return false;
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
            }
            return true;
        }

        public static bool Slide(string path, float value)
        {
            Slider slider = Find(path)?.GetComponent<Slider>();
            if (slider == null) return false;
            slider.value = Mathf.Clamp01(value);
            return true;
        }

        /// <summary>
        /// Keys and the pause message reach the game at the start of the next frame, keys first.
        /// </summary>
        public static void Key(KeyCode key) { nextKeys.Add(key); }

        public static void Pause(bool paused) { pauses.Add(paused); }

        internal static bool KeyDown(KeyCode key) => keys.Contains(key);

        public static void Quit()
        {
            SendAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The active tree under Canvas, with each Text's text and each enabled Image's sprite (and alpha below 1).
        /// </summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            Print(GameObject.Find("Canvas")?.transform, 0, sb);
            return sb.ToString();
        }

        static void Print(Transform t, int depth, StringBuilder sb)
        {
            if (t == null || !t.gameObject.activeSelf) return;
            sb.Append(' ', depth * 2).Append(t.name);
            Image image = t.GetComponent<Image>();
            Text text = t.GetComponent<Text>();
            if (image != null && image.enabled) sb.Append(" [").Append((image.overrideSprite ?? image.sprite)?.name ?? "-").Append(']').Append(image.color.a < 1 ? $" a={image.color.a:0.##}" : "");
            if (text != null && text.enabled) sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            sb.AppendLine();
            foreach (Transform c in t.children) Print(c, depth + 1, sb);
        }
    }
}
