/*
 * Writes a localized string into a Unity TextMesh, TextMeshPro or TextMeshProUGUI on the same
 * GameObject. The string is looked up with Localize.GetTextValue, keyed by the GameObject's name
 * or by textToLocalize. Components are cached in Awake, and the text is set in Start when
 * Localize.Instance exists and again on each GameEvents.OnLanguageChanged while the object is
 * enabled.
 */
using TMPro;
using UnityEngine;

public class TextMeshLocalization : MonoBehaviour
{
    /// <summary>
    /// Picks which cached component receives the text, so only that component has to be present.
    /// </summary>
    public TextMeshType textMeshType;
    public LocalizationType localizationType;
    public string textToLocalize;
    /// <summary>
    /// Copied to MeshRenderer.sortingOrder only when isToSetLayer is true.
    /// </summary>
    public int orderInLayer = 999;
    public bool isToSetLayer;

    TextMesh textMesh;
    TextMeshPro textMeshPro;
    TextMeshProUGUI textMeshProUI;
    MeshRenderer meshRenderer;

    void OnEnable()
    {
        GameEvents.OnLanguageChanged += ChangeText;
    }

    /// <summary>
    /// Unsubscribing here pairs with OnEnable, so a disabled or destroyed object is not updated on
    /// language change.
    /// </summary>
    void OnDisable()
    {
        GameEvents.OnLanguageChanged -= ChangeText;
    }

    private void Awake()
    {
        textMesh = GetComponent<TextMesh>();
        textMeshPro = GetComponent<TextMeshPro>();
        textMeshProUI = GetComponent<TextMeshProUGUI>();
        meshRenderer = GetComponent<MeshRenderer>();
    }

    void Start()
    {

        // If Localize.Instance is still null here, the text stays unset until the next
        // language-change event.
        if (Localize.Instance != null)
            ChangeText();
    }

    void ChangeText()
    {
        // This path needs a MeshRenderer on the same GameObject.
        if (isToSetLayer)
        {
            meshRenderer.sortingOrder = orderInLayer;
        }
        string helperValue = string.Empty;
        switch (localizationType)
        {
            case LocalizationType.GameObjectName:
                helperValue = Localize.GetTextValue(gameObject.name);
                break;
            case LocalizationType.TextFieldName:
                if (textToLocalize == null)
                {
                    Debug.LogError("I ain't any wizard, so please assign 'textToLocalize'");
                }
                else
                {
                    helperValue = Localize.GetTextValue(textToLocalize);
                }
                break;
            default:
                break;
        }

        // helperValue is still empty if no key was chosen or textToLocalize was null, so in those
        // cases the displayed text is cleared.
        switch (textMeshType)
        {
            case TextMeshType.UnityTextMesh:
                textMesh.text = helperValue;
                break;
            case TextMeshType.TextMeshPro:
                textMeshPro.text = helperValue;
                break;
            case TextMeshType.TextMeshProUI:
                textMeshProUI.text = helperValue;
                break;
            default:
                break;
        }

    }
}
