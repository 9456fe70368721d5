// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events and the editor's UnityEventTools): components that hold what a screen
// would show, pointer events, and events with runtime and persistent listeners.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A call stored as the inspector stores it: target object, method, optional int argument.</summary>
    [Serializable]
    internal class PersistentCall
    {
        public Object target;
        public MethodInfo method;
        public bool hasArgument;
        public int argument;
    }

    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<PersistentCall> persistent = new List<PersistentCall>();

        internal UnityEventBase CloneFor(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var p in persistent)
                copy.persistent.Add(new PersistentCall
                {
                    target = map.TryGetValue(p.target, out var t) ? (Object)t : p.target,
                    method = p.method, hasArgument = p.hasArgument, argument = p.argument
                });
            return copy;
        }

        protected void InvokePersistent(object[] args)
        {
            foreach (var p in persistent.ToArray())
            {
                if (p.target == null) continue;
                var ps = p.method.GetParameters();
                object[] call = p.hasArgument ? new object[] { p.argument } : ps.Length == 0 ? new object[0] : args;
                try { p.method.Invoke(p.target, call); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); Console.Error.WriteLine(e.InnerException); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] UnityAction calls;
        public void AddListener(UnityAction call) { calls += call; }
        public void RemoveListener(UnityAction call) { calls -= call; }
        public void Invoke()
        {
            InvokePersistent(new object[0]);
            calls?.Invoke();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) { calls += call; }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            calls?.Invoke(arg0);
        }
    }
}

namespace UnityEditor.Events
{
    /// <summary>The editor's way of wiring a persistent listener, as a prefab's inspector holds it.</summary>
    public static class UnityEventTools
    {
        static void Add(UnityEventBase ev, Delegate call, bool hasArgument, int argument)
        {
            if (!(call.Target is UnityEngine.Object target)) throw new ArgumentException("Persistent listeners need a UnityEngine.Object target.");
            ev.persistent.Add(new PersistentCall { target = target, method = call.Method, hasArgument = hasArgument, argument = argument });
        }
        public static void AddPersistentListener(UnityEventBase unityEvent, UnityAction call) { Add(unityEvent, call, false, 0); }
        public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call) { Add(unityEvent, call, false, 0); }
        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument) { Add(unityEvent, call, true, argument); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
    }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void Start() { }
        protected virtual void OnDestroy() { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        /// <summary>
        /// Button does not implement IPointerClickHandler here, so a pointer click does not invoke
        /// onClick by itself, whereas Unity's Button invokes it on click while interactable.
        /// </summary>
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public bool vertical = true;
        [NonSerialized] Vector2 pointerStart, contentStart;

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            pointerStart = eventData.position;
            contentStart = content.anchoredPosition;
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            // The content moves by the raw pointer delta, whereas Unity first converts the pointer
            // into the viewport's local space.
            var d = eventData.position - pointerStart;
            // Horizontal movement is always allowed here. The content is never clamped, held by
            // elasticity or given inertia, unlike Unity's ScrollRect.
            if (!vertical) d.y = 0;
            SetContentAnchoredPosition(contentStart + d);
        }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        protected virtual void SetContentAnchoredPosition(Vector2 position) { content.anchoredPosition = position; }
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
