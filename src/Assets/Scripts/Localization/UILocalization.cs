/*
 * Localizes a legacy UI Text on the same GameObject, keyed by the object's name or by
 * textToLocalize. The text is refreshed on OnEnable and Start when Localize.Instance exists, and
 * on every GameEvents.OnLanguageChanged while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;


public class UILocalization : MonoBehaviour
{
    Text text;
    public LocalizationType localizationType;
    [Tooltip("Use this then LocalizationType TextFieldName is selected")]
    public string textToLocalize;

    /// <summary>
    /// Refreshing on enable picks up any language change made while the object was disabled. Awake
    /// has already cached text by this point.
    /// </summary>
    void OnEnable()
    {
        GameEvents.OnLanguageChanged += ChangeText;
        if (Localize.Instance != null)
            ChangeText();
    }

    void OnDisable()
    {
        GameEvents.OnLanguageChanged -= ChangeText;
    }

    private void Awake()
    {
        text = gameObject.GetComponent<Text>();
    }

    void Start()
    {

        if (Localize.Instance != null)
            ChangeText();
    }

    void ChangeText()
    {
        switch (localizationType)
        {
            case LocalizationType.GameObjectName:
                text.text = Localize.GetTextValue(gameObject.name);
                break;
            case LocalizationType.TextFieldName:
                if (textToLocalize == null)
                {
                    Debug.LogError("I ain't any wizard, so please assign 'textToLocalize'");
                    // Returning here leaves the previous text in place rather than clearing it.
                    return;
                }
                text.text = Localize.GetTextValue(textToLocalize);
                break;
            default:
                break;
        }
    }
}
