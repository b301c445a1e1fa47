using UnityEngine;
using UnityEngine.UI;

public class GameScoreInfo : MonoBehaviour
{
    public Text score;

    [HideInInspector]
    public bool isToDisableScoreAutoUpdate; // set by a level that writes its own "score/target" text



    ///////////////////////////////////////// UNITY FUNCTIONS /////////////////////////////////////////

    #region ON_ENABLE
    private void OnEnable()
    {
        GameEvents.OnScoreIncreased += OnScoreIncreased;

        // a level's own text (DUNK BALL's, BUMPY WHEEL's "score/target") is written before the HUD is shown; the others start at "0"
        if (!LevelManager.IsInLevel)
            OnScoreIncreased();
    }
    #endregion

    #region ON_DISABLE
    private void OnDisable()
    {
        GameEvents.OnScoreIncreased -= OnScoreIncreased;
    }
    #endregion


    ///////////////////////////////////////// METHODS /////////////////////////////////////////

    #region ON_SCORE_INCREASED
    private void OnScoreIncreased()
    {
        if (isToDisableScoreAutoUpdate)
        {
            return;
        }

        // display the score
        score.text = ScoreManager.Score.ToString();
    }
    #endregion
}
