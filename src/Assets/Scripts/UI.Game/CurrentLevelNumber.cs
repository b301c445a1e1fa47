/*
 * Pads the current level number to three digits when enabled. For example, 7 becomes "007", 42
 * becomes "042", and 100 or above is shown unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentLevelNumber : MonoBehaviour
{
    public Text levelNumber;

    void OnEnable()
    {
        if (LevelManager.CurrentLevelNumber < 10) {
            levelNumber.text = "00" + LevelManager.CurrentLevelNumber.ToString();
        }
        else if (LevelManager.CurrentLevelNumber >= 10 && LevelManager.CurrentLevelNumber < 100) {
            levelNumber.text = "0" + LevelManager.CurrentLevelNumber.ToString();
        }
        else {
            levelNumber.text = LevelManager.CurrentLevelNumber.ToString();
        }
        
    }
}
