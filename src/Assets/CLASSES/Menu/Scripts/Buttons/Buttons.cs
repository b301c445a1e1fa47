/*
 * Holds the public handlers that UI buttons call from their OnClick lists; each forwards to a
 * manager for sound, vibration, social screens, store, ads, scene loading or popups. Several first
 * raise GameEvents.OnButtonPressed with a MenuButtonType, so listeners learn which menu button was
 * used before the action runs. The class has no fields and keeps no state between calls.
 */
using KochavaAnalytics;
using UnityEngine;

public class Buttons : MonoBehaviour
{
    /*
     * This script includes every button tap method in the scene.
     * There will be several audio manager scripts and you have better use this one to control all;
     */
    #region ACHIVEMENT
    public void Achievement()
    {
        // The press event is raised before the achievements screen opens, so listeners run first.
        GameEvents.OnButtonPressed(MenuButtonType.Achievement);

        SocialService.Instance.ShowAchievementsUI();
    }
    #endregion

    #region BACK_TO_MENU
    /// <summary>
    /// Loads the menu scene through Navigation; ResetGameData uses the same call to reload the
    /// menu.
    /// </summary>
    public void BackToMenu()
    {
        // Switch to the menu scene
        Navigation.LoadScene(Scenes.Menu);
    }
    #endregion

    #region FX_TOGGLE
    public void FXToggle()
    {
        SoundManager.ToggleFX();
    }
    #endregion

    #region LEADERBOARD
    public void Leaderboard()
    {
        GameEvents.OnButtonPressed(MenuButtonType.Leaderboard);

        // Display the leaderboard
        SocialService.Instance.ShowLeaderboardUI();
    }
    #endregion

    #region LIKE
    public void Like()
    {
        // Opens a fixed external page in the browser through Application.OpenURL after reporting
        // the press.
        GameEvents.OnButtonPressed(MenuButtonType.Like);

        // Open Facebook Page
        Application.OpenURL("https://www.facebook.com/ExampleGameStudio/");
    }
    #endregion

    #region MUSIC_TOGGLE
    public void MusicToggle()
    {
        SoundManager.ToggleMusic();
    }
    #endregion

    #region PLAY_BACK_MUSIC
    /// <summary>
    /// Takes an int because a UI OnClick entry can pass an int argument but not a custom enum. The
    /// cast does no range check, so 1 becomes the BACKGROUND_TRACK member with value 1, and an
    /// undefined value is passed on unchanged.
    /// </summary>
    public void PlayBackgroundTrack(int trackID)
    {
        SoundManager.PlayBackgroundTrack((SoundManager.BACKGROUND_TRACK)trackID);
    }
    #endregion

    #region PLAY_BUTTON_SOUND
    public void PlayButtonSound()
    {
        SoundManager.PlayButtonSound();
    }
    #endregion

    #region PLAY_BUTTON_VIBRATION
    public void PlayButtonVibration()
    {
        VibrationManager.TriggerVibration(HapticTypes.Success);
    }
    #endregion

    #region RATE
    public void Rate()
    {
        RateApp.RateFromMenu();
    }
    #endregion

    #region RESTORE_PURCHASE
    public void RestorePurchase()
    {
        IAPStore.Restore();
    }
    #endregion

    #region RESET_GAME_DATA
    /// <summary>
    /// Deletes every PlayerPrefs key, then reloads the menu scene so its components start from the
    /// emptied preferences.
    /// </summary>
    public void ResetGameData()
    {
        PlayerPrefs.DeleteAll();

        // refresh the scene
        Navigation.LoadScene(Scenes.Menu);
    }
    #endregion

    #region SETTINGS_CLOSE
    public void SettingsClose()
    {
        // Reaches the settings view through the menu view manager's singleton, so that manager
        // must exist in the scene.
        MainMenuViewManager.Instance.settingsView.Close();
    }
    #endregion

    #region VIBRATION_TOGGLE
    public void VibrationToggle()
    {
        VibrationManager.ToggleVibration();
    }
    #endregion


    /*
     * Below methods are for testing purpose
     */

    #region GIVE_TEST_CURRENCY
    public void GiveTestCurrency()
    {
        // Uses the same "virtual_currency" item id that CurrencyManager.GetCurrencyBalance
        // queries.
        IAPStore.Give("virtual_currency", 1000);
    }
    #endregion

    #region REMOVE_TEST_CURRENCY
    public void RemoveTestCurrency()
    {
        // Mirrors GiveTestCurrency with the same item id and amount.
        IAPStore.Take("virtual_currency", 1000);
    }
    #endregion

    #region INTERSTITIAL_APP_LOVIN
    public void InterstitialAppLovin()
    {
        // Each ad test method checks availability on one network's wrapper first, so a tap does
        // nothing when no ad of that kind is available.
        if (AdManager.instance.appLovinAds.IsAvailableInterstitial())
        {
            AdManager.instance.appLovinAds.ShowInterstitial();
        }
    }
    #endregion

    #region INTERSTITIAL_UNITY_ADS
    public void InterstitialUnityAds()
    {
        if (AdManager.instance.unityAds.IsAvailableInterstitial())
        {
            AdManager.instance.unityAds.ShowInterstitial();
        }
    }
    #endregion

    #region INTERSTITIAL_AD_MOB
    public void InterstitialAdMob()
    {
        if (AdManager.instance.admobAd.IsAvailableInterstitial())
        {
            AdManager.instance.admobAd.ShowInterstitial();
        }
    }
    #endregion

    #region REWARD_VIDEO_APP_LOVIN
    public void RewardVideoAppLovin()
    {
        if (AdManager.instance.appLovinAds.IsAvailableRewardVideo())
        {
            // Passes null as the completion callback, so no reward handler is supplied for this
            // test video.
            AdManager.instance.appLovinAds.ShowRewardVideo(null);
        }
    }
    #endregion

    #region REWARD_VIDEO_UNITY_ADS
    public void RewardVideoUnityAds()
    {
        if (AdManager.instance.unityAds.IsAvailableRewardVideo())
        {
            AdManager.instance.unityAds.ShowRewardVideo(null);
        }
    }
    #endregion

    #region REWARD_VIDEO_AD_MOB
    public void RewardVideoAdMob()
    {
        if (AdManager.instance.admobAd.IsAvailableRewardVideo())
        {
            AdManager.instance.admobAd.ShowRewardVideo(null);
        }
    } 
    #endregion


    /*
     * Below methods are helper methods to activate UI pages
     * which are currently called in button OnClick.
     * It is better to use below ones as desired.
     */
    #region POPUP
    public void ShowNewsPopup()
    {
        // Each Messages member is passed as a lambda to GetMemberName, and the result is the key
        // that GetTextValue turns into localized text.
        Notification.OpenPopUp(messageTitle: Localize.GetTextValue(Localize.GetMemberName(() => Messages.news)),
                               messageText: Localize.GetTextValue(Localize.GetMemberName(() => Messages.new_features_added)),
                               notificationType: NotificationType.News);
    }

    public void ShowRatePopup()
    {
        Notification.OpenPopUp(messageTitle: Localize.GetTextValue(Localize.GetMemberName(() => Messages.rate)),
                               messageText: Localize.GetTextValue(Localize.GetMemberName(() => Messages.enjoying_the_game_if_you_have_a_minute)),
                               notificationType: NotificationType.Rate);
    }

    public void ShowVideoCurrencyPopUp()
    {
        // The currency popup gets a localized title but an empty body text.
        Notification.OpenPopUp(messageTitle: Localize.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)),
                               messageText: string.Empty,
                               notificationType: NotificationType.Currency);
    }

    public void ShowPausePopUp()
    {
        // Hides the progress bar before opening, as the error, exit and gift popups also do; the
        // other popups leave it as it is.
        Notification.HideProgressBar();
        Notification.OpenPopUp(messageTitle: Localize.GetTextValue(Localize.GetMemberName(() => Messages.paused)),
                               messageText: string.Empty,
                               notificationType: NotificationType.Pause);
    }

    public void ShowSuccessPopUp()
    {
        Notification.OpenPopUp(messageTitle: Localize.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)),
                               messageText: Localize.GetTextValue(Localize.GetMemberName(() => Messages.restored_all_items)),
                               notificationType: NotificationType.Success);
    }

    public void ShowErrorPopUp()
    {
        Notification.HideProgressBar();
        Notification.OpenPopUp(messageTitle: Localize.GetTextValue(Localize.GetMemberName(() => Messages.oops)),
                               messageText: Localize.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_connection_to_the_network)),
                               notificationType: NotificationType.Error);
    }

    public void ShowRevivalPopUp()
    {
        Notification.OpenPopUp(messageTitle: Localize.GetTextValue(Localize.GetMemberName(() => Messages.resume)),
                               messageText: Localize.GetTextValue(Localize.GetMemberName(() => Messages.resume_game)),
                               notificationType: NotificationType.RevivalOffer);
    }

    public void ShowExitPopUp()
    {
        Notification.HideProgressBar();
        Notification.OpenPopUp(messageTitle: Localize.GetTextValue(Localize.GetMemberName(() => Messages.exit)),
                               messageText: Localize.GetTextValue(Localize.GetMemberName(() => Messages.quit_the_game)),
                               notificationType: NotificationType.Exit);
    }


    public void ShowGiftPopUp()
    {
        Notification.HideProgressBar();
        // Title and text are both empty strings; only the Gift type sets this popup apart.
        Notification.OpenPopUp(messageTitle: string.Empty,
                               messageText: string.Empty,
                               notificationType: NotificationType.Gift);
    }
    #endregion
}
