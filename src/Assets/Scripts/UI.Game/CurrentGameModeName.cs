/*
 * Sets the mode name each time the object is enabled. Infinite play asks the mode manager, and
 * level play names the current level's type.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentGameModeName : MonoBehaviour
{
    public Text modeNameText;

    void OnEnable()
    {
        if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE)
            modeNameText.text = GameModeManager.GetCurrentGameModeNameForView(false);
        else
        {
            // With no current level, the text keeps whatever it showed before.
            if (LevelManager.CurrentLevelInfo != null)
                modeNameText.text = LevelStructureInfos.GetLevelTypeNameOfCurrentMode(LevelManager.CurrentLevelInfo.levelType);
        }
    }
}
