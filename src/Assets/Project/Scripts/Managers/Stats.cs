using UnityEngine;

/// <summary>
/// Play statistics, saved per game mode and per level
/// </summary>
public class Stats
{
    #region CONSTANTS
    private const string KEY_TOTAL_GAME_PLAYED = "key_total_game_played";

    // Prefixed with the game mode name
    private const string KEY_GAME_PLAYED = "_game_played";
    private const string KEY_TOTAL_TIME_IN_LEVELS = "_total_time_in_levels";

    // Prefixed with the level based key
    private const string KEY_PLAY_COUNT = "play_count";
    private const string KEY_SUCCEEDED_COUNT = "succeeded_count";
    private const string KEY_FAIL_COUNT = "fail_count";
    private const string KEY_TIME_SPENT = "time_spent";
    #endregion


    /////////////////////////////////// UPDATE ///////////////////////////////////

    #region UPDATE_GAME_PLAY_STATS
    /*
     * Called at the end of an infinite game.
     * The infinite game is saved as the level of type None and number 0 of the game mode.
     */
    public static void UpdateGamePlayStats(int score, int currency, float timeSpent)
    {
        string key = GetKeyForLevelBasedDataSavingAndAnalytics(GetInfiniteLevelInfo());

        AddTime(key + KEY_TIME_SPENT, timeSpent);

        CountGamePlayed();
    }
    #endregion

    #region UPDATE_LEVEL_PLAY_STATS
    /*
     * Called at the end of a level, completed or not.
     */
    public static void UpdateLevelPlayStats(LevelInfo levelInfo, float timeSpent)
    {
        string key = GetKeyForLevelBasedDataSavingAndAnalytics(levelInfo);

        Increase(key + KEY_PLAY_COUNT);

        if (LevelManager.IsLevelComplete)
        {
            Increase(key + KEY_SUCCEEDED_COUNT);
        }
        else
        {
            Increase(key + KEY_FAIL_COUNT);
        }

        AddTime(key + KEY_TIME_SPENT, timeSpent);
        AddTime(GameModeManager.GetCurrentGameModeName() + KEY_TOTAL_TIME_IN_LEVELS, timeSpent);

        CountGamePlayed();
    }
    #endregion


    /////////////////////////////////// GET ///////////////////////////////////

    #region GAME_PLAYED
    public static int GetGamePlayed()
    {
        return PlayerPrefs.GetInt(GameModeManager.GetCurrentGameModeName() + KEY_GAME_PLAYED);
    }

    public static int GetTotalGamePlayedInAllModes()
    {
        return PlayerPrefs.GetInt(KEY_TOTAL_GAME_PLAYED);
    }
    #endregion

    #region TIME_SPENT
    /*
     * Seconds played in the infinite game of the current game mode
     */
    public static int GetTimeSpent()
    {
        return GetTimeSpentInLevel(GetInfiniteLevelInfo());
    }

    public static int GetTimeSpentInLevel(LevelInfo levelInfo)
    {
        return (int)PlayerPrefs.GetFloat(GetKeyForLevelBasedDataSavingAndAnalytics(levelInfo) + KEY_TIME_SPENT);
    }

    public static int GetTotalTimePlayedInAllLevelsOfGameMode()
    {
        return (int)PlayerPrefs.GetFloat(GameModeManager.GetCurrentGameModeName() + KEY_TOTAL_TIME_IN_LEVELS);
    }
    #endregion

    #region LEVEL_COUNTS
    public static int GetLevelPlayCount(LevelInfo levelInfo)
    {
        return PlayerPrefs.GetInt(GetKeyForLevelBasedDataSavingAndAnalytics(levelInfo) + KEY_PLAY_COUNT);
    }

    public static int GetSucceededCountInLevel(LevelInfo levelInfo)
    {
        return PlayerPrefs.GetInt(GetKeyForLevelBasedDataSavingAndAnalytics(levelInfo) + KEY_SUCCEEDED_COUNT);
    }

    public static int GetFailCountInLevel(LevelInfo levelInfo)
    {
        return PlayerPrefs.GetInt(GetKeyForLevelBasedDataSavingAndAnalytics(levelInfo) + KEY_FAIL_COUNT);
    }
    #endregion

    #region BEST_SCORE
    public static int GetBestScore()
    {
        return ScoreManager.GetHighScore();
    }
    #endregion

    #region LEVEL_BASED_KEY
    /*
     * Key prefix of the data saved for a level of the current game mode, e.g. "dunkball_easy_3_"
     */
    public static string GetKeyForLevelBasedDataSavingAndAnalytics(LevelInfo levelInfo)
    {
        return GameModeManager.GetCurrentGameModeName() + "_" + levelInfo.levelType.ToString().ToLower() + "_" + levelInfo.levelNumber + "_";
    }
    #endregion


    /////////////////////////////////// HELPERS ///////////////////////////////////

    private static LevelInfo GetInfiniteLevelInfo()
    {
        LevelInfo infiniteLevelInfo = new LevelInfo();
        infiniteLevelInfo.levelType = LevelType.None;
        infiniteLevelInfo.levelNumber = 0;
        return infiniteLevelInfo;
    }

    private static void CountGamePlayed()
    {
        Increase(GameModeManager.GetCurrentGameModeName() + KEY_GAME_PLAYED);
        Increase(KEY_TOTAL_GAME_PLAYED);
    }

    private static void Increase(string key)
    {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
    }

    private static void AddTime(string key, float timeSpent)
    {
        PlayerPrefs.SetFloat(key, PlayerPrefs.GetFloat(key) + timeSpent);
    }
}
