/*
 * Each time the object is enabled, fills two text fields with the current mode's unlocked-level
 * count and the total level count, each padded to at least three digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlockCounter : MonoBehaviour {

    public Text unlockedLevels, totalLevels;

    private void OnEnable()
    {
        int currentModeUnlockedLevels = LevelManager.GetTotalUnlockedLevelsOfCurrentMode();

        string currentModeUnlockedLevelsString;

        // Values below 10 get two leading zeros and values from 10 to 99 get one: 7 becomes "007 /
        // ", 42 becomes "042 / ", and 150 is shown as "150 / ".
        if (currentModeUnlockedLevels < 10)
            currentModeUnlockedLevelsString = "00" + currentModeUnlockedLevels.ToString();
        else if (currentModeUnlockedLevels >= 10 && currentModeUnlockedLevels < 100)
            currentModeUnlockedLevelsString = "0" + currentModeUnlockedLevels.ToString();
        else
            currentModeUnlockedLevelsString = currentModeUnlockedLevels.ToString();

        unlockedLevels.text =
            currentModeUnlockedLevelsString + " / ";

        int currentModeTotalLevels = LevelManager.TOTAL_LEVEL;

        string currentModeTotalLevelsString;

        if (currentModeTotalLevels < 10)
            currentModeTotalLevelsString = "00" + currentModeTotalLevels.ToString();
        else if (currentModeTotalLevels >= 10 && currentModeTotalLevels < 100)
            currentModeTotalLevelsString = "0" + currentModeTotalLevels.ToString();
        else
            currentModeTotalLevelsString = currentModeTotalLevels.ToString();

        totalLevels.text = currentModeTotalLevelsString;
    }
}
