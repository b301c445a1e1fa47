/*
 * Runs the fortune wheel's daily free spin. Open and CloseResult show either the spin button or
 * the come-back message, based on the time saved in PlayerPrefs. Spin saves the time, picks a
 * slice at random and tweens the wheel onto it. When the tween ends, GivePrize stores that slice's
 * prize in the static fields and opens the notification popup. A character slice gives the next
 * item from PurchaseManager, or the slice's stars when there is none.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// This class is attached on FortuneWheelView
/// One free spin a day; the prize is shown in FortuneWheelResultPopup through Notification
/// </summary>
public class FortuneWheelView : MonoBehaviour
{
    public static FortuneWheelView Instance;

    /// <summary>
    /// The last spin's prize is kept static so that code outside this view can read it, and
    /// GivePrize sets it before the popup opens; the sprite is set only for a character prize.
    /// </summary>
    public static int currentPrizeAmount;
    public static PrizeType currentPrizeType;
    public static Sprite currentPrizeSprite;

    public Canvas fortuneWheelCanvas;
    public RectTransform wheelRect; // slice i is under the pointer when the wheel's z rotation is i * 360 / slices
    public GameObject spinButton; // referenced on SpinButton, OnClick calls Spin()
    public GameObject comeBackTomorrow; // referenced on ComeBackTomorrow Text

    [Header("Slices")]
    public PrizeType[] slicePrizeTypes;
    public int[] slicePrizeAmounts; // stars of the slice; for a CharacterPrize, given when no character is left to win

    [Header("Spin")]
    public float spinDuration = 4f;
    public int spinRounds = 5;

    public bool isOpen;
    public bool isFortuneWheelRotating;

    private const int SECONDS_FOR_FREE_SPIN = 86400; // 1 day
    private const string KEY_LAST_FREE_SPIN_DATETIME = "KEY_LAST_FREE_SPIN_DATETIME";

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void Open()
    {
        isOpen = true;
        fortuneWheelCanvas.gameObject.SetActive(true);
        ShowSpinState();
    }

    public void Close()
    {
        fortuneWheelCanvas.gameObject.SetActive(false);
        isOpen = false;
    }

    /// <summary>
    /// Called when the result popup is closed
    /// </summary>
    public void CloseResult()
    {
        ShowSpinState();
    }

    private void ShowSpinState()
    {
        bool isFreeSpinAvailable = IsFreeSpinAvailable();
        spinButton.SetActive(isFreeSpinAvailable);
        comeBackTomorrow.SetActive(!isFreeSpinAvailable);
    }

    public void Spin()
    {
        isFortuneWheelRotating = true;
        spinButton.SetActive(false);
        // The time is saved before the wheel turns, so the day's spin is used up even if the view
        // closes mid-spin.
        SaveLastFreeSpinDateTime();
        GameEvents.OnFortuneWheelSpin();

        int sliceIndex = UnityEngine.Random.Range(0, slicePrizeTypes.Length);
        float sliceAngle = 360f / slicePrizeTypes.Length;

        // For example, 8 slices give 45 degrees each, so slice 3 with 5 rounds targets 1800 + 135
        // = 1935 degrees, and FastBeyond360 turns the full rounds instead of taking the shortest
        // way.
        wheelRect.DOLocalRotate(new Vector3(0f, 0f, 360f * spinRounds + sliceIndex * sliceAngle), spinDuration, RotateMode.FastBeyond360)
            .SetEase(Ease.OutQuart)
            .OnComplete(() =>
            {
                isFortuneWheelRotating = false;
                GivePrize(sliceIndex);
            });
    }

    private void GivePrize(int sliceIndex)
    {
        currentPrizeType = slicePrizeTypes[sliceIndex];
        currentPrizeAmount = slicePrizeAmounts[sliceIndex];

        string h1Text = Localize.GetTextValue(Localize.GetMemberName(() => Messages.congratulation));
        string youWon = Localize.GetTextValue(Localize.GetMemberName(() => Messages.you_won));

        // When ItemToShow returns null, the slice falls through to its star amount as a currency
        // prize.
        if (currentPrizeType == PrizeType.CharacterPrize)
        {
            ItemInfo itemInfo = PurchaseManager.ItemToShow();

            if (itemInfo != null)
            {
                currentPrizeSprite = itemInfo.itemSprite;
                PurchaseManager.GiveNextItem(itemInfo);

                string contentText = youWon + " " + Localize.GetTextValue(Localize.GetMemberName(() => Messages.character));
                Notification.OpenPopUp(h1Text, contentText, NotificationType.FortuneWheelCharacter);
                return;
            }

            currentPrizeType = PrizeType.CurrencyPrize; // every character is already won
        }

        // Notification gives the stars when the popup closes
        string currencyText = youWon + " " + currentPrizeAmount + " " + Localize.GetTextValue(Localize.GetMemberName(() => Messages.stars));
        Notification.OpenPopUp(h1Text, currencyText, NotificationType.FortuneWheelCurrency);
    }

    private bool IsFreeSpinAvailable()
    {
        if (!PlayerPrefs.HasKey(KEY_LAST_FREE_SPIN_DATETIME))
            return true;

        // DateTime.Now is local time, so a spin at 20:00 unlocks the next one at 20:00 the
        // following day.
        if ((DateTime.Now - GetLastFreeSpinDateTime()).TotalSeconds >= SECONDS_FOR_FREE_SPIN)
            return true;

        return false;
    }

    private void SaveLastFreeSpinDateTime()
    {
        PlayerPrefs.SetString(KEY_LAST_FREE_SPIN_DATETIME, DateTime.Now.ToBinary().ToString());
    }

    private DateTime GetLastFreeSpinDateTime()
    {
        // This reads back the long that ToBinary wrote in SaveLastFreeSpinDateTime.
        long binaryDateTime = Convert.ToInt64(PlayerPrefs.GetString(KEY_LAST_FREE_SPIN_DATETIME));
        return DateTime.FromBinary(binaryDateTime);
    }
}
