// Stand-in for UnityEngine.UI (Graphic, Image, RawImage, Text, Selectable, Button, CanvasScaler, GraphicRaycaster,
// ScrollRect, VerticalLayoutGroup) and UnityEngine's Canvas. Nothing is drawn or laid out: the components hold their
// values. Clicks reach Button through the EventSystem (EventSystems.cs).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public int sortingOrder;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        // Whether raycasts reach this graphic: it needs an enabled Canvas above it, and the first GraphicRaycaster
        // above it (a canvas made in the editor has one) must be enabled. order is the root canvas's sortingOrder.
        internal bool FindCanvas(out int order)
        {
            Canvas root = null;
            GraphicRaycaster raycaster = null;
            for (Transform t = transform; t != null; t = t.parent)
            {
                Canvas c = t.gameObject.GetComponent<Canvas>();
                if (c != null && c.enabled) root = c;
                if (raycaster == null) raycaster = t.gameObject.GetComponent<GraphicRaycaster>();
            }
            order = root == null ? 0 : root.sortingOrder;
            return root != null && (raycaster == null || raycaster.enabled);
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Filled }

        public Sprite sprite;
        public Type type = Type.Simple;
        [SerializeField] float m_FillAmount = 1;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    // Selectable takes pointer down and up as Unity's does, so a press on a button stops there.
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum Transition { None, ColorTint }

        public bool interactable = true;
        public Transition transition = Transition.ColorTint;

        public virtual bool IsInteractable() => interactable;
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            Press();
        }

        void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }

        public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
        public float referencePixelsPerUnit = 100;
    }

    public class GraphicRaycaster : UIBehaviour
    {
        public enum BlockingObjects { None }

        public bool ignoreReversedGraphics = true;
        public BlockingObjects blockingObjects = BlockingObjects.None;
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }

    public class VerticalLayoutGroup : UIBehaviour
    {
        public float spacing;
    }
}
