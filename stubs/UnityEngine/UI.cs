// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, CanvasGroup): the state the game sets and reads.
// Nothing is drawn: the player prints the tree instead. Only the members the game calls.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal List<(Object target, MethodInfo method)> persistent = new List<(Object, MethodInfo)>();
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        /// <summary>
        /// Persistent listeners (from the prefab) first, then those added at run time.
        /// </summary>
        public void Invoke()
        {
            foreach (var p in persistent.ToList()) p.method.Invoke(p.target, null);
            foreach (UnityAction call in calls.ToList()) call();
        }

        // A copy keeps the persistent listeners, pointed at the copied targets, and not the run-time ones.
        internal UnityEvent Copy(Dictionary<Object, Object> map) =>
            new UnityEvent { persistent = persistent.Select(p => (map.TryGetValue(p.target, out Object m) ? m : p.target, p.method)).ToList() };
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1;

        public void SetNativeSize()
        {
            Sprite s = overrideSprite ?? sprite;
            if (s != null) rectTransform.sizeDelta = s.size;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
