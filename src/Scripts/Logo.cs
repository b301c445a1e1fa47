/*
 * Sets the text and color once in Start, from the current game mode's display name and color.
 */
using UnityEngine;
using UnityEngine.UI;

public class Logo : MonoBehaviour {
    public Text logo;

    private void Start()
    {
        logo.text = GameModeManager.GetCurrentGameModeNameForView(true);

        logo.color = ColorManager.GetCurrentGameModeColor();
    }
}
