// Stand-in for the PlugAndPlayJoystick plug-in's on-screen knob (LeoLuz.PlugAndPlayJoystick),
// written from JoystickControl's calls: pressing raises OnTouchBegan; while held, the knob's offset
// sets the Horizontal and Vertical axes and OnTouchMove fires each frame; releasing ends it.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace LeoLuz.PlugAndPlayJoystick
{
    public class AnalogicKnob : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        public UnityEvent OnTouchBegan = new UnityEvent();
        public UnityEvent OnTouchMove = new UnityEvent();
        public UnityEvent OnTouchEnd = new UnityEvent();
        public string HorizontalAxis = "Horizontal";
        public string VerticalAxis = "Vertical";
        public float radius = 100f;
        bool held;
        Vector2 pressedAt, offset;

        public void OnPointerDown(PointerEventData eventData)
        {
            held = true;
            pressedAt = eventData.position;
            offset = Vector2.zero;
            OnTouchBegan.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            offset = Vector2.ClampMagnitude(eventData.position - pressedAt, radius);
        }

        void Update()
        {
            if (!held) return;
            Input.SetAxis(HorizontalAxis, offset.x / radius);
            Input.SetAxis(VerticalAxis, offset.y / radius);
            OnTouchMove.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            held = false;
            offset = Vector2.zero;
            Input.SetAxis(HorizontalAxis, 0);
            Input.SetAxis(VerticalAxis, 0);
            OnTouchEnd.Invoke();
        }
    }
}
