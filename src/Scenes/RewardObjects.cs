// The rewards and offers in code: on the menu's home the free-stars video offer, the daily gift button (its calendar
// popup is with Notification), and the buttons of the fortune wheel, the daily challenge and the rate; the fortune
// wheel and daily challenge views (closed); on the game over of an endless run, the button that offers the revival.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class RewardObjects
{
    public static void Build(MainMenuViewManager manager, Buttons buttons)
    {
        // LevelFailCounter counts the fails from its static constructor: start it before the first game over
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LevelFailCounter).TypeHandle);

        Transform h = manager.homeCanvas.transform;

        var offer = SceneKit.Rect("VideoCurrencyOffer", h, 0, 850, 240, 140).gameObject.AddComponent<VideoCurrencyOffer>();
        offer.watchAdButton = Button(offer.transform, "WatchVideoButton", "free", 0, 0, offer.ShowVideoForRuby).gameObject;
        offer.successButton = Button(offer.transform, "VideoSuccessButton", "success", 0, 0, null).gameObject;

        Button gift = Button(h, "DailyGiftButton", null, -390, 690, null);
        var giftButton = gift.gameObject.AddComponent<GiftButton>();
        giftButton.button = gift;
        giftButton.activeState = PersistentObjects.Localized(SceneKit.Text(gift.transform, "GiftReady", "", 0, 0, 240, 140), "daily_gift").gameObject;
        giftButton.inactiveState = SceneKit.Rect("GiftWait", gift.transform, 0, 0, 240, 140).gameObject;
        giftButton.countDownText = SceneKit.Text(giftButton.inactiveState.transform, "GiftCountDown", "", 0, 0, 240, 140);

        Button(h, "FortuneWheelButton", "wheel", -130, 690, manager.OpenFortuneWheel);
        Button(h, "DailyChallengeButton", "challenge", 130, 690, manager.OpenDailyChallenge);
        Button(h, "RateButton", "rate", 390, 690, buttons.Rate);

        manager.fortuneWheelView = BuildFortuneWheelView(manager);
        manager.dailyChallengeView = BuildDailyChallengeView(manager);
    }

    // One free spin a day; the wheel's slices, in order from the pointer: stars, or a character (stars when all are won).
    static FortuneWheelView BuildFortuneWheelView(MainMenuViewManager manager)
    {
        var view = SceneKit.Add<FortuneWheelView>("FortuneWheelView");
        view.fortuneWheelCanvas = SceneKit.Canvas("FortuneWheelCanvas", 10, view.transform);
        Transform w = view.fortuneWheelCanvas.transform;
        SceneKit.Image(w, "FortuneWheelBackground", 0, 0, Screen.width, Screen.height);
        PersistentObjects.Localized(SceneKit.Text(w, "FortuneWheelTitle", "", 0, 750), "wheel");
        view.wheelRect = (RectTransform)SceneKit.Image(w, "Wheel", 0, 150, 700, 700).transform;
        view.slicePrizeTypes = new[] { PrizeType.CurrencyPrize, PrizeType.CurrencyPrize, PrizeType.CharacterPrize,
            PrizeType.CurrencyPrize, PrizeType.CurrencyPrize, PrizeType.CharacterPrize };
        view.slicePrizeAmounts = new[] { 10, 25, 50, 50, 100, 100 };
        view.spinButton = Button(w, "SpinButton", "free_spin", 0, -400, view.Spin).gameObject;
        view.comeBackTomorrow = PersistentObjects.Localized(SceneKit.Text(w, "ComeBackTomorrow", "", 0, -400), "comeback_tomorrow").gameObject;
        Button(w, "FortuneWheelBackButton", "back", 0, -750, manager.BackToHome);
        view.fortuneWheelCanvas.gameObject.SetActive(false);
        return view;
    }

    static DailyChallengeView BuildDailyChallengeView(MainMenuViewManager manager)
    {
        var view = SceneKit.Add<DailyChallengeView>("DailyChallengeView");
        view.dailyChallengeCanvas = SceneKit.Canvas("DailyChallengeCanvas", 10, view.transform);
        Transform d = view.dailyChallengeCanvas.transform;
        SceneKit.Image(d, "DailyChallengeBackground", 0, 0, Screen.width, Screen.height);
        PersistentObjects.Localized(SceneKit.Text(d, "DailyChallengeTitle", "", 0, 750), "challenge");
        view.nameHolder = SceneKit.Rect("NameHolder", d, 0, 300, 800, 120).gameObject;
        view.challengeName = SceneKit.Text(view.nameHolder.transform, "ChallengeName", "", 0, 0, 800, 120);
        view.incentiveText = SceneKit.Text(d, "Incentive", "", 0, 100, 800, 120);
        view.comeBackTomorrow = PersistentObjects.Localized(SceneKit.Text(d, "ComeBackTomorrow", "", 0, -300), "comeback_tomorrow");
        view.playChallenge = Button(d, "PlayChallengeButton", null, 0, -300, view.PlayChallenge).gameObject;
        Button(d, "DailyChallengeBackButton", "back", 0, -750, manager.BackToHome);
        view.dailyChallengeCanvas.gameObject.SetActive(false);
        return view;
    }

    // The game over's restart of an endless run carries the offer of a second chance (Buttons.ShowRevivalPopUp).
    public static void RevivalButton(Transform restart)
    {
        Button revival = Button(restart, "RevivalButton", "second_chance", 0, 175, null);
        revival.onClick.AddListener(revival.gameObject.AddComponent<Buttons>().ShowRevivalPopUp);
    }

    static Button Button(Transform parent, string name, string key, float x, float y, UnityAction onClick)
    {
        Button button = SceneKit.Button(parent, name, key == null ? null : "", x, y, onClick, 240, 140);
        if (key != null)
            PersistentObjects.Localized(button.GetComponentInChildren<Text>(true), key);
        return button;
    }
}
