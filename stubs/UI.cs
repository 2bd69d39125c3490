// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events) and TextMeshPro (TMPro): only the
// members that the game's scripts and the host in example/ call. Nothing is drawn; the host
// reads the texts, colours and sizes and clicks the buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }

        /// <summary>A copy whose listeners on a cloned prefab's parts call the clone's parts.</summary>
        internal UnityEvent Remapped(Dictionary<object, object> map) => new UnityEvent
        {
            calls = calls.Select(c => c.Target != null && map.TryGetValue(c.Target, out object target)
                ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, c.Method) : c).ToList()
        };
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Component
    {
        public Color color = Color.white;

        public RectTransform rectTransform => GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();

        /// <summary>Fades the alpha over the frames of the duration; a zero duration sets it at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            float from = color.a;
            if (duration <= 0)
                color.a = alpha;
            else
                new Tween(transform, duration, t => color.a = from + (alpha - from) * t).SetEase(Ease.Linear);
        }
    }

    public class Image : Graphic { }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    public class TMP_InputField : UnityEngine.Component
    {
        public string text = "";
    }
}
