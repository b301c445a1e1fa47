/*
 * Shows only the level buttons that exist in the current game mode. On enable, it hides every
 * button in the three difficulty arrays, then reactivates the first N of each, where N comes from
 * LevelStructureInfos for the current mode. Disabling hides them all again, so each LevelButton
 * runs OnEnable afresh the next time.
 */
using UnityEngine;

public class LevelSelectPanel : MonoBehaviour
{
    public RectTransform holder;

    public GameObject[] easyLevelButtons;
    public GameObject[] mediumLevelButtons;
    public GameObject[] hardLevelButtons;

    private void OnEnable()
    {
        DeactiveAllLevelButtons();
        ActivePlayableLevelButtons();
    }

    private void OnDisable()
    {
        DeactiveAllLevelButtons();
    }

    void ActivePlayableLevelButtons()
    {
        // Each count must not exceed its array's length, or the indexing throws; with a count of
        // 3, elements 0 to 2 are shown.
        for (int i = 0; i < LevelStructureInfos.GetTotalEasyLevelsOfCurrentMode(); i++)
        {
            easyLevelButtons[i].SetActive(true);
        }

        for (int i = 0; i < LevelStructureInfos.GetTotalMediumLevelsOfCurrentMode(); i++)
        {
            mediumLevelButtons[i].SetActive(true);
        }

        for (int i = 0; i < LevelStructureInfos.GetTotalHardLevelsOfCurrentMode(); i++)
        {
            hardLevelButtons[i].SetActive(true);
        }
    }

    void DeactiveAllLevelButtons()
    {
        for (int i = 0; i < easyLevelButtons.Length; i++)
        {
            easyLevelButtons[i].SetActive(false);
        }

        for (int i = 0; i < mediumLevelButtons.Length; i++)
        {
            mediumLevelButtons[i].SetActive(false);
        }

        for (int i = 0; i < hardLevelButtons.Length; i++)
        {
            hardLevelButtons[i].SetActive(false);
        }
    }
}
