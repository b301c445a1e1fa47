/*
 * Keeps the static state of a play session. The start methods (GamePlay, LevelPlay, Tutorial) set
 * the GlobalData flags, reset score and currency and raise game events; GamePlay and LevelPlay
 * also record the start time. GameOver and LevelOver report stats using the elapsed Time.time, pay
 * out the currency, flip the flags, decide whether AdExpert should be called and load a scene.
 * ShowRevivalVideo passes RevivalGamePlay to the reward video, which restarts infinite play from
 * the last score and then pauses. Pause and UnPause switch Time.timeScale between 0 and 1.
 */
using UnityEngine;
using KochavaAnalytics;
using System;

/// <summary>
/// Global game manager
/// </summary>
public class GameManager
{
    /// <summary>
    /// Time.time is scaled time, so time spent paused with timeScale 0 does not add to the reported
    /// play time.
    /// </summary>
    private static float gameStartTime = 0f;
    private static GAMEPLAY_TYPE gamePlayType = GAMEPLAY_TYPE.INFINITE;

    public static GAMEPLAY_TYPE GamePlayType
    {
        get
        {
            return gamePlayType;
        }
    }

    /// <summary>
    /// Infinite game start
    /// </summary>
    /// <param name="score"></param>
    public static void GamePlay(int score = 0)
    {
        gamePlayType = GAMEPLAY_TYPE.INFINITE;
        GlobalData.isInGamePlay = true;
        GlobalData.isInGameOver = false;
        GlobalData.isInTutorial = false;
        GlobalData.isToPlayHighScoreSound = false;

        gameStartTime = Time.time;
        ScoreManager.SetScore(score);
        CurrencyManager.SetCurrency(0);
        AnalyticsService.ReportGameModePlay();
        GameEvents.OnGamePlay();
        // A revived game opens paused, and isInRevival stays true until GameOver or
        // ResetRevivalFlag clears it.
        if (GlobalData.isInRevival)
        {
            Pause();
        }
    }

    /// <summary>
    /// Called when revival video watched succesfully
    /// </summary>
    public static void RevivalGamePlay()
    {
        AdExpert.alreadyInRevival = true;
        GlobalData.isInRevival = true;
        AnalyticsService.ReportEvent("expert_revival_took");
        GameEvents.OnRevival();
        // Resumes from the score that SaveLastScore stored at the previous GameOver.
        GamePlay(ScoreManager.GetLastScore());
    }

    public static void GameOver(Scenes sceneToLoad, float sceneLoadDelay = 0f)
    {
        // Stats read the score, the currency and the elapsed time before any of the state below is
        // changed.
        Stats.UpdateGamePlayStats(ScoreManager.Score, CurrencyManager.Currency, Time.time - gameStartTime);
        CurrencyManager.GiveVirtualCurrency(CurrencyManager.Currency);
        ScoreManager.SaveHighScore();
        ScoreManager.SaveLastScore();
        GlobalData.isInGameOver = true;
        GlobalData.isInGamePlay = false;
        GlobalData.isInTutorial = false;
        GlobalData.isInRevival = false;
        GameEvents.OnGameOver();
        // Runs before the scene load so the flag is set when the next scene reads it.
        CheckToSetAdExpertFlag();
        GlobalData.isToShowGameOverView = true;
        Navigation.LoadScene(sceneToLoad, sceneLoadDelay);
        GC.Collect();
    }

    /// <summary>
    /// Level mode game start
    /// </summary>
    /// <param name="levelInfo"></param>
    public static void LevelPlay(LevelInfo levelInfo)
    {
        // Unlike GamePlay, this leaves isInTutorial and isToPlayHighScoreSound as they are.
        gamePlayType = GAMEPLAY_TYPE.LEVEL;
        gameStartTime = Time.time;
        GlobalData.isInGamePlay = true;
        GlobalData.isInGameOver = false;
        ScoreManager.SetScore(0);
        CurrencyManager.SetCurrency(0);
        GameEvents.OnLevelStart(levelInfo);
        GameEvents.OnGamePlay();
    }

    public static void LevelOver(float sceneLoadDelay, bool isLevelAbandoned = false)
    {
        Stats.UpdateLevelPlayStats(LevelManager.CurrentLevelInfo, Time.time - gameStartTime);
        CurrencyManager.GiveVirtualCurrency(CurrencyManager.Currency);
        GlobalData.isInGamePlay = false;
        GlobalData.isInGameOver = true;

        // An abandoned level reloads without the game-over view.
        if(isLevelAbandoned)
        {
            GlobalData.isToShowGameOverView = false;
        }
        else
        {
            GlobalData.isToShowGameOverView = true;
        }

        GameEvents.OnGameOver();
        CheckToSetAdExpertFlag();
        // Reloads the scene that is already open instead of switching to another one.
        Navigation.LoadScene(Navigation.GetCurrentScene(), sceneLoadDelay);
        GC.Collect();
    }

    public static void Pause()
    {
        Notification.HideProgressBar();
        Notification.OpenPopUp(Localize.GetTextValue(Localize.GetMemberName(() => Messages.paused)), string.Empty, NotificationType.Pause);
        GlobalData.isInPause = true;
        // UnPause always restores 1, not whatever scale was set before the pause.
        Time.timeScale = 0f;
    }

    public static void UnPause()
    {
        Time.timeScale = 1f;
        GlobalData.isInPause = false;
    }

    // Revival video transaction related source
    static Action revivalCallback = null;
    public static void ShowRevivalVideo()
    {
        // The delegate is created once and reused, so every call passes the same instance.
        if (revivalCallback == null)
            revivalCallback = RevivalGamePlay;
        AdExpert.ShowRewardVideo(revivalCallback);
    }

    /// <summary>
    /// Tutorial start
    /// </summary>
    public static void Tutorial()
    {
        gamePlayType = GAMEPLAY_TYPE.INFINITE;
        GlobalData.isInGamePlay = true;
        GlobalData.isInGameOver = false;
        GlobalData.isInTutorial = true;
        ScoreManager.SetScore(0);
        CurrencyManager.SetCurrency(0);
        GameEvents.OnTutorial();
        GameEvents.OnGamePlay();
    }

    public static void ResetFlags()
    {
        GlobalData.isInGameOver = false;
        GlobalData.isInGamePlay = false;
        GlobalData.isInTutorial = false;
    }

    public static void TutorialEnd(Scenes sceneToLoad, float sceneLoadDelay = 0f)
    {
        // Only clears the play flags; it records no stats, pays no currency and leaves isInRevival
        // unchanged.
        ResetFlags();
        Navigation.LoadScene(sceneToLoad, sceneLoadDelay);
    }

    public static void ResetRevivalFlag()
    {
        GlobalData.isInRevival = false;
    }

    private static void CheckToSetAdExpertFlag()
    {
        // Starts as true and is cleared if a rate prompt or a cross-promotion is due; the
        // cross-promotion check runs only when it is not rate time.
        GlobalData.isToCallAdExpert = true;
        if(RateApp.IsRateTime())
        {
            GlobalData.isToCallAdExpert = false;
        }
        else if(CrossPromotionPopUp.IsCPTime())
        {
            GlobalData.isToCallAdExpert = false;
        }
    }

    public static void SetGamePlayType(GAMEPLAY_TYPE _gamePlayType)
    {
        // Changes only the play type; none of the GlobalData flags are touched.
        gamePlayType = _gamePlayType;
    }
}
