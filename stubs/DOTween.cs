// Stand-in for DOTween, a small working replacement: only the members the game calls.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InOutSine, OutQuad, OutCubic }
    public enum LoopType { Restart, Yoyo }
    public enum PathType { CatmullRom }
    public enum PathMode { Ignore }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        const float Eps = 1e-4f;
        internal UnityEngine.Object target;
        internal float duration;
        internal double elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool killed;
        internal Action begin, finish;
        internal Action<float> apply;
        internal TweenCallback onUpdate, onComplete;

        internal void Step(float dt)
        {
            // A destroyed target == null (DOTween.To has no target).
            if ((object)target != null && target == null)
            {
                killed = true;
                return;
            }
            elapsed += dt;
            if (elapsed < -Eps)
            {
                return;
            }
            if (begin != null)
            {
                // A delay is a negative start time; start values are read once it has run out.
                begin();
                begin = null;
                elapsed = Math.Max(0, elapsed);
            }
            // n loops done; a frame on a loop boundary shows the end of the loop just done.
            int n = duration > 0 ? (int)((elapsed + Eps) / duration) : 1 << 30;
            bool complete = loops >= 0 && n >= loops;
            int loop = complete ? loops - 1 : n;
            double t = complete ? 1 : elapsed / duration - n;
            if (!complete && n > 0 && (duration <= 0 || elapsed - n * (double)duration < Eps))
            {
                loop = n - 1;
                t = 1;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1 - t;
            }
            apply(Evaluate(t));
            onUpdate?.Invoke();
            if (complete && !killed)
            {
                killed = true;
                finish?.Invoke();
                onComplete?.Invoke();
            }
        }

        float Evaluate(double t)
        {
            return (float)(ease switch
            {
                Ease.Linear => t,
                Ease.InOutSine => (1 - Math.Cos(Math.PI * t)) / 2,
                Ease.OutCubic => 1 - Math.Pow(1 - t, 3),
                _ => 1 - (1 - t) * (1 - t),
            });
        }
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        static List<Tween> active = new List<Tween>();

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int s = 0;
            return Add(null, duration, () => s = getter(), v => setter((int)(s + (endValue - s) * v)));
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float s = 0;
            return Add(null, duration, () => s = getter(), v => setter(v >= 1 ? endValue : s + (endValue - s) * v));
        }

        public static int KillAll()
        {
            int n = active.Count;
            active.ForEach(t => t.killed = true);
            active.Clear();
            return n;
        }

        internal static int Kill(UnityEngine.Object target)
        {
            List<Tween> ts = active.FindAll(t => ReferenceEquals(t.target, target) && !t.killed);
            ts.ForEach(t => t.killed = true);
            return ts.Count;
        }

        // Called by the engine stand-in once per frame.
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in active.ToArray())
            {
                if (!t.killed)
                {
                    t.Step(deltaTime);
                }
            }
            active.RemoveAll(t => t.killed);
        }

        internal static Tweener Add(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            Tweener t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            active.Add(t);
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.elapsed = -Math.Max(0f, delay);
            return t;
        }

        // Game time never stops here (timeScale is not modelled), so an independent update runs as any other.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static float L(float a, float b, float t)
        {
            return t >= 1 ? b : a + (b - a) * t;
        }

        static Vector3 L(Vector3 a, Vector3 b, float t)
        {
            return t >= 1 ? b : a + (b - a) * t;
        }

        static float Snap(float a, bool snapping)
        {
            return snapping ? MathF.Round(a) : a;
        }

        static Vector3 Snap(Vector3 p, bool snapping)
        {
            return new Vector3(Snap(p.x, snapping), Snap(p.y, snapping), Snap(p.z, snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float s = 0;
            return DOTween.Add(target, duration, () => s = target.localPosition.x, v => target.localPosition =
                new Vector3(Snap(L(s, endValue, v), snapping), target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float s = 0;
            return DOTween.Add(target, duration, () => s = target.localPosition.y, v => target.localPosition =
                new Vector3(target.localPosition.x, Snap(L(s, endValue, v), snapping), target.localPosition.z));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 s = default;
            return DOTween.Add(target, duration, () => s = target.localPosition,
                v => target.localPosition = Snap(L(s, endValue, v), snapping));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 s = default;
            return DOTween.Add(target, duration, () => s = target.localScale, v => target.localScale = L(s, Vector3.one * endValue, v));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 s = default;
            // The mode is ignored and the Euler angles are lerped one component at a time, unlike
            // DOTween's Fast mode, which takes the shortest rotation. So 350 to 10 degrees turns
            // through 340 degrees here rather than 20.
            return DOTween.Add(target, duration, () => s = target.localEulerAngles,
                v => target.localEulerAngles = L(s, endValue, v));
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10,
            float randomness = 90, bool snapping = false)
        {
            return target.DOShakePosition(duration, new Vector3(strength, strength, 0), vibrato, randomness, snapping);
        }

        // Random offsets (randomness is not used), vibrato per second, shrinking to zero at the end.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false)
        {
            Vector3 s = default;
            Vector3[] o = null;
            return DOTween.Add(target, duration, () =>
            {
                s = target.localPosition;
                o = new Vector3[Math.Max(2, (int)Math.Round(vibrato * duration)) + 1];
                for (int i = 1; i < o.Length - 1; i++)
                {
                    float k = 1f - i / (o.Length - 1f);
                    o[i] = new Vector3(strength.x * R(k), strength.y * R(k), strength.z * R(k));
                }
            }, v =>
            {
                float f = v * (o.Length - 1);
                int i = Math.Min((int)f, o.Length - 2);
                target.localPosition = v >= 1 ? s : Snap(s + L(o[i], o[i + 1], f - i), snapping);
            });
        }

        // Catmull-Rom through the start and the waypoints, constant speed (resolution samples a segment).
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType,
            PathMode pathMode, int resolution = 10, Color? gizmoColor = null)
        {
            Vector3[] q = new Vector3[path.Length + 1];
            path.CopyTo(q, 1);
            int res = Math.Max(1, resolution);
            float[] len = new float[path.Length * res + 1];
            return DOTween.Add(target, duration, () =>
            {
                q[0] = target.localPosition;
                for (int i = 1; i < len.Length; i++)
                {
                    Vector3 d = CatmullRom(q, (float)i / res) - CatmullRom(q, (i - 1f) / res);
                    len[i] = len[i - 1] + MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
                }
            }, v =>
            {
                float d = v * len[len.Length - 1];
                int i = 0;
                while (i < len.Length - 2 && len[i + 1] < d)
                {
                    i++;
                }
                float f = len.Length > 1 && len[i + 1] > len[i] ? Math.Min(1f, (d - len[i]) / (len[i + 1] - len[i])) : 0;
                target.localPosition = v >= 1 ? q[q.Length - 1] : CatmullRom(q, (i + f) / res);
            });
        }

        static float R(float k)
        {
            return UnityEngine.Random.Range(-k, k);
        }

        static Vector3 CatmullRom(Vector3[] q, float u)
        {
            int last = q.Length - 1;
            int k = Math.Max(0, Math.Min((int)u, last - 1));
            float f = u - k;
            Vector3 p0 = q[Math.Max(k - 1, 0)], p1 = q[k], p2 = q[Math.Min(k + 1, last)], p3 = q[Math.Min(k + 2, last)];
            return (p1 * 2 + (p2 - p0) * f + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (f * f) + (p1 * 3 - p0 - p2 * 3 + p3) * (f * f * f)) * 0.5f;
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Tint(target, new Color(0, 0, 0, endValue), true, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Tint(target, endValue, false, duration);
        }

        static Tweener Tint(Graphic target, Color e, bool alphaOnly, float duration)
        {
            Color s = default;
            return DOTween.Add(target, duration, () => s = target.color, v =>
            {
                Color c = alphaOnly ? target.color : new Color(L(s.r, e.r, v), L(s.g, e.g, v), L(s.b, e.b, v), 0);
                target.color = new Color(c.r, c.g, c.b, L(s.a, e.a, v));
            });
        }

        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float s = 0;
            return DOTween.Add(target, duration, () => s = target.alpha, v => target.alpha = L(s, endValue, v));
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float s = 0;
            Tweener t = DOTween.Add(target, duration, () => s = target.volume, v => target.volume = L(s, endValue, v));
            // Unlike DOTween, which writes nothing, this stub prints the source's final volume
            // through Faded when the fade completes.
            t.finish = target.Faded;
            return t;
        }
    }
}
