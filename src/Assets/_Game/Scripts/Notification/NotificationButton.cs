/*
 * Turns a UI button press into the action chosen by buttonType: closing the current popup through
 * Notification, or toggling sound, music or vibration. isPlayPressed lets a click act once, until
 * a pointer release or disabling clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NotificationButton : MonoBehaviour, IPointerUpHandler
{
    public NotificationButtonType buttonType;
    public Button button;

    private bool isPlayPressed;

    /// <summary>
    /// Editor defaults: the Button on this object and the positive action.
    /// </summary>
    private void Reset()
    {
        button = GetComponent<Button>();
        buttonType = NotificationButtonType.Positive;
    }

    private void OnEnable()
    {
        // The listener is added on enable and removed on disable, so re-enabling does not stack
        // handlers.
        button.onClick.AddListener(ButtonAction);
    }
    private void OnDisable()
    {
        button.onClick.RemoveListener(ButtonAction);
        isPlayPressed = false;
    }

    public void ButtonAction()
    {
        if(!isPlayPressed)
        {
            isPlayPressed = true;

            SoundManager.PlayButtonSound();

            switch (buttonType)
            {
                case NotificationButtonType.Positive:
                    Notification.Submit();
                    break;
                case NotificationButtonType.Negetive:
                    Notification.Cancel();
                    break;
                case NotificationButtonType.Home:
                    Notification.Home();
                    break;
                case NotificationButtonType.Sound:
                    SoundManager.ToggleFX();
                    break;
                case NotificationButtonType.Music:
                    SoundManager.ToggleMusic();
                    break;
                case NotificationButtonType.Vibration:
                    VibrationManager.ToggleVibration();
                    // Plays a success haptic right after toggling.
                    VibrationManager.TriggerVibration(HapticTypes.Success);
                    break;
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPlayPressed = false;
    }
}
