/*
 * Offers a rating prompt at up to three milestones of total games played across all modes (30, 100
 * and 250). Each milestone is offered at most once, since its PlayerPrefs key marks it as asked. A
 * game-over event sets a flag, and the check runs when the game scene loads. The chosen tier is
 * kept in the static rateType so that Rate, called later from the popup or the menu, reports which
 * offer led to it.
 */
using UnityEngine;
using KochavaAnalytics;

public class RateApp : MonoBehaviour
{
    #region Constants

    /// <summary>
    /// Thresholds are compared with &gt;= against the running total, so a player who passes several
    /// at once is still offered each in turn.
    /// </summary>
    const int FIRST_RATE_GAMEPLAY = 30;

    const int SECOND_RATE_GAMEPLAY = 100;

    const int THIRD_RATE_GAMEPLAY = 250;

    const string KEY_FIRST_TIME_RATE_ASKED = "key_first_time_rate_asked";

    const string KEY_SECOND_TIME_RATE_ASKED = "key_second_time_rate_asked";

    const string KEY_THIRD_TIME_RATE_ASKED = "key_third_time_rate_asked";

    #endregion Constants

    /// <summary>
    /// Static so Rate can read the tier set by the last ShowRatePopup; it keeps its old value until
    /// another tier or the menu sets it.
    /// </summary>
    public static RateType rateType;
    /// <summary>
    /// Set by any game over and not cleared here, so after the first one every later game scene
    /// load can show a due prompt.
    /// </summary>
    bool isGameOvered;

    private void OnEnable()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += SceneLoaded;
        GameEvents.OnGameOver += SetFlag;
    }

    private void OnDisable()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= SceneLoaded;
        GameEvents.OnGameOver -= SetFlag;
    }

    void SetFlag()
    {
        isGameOvered = true;
    }

    void SceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        if (Navigation.IsInGameScene())
        {
            if (IsRateTime() && isGameOvered)
            {
                ShowRatePopup();
            }
        }
    }

    /// <summary>
    /// True when any tier's key is missing and its threshold is reached; for example, at 40 games
    /// with no keys saved, only the first tier is due.
    /// </summary>
    public static bool IsRateTime()
    {
        if (IsTimeForFirstRate() || IsTimeForSecondRate() || IsTimeForThirdRate())
        {
            return true;
        }

        return false;
    }

    private static bool IsTimeForFirstRate()
    {
        // The presence of the key alone marks the tier as asked; the stored value is never read.
        if (!PlayerPrefs.HasKey(KEY_FIRST_TIME_RATE_ASKED)
            && Stats.GetTotalGamePlayedInAllModes() >= FIRST_RATE_GAMEPLAY)
        {
            return true;
        }
        return false;
    }

    private static bool IsTimeForSecondRate()
    {
        if (!PlayerPrefs.HasKey(KEY_SECOND_TIME_RATE_ASKED)
            && Stats.GetTotalGamePlayedInAllModes() >= SECOND_RATE_GAMEPLAY)
        {
            return true;
        }
        return false;
    }

    private static bool IsTimeForThirdRate()
    {
        if (!PlayerPrefs.HasKey(KEY_THIRD_TIME_RATE_ASKED)
            && Stats.GetTotalGamePlayedInAllModes() >= THIRD_RATE_GAMEPLAY)
        {
            return true;
        }
        return false;
    }

    private static void SaveFirstRate()
    {
        PlayerPrefs.SetInt(KEY_FIRST_TIME_RATE_ASKED, 1);
    }

    private static void SaveSecondRate()
    {
        PlayerPrefs.SetInt(KEY_SECOND_TIME_RATE_ASKED, 1);
    }

    private static void SaveThirdRate()
    {
        PlayerPrefs.SetInt(KEY_THIRD_TIME_RATE_ASKED, 1);
    }

    void ShowRatePopup()
    {
        // Only the earliest due tier is marked per popup: at 120 games with no keys, this marks
        // FirstRate, and the next eligible scene load offers SecondRate.
        if (IsTimeForFirstRate())
        {
            rateType = RateType.FirstRate;
            SaveFirstRate();
        }
        else if (IsTimeForSecondRate())
        {
            rateType = RateType.SecondRate;
            SaveSecondRate();
        }
        else if (IsTimeForThirdRate())
        {
            rateType = RateType.ThirdRate;
            SaveThirdRate();
        }

        // Reached only after IsRateTime was true in SceneLoaded, so with the same game count one
        // branch above has set rateType.
        GameEvents.OnRateOffered(rateType);
        Notification.OpenPopUp(Localize.GetTextValue(Localize.GetMemberName(() => Messages.rate_us)), Localize.GetTextValue(Localize.GetMemberName(() => Messages.enjoying_the_game_if_you_have_a_minute)), NotificationType.Rate);
    }

    public static void Rate()
    {
        GameEvents.OnRateDone(rateType);
        AnalyticsService.ReportEvent("rated");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ralvetro.twistedblockz");
    }

    public static void RateFromMenu()
    {
        // Menu ratings are reported as their own type and do not mark any milestone as asked.
        rateType = RateType.MenuRate;
        Rate();
    }
}
