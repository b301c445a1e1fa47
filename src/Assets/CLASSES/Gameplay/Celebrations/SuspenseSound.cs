/*
 * Outside level play, starts a suspense sound when the score reaches a per-mode offset below the
 * best score, and stops it once the best is beaten or the game ends. The boolean flag pairs each
 * stop with an earlier start, so StopSuspenseSound is raised only after PlaySuspenseSound. Both
 * thresholds come from static per-mode lookups that return 0 for modes they do not list.
 */
using UnityEngine;

public class SuspenseSound : MonoBehaviour
{
    /// <summary>
    /// Each mode has a minimum score below which nothing happens, and an offset before the best
    /// score where the sound starts; an offset of 0 starts it exactly on the best score.
    /// </summary>
    private const int LINE_VS_BALL_MINIMUM_SCORE_FOR_SUSPENSE_SOUND = 25,
                            LINE_VS_BALL_OFFSET_TO_SHOW_SUSPENSE_SOUND = 0,
                            DEGREE_360_MINIMUM_SCORE_FOR_SUSPENSE_SOUND = 25,
                            DEGREE_360_OFFSET_TO_SHOW_SUSPENSE_SOUND = 8,
                            POGO_JUMP_MINIMUM_SCORE_FOR_SUSPENSE_SOUND = 15,
                            POGO_JUMP_OFFSET_TO_SHOW_SUSPENSE_SOUND = 6,
                            PLANET_SURFER_MINIMUM_SCORE_FOR_SUSPENSE_SOUND = 25,
                            PLANET_SURFER_OFFSET_TO_SHOW_SUSPENSE_SOUND = 8;



    private bool isSuspenseSoundPlaying;



    #region ON_SCORE_INCREASED
    /// <summary>
    /// Start and stop use exact equality, so they fire only on the call where the score equals
    /// those values. Example in Degree360 with a best of 40: 32 passes the minimum of 25 and equals
    /// 40 - 8, so the sound starts, and it stops at 41. With a best of 30 the start point 22 is
    /// under 25, so it never starts, and at 31 the stop branch returns because the flag is false.
    /// </summary>
    private void OnScoreIncreased()
    {
        // if user play with level system
        if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
        {
            return;
        }

        // check if the score reached to minimum score
        if (ScoreManager.Score < GetMinimumScoreForSuspenseSound())
        {
            return;
        }

        // check to start
        if (ScoreManager.Score == Stats.GetBestScore() - GetOffsetToShowSuspenseSound())
        {
            // save state
            isSuspenseSoundPlaying = true;

            // play sound
            GameEvents.PlaySuspenseSound.Invoke();
        }

        // check to stop
        if (ScoreManager.Score == (Stats.GetBestScore() + 1))
        {
            // can't be played
            if (isSuspenseSoundPlaying == false)
            {
                return;
            }

            // save state
            isSuspenseSoundPlaying = false;

            // stop sound
            GameEvents.StopSuspenseSound.Invoke();
        }
    }
    #endregion

    #region ON_GAME_OVER
    private void OnGameOver()
    {
        // check to stop
        if (isSuspenseSoundPlaying == true)
        {
            // save state
            isSuspenseSoundPlaying = false;

            // stop sound
            GameEvents.StopSuspenseSound.Invoke();
        }
    }
    #endregion

    #region GET_MINIMUM_SCORE_FOR_SUSPENSE_SOUND
    public static int GetMinimumScoreForSuspenseSound()
    {
        switch (GameModeManager.CURRENT_GAME_MODE)
        {
            case GameMode.LineVsBall:
                return LINE_VS_BALL_MINIMUM_SCORE_FOR_SUSPENSE_SOUND;
            case GameMode.Degree360:
                return DEGREE_360_MINIMUM_SCORE_FOR_SUSPENSE_SOUND;
            case GameMode.DipDop:
                return POGO_JUMP_MINIMUM_SCORE_FOR_SUSPENSE_SOUND;
            case GameMode.DunkBall:
                return PLANET_SURFER_MINIMUM_SCORE_FOR_SUSPENSE_SOUND;
        }

        return 0;
    }
    #endregion

    #region GET_OFFSET_TO_SHOW_SUSPENSE_SOUND
    public static int GetOffsetToShowSuspenseSound()
    {
        switch (GameModeManager.CURRENT_GAME_MODE)
        {
            case GameMode.LineVsBall:
                return LINE_VS_BALL_OFFSET_TO_SHOW_SUSPENSE_SOUND;
            case GameMode.Degree360:
                return DEGREE_360_OFFSET_TO_SHOW_SUSPENSE_SOUND;
            case GameMode.DipDop:
                return POGO_JUMP_OFFSET_TO_SHOW_SUSPENSE_SOUND;
            case GameMode.DunkBall:
                return PLANET_SURFER_OFFSET_TO_SHOW_SUSPENSE_SOUND;
        }

        return 0;
    }
    #endregion
}
