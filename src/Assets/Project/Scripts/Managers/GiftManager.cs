using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The daily gift: a 7-day calendar of currency gifts, one gift a day.
/// The gift of the next day is ready one day after the last one was collected; after Day7 it starts again from Day1.
/// </summary>
public class GiftManager
{
    private const int SECONDS_FOR_DAILY_GIFT = 86400; // 1 day
    private const string KEY_LAST_GIFT_DATETIME = "KEY_LAST_GIFT_DATETIME";
    private const string KEY_LAST_GIFT_DAY = "KEY_LAST_GIFT_DAY";

    // Stars given on each day, by (int)GiftType. Index 0 (None) gives nothing.
    public static int[] CURRENCY_GIFT_AMOUNTS = new int[] { 0, 10, 20, 30, 40, 50, 75, 100 };

    public static GiftType giftType = GiftType.None; // the gift ready to collect, None while waiting
    public static string giftCountDownTime = string.Empty; // time left to the next gift, shown while waiting

    private static bool isGiftOffered;
    private static bool isGiftInPopup;

    static GiftManager()
    {
        GameEvents.OnNotificationPopupClose += OnNotificationPopupClose;
    }

    /// <summary>
    /// Called by the gift popup when it opens: the amount it gives when it closes
    /// </summary>
    public static int GetGiftAmount()
    {
        isGiftInPopup = giftType != GiftType.None;
        return CURRENCY_GIFT_AMOUNTS[(int)giftType];
    }

    /// <summary>
    /// Checks the gift every second while the gift button is shown
    /// </summary>
    public static IEnumerator CheckGift()
    {
        while (true)
        {
            UpdateGift();
            yield return PV.W_1;
        }
    }

    private static void UpdateGift()
    {
        if (!PlayerPrefs.HasKey(KEY_LAST_GIFT_DATETIME))
        {
            ActiveGift(GiftType.Day1);
            return;
        }

        DateTime lastGiftDateTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(KEY_LAST_GIFT_DATETIME)));
        TimeSpan timeLeft = lastGiftDateTime.AddSeconds(SECONDS_FOR_DAILY_GIFT) - DateTime.Now;

        if (timeLeft.TotalSeconds <= 0)
        {
            int lastGiftDay = PlayerPrefs.GetInt(KEY_LAST_GIFT_DAY);
            ActiveGift((GiftType)(lastGiftDay % (int)GiftType.Day7 + 1));
        }
        else
        {
            giftType = GiftType.None;
            giftCountDownTime = string.Format("{0:00}:{1:00}:{2:00}", (int)timeLeft.TotalHours, timeLeft.Minutes, timeLeft.Seconds);
            GameEvents.OnInactiveGift();
        }
    }

    private static void ActiveGift(GiftType gift)
    {
        giftType = gift;
        GameEvents.OnActiveGift();

        if (!isGiftOffered)
        {
            isGiftOffered = true;
            GameEvents.OnFreeGiftOffered();
        }
    }

    private static void OnNotificationPopupClose()
    {
        if (!isGiftInPopup)
            return;

        // the gift popup closed: its stars are being given
        isGiftInPopup = false;
        isGiftOffered = false;

        PlayerPrefs.SetString(KEY_LAST_GIFT_DATETIME, DateTime.Now.ToBinary().ToString());
        PlayerPrefs.SetInt(KEY_LAST_GIFT_DAY, (int)giftType);
        GameEvents.OnFreeGiftRedeemed();

        UpdateGift();
    }
}
