using UnityEngine;

/// <summary>
/// This class is attached on MainMenuViewManager (Menu scene)
/// Switches between the home view and the other menu views
/// </summary>
public class MainMenuViewManager : MonoBehaviour
{
    public static MainMenuViewManager Instance;

    [Header("Views")]
    public Canvas homeCanvas; // game modes, currency and menu buttons
    public SettingsView settingsView; // opened over home
    public LanguageView languageView; // opened over settings
    public StoreView storeView;
    public DailyChallengeView dailyChallengeView;
    public FortuneWheelView fortuneWheelView;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Close the full screen views and show home
    /// </summary>
    public static void OpenHome()
    {
        Instance.storeView.Close();
        Instance.dailyChallengeView.Close();
        Instance.fortuneWheelView.Close();
        Instance.homeCanvas.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called on StoreButton OnClick
    /// </summary>
    public void OpenStore()
    {
        homeCanvas.gameObject.SetActive(false);
        storeView.Open();
    }

    /// <summary>
    /// Called on DailyChallengeButton OnClick
    /// </summary>
    public void OpenDailyChallenge()
    {
        homeCanvas.gameObject.SetActive(false);
        dailyChallengeView.Open();
    }

    /// <summary>
    /// Called on FortuneWheelButton OnClick
    /// </summary>
    public void OpenFortuneWheel()
    {
        homeCanvas.gameObject.SetActive(false);
        fortuneWheelView.Open();
    }

    /// <summary>
    /// Called on the back buttons' OnClick of the store, daily challenge and fortune wheel views
    /// </summary>
    public void BackToHome()
    {
        OpenHome();
    }
}
