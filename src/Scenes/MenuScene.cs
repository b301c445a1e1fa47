// Scene 0 (Scenes.Menu) in code: what the Unity scene file would hold.
// The home (the game modes, the star balance, the settings, like, leaderboard and achievements buttons), the
// settings and language views over it, the store (StoreObjects.cs), and the rewards and offers with the daily challenge
// and fortune wheel views (RewardObjects.cs).
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    /// <summary>
    /// The order matters: the persistent objects come first, and the home canvas must exist before
    /// the store button and RewardObjects.Build, which put their buttons on manager.homeCanvas. The
    /// lambdas that open the settings and language views read manager.settingsView and
    /// manager.languageView only when clicked, so those fields can be assigned after the buttons
    /// that use them are made.
    /// </summary>
    public static void Build()
    {
        PersistentObjects.Build(); // they outlive every later load of the menu (built once; Localize and SoundManager at each load)

        SceneKit.EventSystem();
        SceneKit.Camera();

        var manager = SceneKit.Add<MainMenuViewManager>("MainMenuViewManager");
        // One Buttons instance sits on the manager's object and is passed to every builder, so the
        // home, settings, store and reward buttons all call handlers on that same component.
        var buttons = manager.gameObject.AddComponent<Buttons>();

        manager.homeCanvas = BuildHome(manager, buttons);
        manager.settingsView = BuildSettings(manager, buttons);
        manager.languageView = BuildLanguageView();

        // the store (StoreObjects.cs), closed; its button on the home carries the sign that a special character can be unlocked
        manager.storeView = StoreObjects.BuildStoreView(manager, buttons);
        // The StoreButton is placed at (-350, 850), mirroring StarBalance at (350, 850) across the
        // top of the home canvas.
        Button storeButton = MenuButton(manager.homeCanvas.transform, "StoreButton", "store", -350, 850, manager.OpenStore);
        // At (130, 50) inside the 240 x 140 button, the sign lands past the right edge (half-width
        // 120) near the top (half-height 70). Sign returns it inactive.
        manager.storeView.warningSign = StoreObjects.Sign(storeButton.transform, 130, 50);

        // the rewards and offers (RewardObjects.cs): the video offer, the daily gift, the fortune wheel and daily challenge
        // views (closed) with their buttons, the rate button
        RewardObjects.Build(manager, buttons);
    }

    static Canvas BuildHome(MainMenuViewManager manager, Buttons buttons)
    {
        Canvas home = SceneKit.Canvas("HomeCanvas");
        Transform h = home.transform;

        var currencyInfo = SceneKit.Rect("StarBalance", h, 350, 850, 300, 100).gameObject.AddComponent<MenuCurrencyInfo>();
        currencyInfo.rectTransform = (RectTransform)currencyInfo.transform;
        currencyInfo.currencyImage = SceneKit.Image(currencyInfo.transform, "StarIcon", -100, 0, 80, 80);
        currencyInfo.count = SceneKit.Text(currencyInfo.transform, "StarCount", "", 60, 0, 200, 100);
        currencyInfo.currencySprite = SceneKit.Sprite("star");

        // the modes, in a scroll view whose content lays them out one under the other
        var gameModeView = SceneKit.Rect("GameModeView", h, 0, 100, 900, 1300).gameObject.AddComponent<GameModeView>();
        // The scroll view and its content have the same 900 x 1300 size as GameModeView, so the
        // four 220-high buttons fit without scrolling.
        gameModeView.myScrollRect = SceneKit.Rect("Scroll View", gameModeView.transform, 0, 0, 900, 1300).gameObject.AddComponent<ScrollRect>();
        RectTransform content = SceneKit.Rect("Content", gameModeView.myScrollRect.transform, 0, 0, 900, 1300);
        // Each button is 220 high and the spacing is 40, so the layout puts one button every 260
        // units.
        content.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 40;
        gameModeView.myScrollRect.content = content;
        gameModeView.scrollTime = 0.3f;

        // The index sets each button's position from top to bottom, and the out parameter hands
        // its RectTransform to GameModeView.
        gameModeView.selectedLineVsBall = ModeButton(content, "PassTheLine", GameMode.LineVsBall, 0, out gameModeView.rectTransformLineVsBall);
        gameModeView.selectedPogoJump = ModeButton(content, "DipDop", GameMode.DipDop, 1, out gameModeView.rectTransformPogoJump);
        gameModeView.selectedDegree360 = ModeButton(content, "BumpyWheel", GameMode.Degree360, 2, out gameModeView.rectTransformDegree360);
        gameModeView.selectedDunkBall = ModeButton(content, "DunkBall", GameMode.DunkBall, 3, out gameModeView.rectTransformDunkBall);

        MenuButton(h, "SettingsButton", "settings", -390, -820, () => manager.settingsView.Open());
        MenuButton(h, "LikeButton", "like", -130, -820, buttons.Like);
        MenuButton(h, "LeaderboardButton", "leaderboard", 130, -820, buttons.Leaderboard);
        MenuButton(h, "AchievementsButton", "achievement", 390, -820, buttons.Achievement);
        MenuButton(h, "NewsButton", "news", -260, -650, buttons.ShowNewsPopup);
        MenuButton(h, "ShareButton", "share", 0, -650, () => Permission.Instance.OpenPermissionPopup());
        MenuButton(h, "MoreGamesButton", "more_games", 260, -650, CrossPromotion.ShowMoreGames);
        return home;
    }

    static GameObject ModeButton(Transform content, string name, GameMode mode, int index, out RectTransform rect)
    {
        // The y value 390 - 260 * index gives 390, 130, -130 and -390 for indexes 0 to 3, which
        // matches the 260 step of the layout group. Because the label is null, no Text child is
        // made, and the name comes from the TextMeshProUGUI added below.
        Button button = SceneKit.Button(content, name, null, 0, 390 - 260 * index, null, 800, 220);
        var selectButton = button.gameObject.AddComponent<GameModeSelectButton>();
        selectButton.gameMode = mode;
        selectButton.button = button;
        selectButton.gameNameText = SceneKit.Rect("Name", button.transform, 0, 0, 800, 220).gameObject.AddComponent<TextMeshProUGUI>();
        // Turning off raycastTarget keeps the full-size name text from catching clicks meant for
        // the button under it.
        selectButton.gameNameText.raycastTarget = false;
        rect = (RectTransform)button.transform;
        // The returned "Selected" image sits at x 350, near the right end of the 800-wide button,
        // and is stored in the selected fields of GameModeView.
        return SceneKit.Image(button.transform, "Selected", 350, 0, 60, 60).gameObject;
    }

    static Button MenuButton(Transform parent, string name, string key, float x, float y, UnityEngine.Events.UnityAction onClick)
    {
        // The label is "" rather than null, so SceneKit.Button makes a Text child.
        // GetComponentInChildren can then find that child, including when it is inactive, and hand
        // it to Localized with the key.
        Button button = SceneKit.Button(parent, name, "", x, y, onClick, 240, 140);
        PersistentObjects.Localized(button.GetComponentInChildren<Text>(true), key);
        return button;
    }

    static SettingsView BuildSettings(MainMenuViewManager manager, Buttons buttons)
    {
        var settingsView = SceneKit.Add<SettingsView>("SettingsView");
        settingsView.settingsCanvas = SceneKit.Canvas("SettingsCanvas", 10, settingsView.transform);
        Transform s = settingsView.settingsCanvas.transform;
        // The background is sized to Screen.width and Screen.height as they are when the scene is
        // built.
        SceneKit.Image(s, "SettingsBackground", 0, 0, Screen.width, Screen.height);
        PersistentObjects.Localized(SceneKit.Text(s, "SettingsTitle", "", 0, 750), "settings");

        var audioToggle = settingsView.settingsCanvas.gameObject.AddComponent<AudioToggle>();
        // AudioToggle takes the Image components of the sound and music buttons.
        audioToggle.fxImage = MenuButton(s, "SoundButton", "sound", -300, 450, buttons.FXToggle).GetComponent<Image>();
        audioToggle.musicImage = MenuButton(s, "MusicButton", "music", 0, 450, buttons.MusicToggle).GetComponent<Image>();
        Button vibration = MenuButton(s, "VibrationButton", "vibration", 300, 450, buttons.VibrationToggle);
        // The vibration button gets a second listener, added after VibrationToggle, that plays a
        // vibration on each click.
        vibration.onClick.AddListener(buttons.PlayButtonVibration);

        PersistentObjects.Localized(SceneKit.Text(s, "TrackTitle", "", 0, 250), "music");
        for (int i = 0; i < 4; i++)
        {
            // In a for loop, i is one variable shared by every lambda. Without this copy, all four
            // buttons would pass 4, the value i holds when the loop ends.
            int track = i;
            // The x value -360 + 240 * i gives -360, -120, 120 and 360. Labels read 1 to 4 while
            // the tracks passed are 0 to 3.
            SceneKit.Button(s, "Track" + (i + 1), (i + 1).ToString(), -360 + 240 * i, 100, () => buttons.PlayBackgroundTrack(track), 200, 140);
        }

        MenuButton(s, "LanguageButton", "language", 0, -150, () => manager.languageView.Open());
        MenuButton(s, "ResetGameDataButton", "reset_game_data", 0, -400, buttons.ResetGameData);
        MenuButton(s, "SettingsCloseButton", "back", 0, -750, buttons.SettingsClose);

        // Only the canvas is deactivated, so the SettingsView component stays active while the
        // view is closed.
        settingsView.settingsCanvas.gameObject.SetActive(false);
        return settingsView;
    }

    static LanguageView BuildLanguageView()
    {
        var languageView = SceneKit.Add<LanguageView>("LanguageView");
        // With sorting order 20, the language view draws above the settings canvas at 10, which
        // opens it.
        languageView.languageCanvas = SceneKit.Canvas("LanguageCanvas", 20, languageView.transform);
        Transform l = languageView.languageCanvas.transform;
        SceneKit.Image(l, "LanguageBackground", 0, 0, Screen.width, Screen.height);
        PersistentObjects.Localized(SceneKit.Text(l, "LanguageTitle", "", 0, 750), "language");
        languageView.languageButtonParent = SceneKit.Rect("Languages", l, 0, 0, 900, 1200);
        MenuButton(l, "LanguageCloseButton", "back", 0, -750, languageView.Close);

        Transform prefabs = SceneKit.PrefabHolder("LanguagePrefabs");
        // The button template sits under an inactive holder, so it stays out of view until
        // LanguageView instantiates copies into languageButtonParent.
        Button languageButton = SceneKit.Button(prefabs, "LanguageButton", "", 0, 0, null, 600, 120);
        languageButton.GetComponent<Image>().sprite = null; // a plain box: the list names each language
        languageView.languageButtonPrefab = languageButton.gameObject;

        languageView.languageCanvas.gameObject.SetActive(false);
        return languageView;
    }
}
