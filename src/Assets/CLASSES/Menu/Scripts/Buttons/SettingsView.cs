using UnityEngine;

/// <summary>
/// This class is attached on SettingsView
/// Its buttons call Buttons (FXToggle, MusicToggle, VibrationToggle, Rate, RestorePurchase, SettingsClose),
/// LanguageView.Open, and AudioToggle shows the sound states
/// </summary>
public class SettingsView : MonoBehaviour
{
    public Canvas settingsCanvas;

    /// <summary>
    /// Called on SettingsButton OnClick
    /// </summary>
    public void Open()
    {
        settingsCanvas.gameObject.SetActive(true);
        GameEvents.OnSettingsPanelOpen();
    }

    public void Close()
    {
        settingsCanvas.gameObject.SetActive(false);
        GameEvents.OnSettingsPanelClose();
    }
}
