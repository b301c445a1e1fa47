/*
 * Returns to the menu UI when the button is clicked, with a button sound. The pressed flag lets
 * only the first click through until disabling clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackToGameMenuButton : MonoBehaviour
{
    public Button button;

    private bool isButtonPressed;

    private void OnEnable()
    {
        button.onClick.AddListener(ButtonAction);
    }

    private void OnDisable()
    {
        button.onClick.RemoveListener(ButtonAction);
        isButtonPressed = false;
    }

    private void ButtonAction()
    {
        if (isButtonPressed)
            return;

        isButtonPressed = true;

        SoundManager.PlayButtonSound();
        InternalViewManager.Instance.ShowMenuUI();
    }
}
