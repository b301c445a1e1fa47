/*
 * Drives one shared overlay canvas that shows one popup at a time, plus a separate loading bar,
 * all through static methods that use the instance set in Awake. OpenPopUp hides every popup set,
 * records the type in currentNotificationType, fills and activates the matching set, and plays the
 * grow-in tween in ShowPopup. Submit, Cancel and Home, called from NotificationButton, run
 * per-type side effects and then ClosePopup. When ClosePopup's fade-out completes, it decides what
 * follows: the pause countdown, a scene reload, the currency gain animation or simply hiding the
 * canvas. Tweens use SetUpdate(true), so they run on unscaled time and keep playing while the game
 * is paused.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Notification : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake; every static method dereferences it, so none can run before
    /// that object has woken.
    /// </summary>
    public static Notification Instance;
    /// <summary>
    /// True from OpenPopUp until the close sequence finishes; HideProgressBar reads it to keep the
    /// shared canvas on.
    /// </summary>
    public static bool isNotificationOpened;
    public static bool isProgressbarOpened;
    /// <summary>
    /// Type of the last opened popup; Submit, Cancel and the close callbacks branch on it, so it
    /// must stay the same between opening and closing.
    /// </summary>
    private static NotificationType currentNotificationType;

    public GameObject canvas;

    [Header("Popup")]
    public Image notificationPanel;
    public RectTransform parentPopUp;
    public Text pauseCountDownText;

    [Header("PopupSets")]
    public SuccessPopup successPopup;
    public ErrorPopup errorPopup;
    public CurrencyPopup rubyGiftPopup;
    public RevivalPopup revivalPopup;
    public ExitPopup exitPopup;
    public PausePopup pausePopup;
    public RatePopup ratePopup;
    public NewsPopup newsPopup;
    public GiftPopup giftPopup;
    public StoreSpecialCharacterPopUp storeSpecialCharacterPopUp;
    public FortuneWheelResultPopup fortuneWheelResultPopup;
    public CurrencyGainAnim currencyGainAnim;
    public CrossPromotionNotificationPopUp crossPromotionNotificationPopUp;

    [Space]
    public GameObject popupCross;

    [Header("Progressbar")]
    public Image progressBarPanel;
    public GameObject parentProgressBar;
    public RectTransform progressBarLoading;

    /// <summary>
    /// Blocks a second Submit until the close sequence resets it; it stays true through the pause
    /// countdown and the currency animation.
    /// </summary>
    private static bool isClicked;
    /// <summary>
    /// While true, ClosePopup returns at once, so the paused popup cannot be closed again
    /// mid-countdown.
    /// </summary>
    private static bool isPauseCoundownActive;
    /// <summary>
    /// Amount passed to the currency gain animation; OpenPopUp sets it only for Currency,
    /// DailyChallenge, Gift and FortuneWheelCurrency.
    /// </summary>
    public static int currencyAmount;

    private void Awake()
    {
        // A later instance leaves Instance and its own objects untouched.
        if (Instance == null)
        {
            Instance = this;

            canvas.gameObject.SetActive(false);

            parentProgressBar.SetActive(false);

            // The popup parent stays active and is shown or hidden by scale tweens, so its scale
            // is reset here instead of deactivating it.
            parentPopUp.gameObject.SetActive(true);
            parentPopUp.localScale = PV.V_0_0_0;

            currencyGainAnim.gameObject.SetActive(false);
        }
    }

    public static void OpenPopUp(string messageTitle, string messageText, NotificationType notificationType)
    {
        isNotificationOpened = true;

        Instance.canvas.SetActive(true);

        // Fades the backdrop to 0.95 alpha over 0.2s; ClosePopup fades it back to 0.
        Instance.notificationPanel.DOFade(0.95f, 0.2f).SetUpdate(true);

        // Every popup set is hidden first, so only the one chosen below is visible even if a
        // previous popup was never closed.
        Instance.successPopup.gameObject.SetActive(false);
        Instance.errorPopup.gameObject.SetActive(false);
        Instance.rubyGiftPopup.gameObject.SetActive(false);
        Instance.revivalPopup.gameObject.SetActive(false);
        Instance.exitPopup.gameObject.SetActive(false);
        Instance.ratePopup.gameObject.SetActive(false);
        Instance.pausePopup.gameObject.SetActive(false);
        Instance.newsPopup.gameObject.SetActive(false);
        Instance.giftPopup.gameObject.SetActive(false);
        Instance.storeSpecialCharacterPopUp.gameObject.SetActive(false);
        Instance.crossPromotionNotificationPopUp.gameObject.SetActive(false);
        Instance.fortuneWheelResultPopup.gameObject.SetActive(false);

        // Each case sets currentNotificationType itself; a type with no case keeps the previous
        // value and shows only the backdrop.
        switch (notificationType)
        {
            case NotificationType.Success:
                currentNotificationType = NotificationType.Success;

                Instance.successPopup.SetText(messageTitle, messageText);
                Instance.successPopup.gameObject.SetActive(true);

                ShowPopup();

                break;
            case NotificationType.Error:
                currentNotificationType = NotificationType.Error;

                Instance.errorPopup.SetText(messageTitle, messageText);
                Instance.errorPopup.gameObject.SetActive(true);

                ShowPopup();

                break;
            case NotificationType.Rate:
                currentNotificationType = NotificationType.Rate;

                Instance.ratePopup.SetText(messageTitle, messageText);
                Instance.ratePopup.gameObject.SetActive(true);

                ShowPopup();

                break;
            case NotificationType.RevivalOffer:
                currentNotificationType = NotificationType.RevivalOffer;

                Instance.revivalPopup.SetText(messageTitle, messageText);
                Instance.revivalPopup.gameObject.SetActive(true);

                ShowPopup();

                break;
            case NotificationType.Pause:
                currentNotificationType = NotificationType.Pause;

                Instance.pausePopup.SetText(messageTitle, messageText);
                Instance.pausePopup.gameObject.SetActive(true);

                ShowPopup();

                break;
            case NotificationType.Exit:
                currentNotificationType = NotificationType.Exit;

                Instance.exitPopup.SetText(messageTitle, messageText);
                Instance.exitPopup.gameObject.SetActive(true);

                ShowPopup();

                break;
            case NotificationType.Currency:
                currentNotificationType = NotificationType.Currency;
                // Currency and DailyChallenge share rubyGiftPopup; they differ only in where the
                // amount comes from and in how Submit handles them.
                currencyAmount = VideoCurrencyOffer.VIDEO_AD_CURRENCY;


                Instance.rubyGiftPopup.SetText(messageTitle, messageText);
                Instance.rubyGiftPopup.gameObject.SetActive(true);

                ShowPopup();

                break;
            case NotificationType.DailyChallenge:
                currentNotificationType = NotificationType.DailyChallenge;
                currencyAmount = DailyChallengeController.DAILY_CHALLENGE_SUCCESS_CURRENCY;


                Instance.rubyGiftPopup.SetText(messageTitle, messageText);
                Instance.rubyGiftPopup.gameObject.SetActive(true);

                ShowPopup();

                break;
            case NotificationType.News:
                currentNotificationType = NotificationType.News;

                Instance.newsPopup.SetText(messageTitle, messageText);
                Instance.newsPopup.gameObject.SetActive(true);

                ShowPopup();

                break;
            case NotificationType.Gift:
                currentNotificationType = NotificationType.Gift;
                currencyAmount = GiftManager.GetGiftAmount();


                Instance.giftPopup.SetText(messageTitle, messageText);
                Instance.giftPopup.gameObject.SetActive(true);

                ShowPopup();
                break;
            case NotificationType.StoreSpecialCharacter:
                currentNotificationType = NotificationType.StoreSpecialCharacter;

                Instance.storeSpecialCharacterPopUp.SetText(messageTitle, messageText);
                Instance.storeSpecialCharacterPopUp.gameObject.SetActive(true);

                ShowPopup();

                break;
            // Both wheel cases reuse fortuneWheelResultPopup; only this one sets currencyAmount,
            // and its close goes through the gain animation instead of hiding the canvas.
            case NotificationType.FortuneWheelCurrency:
                currentNotificationType = NotificationType.FortuneWheelCurrency;
                currencyAmount = FortuneWheelView.currentPrizeAmount;

                Instance.fortuneWheelResultPopup.SetText(messageTitle, messageText);
                Instance.fortuneWheelResultPopup.gameObject.SetActive(true);

                ShowPopup();
                break;
            case NotificationType.FortuneWheelCharacter:
                currentNotificationType = NotificationType.FortuneWheelCharacter;

                Instance.fortuneWheelResultPopup.SetText(messageTitle, messageText);
                Instance.fortuneWheelResultPopup.gameObject.SetActive(true);

                ShowPopup();
                break;
            case NotificationType.CrossPromotion:
                currentNotificationType = NotificationType.CrossPromotion;

                Instance.crossPromotionNotificationPopUp.SetText(messageTitle, messageText);
                Instance.crossPromotionNotificationPopUp.gameObject.SetActive(true);

                ShowPopup();

                break;
        }
    }

    /// <summary>
    /// isToLoadGameMenu matters only for Pause popups, and CloseCallback runs only for types that
    /// reach the default branch, after the fade-out. Timeline: from 0 to 0.2s the popup pops to
    /// scale 1.25 (only while a popup is open); from 0.2 to 0.4s it shrinks to 0 and the backdrop
    /// fades; then the completion switch runs.
    /// </summary>
    private static void ClosePopup(bool isToLoadGameMenu = false, Action CloseCallback = null)
    {
        if (isPauseCoundownActive)
        {
            return;
        }

        if (isNotificationOpened)
        {
            Instance.parentPopUp.DOScale(1.25f, 0.2f).SetUpdate(true);
        }

        // The gain animation object is switched on now, but it is played only once the fade
        // completes.
        if (currentNotificationType == NotificationType.Currency || currentNotificationType == NotificationType.DailyChallenge
            || currentNotificationType == NotificationType.Gift || currentNotificationType == NotificationType.FortuneWheelCurrency)
        {
            Instance.currencyGainAnim.gameObject.SetActive(true);
        }

        Instance.parentPopUp.DOScale(0f, 0.2f).SetDelay(0.2f).SetUpdate(true);

        Instance.notificationPanel.DOFade(0f, 0.2f).SetDelay(0.2f).SetUpdate(true).OnComplete(() =>
        {
            // The Pause and currency branches leave the canvas on and isClicked set;
            // PauseCountDown, UnPauseAndTakeToGameMenu or CurrencyAnimStop clear them later.
            switch (currentNotificationType)
            {
                case NotificationType.Pause:

                    if (isToLoadGameMenu)
                    {
                        UnPauseAndTakeToGameMenu();
                    }
                    else
                    {
                        PauseCountDown();
                    }

                    break;
                case NotificationType.Currency:
                case NotificationType.Gift:
                case NotificationType.FortuneWheelCurrency:
                case NotificationType.DailyChallenge:
                    CurrencyAnimStart();

                    break;
                case NotificationType.Exit:
                case NotificationType.News:
                case NotificationType.StoreSpecialCharacter:
                case NotificationType.FortuneWheelCharacter:
                case NotificationType.CrossPromotion:
                default:
                    isNotificationOpened = false;
                    Instance.canvas.SetActive(false);
                    isClicked = false;

                    if (CloseCallback != null) CloseCallback();

                    break;
            }
        });

        // Raised immediately, before the close tweens finish.
        GameEvents.OnNotificationPopupClose();
    }

    private static void CurrencyAnimStart()
    {
        Instance.currencyGainAnim.PlayAnim(currencyAmount);
    }

    /// <summary>
    /// Ends a currency close: hides the gain animation, closes the wheel result for the wheel
    /// currency type, and hides the canvas that ClosePopup left on.
    /// </summary>
    public static void CurrencyAnimStop()
    {

        Instance.currencyGainAnim.gameObject.SetActive(false);

        if(currentNotificationType == NotificationType.FortuneWheelCurrency)
        {
            FortuneWheelView.Instance.CloseResult();
        }

        isNotificationOpened = false;
        Instance.canvas.SetActive(false);
        isClicked = false;
        Instance.canvas.SetActive(false);
    }

    /// <summary>
    /// Clears the popup state, then resets the revival flag and reloads the current scene with zero
    /// delay.
    /// </summary>
    private static void UnPauseAndTakeToGameMenu()
    {
        isNotificationOpened = false;
        Instance.canvas.SetActive(false);
        isClicked = false;

        GameManager.ResetRevivalFlag();
        Navigation.LoadScene(Navigation.GetCurrentScene(), 0f);
    }

    /// <summary>
    /// Shows 3, 2, 1 before unpausing. Each loop scales the text to 1.1, writes i, scales it to 1
    /// and then 0.9, and clears the text: 0.6s per loop, 1.8s for three loops. The lambdas capture
    /// i, so its value carries across loops.
    /// </summary>
    private static void PauseCountDown()
    {
        isPauseCoundownActive = true;

        int i = 3;

        Sequence countdownSequence = DOTween.Sequence();
        countdownSequence.Append(Instance.pauseCountDownText.transform.DOScale(1.1f, 0.2f)).SetUpdate(true)
            .AppendCallback(() =>
            {
                Instance.pauseCountDownText.text = i.ToString();

                i--;
            });

        countdownSequence.Append(Instance.pauseCountDownText.transform.DOScale(1f, 0.2f)).SetUpdate(true);
        countdownSequence.Append(Instance.pauseCountDownText.transform.DOScale(0.9f, 0.2f)).SetUpdate(true)
            .AppendCallback(() =>
            {
                Instance.pauseCountDownText.text = string.Empty;
            });

        countdownSequence.SetLoops(3);
        // Only after the last loop are the flags cleared and the game unpaused; a zero-length
        // tween snaps the text to scale 0.
        countdownSequence.OnComplete(() =>
        {
            Instance.pauseCountDownText.transform.DOScale(0f, 0f).SetUpdate(true);
            Instance.pauseCountDownText.text = string.Empty;

            isNotificationOpened = false;
            Instance.canvas.SetActive(false);
            isClicked = false;
            isPauseCoundownActive = false;

            GameManager.UnPause();
        });
    }

    /// <summary>
    /// Runs the positive action for the current popup once; later calls do nothing until the close
    /// sequence resets isClicked.
    /// </summary>
    public static void Submit()
    {
        if (!isClicked)
        {
            isClicked = true;

            switch (currentNotificationType)
            {
                case NotificationType.Rate:
                    // The rate action runs as the close callback, so it happens after the
                    // fade-out.
                    ClosePopup(false, () => { RateApp.Rate(); });
                    break;
                case NotificationType.RevivalOffer:
                    // The accept event fires now; the revival video starts only after the popup
                    // has faded out.
                    GameEvents.OnRevivalAccepted();
                    ClosePopup(false, () => { GameManager.ShowRevivalVideo(); });
                    break;
                case NotificationType.Exit:
                    GameEvents.OnApplicationExit();
                    ClosePopup();

                    // Called right after ClosePopup starts its tweens, without waiting for them.
                    AndroidNativeActivity.QuitApplication();

                    break;
                case NotificationType.Currency:
                    if (VideoCurrencyOffer.Instance != null)
                    {
                        VideoCurrencyOffer.Instance.DoCelebration();
                    }
                    ClosePopup();
                    break;
                case NotificationType.FortuneWheelCharacter:
                    FortuneWheelView.Instance.CloseResult();
                    ClosePopup();
                    break;
                case NotificationType.CrossPromotion:
                    CrossPromotionPopUp.Download();
                    ClosePopup();
                    break;
                default:
                    ClosePopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Unlike Submit, this neither checks nor sets isClicked; only RevivalOffer adds a side effect,
    /// the decline event, before closing.
    /// </summary>
    public static void Cancel()
    {
        switch (currentNotificationType)
        {
            case NotificationType.RevivalOffer:
                GameEvents.OnRevivalDeclined();
                ClosePopup();
                break;
            default:
                ClosePopup();
                break;
        }
    }

    /// <summary>
    /// Overshoots to 1.25 and then settles at 1, 0.2s each. The cross button and the open event
    /// come only after both tweens finish, and Gift popups get no cross.
    /// </summary>
    private static void ShowPopup()
    {
        Instance.parentPopUp.DOScale(1.25f, 0.2f).SetUpdate(true).OnComplete(() =>
        {
            Instance.parentPopUp.DOScale(1f, 0.2f).SetUpdate(true).OnComplete(() =>
            {
                if (currentNotificationType == NotificationType.Gift)
                    Instance.popupCross.SetActive(false);
                else
                    Instance.popupCross.SetActive(true);

                GameEvents.OnNotificationPopupOpen();
            });
        });
    }

    /// <summary>
    /// Shares the canvas with popups. The two scale tweens start together and the second is delayed
    /// 0.2s, giving a pulse to 1.3 and back to 1.
    /// </summary>
    public static void ShowProgressBar()
    {
        isProgressbarOpened = true;

        Instance.canvas.SetActive(true);

        Instance.progressBarPanel.DOFade(1f, 0.2f).SetUpdate(true);
        Instance.parentProgressBar.gameObject.SetActive(true);
        Instance.progressBarLoading.DOScale(1.3f, 0.2f).SetUpdate(true);
        Instance.progressBarLoading.DOScale(1f, 0.2f).SetDelay(0.2f).SetUpdate(true);
    }

    public static void HideProgressBar()
    {
        // Does nothing when the bar is not shown.
        if (isProgressbarOpened)
        {
            Instance.progressBarLoading.DOScale(1.3f, 0.2f).SetUpdate(true);

            Instance.progressBarLoading.DOScale(0f, 0.2f).SetDelay(0.2f).SetUpdate(true);
            Instance.progressBarPanel.DOFade(0f, 0.2f).SetDelay(0.2f).SetUpdate(true).OnComplete(() =>
            {
                Instance.parentProgressBar.SetActive(false);
                isProgressbarOpened = false;

                // The canvas stays on if a popup opened while the bar was showing.
                if (!isNotificationOpened) Instance.canvas.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Leaves a daily challenge by loading the menu, then closes with isToLoadGameMenu set. For a
    /// Pause popup, that reloads the current scene after the fade instead of counting down.
    /// </summary>
    public static void Home()
    {
        if (DailyChallengeController.Instance.isInDailyChallenge)
        {
            DailyChallengeController.Instance.isInDailyChallenge = false;
            Navigation.LoadScene(Scenes.Menu, 0f);
        }

        GameEvents.OnPauseBackButtonPressed();
        ClosePopup(true);
    }
}
