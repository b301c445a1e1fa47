/*
 * Starts the next level on click, with a button sound. The pressed flag blocks repeat clicks until
 * disabling the component clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextLevelButton : MonoBehaviour
{
    public Button playNextLevel;

    private bool isButtonPressed;

    void OnEnable()
    {
        playNextLevel.onClick.AddListener(ButtonAction);

    }

    void OnDisable()
    {
        playNextLevel.onClick.RemoveListener(ButtonAction);

        isButtonPressed = false;
    }

    void ButtonAction()
    {
        if (isButtonPressed)
            return;

        isButtonPressed = true;

        SoundManager.PlayButtonSound();
        LevelManager.PlayNextLevel();
    }
}
