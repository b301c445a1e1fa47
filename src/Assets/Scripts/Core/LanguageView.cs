/*
 * Builds one button for each Languages enum name that has a file under Resources/Languages. It
 * then opens and closes the language canvas and highlights the current language. Awake fills the
 * languages and languageButtons lists together, so index i in one matches index i in the other,
 * and ShowSelectedLanguage relies on that pairing to color each button. Clicking a button changes
 * Localize's language and recolors the list at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is attached on LanguageView
/// Lists the languages whose file ships in Resources/Languages
/// </summary>
public class LanguageView : MonoBehaviour
{
    public Canvas languageCanvas;
    public GameObject languageButtonPrefab; // Button with an Image and a child Text
    public Transform languageButtonParent; // content of the language list

    public bool isOpen;

    private List<string> languages = new List<string>();
    private List<GameObject> languageButtons = new List<GameObject>();

    private void Awake()
    {
        foreach (string language in System.Enum.GetNames(typeof(Languages)))
        {
            // Resources.Load returns null when no asset is at that path, so a language without a
            // file gets no button.
            if (Resources.Load("Languages/" + language) == null)
                continue; // no file for this language

            GameObject languageButton = Instantiate(languageButtonPrefab, languageButtonParent);
            languageButton.name = language;
            languageButton.SetActive(true);
            languageButton.GetComponentInChildren<Text>(true).text = language;
            // Each listener captures its own language, since a foreach variable is fresh on each
            // iteration.
            languageButton.GetComponent<Button>().onClick.AddListener(() => SelectLanguage(language));

            languages.Add(language);
            languageButtons.Add(languageButton);
        }
    }

    /// <summary>
    /// Called on LanguageButton OnClick in SettingsView
    /// </summary>
    public void Open()
    {
        isOpen = true;
        GameEvents.OnButtonPressed(MenuButtonType.Language);
        languageCanvas.gameObject.SetActive(true);
        ShowSelectedLanguage();
    }

    public void Close()
    {
        languageCanvas.gameObject.SetActive(false);
        isOpen = false;
    }

    private void SelectLanguage(string language)
    {
        SoundManager.PlayButtonSound();
        Localize.ChangeLanguage(language);
        ShowSelectedLanguage();
    }

    private void ShowSelectedLanguage()
    {
        for (int i = 0; i < languageButtons.Count; i++)
        {
            // This is a string comparison, so Localize.currentLanguage must hold the same enum
            // name string that was passed to ChangeLanguage.
            bool isSelected = languages[i] == Localize.currentLanguage;
            languageButtons[i].GetComponent<Image>().color = isSelected ? ColorManager.selectedLanguageButtonColor : ColorManager.deselectedLanguageButtonColor;
            languageButtons[i].GetComponentInChildren<Text>(true).color = isSelected ? ColorManager.selectedLanguageTextColor : ColorManager.deselectedLanguageTextColor;
        }
    }
}
