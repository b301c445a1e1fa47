/*
 * On click, plays the button sound and raises the replay event with the current level info. Repeat
 * clicks are ignored until disabling clears the pressed flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayLevelButton : MonoBehaviour
{
    public Button replay;

    private bool isButtonPressed;

    void OnEnable()
    {
        replay.onClick.AddListener(ButtonAction);

    }

    void OnDisable()
    {
        replay.onClick.RemoveListener(ButtonAction);

        isButtonPressed = false;
    }

    void ButtonAction()
    {
        if (isButtonPressed)
            return;

        isButtonPressed = true;

        SoundManager.PlayButtonSound();
        GameEvents.OnReplayLevelButtonPressed(LevelManager.CurrentLevelInfo);
    }
}
