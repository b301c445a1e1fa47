// Stand-in for UnityEngine.EventSystems: EventSystem (which also does StandaloneInputModule's part: it raycasts the
// mouse against the UI and sends pointer down, up and click), the pointer handler interfaces, PointerEventData, and
// UIHost, the entry the player's `click NAME` command uses.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class PointerEventData
    {
        public enum InputButton { Left }
        public InputButton button = InputButton.Left;
        public GameObject pointerPress;
        public GameObject pointerClick;
        public bool eligibleForClick;
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    // What the player's `click NAME` command calls: the next EventSystem.Update clicks the target.
    public static class UIHost
    {
        internal static readonly List<GameObject> queued = new List<GameObject>();

        public static void Click(GameObject target)
        {
            if (EventSystem.current == null)
            {
                Debug.LogWarning("Click on " + (target == null ? "null" : target.name) + " dropped: no EventSystem is active.");
                return;
            }
            queued.Add(target);
        }
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        // As in Unity, the first enabled EventSystem is the current one; only it handles input.
        public static EventSystem current
        {
            get
            {
                systems.RemoveAll(s => s == null);
                return systems.Count > 0 ? systems[0] : null;
            }
        }

        [NonSerialized] PointerEventData press;
        [NonSerialized] int clickFrame = -1;

        void OnEnable()
        {
            systems.Add(this);
        }

        void OnDisable()
        {
            systems.Remove(this);
        }

        void Update()
        {
            if (current != this) return;

            if (UIHost.queued.Count > 0)
            {
                GameObject[] targets = UIHost.queued.ToArray();
                UIHost.queued.Clear();
                clickFrame = Time.frameCount;
                foreach (GameObject target in targets) ClickNow(target);
            }

            if (Input.GetMouseButtonDown(0)) Press(Input.mousePosition);
            if (Input.GetMouseButtonUp(0)) Release(Input.mousePosition);
        }

        public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);
        public bool IsPointerOverGameObject(int pointerId)
        {
            if (UIHost.queued.Count > 0 || clickFrame == Time.frameCount) return true;
            if (!Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0)) return false;
            return Raycast(Input.mousePosition) != null;
        }

        // A click from the host: down, up and click, each to the target or its first parent with a handler.
        void ClickNow(GameObject target)
        {
            if (target == null) return;
            var data = new PointerEventData { eligibleForClick = true };
            data.pointerPress = ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            ExecuteHierarchy<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            data.pointerClick = ExecuteHierarchy<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }

        // StandaloneInputModule's press: pointer down bubbles from the object hit; the object that took it
        // (or else the click handler) is the one pressed.
        void Press(Vector2 position)
        {
            var data = new PointerEventData { eligibleForClick = true };
            GameObject over = Raycast(position);
            if (over != null)
            {
                GameObject pressed = ExecuteHierarchy<IPointerDownHandler>(over, h => h.OnPointerDown(data));
                data.pointerClick = GetEventHandler<IPointerClickHandler>(over);
                data.pointerPress = pressed != null ? pressed : data.pointerClick;
            }
            press = data;
        }

        // The release: pointer up goes to the pressed object; a click follows if the release is over the same click handler.
        void Release(Vector2 position)
        {
            PointerEventData data = press;
            press = null;
            if (data == null) return;
            Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
            GameObject over = Raycast(position);
            GameObject upClick = over == null ? null : GetEventHandler<IPointerClickHandler>(over);
            if (data.eligibleForClick && data.pointerClick != null && data.pointerClick == upClick)
            {
                Execute<IPointerClickHandler>(data.pointerClick, h => h.OnPointerClick(data));
            }
        }

        // ---- ExecuteEvents ----
        static bool ShouldSend(Component c) => !(c is Behaviour b) || b.isActiveAndEnabled;

        static bool Execute<T>(GameObject target, Action<T> call) where T : IEventSystemHandler
        {
            if (target == null) return false;
            bool handled = false;
            foreach (T handler in target.GetComponents<T>())
            {
                if (!ShouldSend((Component)(object)handler)) continue;
                handled = true;
                try { call(handler); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return handled;
        }

        static GameObject ExecuteHierarchy<T>(GameObject root, Action<T> call) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
                if (Execute(t.gameObject, call)) return t.gameObject;
            return null;
        }

        static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
                foreach (T handler in t.gameObject.GetComponents<T>())
                    if (ShouldSend((Component)(object)handler)) return t.gameObject;
            return null;
        }

        // ---- GraphicRaycaster ----
        // The topmost raycast target under a screen point: active, enabled Graphics with raycastTarget under an
        // active Canvas whose GraphicRaycaster (if it has one) is enabled. The higher root Canvas.sortingOrder wins,
        // then the later object in hierarchy order.
        internal static GameObject Raycast(Vector2 screen)
        {
            GameObject best = null;
            int bestOrder = int.MinValue;
            foreach (GameObject root in Engine.gameObjects.ToArray())
                if (!root.destroyed && root.transform.parent == null)
                    Walk(root.transform, screen, ref best, ref bestOrder);
            return best;
        }

        static void Walk(Transform t, Vector2 screen, ref GameObject best, ref int bestOrder)
        {
            GameObject go = t.gameObject;
            if (go.destroyed || !go.activeSelf) return;
            if (t is RectTransform rt)
                foreach (Graphic g in go.GetComponents<Graphic>())
                {
                    if (!g.enabled || !g.raycastTarget) continue;
                    if (!g.FindCanvas(out int order)) continue;
                    if (!rt.WorldRect().Contains(screen)) continue;
                    if (order >= bestOrder) { best = go; bestOrder = order; }
                }
            foreach (Transform child in t.childList.ToArray()) Walk(child, screen, ref best, ref bestOrder);
        }
    }
}
