using UnityEngine;

/// <summary>
/// Check playerPref key "key_prefix_news" + BUNDLE_VERSION -- no matching key -> present news popup
/// </summary>

public class NewsManager : MonoBehaviour
{
    #region MonoBehaviour Methods

    /// <summary>
    /// Called when object becomes enabled
    /// </summary>
    private void Start()
    {
    }

    #endregion

    #region Custom Methods

    /// <summary>
    /// Present appropriate popups when needed
    /// </summary>
    private void ShowNewsPopup()
    {
        string key = "key_prefix_news" + CONSTANT.BUNDLE_VERSION;

        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 1);

            Notification.OpenPopUp(Localize.GetTextValue(Localize.GetMemberName(() => Messages.news)),
                               Localize.GetTextValue(Localize.GetMemberName(() => Messages.new_features_added)),
                               NotificationType.News);
        }
    }

    #endregion
}
