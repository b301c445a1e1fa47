/*
 * Runs a once-per-day challenge. The current challenge comes from an index stored in PlayerPrefs
 * that points into dailyChallenges, a saved timestamp decides whether play is allowed, and a saved
 * flag records whether the level was completed. PlayDailyChallenge stores the time, loads the
 * scene for the challenge's mode and sets isInDailyChallenge. OnSceneLoaded then starts the level
 * when the game scene arrives. When the menu scene arrives it clears that flag and shows a reward
 * popup if the level was completed. ChallengeOver moves the index forward only on completion, pays
 * out the collected currency and returns to the menu.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This class is attached on DailyChallengeController
/// </summary>
public class DailyChallengeController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake; any later instance leaves it pointing at the first.
    /// </summary>
    public static DailyChallengeController Instance;
    public int rewardedCurrency;
    public DailyChallengeProperty[] dailyChallenges;
    public DailyChallengeProperty currentChallenge;
    public bool isInDailyChallenge;
    /// <summary>
    /// ChallengeOver sets this to true, and nothing in this class sets it back to false.
    /// </summary>
    public bool challengeOver; // in hierarchy

    public const int DAILY_CHALLENGE_SUCCESS_CURRENCY = 50;
    /// <summary>
    /// The wait is measured as elapsed seconds, so it is 24 hours from the last start rather than a
    /// calendar-day boundary.
    /// </summary>
    private const int SECONDS_FOR_DAILY_CHALLENGE = 86400; // 1 day
    private const string KEY_LAST_DAILY_CHALLENGE_DATETIME = "KEY_LAST_DAILY_CHALLENGE_DATETIME";
    private const string KEY_LAST_LEVEL_COMPLETED = "KEY_LAST_LEVEL_COMPLETED";
    private const string KEY_SEQUENTIAL_CHALLENGE = "SequentialChallenge";

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void Start()
    {
        SetSequentialChallenge();
        // OnSceneLoaded is what starts the challenge level after PlayDailyChallenge changes scene.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public bool IsChallengeCompleted()
    {
        // A missing key reads as 0, so with nothing saved the challenge counts as not completed.
        return PlayerPrefs.GetInt(KEY_LAST_LEVEL_COMPLETED) == 1;
    }

    public void SetChallengeCompleted(bool complete)
    {
        int flag = 0;
        if(complete)
        {
            flag = 1;
        }
        PlayerPrefs.SetInt(KEY_LAST_LEVEL_COMPLETED, flag);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // The flag is still true here, so level setup runs before the menu branch below can clear
        // it.
        if(isInDailyChallenge && Navigation.IsInGameScene())
        {
            GameModeManager.SaveGameMode(currentChallenge.mode);
            LevelManager.LevelPlay(currentChallenge.info);
        }

        if(isInDailyChallenge && Navigation.IsInMenuScene())
        {
            isInDailyChallenge = false; // the challenge is over: its reward is offered once
            if(IsChallengeCompleted())
            {
                string h1Text = Localize.GetTextValue(Localize.GetMemberName(() => Messages.congratulation));
                // Joins three parts with spaces: the localized you_won text, the number 50 and the
                // localized stars text.
                string contentText = Localize.GetTextValue(Localize.GetMemberName(() => Messages.you_won)) + " " + DAILY_CHALLENGE_SUCCESS_CURRENCY + " " + Localize.GetTextValue(Localize.GetMemberName(() => Messages.stars));
                Notification.OpenPopUp(h1Text, contentText, NotificationType.DailyChallenge);
            }
        }
    }

    private void SetSequentialChallenge()
    {
        // A missing key gives 0, the first entry; the stored index must stay below
        // dailyChallenges.Length or the lookup throws.
        int index = PlayerPrefs.GetInt(KEY_SEQUENTIAL_CHALLENGE);
        // The values are copied field by field into the existing currentChallenge, so its info
        // must already exist.
        currentChallenge.challengeName = dailyChallenges[index].challengeName;
        currentChallenge.mode = dailyChallenges[index].mode;
        currentChallenge.info.levelType = dailyChallenges[index].info.levelType;
        currentChallenge.info.levelNumber = dailyChallenges[index].info.levelNumber;
    }

    private void SetRandomChallenge()
    {
        // The int overload of Random.Range excludes its maximum, so mode is 1–4, level type is 1–3
        // and level number is 1–12.
        int gameMode = UnityEngine.Random.Range(1, 5);
        int levelType = UnityEngine.Random.Range(1, 4);
        int levelIndex = UnityEngine.Random.Range(1, 13);
        currentChallenge.mode = (GameMode)gameMode;
        currentChallenge.info.levelType = (LevelType)levelType;
        currentChallenge.info.levelNumber = levelIndex;
    }

    public string GetCurrentChallengeName()
    {
        return LevelStructureInfos.GetLevelName(currentChallenge.mode, currentChallenge.info.levelType);
    }

    public bool IsDailyChallengeAvailable()
    {
        // No saved timestamp means no challenge has been started yet, so it is available.
        if (!PlayerPrefs.HasKey(KEY_LAST_DAILY_CHALLENGE_DATETIME))
            return true;

        // For example, a start 23 hours ago gives 82800 s < 86400, which is unavailable; 25 hours
        // gives 90000 s, which is available.
        if(TimeSpanSinceLastDailyChallenge().TotalSeconds >= SECONDS_FOR_DAILY_CHALLENGE)
            return true;

        return false;
    }

    public void SaveLastDailyChallengeDateTime()
    {
        // PlayerPrefs has no long type, so the ToBinary value is stored as a decimal string;
        // GetLastDailyChallengeDateTime reverses this with Convert.ToInt64 and FromBinary.
        PlayerPrefs.SetString(KEY_LAST_DAILY_CHALLENGE_DATETIME, DateTime.Now.ToBinary().ToString());
    }

    private TimeSpan TimeSpanSinceLastDailyChallenge()
    {
        DateTime currentDateTime = DateTime.Now;
        // Both values are local time, so changing the device clock shifts the elapsed span.
        DateTime dateTimeDaily = GetLastDailyChallengeDateTime();
        return currentDateTime - dateTimeDaily;
    }

    public void PlayDailyChallenge()
    {
        // The time is stored at start, so the 24-hour wait counts from starting, whether or not
        // the challenge is finished.
        SaveLastDailyChallengeDateTime();
        GameMode gameMode = currentChallenge.mode;
        var sceneName = Navigation.GetCorrespondingScene(gameMode);
        Navigation.LoadScene(sceneName, 0f);
        isInDailyChallenge = true;
        // Clears any earlier completion so the new attempt starts as not completed.
        SetChallengeCompleted(false);
    }

    /// <summary>
    /// Provide rewards and reset controls for next challenge
    /// </summary>
    public void ChallengeOver()
    {
        if (IsChallengeCompleted())
        {
            int index = PlayerPrefs.GetInt(KEY_SEQUENTIAL_CHALLENGE);
            index = index + 1;
            // For example, with 5 challenges, index 4 becomes 5 and wraps to 0.
            if (index >= dailyChallenges.Length)
            {
                index = 0;
            }
            PlayerPrefs.SetInt(KEY_SEQUENTIAL_CHALLENGE, index);
        }
        // Pays the currency collected during play whether or not the challenge was completed.
        CurrencyManager.GiveVirtualCurrency(CurrencyManager.Currency);
        GlobalData.isInGamePlay = false;
        GlobalData.isInGameOver = true;
        challengeOver = true; // used when changing scene and hiding Play Challenge button
        GameEvents.OnGameOver();
        Navigation.LoadScene(Scenes.Menu, 1f);
        GC.Collect();
    }

    private DateTime GetLastDailyChallengeDateTime()
    {
        if (PlayerPrefs.HasKey(KEY_LAST_DAILY_CHALLENGE_DATETIME))
        {
            // Convert.ToInt64 throws a FormatException if the stored string is not a number.
            long binaryDateTime = Convert.ToInt64(PlayerPrefs.GetString(KEY_LAST_DAILY_CHALLENGE_DATETIME));
            return DateTime.FromBinary(binaryDateTime);
        }
        else
        {
            // With no stored value, it saves the current time, so the elapsed span becomes zero.
            DateTime dateTime = DateTime.Now;
            PlayerPrefs.SetString(KEY_LAST_DAILY_CHALLENGE_DATETIME, dateTime.ToBinary().ToString());
            return dateTime;
        }
    }
}
