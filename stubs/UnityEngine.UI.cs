// Stand-in for Unity UI (UnityEngine.UI), UnityEngine.Events and UnityEngine.EventSystems: plain state, no rendering.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        internal sealed class Call
        {
            internal Delegate d;
            internal bool persistent;
        }

        internal List<Call> calls = new List<Call>();

        // Listeners added while a scene or prefab is being built count as inspector (persistent) ones,
        // which Instantiate copies onto the clone, retargeted to the cloned objects.
        internal void Add(Delegate d) { if (d != null) calls.Add(new Call { d = d, persistent = Engine.hold > 0 || Engine.assetMode > 0 }); }
        internal void Remove(Delegate d) => calls.RemoveAll(c => c.d.Equals(d));
        public void RemoveAllListeners() => calls.Clear();

        internal object Clone(Dictionary<Object, Object> map)
        {
            var e = (UnityEventBase)MemberwiseClone();
            e.calls = new List<Call>();
            foreach (var c in calls)
            {
                if (!c.persistent) continue;
                var d = c.d.Target is Object o && map.TryGetValue(o, out var n) ? Delegate.CreateDelegate(c.d.GetType(), n, c.d.Method) : c.d;
                e.calls.Add(new Call { d = d, persistent = true });
            }
            return e;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { foreach (var c in calls.ToArray()) ((UnityAction)c.d)(); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public int pointerId { get; set; }
        public Camera pressEventCamera { get; set; }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
        /// <summary>
        /// This does nothing here; Unity resizes the graphic to its sprite or texture.
        /// </summary>
        public virtual void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        Sprite m_OverrideSprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : sprite; set => m_OverrideSprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public bool interactable = true;
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) m_OnClick.Invoke();
        }
    }

    public class Slider : MonoBehaviour
    {
        [SerializeField] float m_Value;
        /// <summary>
        /// The value is always clamped to 0..1, whatever the slider's range, and no change event
        /// fires, unlike Unity's Slider.
        /// </summary>
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }
}
