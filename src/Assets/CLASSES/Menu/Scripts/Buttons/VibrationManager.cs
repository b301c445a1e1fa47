/*
 * Stores the vibration on/off choice in PlayerPrefs and calls Handheld.Vibrate only while it is
 * on. Toggling flips the saved state and then raises GameEvents.OnVibrationToggled.
 */
using UnityEngine;

/// <summary>
/// Vibration on/off setting and haptic feedback
/// </summary>
public class VibrationManager
{
    #region PREF_KEY
    // save key
    private const string KEY_VIBRATION = "key_vibration";
    #endregion

    #region OPTION_STATE
    // states
    private const int VIBRATION_ON_STATE = 0;
    /// <summary>
    /// Any stored value other than 0 reads as off.
    /// </summary>
    private const int VIBRATION_OFF_STATE = 1;
    #endregion

    private static bool IsVibrationOn
    {
        // An absent key reads as 0, the on state, so vibration starts enabled.
        get { return PlayerPrefs.GetInt(KEY_VIBRATION) == VIBRATION_ON_STATE; }
    }

    #region TOGGLE_VIBRATION
    public static void ToggleVibration()
    {
        if (IsVibrationOn == true)
        {
            // deactive it and save
            PlayerPrefs.SetInt(KEY_VIBRATION, VIBRATION_OFF_STATE);
        }
        else
        {
            PlayerPrefs.SetInt(KEY_VIBRATION, VIBRATION_ON_STATE);
        }

        // call the event
        GameEvents.OnVibrationToggled.Invoke();
    }
    #endregion

    #region TRIGGER_VIBRATION
    public static void TriggerVibration(HapticTypes hapticType)
    {
        if (IsVibrationOn == true)
        {
            Handheld.Vibrate();
        }
    }
    #endregion
}
