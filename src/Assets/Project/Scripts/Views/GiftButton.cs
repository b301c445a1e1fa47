/*
 * Switches the daily gift button between an active state and a countdown state in response to
 * GameEvents, and opens the localized gift popup on click. OnDisable undoes the subscriptions made
 * in OnEnable, so a disabled button no longer reacts to these events.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is attached on DailyGiftButton
/// </summary>
public class GiftButton : MonoBehaviour
{
    public Button button; // reference on DailyGiftButton prefab
    public GameObject activeState; // reference on DailyGiftButton prefab
    public GameObject inactiveState; // reference on DailyGiftButton prefab
    public Text countDownText; // countdown timer seen in inactivestate. reference on DailyGiftButton prefab

    private bool isSelected;

    private void OnEnable()
    {
        button.onClick.AddListener(ButtonAction);
        GameEvents.OnActiveGift += OnActiveGift;
        GameEvents.OnInactiveGift += OnInactiveGift;

        GameEvents.OnNotificationPopupClose += OnNotificationPopupClose;
        // Runs after the handlers are subscribed, so gift-state events raised while the check runs
        // reach this button; Unity stops the coroutine when the GameObject is deactivated.
        StartCoroutine(GiftManager.CheckGift());
    }

    private void OnDisable()
    {
        button.onClick.RemoveListener(ButtonAction);
        GameEvents.OnActiveGift -= OnActiveGift;
        GameEvents.OnInactiveGift -= OnInactiveGift;

        GameEvents.OnNotificationPopupClose -= OnNotificationPopupClose;
    }

    private void OnNotificationPopupClose()
    {
        isSelected = false;
    }

    private void OnActiveGift()
    {
        activeState.SetActive(true);
        inactiveState.SetActive(false);
    }

    private void OnInactiveGift()
    {
        activeState.SetActive(false);
        inactiveState.SetActive(true);

        // The countdown text is copied once per event, so it changes only when OnInactiveGift
        // fires again.
        countDownText.text = GiftManager.giftCountDownTime;
    }

    private void ButtonAction()
    {
        // Ignores clicks while the popup opened here is showing; OnNotificationPopupClose clears
        // the flag.
        if (isSelected)
            return;

        isSelected = true;
        SoundManager.PlayButtonSound();
        Notification.OpenPopUp(Localize.GetTextValue(Localize.GetMemberName(() => Messages.daily_gift)),
            Localize.GetTextValue(Localize.GetMemberName(() => Messages.enjoy_free_gift)), NotificationType.Gift);
    }
}
