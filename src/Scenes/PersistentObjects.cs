// The objects that live for the whole run: built once, at the first load of the menu, and kept through every scene
// load with DontDestroyOnLoad (Navigation with its loading panel, Notification with all its popups,
// DailyChallengeController, the ads, analytics and the services the scripts reach from any scene). Localize and
// SoundManager, kept through the game scenes too, are built again at every load of the menu.
using KochavaAnalytics;
using UnityEngine;
using UnityEngine.UI;

public static class PersistentObjects
{
    /// <summary>
    /// Root is static, so it survives scene loads; Unity's == treats a destroyed object as null, so
    /// Root != null holds only while the kept object still exists.
    /// </summary>
    public static GameObject Root;
    /// <summary>
    /// Holds Localize and SoundManager and is replaced on each Build.
    /// </summary>
    static GameObject savedChoices;

    public static void Build()
    {
        // they read the saved language, sound and music when they wake, so the menu's reload after Reset game data
        // shows what is saved then
        Object.DestroyImmediate(savedChoices);
        savedChoices = SceneKit.Object("SavedChoices");
        // DontDestroyOnLoad keeps the new holder through the game scenes until the next Build
        // destroys it.
        Object.DontDestroyOnLoad(savedChoices);
        // Localize and SoundManager are children of savedChoices, so destroying the holder on the
        // next Build removes both.
        SceneKit.Add<Localize>("Localize", savedChoices.transform);
        BuildSoundManager(savedChoices.transform);

        // Everything after this check runs only while Root is unset, so a later menu load leaves
        // the navigation, popups, ads and services as they are.
        if (Root != null)
            return;

        Root = SceneKit.Object("PersistentObjects");
        Object.DontDestroyOnLoad(Root);
        Transform root = Root.transform;

        BuildNavigation(root);
        BuildNotification(root);
        // Everything added under Root shares its single DontDestroyOnLoad, because Unity keeps a
        // kept object's children with it.
        BuildDailyChallengeController(root);
        BuildAdManager(root);
        SceneKit.Add<AnalyticsService>("AnalyticsService", root);
        SceneKit.Add<IAPStoreEvents>("IAPStoreEvents", root); // starts the store (Soomla) with the game's catalogue, once
        SceneKit.Add<Timer>("Timer", root);
        SceneKit.Add<AchievementService>("AchievementService", root);
        SceneKit.Add<SocialService>("SocialService", root);
        SceneKit.Add<AndroidNativeActivity>("AndroidNativeActivity", root);
        SceneKit.Add<Permission>("Permission", root);
        SceneKit.Add<ShareService>("ShareService", root);
        SceneKit.Add<RateApp>("RateApp", root);

        var crossPromotionPopUp = SceneKit.Add<CrossPromotionPopUp>("CrossPromotionPopUp", root);
        // Identifier and Android store page of the promoted app.
        crossPromotionPopUp.bundleID = "com.ralvetro.hoppopdrop";
        crossPromotionPopUp.androidDownloadLink = "https://play.google.com/store/apps/details?id=com.ralvetro.hoppopdrop";
        PromotionObjects.Build(root); // CrossPromotion with its interstitial and more-games panel; the news popup's play buttons
    }

    /// <summary>
    /// Adds a looping music source and three other sources. Then, through reflection, it gives
    /// every instance AudioClip field, public or private, a one-sample, one-channel, 44100 Hz clip
    /// named after the field. Static fields and fields of other types, such as clip arrays, are
    /// left untouched.
    /// </summary>
    static void BuildSoundManager(Transform root)
    {
        var soundManager = SceneKit.Add<SoundManager>("SoundManager", root);
        soundManager.musicSource = SceneKit.Add<AudioSource>("MusicSource", soundManager.transform);
        // Only the music source loops; the effect, suspense and spring sources keep the
        // AudioSource defaults.
        soundManager.musicSource.loop = true;
        soundManager.fxSource = SceneKit.Add<AudioSource>("FxSource", soundManager.transform);
        soundManager.suspenseMusicSource = SceneKit.Add<AudioSource>("SuspenseMusicSource", soundManager.transform);
        soundManager.springSquueezeSource = SceneKit.Add<AudioSource>("SpringSqueezeSource", soundManager.transform);

        // every clip slot holds its blank clip
        foreach (System.Reflection.FieldInfo field in typeof(SoundManager).GetFields(System.Reflection.BindingFlags.Instance
                     | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(soundManager, AudioClip.Create(field.Name, 1, 1, 44100, false));

        soundManager.fxOnSprite = SceneKit.Sprite("sound_on");
        soundManager.fxOffSprite = SceneKit.Sprite("sound_off");
        soundManager.musicOnSprite = SceneKit.Sprite("music_on");
        soundManager.musicOffSprite = SceneKit.Sprite("music_off");
        // For both effects and music, active states use white and inactive ones gray.
        soundManager.fxActiveColor = soundManager.musicActiveColor = Color.white;
        soundManager.fxDeactiveColor = soundManager.musicDeactiveColor = Color.gray;
    }

    static void BuildNavigation(Transform root)
    {
        var navigation = SceneKit.Add<Navigation>("Navigation", root);
        Canvas canvas = SceneKit.Canvas("LoadingCanvas", 1000, navigation.transform);
        // A full-screen panel, sized from Screen.width and Screen.height at build time, with alpha
        // 0 so it starts invisible.
        Image loadingPanel = SceneKit.Image(canvas.transform, "LoadingPanel", 0, 0, Screen.width, Screen.height);
        loadingPanel.color = new Color(0, 0, 0, 0);
        // loadingPanel is given by name as a string, so the compiler will not catch a rename of
        // that field in Navigation.
        SceneKit.SetField(navigation, "loadingPanel", loadingPanel);
    }

    static void BuildDailyChallengeController(Transform root)
    {
        var controller = SceneKit.Add<DailyChallengeController>("DailyChallengeController", root);
        // The reward is the controller's own DAILY_CHALLENGE_SUCCESS_CURRENCY constant.
        controller.rewardedCurrency = DailyChallengeController.DAILY_CHALLENGE_SUCCESS_CURRENCY;
        // Four challenges, one for each game mode, each naming a level type and a level number.
        controller.dailyChallenges = new[]
        {
            Challenge("COMPLETE LEVEL 1", GameMode.LineVsBall, LevelType.Medium, 1),
            Challenge("COMPLETE LEVEL 3", GameMode.DunkBall, LevelType.Easy, 3),
            Challenge("COMPLETE LEVEL 4", GameMode.Degree360, LevelType.Easy, 4),
            Challenge("COMPLETE LEVEL 1", GameMode.DipDop, LevelType.Hard, 1),
        };
        // currentChallenge starts with an empty LevelInfo, so its info is not null before a
        // challenge is assigned.
        controller.currentChallenge = new DailyChallengeProperty { info = new LevelInfo() };
    }

    /// <summary>
    /// Packs a name, mode, level type and level number into one DailyChallengeProperty.
    /// </summary>
    static DailyChallengeProperty Challenge(string challengeName, GameMode mode, LevelType levelType, int levelNumber) =>
        new DailyChallengeProperty { challengeName = challengeName, mode = mode, info = new LevelInfo { levelType = levelType, levelNumber = levelNumber } };

    static void BuildAdManager(Transform root)
    {
        var adManager = SceneKit.Add<AdManager>("AdManager", root);
        // The three ad components are children of the AdManager object and are referenced from its
        // fields.
        adManager.appLovinAds = SceneKit.Add<AppLovinAds>("AppLovinAds", adManager.transform);
        adManager.unityAds = SceneKit.Add<UnityAds>("UnityAds", adManager.transform);
        adManager.admobAd = SceneKit.Add<AdmobAd>("AdmobAd", adManager.transform);
    }

    // Notification: its canvas, the panel, every popup it switches (inactive until opened), the close cross,
    // the pause countdown, the stars that fly to the balance and the progress bar.
    static void BuildNotification(Transform root)
    {
        var notification = SceneKit.Add<Notification>("Notification", root);
        Canvas canvas = SceneKit.Canvas("NotificationCanvas", 100, notification.transform);
        Transform c = canvas.transform;
        notification.canvas = canvas.gameObject;
        // A full-screen, fully transparent panel behind the popups.
        notification.notificationPanel = SceneKit.Image(c, "NotificationPanel", 0, 0, Screen.width, Screen.height);
        notification.notificationPanel.color = new Color(0, 0, 0, 0);
        // Every popup is a 900 × 1200 rect centred in this 900 × 1200 parent, so they all occupy
        // the same place.
        notification.parentPopUp = SceneKit.Rect("ParentPopUp", c, 0, 0, 900, 1200);
        Transform p = notification.parentPopUp;

        notification.successPopup = Popup<SuccessPopup>(p, "SuccessPopup");
        // Paired buttons sit at x -200 and 200 and single buttons at 0, all at y -350 unless
        // another y is given.
        PopupButton(notification.successPopup.transform, "SuccessOkButton", "ok", NotificationButtonType.Positive, 0);

        notification.errorPopup = Popup<ErrorPopup>(p, "ErrorPopup");
        PopupButton(notification.errorPopup.transform, "ErrorOkButton", "ok", NotificationButtonType.Positive, 0);

        notification.rubyGiftPopup = Popup<CurrencyPopup>(p, "CurrencyPopup");
        notification.rubyGiftPopup.bgGlowTransform = SceneKit.Image(notification.rubyGiftPopup.transform, "Glow", 0, 0, 600, 600).transform;
        // The glow and result particle here use the same layout as the fortune wheel result
        // popup's.
        notification.rubyGiftPopup.resultParticle = SceneKit.Object("ResultParticle", notification.rubyGiftPopup.transform);
        PopupButton(notification.rubyGiftPopup.transform, "CurrencyCollectButton", "collect", NotificationButtonType.Positive, 0);

        notification.revivalPopup = Popup<RevivalPopup>(p, "RevivalPopup");
        notification.revivalPopup.full = SceneKit.Image(notification.revivalPopup.transform, "RevivalTimer", 0, 100, 300, 300);
        // A Filled image lets the revival timer show a partial fill; the count text sits over it
        // at the same spot.
        notification.revivalPopup.full.type = Image.Type.Filled;
        notification.revivalPopup.text = SceneKit.Text(notification.revivalPopup.transform, "RevivalCount", "", 0, 100);
        PopupButton(notification.revivalPopup.transform, "RevivalYesButton", "resume", NotificationButtonType.Positive, -200);
        PopupButton(notification.revivalPopup.transform, "RevivalNoButton", "no_thanks", NotificationButtonType.Negetive, 200);

        notification.exitPopup = Popup<ExitPopup>(p, "ExitPopup");
        PopupButton(notification.exitPopup.transform, "ExitYesButton", "yes", NotificationButtonType.Positive, -200);
        PopupButton(notification.exitPopup.transform, "ExitNoButton", "no", NotificationButtonType.Negetive, 200);

        notification.pausePopup = Popup<PausePopup>(p, "PausePopup");
        PopupButton(notification.pausePopup.transform, "PauseResumeButton", "resume", NotificationButtonType.Positive, -200);
        PopupButton(notification.pausePopup.transform, "PauseHomeButton", "home", NotificationButtonType.Home, 200);
        // The second row, at y -450, holds the sound, music and vibration toggles at x -300, 0 and
        // 300.
        PopupButton(notification.pausePopup.transform, "PauseSoundButton", "sound", NotificationButtonType.Sound, -300, -450);
        PopupButton(notification.pausePopup.transform, "PauseMusicButton", "music", NotificationButtonType.Music, 0, -450);
        PopupButton(notification.pausePopup.transform, "PauseVibrationButton", "vibration", NotificationButtonType.Vibration, 300, -450);

        notification.ratePopup = Popup<RatePopup>(p, "RatePopup");
        RatePopup ratePopup = notification.ratePopup;
        ratePopup.rateImages = new Image[5];
        for (int i = 0; i < ratePopup.rateImages.Length; i++)
        {
            // A fresh local is needed on each pass: a lambda capturing i would see the loop
            // variable's final value, 5, for every star.
            int stars = i + 1;
            // Five 140 × 140 stars at x -320, -160, 0, 160 and 320; clicking star n calls
            // RateImage(n).
            Button star = SceneKit.Button(ratePopup.transform, "RateStar" + stars, null, -320 + 160 * i, 50, () => ratePopup.RateImage(stars), 140, 140);
            ratePopup.rateImages[i] = star.GetComponent<Image>();
        }
        // The Rate and Later buttons are also stored on the popup as plain Buttons.
        ratePopup.yesButton = PopupButton(ratePopup.transform, "RateYesButton", "rate", NotificationButtonType.Positive, -200).button;
        ratePopup.noButton = PopupButton(ratePopup.transform, "RateNoButton", "later", NotificationButtonType.Negetive, 200).button;

        notification.newsPopup = Popup<NewsPopup>(p, "NewsPopup");
        PopupButton(notification.newsPopup.transform, "NewsOkButton", "ok", NotificationButtonType.Positive, 0);

        notification.giftPopup = Popup<GiftPopup>(p, "GiftPopup");
        BuildGiftBoxes(notification.giftPopup);
        PopupButton(notification.giftPopup.transform, "GiftCollectButton", "collect", NotificationButtonType.Positive, 0, -500);

        notification.storeSpecialCharacterPopUp = Popup<StoreSpecialCharacterPopUp>(p, "StoreSpecialCharacterPopUp");
        notification.storeSpecialCharacterPopUp.image = SceneKit.Image(notification.storeSpecialCharacterPopUp.transform, "Character", 0, 100, 300, 300);
        PopupButton(notification.storeSpecialCharacterPopUp.transform, "SpecialCharacterOkButton", "ok", NotificationButtonType.Positive, 0);

        notification.fortuneWheelResultPopup = Popup<FortuneWheelResultPopup>(p, "FortuneWheelResultPopup");
        FortuneWheelResultPopup wheelResult = notification.fortuneWheelResultPopup;
        wheelResult.bgGlowTransform = SceneKit.Image(wheelResult.transform, "Glow", 0, 0, 600, 600).transform;
        wheelResult.resultParticle = SceneKit.Object("ResultParticle", wheelResult.transform);
        // The currency and character prize holders overlap at (0, 100).
        wheelResult.currencyPrizeHolder = SceneKit.Image(wheelResult.transform, "CurrencyPrize", 0, 100, 300, 300).gameObject;
        wheelResult.characterPrizeHolder = SceneKit.Rect("CharacterPrize", wheelResult.transform, 0, 100, 300, 300).gameObject;
        wheelResult.resultCharacterImage = SceneKit.Image(wheelResult.characterPrizeHolder.transform, "Character", 0, 0, 300, 300);
        PopupButton(wheelResult.transform, "FortuneWheelCollectButton", "collect", NotificationButtonType.Positive, 0);

        notification.crossPromotionNotificationPopUp = Popup<CrossPromotionNotificationPopUp>(p, "CrossPromotionNotificationPopUp");
        notification.crossPromotionNotificationPopUp.icon = SceneKit.Image(notification.crossPromotionNotificationPopUp.transform, "Icon", 0, 100, 300, 300);
        PopupButton(notification.crossPromotionNotificationPopUp.transform, "CrossPromotionDownloadButton", "download", NotificationButtonType.Positive, -200);
        PopupButton(notification.crossPromotionNotificationPopUp.transform, "CrossPromotionLaterButton", "later", NotificationButtonType.Negetive, 200);

        // A null key makes an unlabelled 100 × 100 button; at (380, 530), it sits at the top right
        // of the 900 × 1200 parent and starts inactive.
        NotificationButton cross = PopupButton(p, "PopupCloseButton", null, NotificationButtonType.Negetive, 380, 530);
        notification.popupCross = cross.gameObject;
        notification.popupCross.SetActive(false);

        // The countdown text sits on the canvas itself, outside parentPopUp.
        notification.pauseCountDownText = SceneKit.Text(c, "PauseCountDown", "", 0, 0, 300, 300);

        BuildCurrencyGainAnim(notification, c);

        // The progress bar is another transparent full-screen panel, with a 300 × 300 holder
        // around a 200 × 200 loading image.
        notification.progressBarPanel = SceneKit.Image(c, "ProgressBarPanel", 0, 0, Screen.width, Screen.height);
        notification.progressBarPanel.color = new Color(0, 0, 0, 0);
        notification.parentProgressBar = SceneKit.Rect("ProgressBar", c, 0, 0, 300, 300).gameObject;
        notification.progressBarLoading = (RectTransform)SceneKit.Image(notification.parentProgressBar.transform, "Loading", 0, 0, 200, 200).transform;
    }

    // A popup with its title and description, inactive as the popups are authored.
    static T Popup<T>(Transform parent, string name) where T : Component
    {
        // Each popup type is expected to have titleText and descriptionText fields, which SetField
        // fills by name: the title at y 450 and the description at y 300.
        var popup = SceneKit.Rect(name, parent, 0, 0, 900, 1200).gameObject.AddComponent<T>();
        SceneKit.SetField(popup, "titleText", SceneKit.Text(popup.transform, "Title", "", 0, 450, 800, 120));
        SceneKit.SetField(popup, "descriptionText", SceneKit.Text(popup.transform, "Description", "", 0, 300, 800, 200));
        popup.gameObject.SetActive(false);
        return popup;
    }

    static NotificationButton PopupButton(Transform parent, string name, string key, NotificationButtonType type, float x, float y = -350)
    {
        // Labelled buttons are 260 × 140 and get an empty text that Localized then binds to the
        // key; a null key gives a 100 × 100 button and passes null as its text.
        Button button = SceneKit.Button(parent, name, key == null ? null : "", x, y, null, key == null ? 100 : 260, key == null ? 100 : 140);
        if (key != null)
            Localized(button.GetComponentInChildren<Text>(true), key);
        var notificationButton = button.gameObject.AddComponent<NotificationButton>();
        notificationButton.button = button;
        notificationButton.buttonType = type;
        return notificationButton;
    }

    // A text that UILocalization fills with the current language's value of key.
    public static Text Localized(Text text, string key)
    {
        // Sets UILocalization to TextFieldName mode with the key as textToLocalize; the same Text
        // is returned so calls can be chained.
        var localization = text.gameObject.AddComponent<UILocalization>();
        localization.localizationType = LocalizationType.TextFieldName;
        localization.textToLocalize = key;
        return text;
    }

    static void BuildGiftBoxes(GiftPopup giftPopup)
    {
        // Seven boxes, one per day, with GiftType values 1 to 7.
        giftPopup.giftBoxs = new GiftBox[7];
        for (int i = 0; i < giftPopup.giftBoxs.Length; i++)
        {
            // Four boxes per row, 200 apart: days 1–4 at x -300, -100, 100 and 300 with y 100, and
            // days 5–7 at x -300, -100 and 100 with y -150.
            RectTransform rect = SceneKit.Rect("GiftBoxD" + (i + 1), giftPopup.transform, -300 + 200 * (i % 4), 100 - 250 * (i / 4), 180, 230);
            var giftBox = rect.gameObject.AddComponent<GiftBox>();
            giftBox.giftType = (GiftType)(i + 1);
            giftBox.giftTransform = rect;
            giftBox.giftBoxBgImage = SceneKit.Image(rect, "Background", 0, 0, 180, 230);
            giftBox.giftBoxStarIcon = SceneKit.Image(rect, "Star", 0, 20, 80, 80);
            giftBox.giftBoxStarText = SceneKit.Text(rect, "Stars", "", 0, -50, 180, 60);
            giftBox.giftBoxDayText = SceneKit.Text(rect, "Day", "", 0, 90, 180, 60);
            giftBox.giftDoneImage = SceneKit.Image(rect, "Done", 0, 0, 100, 100);
            giftBox.giftDoneImage.gameObject.SetActive(false);
            giftPopup.giftBoxs[i] = giftBox;
        }
        // Past days show gray, today yellow and future days white; past stars are gray.
        giftPopup.bgImagePreviousColor = Color.gray;
        giftPopup.bgImageCurrentColor = Color.yellow;
        giftPopup.bgImageFutureColor = Color.white;
        giftPopup.starPreviousColor = Color.gray;
        giftPopup.starActiveSprite = SceneKit.Sprite("star_active");
        giftPopup.starDeactiveSprite = SceneKit.Sprite("star_deactive");
    }

    // The stars that fly from the popup to the balance at the top when a reward is collected.
    static void BuildCurrencyGainAnim(Notification notification, Transform canvas)
    {
        // Sized from Screen.width and Screen.height at build time, like the other full-screen
        // panels.
        var anim = SceneKit.Rect("CurrencyGainAnim", canvas, 0, 0, Screen.width, Screen.height).gameObject.AddComponent<CurrencyGainAnim>();
        anim.currencyAnimPanel = SceneKit.Image(anim.transform, "Panel", 0, 0, Screen.width, Screen.height);
        anim.targetTransform = SceneKit.Rect("StarTarget", anim.transform, 350, 850, 80, 80);
        anim.starTransforms = new RectTransform[5];
        anim.initialPositions = new Vector3[5];
        for (int i = 0; i < anim.starTransforms.Length; i++)
        {
            // Five 80 × 80 stars in a row, 100 apart, from x -200 to 200.
            anim.starTransforms[i] = (RectTransform)SceneKit.Image(anim.transform, "Star" + (i + 1), -200 + 100 * i, 0, 80, 80).transform;
            // Each star's world position is recorded right after placement, at build time.
            anim.initialPositions[i] = anim.starTransforms[i].position;
        }
        anim.animDuration = 0.4f;
        anim.callInterval = 0.1f;
        notification.currencyGainAnim = anim;
    }
}
