// What the Unity editor does for the scenes in code: makes GameObjects with their components, overlay canvases
// laid out in screen pixels (1080 x 1920, origin at the centre of the canvas), texts, images, buttons, blank
// placeholder sprites, and prefab templates kept under an inactive holder, as prefab assets are.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class SceneKit
{
    /// <summary>
    /// Passing false to SetParent keeps local values, so x and y are offsets from the parent. With
    /// no parent, they are world coordinates.
    /// </summary>
    public static GameObject Object(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component =>
        Object(name, parent, x, y).AddComponent<T>();

    /// <summary>
    /// A new RectTransform has its anchors at the parent's centre, so x and y are measured from
    /// that centre, and the width and height go straight into sizeDelta.
    /// </summary>
    public static RectTransform Rect(string name, Transform parent, float x = 0, float y = 0, float width = 100, float height = 100)
    {
        var go = new GameObject(name, typeof(RectTransform));
        var rect = (RectTransform)go.transform;
        if (parent != null) rect.SetParent(parent, false);
        rect.anchoredPosition3D = new Vector3(x, y, 0);
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    public static Canvas Canvas(string name, int sortingOrder = 0, Transform parent = null)
    {
        // The rect is screen-sized and placed at half the screen width and height, for example
        // (540, 960) on a 1080 x 1920 screen.
        RectTransform rect = Rect(name, parent, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height);
        var canvas = rect.gameObject.AddComponent<Canvas>();
        canvas.sortingOrder = sortingOrder;
        rect.gameObject.AddComponent<CanvasScaler>();
        rect.gameObject.AddComponent<GraphicRaycaster>();
        return canvas;
    }

    public static Image Image(Transform parent, string name, float x = 0, float y = 0, float width = 100, float height = 100)
    {
        var image = Rect(name, parent, x, y, width, height).gameObject.AddComponent<Image>();
        // Every image gets a sprite named after its own object, such as "StarIcon" or "Lock".
        image.sprite = Sprite(name);
        return image;
    }

    public static Text Text(Transform parent, string name, string text = "", float x = 0, float y = 0, float width = 600, float height = 100)
    {
        var label = Rect(name, parent, x, y, width, height).gameObject.AddComponent<Text>();
        label.text = text;
        // Labels do not take raycasts, so text laid over a button leaves its clicks to the button.
        label.raycastTarget = false;
        return label;
    }

    public static Button Button(Transform parent, string name, string label = null, float x = 0, float y = 0, UnityAction onClick = null,
        float width = 300, float height = 150)
    {
        Image image = Image(parent, name, x, y, width, height);
        var button = image.gameObject.AddComponent<Button>();
        // A null label makes no Text child, while "" makes an empty one. Callers pass "" when they
        // plan to localize the child afterwards.
        if (label != null) Text(image.transform, "Text", label, 0, 0, width, height);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    public static Sprite Sprite(string name) => new Sprite { name = name };

    // Prefab assets: templates under an inactive holder, instantiated as Unity instantiates a prefab.
    public static Transform PrefabHolder(string name = "Prefabs")
    {
        GameObject holder = Object(name);
        // Children of an inactive holder are inactive in the hierarchy, so the templates' Awake
        // and OnEnable do not run until a copy is made elsewhere.
        holder.SetActive(false);
        return holder.transform;
    }

    public static EventSystem EventSystem() => Add<EventSystem>("EventSystem");

    public static Camera Camera(float orthographicSize = 5)
    {
        var camera = Add<Camera>("Main Camera");
        // The MainCamera tag is what lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.orthographicSize = orthographicSize;
        // At z -10 the camera sits behind the objects placed at z 0, which SceneKit.Object uses by
        // default.
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    // The inspector's hand on a private [SerializeField] field.
    public static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
            | System.Reflection.BindingFlags.Public).SetValue(target, value);
}
