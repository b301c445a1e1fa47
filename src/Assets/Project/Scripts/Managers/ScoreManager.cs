using UnityEngine;

/// <summary>
/// Score of the current run, and the last and high score of each game mode
/// </summary>
public class ScoreManager
{
    #region CONSTANTS
    // Saved per game mode: the key is prefixed with the game mode name
    private const string KEY_HIGH_SCORE = "_high_score";
    private const string KEY_LAST_SCORE = "_last_score";
    #endregion

    #region VAR
    private static int _score;
    public static bool isHighScoreAchived;
    #endregion


    /////////////////////////////////// PROPERTIES ///////////////////////////////////

    #region SCORE
    public static int Score
    {
        get { return _score; }
    }
    #endregion


    /////////////////////////////////// METHODS ///////////////////////////////////

    #region SET_SCORE
    public static void SetScore(int score)
    {
        _score = score;
    }
    #endregion

    #region UPDATE_SCORE
    public static void UpdateScore(int amount = 1)
    {
        _score += amount;

        GameEvents.OnScoreIncreased.Invoke();
    }
    #endregion

    #region SAVE_HIGH_SCORE
    /*
     * Called at game over. Saves the score if it beats the high score of the current game mode.
     */
    public static void SaveHighScore()
    {
        isHighScoreAchived = false;

        if (_score > GetHighScore())
        {
            PlayerPrefs.SetInt(GameModeManager.GetCurrentGameModeName() + KEY_HIGH_SCORE, _score);

            isHighScoreAchived = true;
            GlobalData.isToPlayHighScoreSound = true;

            GameEvents.OnHighScoreAchieved.Invoke();
        }
    }
    #endregion

    #region SAVE_LAST_SCORE
    public static void SaveLastScore()
    {
        PlayerPrefs.SetInt(GameModeManager.GetCurrentGameModeName() + KEY_LAST_SCORE, _score);
    }
    #endregion

    #region GET_LAST_SCORE
    public static int GetLastScore()
    {
        return PlayerPrefs.GetInt(GameModeManager.GetCurrentGameModeName() + KEY_LAST_SCORE);
    }
    #endregion

    #region GET_HIGH_SCORE
    public static int GetHighScore()
    {
        return GetHighScore(GameModeManager.CURRENT_GAME_MODE);
    }

    public static int GetHighScore(GameMode gameMode)
    {
        return PlayerPrefs.GetInt(GameModeManager.GetGameModeName(gameMode) + KEY_HIGH_SCORE);
    }
    #endregion
}
