// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events, Canvas):
// UI elements are rects in world units (centre = position, size = sizeDelta times the lossy scale).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
    }

    public sealed class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            return rect.Contains(cam.ScreenToWorldPoint(screenPoint));
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        internal void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        internal bool canInteract = true;
        public bool interactable { get { return canInteract; } set { canInteract = value; } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        internal ButtonClickedEvent clicked = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return clicked; } }
    }

    public class Graphic : MonoBehaviour
    {
        internal Color col = Color.white;
        internal bool raycastTarget = true;
        public Color color { get { return col; } set { col = value; } }
    }

    public class Image : Graphic
    {
        internal Sprite spr;
        public Sprite sprite { get { return spr; } set { spr = value; } }
    }

    public class Text : Graphic
    {
        internal string content = "";
        public string text { get { return content; } set { content = value; } }
    }

    public class ScrollRect : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        internal GameObject hit;
        public GameObject gameObject { get { return hit; } }
    }

    public class EventSystem : MonoBehaviour
    {
        static EventSystem currentSystem;
        public static EventSystem current { get { return currentSystem; } }
        void Awake() { currentSystem = this; }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            raycastResults.AddRange(UIHits(eventData.position).Select(g => new RaycastResult { hit = g.gameObject }));
        }

        /// <summary>The UI graphics under a screen point, topmost (last in hierarchy order) first.</summary>
        internal static List<UI.Graphic> UIHits(Vector2 screenPoint)
        {
            Camera cam = Camera.main;
            if (cam == null) return new List<UI.Graphic>();
            Vector2 world = cam.ScreenToWorldPoint(screenPoint);
            return Host.Components<UI.Graphic>()
                .Where(g => g.enabled && g.raycastTarget && g.transform is RectTransform && ((RectTransform)g.transform).Contains(world))
                .Reverse().ToList();
        }
    }
}
