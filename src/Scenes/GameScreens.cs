// The four game scenes' shared screens, in code: InternalViewPrefabs with the widgets' prefabs (templates under an
// inactive holder), InternalViewManager with its four views (mode home, gameplay HUD, game over, tutorial) on their
// canvases, and the EventSystem their buttons need. Each game scene's Build calls GameScreens.Build() first.
// The views are active at load, as in the scene file: each builds its widgets in Awake, and InternalViewManager.Start
// then shows the mode home or the game-over view.
using UnityEngine;
using UnityEngine.UI;

public static class GameScreens
{
    public static void Build()
    {
        // The EventSystem is created first; the views' buttons need it to receive input.
        SceneKit.EventSystem();

        var prefabs = SceneKit.Add<InternalViewPrefabs>("InternalViewPrefabs");
        // The InternalViewPrefabs component is created first, then each of its fields is filled
        // with a template built under the holder.
        BuildPrefabs(prefabs, SceneKit.PrefabHolder("InternalViewPrefabs Prefabs"));

        var manager = SceneKit.Add<InternalViewManager>("InternalViewManager");
        // View creates each canvas object with the view script on it, so the following
        // GetComponent<Canvas> finds that same canvas. The game-over view stores it in
        // gameOverCanvas.
        manager.menuView = View<InternalMenuView>("MenuView");
        manager.menuView.canvas = manager.menuView.GetComponent<Canvas>();
        manager.gamePlayView = View<InternalGamePlayView>("GamePlayView");
        manager.gamePlayView.canvas = manager.gamePlayView.GetComponent<Canvas>();
        manager.gameOverView = View<InternalGameOverView>("GameOverView");
        manager.gameOverView.gameOverCanvas = manager.gameOverView.GetComponent<Canvas>();
        // The promotion icon becomes a child of the game-over view's canvas.
        PromotionObjects.BuildIcon(manager.gameOverView.transform);
        manager.tutorialView = View<InternalTutorialView>("TutorialView");
        manager.tutorialView.canvas = manager.tutorialView.GetComponent<Canvas>();
    }

    /// <summary>
    /// The view component goes on the canvas object itself, which is what lets the lookups in Build
    /// find the Canvas.
    /// </summary>
    static T View<T>(string name) where T : Component => SceneKit.Canvas(name).gameObject.AddComponent<T>();

    static void BuildPrefabs(InternalViewPrefabs prefabs, Transform holder)
    {
        // These sprites are read by name; the mode sprites' names follow the four modes.
        prefabs.levelLockSprite = SceneKit.Sprite("level_lock");
        prefabs.levelUnlockSprite = SceneKit.Sprite("level_unlock");
        prefabs.DunkBallSprite = SceneKit.Sprite("dunk_ball");
        prefabs.PassTheLineSprite = SceneKit.Sprite("pass_the_line");
        prefabs.BumpyWheelSprite = SceneKit.Sprite("bumpy_wheel");
        prefabs.DipDopSprite = SceneKit.Sprite("dip_dop");

        // A single Background object, sized to the screen at build time, is shared by the menu and
        // game-over fields.
        prefabs.menuView_Background = prefabs.gameOverView_Background = SceneKit.Image(holder, "Background", 0, 0, Screen.width, Screen.height).gameObject;

        prefabs.menuView_Logo = BuildLogo(holder);
        // Only the menu logo gets the tutorial start button, 350 to the right of its centre; the
        // game-over logo is a separate copy without it.
        Button tutorialStart = SceneKit.Button(prefabs.menuView_Logo.transform, "TutorialStartButton", null, 350, 0, null, 150, 150);
        tutorialStart.gameObject.AddComponent<TutorialStart>().tutorialStart = tutorialStart;
        prefabs.gameOverView_Logo = BuildLogo(holder);

        // Two separate home button templates, differing only in the button's name.
        prefabs.menuView_HomeButton = BuildHomeButton(holder, "MenuHomeButton");
        prefabs.gameOverView_HomeButton = BuildHomeButton(holder, "GameOverHomeButton");

        // The widget script goes on the root and the prefab field stores the root; the script's
        // field stores the child button.
        Button play = ChildButton(holder, "PlayInfinity", "PlayButton", 300, 150);
        play.transform.parent.gameObject.AddComponent<PlayInfinityButton>().play = play;
        prefabs.menuView_InfinityButton = play.transform.parent.gameObject;

        var counter = SceneKit.Rect("LevelUnlockCounter", holder, 0, 0, 400, 80).gameObject.AddComponent<LevelUnlockCounter>();
        // The two counts sit either side of the centre, at x -70 and 70, each 140 wide.
        counter.unlockedLevels = SceneKit.Text(counter.transform, "UnlockedLevels", "", -70, 0, 140, 80);
        counter.totalLevels = SceneKit.Text(counter.transform, "TotalLevels", "", 70, 0, 140, 80);
        prefabs.menuView_LevelUnlockCounter = counter.gameObject;

        Image divider = SceneKit.Image(holder, "Divider", 0, 0, 1000, 4);
        // Raycasts are turned off on the divider so it doesn't take taps.
        divider.raycastTarget = false;
        prefabs.menuView_DividerImage = divider.gameObject;

        prefabs.menuView_LevelSelectPanel = BuildLevelSelectPanel(holder);

        // One currency widget template serves both the gameplay HUD and the game-over view.
        prefabs.gamePlayView_GameCurrencyInfo = prefabs.gameOverView_GameCurrencyInfo = BuildCurrencyInfo(holder);

        var scoreInfo = SceneKit.Rect("GameScoreInfo", holder, 0, 0, 250, 100).gameObject.AddComponent<GameScoreInfo>();
        scoreInfo.score = SceneKit.Text(scoreInfo.transform, "Score", "0", 0, 0, 250, 100);
        prefabs.gamePlayView_GameScoreInfo = scoreInfo.gameObject;

        // Same root-plus-child layout as the play button, at 150 × 150.
        Button pause = ChildButton(holder, "Pause", "PauseButton", 150, 150);
        pause.transform.parent.gameObject.AddComponent<PauseButton>().pauseButton = pause;
        prefabs.gamePlayView_PauseButton = pause.transform.parent.gameObject;

        prefabs.gamePlayView_TutorialText = BuildGamePlayTutorial(holder);

        var modeName = SceneKit.Text(holder, "CurrentGameModeName", "", 0, 0, 800, 100).gameObject.AddComponent<CurrentGameModeName>();
        // The Text that SceneKit.Text created is on this object, so GetComponent returns it.
        modeName.modeNameText = modeName.GetComponent<Text>();
        prefabs.gameOverView_CurrentGameModeName = modeName.gameObject;

        prefabs.gameOverView_ResultStatus = BuildResultStatus(holder);
        prefabs.gameOverView_GameOverButtons = BuildGameOverButtons(holder);

        // Same root-plus-child layout; the tutorial view's field stores the root.
        Button tutorialEnd = ChildButton(holder, "TutorialEnd", "TutorialEndButton", 300, 150);
        tutorialEnd.transform.parent.gameObject.AddComponent<TutorialEnd>().tutorialEnd = tutorialEnd;
        prefabs.tutorialView_TutorialEndButton = tutorialEnd.transform.parent.gameObject;

        var tutorialText = SceneKit.Text(holder, "TutorialText", "", 0, 0, 800, 100).gameObject.AddComponent<TutorialText>();
        // As with the mode name, the script and its Text share one object.
        tutorialText.tutorial = tutorialText.GetComponent<Text>();
        prefabs.tutorialView_TutorialText = tutorialText.gameObject;
    }

    // A prefab whose root holds the widget's script and whose child is the button, so the button keeps its own
    // name when the root is instantiated as "<name>(Clone)".
    static Button ChildButton(Transform holder, string rootName, string buttonName, float width, float height)
    {
        // The button fills its root exactly: the same size, centred at (0, 0).
        RectTransform root = SceneKit.Rect(rootName, holder, 0, 0, width, height);
        return SceneKit.Button(root, buttonName, null, 0, 0, null, width, height);
    }

    static GameObject BuildLogo(Transform holder)
    {
        Text text = SceneKit.Text(holder, "Logo", "", 0, 0, 800, 150);
        // The Logo script gets the Text it sits on.
        text.gameObject.AddComponent<Logo>().logo = text;
        return text.gameObject;
    }

    static GameObject BuildHomeButton(Transform holder, string buttonName)
    {
        Button button = ChildButton(holder, "Home", buttonName, 150, 150);
        // The click reaches Buttons.BackToMenu only through this listener added in code. The cast
        // is valid because UI elements carry a RectTransform, and the function returns the root,
        // not the button.
        button.onClick.AddListener(button.gameObject.AddComponent<Buttons>().BackToMenu);
        button.gameObject.AddComponent<ButtonAnimation>().rect = (RectTransform)button.transform;
        return button.transform.parent.gameObject;
    }

    static GameObject BuildCurrencyInfo(Transform holder)
    {
        var info = SceneKit.Rect("GameCurrencyInfo", holder, 0, 0, 250, 100).gameObject.AddComponent<GameCurrencyInfo>();
        // The star icon sits at x -80 and the count at x 50 in the 250-wide box; the icon doesn't
        // take raycasts.
        SceneKit.Image(info.transform, "StarIcon", -80, 0, 80, 80).raycastTarget = false;
        info.count = SceneKit.Text(info.transform, "Count", "", 50, 0, 150, 100);
        return info.gameObject;
    }

    // The level grid: a tab and 12 level buttons (two rows of six) for each level type.
    static GameObject BuildLevelSelectPanel(Transform holder)
    {
        // The 1080 × 1328 panel stacks three level types 440 apart, at tab y 560, 120 and -320.
        // The lowest Hard row lands at -320 - 290 = -610, inside the panel's half height of 664.
        var panel = SceneKit.Rect("LevelSelectPanel", holder, 0, 0, 1080, 1328).gameObject.AddComponent<LevelSelectPanel>();
        panel.holder = (RectTransform)panel.transform;
        panel.easyLevelButtons = BuildLevelType(panel.transform, LevelType.Easy, 560);
        panel.mediumLevelButtons = BuildLevelType(panel.transform, LevelType.Medium, 120);
        panel.hardLevelButtons = BuildLevelType(panel.transform, LevelType.Hard, -320);
        return panel.gameObject;
    }

    static GameObject[] BuildLevelType(Transform panel, LevelType levelType, float y)
    {
        // The tab is named from the enum value, e.g. EasyTab, and spans 600 × 100 at the row's y.
        Button tab = SceneKit.Button(panel, levelType + "Tab", null, 0, y, null, 600, 100);
        var selector = tab.gameObject.AddComponent<LevelTypeSelector>();
        selector.levelSelectorType = levelType;
        selector.levelSeletorButton = tab;
        selector.levelNameText = SceneKit.Text(tab.transform, "Name", "", 0, 0, 600, 100);

        var buttons = new GameObject[12];
        for (int i = 0; i < buttons.Length; i++)
            buttons[i] = BuildLevelButton(panel, levelType, i + 1, -400 + 160 * (i % 6), y - 130 - 160 * (i / 6));
        return buttons;
    }

    static GameObject BuildLevelButton(Transform panel, LevelType levelType, int levelNumber, float x, float y)
    {
        // The name joins the type and number, e.g. LevelEasy3 or LevelHard12; LevelInfo carries
        // the same pair.
        Button button = SceneKit.Button(panel, "Level" + levelType + levelNumber, null, x, y, null, 140, 140);
        var levelButton = button.gameObject.AddComponent<LevelButton>();
        levelButton.levelInfo = new LevelInfo { levelNumber = levelNumber, levelType = levelType };
        levelButton.levelButton = button;
        // The visuals sit under a Holder child of the button, not on the button itself.
        levelButton.holderTransform = SceneKit.Rect("Holder", button.transform, 0, 0, 140, 140);
        levelButton.levelBgImage = SceneKit.Image(levelButton.holderTransform, "Background", 0, 0, 140, 140);
        levelButton.levelText = SceneKit.Text(levelButton.holderTransform, "Number", "", 0, 0, 140, 140);
        levelButton.levelDoneImage = SceneKit.Image(levelButton.holderTransform, "Done", 0, -45, 40, 40);
        levelButton.levelLockImage = SceneKit.Image(levelButton.holderTransform, "Lock", 0, 0, 80, 80);
        // All three images have raycasts off so taps fall through to the button.
        levelButton.levelBgImage.raycastTarget = levelButton.levelDoneImage.raycastTarget = levelButton.levelLockImage.raycastTarget = false;
        return button.gameObject;
    }

    // The hints over the play field: a common tap hint and the goal of the level, or Degree360's left/right hints.
    static GameObject BuildGamePlayTutorial(Transform holder)
    {
        var tutorial = SceneKit.Rect("GamePlayTutorial", holder, 0, 0, 1080, 400).gameObject.AddComponent<GamePlayTutorial>();
        tutorial.rectTransform = (RectTransform)tutorial.transform;
        tutorial.commonTutorialHolder = SceneKit.Rect("CommonTutorial", tutorial.transform, 0, 0, 1080, 400);
        tutorial.tutorialText1 = SceneKit.Text(tutorial.commonTutorialHolder, "Tutorial1", "", 0, 80, 1000, 100);
        tutorial.tutorial1 = (RectTransform)tutorial.tutorialText1.transform;
        // Tutorial2 is parented to the tutorial root, not to the common holder, so the common
        // holder's active state does not affect it.
        tutorial.tutorialText2 = SceneKit.Text(tutorial.transform, "Tutorial2", "", 0, -80, 1000, 100);
        tutorial.tutorial2 = (RectTransform)tutorial.tutorialText2.transform;

        tutorial.customTutorialHolder = SceneKit.Rect("CustomTutorial", tutorial.transform, 0, 0, 1080, 400);
        var custom = tutorial.customTutorialHolder.gameObject.AddComponent<CustomTutorial>();
        // The custom hints tween toward 0.3 and back, looping as a DOTween Yoyo.
        custom.endValue = 0.3f;
        custom.loopType = DG.Tweening.LoopType.Yoyo;
        custom.leftSprite = SceneKit.Image(custom.transform, "LeftHand", -300, 0, 150, 150);
        // Each hint text is passed to PersistentObjects.Localized with its key: tap,
        // to_rotate_left, to_rotate_right.
        custom.tapHere1 = PersistentObjects.Localized(SceneKit.Text(custom.transform, "TapLeft", "", -300, -110, 400, 60), "tap");
        custom.leftRotate = PersistentObjects.Localized(SceneKit.Text(custom.transform, "RotateLeft", "", -300, -170, 400, 60), "to_rotate_left");
        custom.rightSprite = SceneKit.Image(custom.transform, "RightHand", 300, 0, 150, 150);
        custom.tapHere2 = PersistentObjects.Localized(SceneKit.Text(custom.transform, "TapRight", "", 300, -110, 400, 60), "tap");
        custom.rightRotate = PersistentObjects.Localized(SceneKit.Text(custom.transform, "RotateRight", "", 300, -170, 400, 60), "to_rotate_right");
        // Both hand images have raycasts off, so taps go to the play field.
        custom.leftSprite.raycastTarget = custom.rightSprite.raycastTarget = false;
        return tutorial.gameObject;
    }

    // The result: score and best of an endless run, or the level's number, result and medal.
    static GameObject BuildResultStatus(Transform holder)
    {
        var status = SceneKit.Rect("ResultStatus", holder, 0, 0, 800, 300).gameObject.AddComponent<GameOverResultStatus>();
        Transform s = status.transform;

        // The endless group and the level group overlap in the same 800 × 300 area.
        status.infiniteResultStatus = SceneKit.Rect("InfiniteResult", s, 0, 0, 800, 300).gameObject;
        status.score = SceneKit.Text(status.infiniteResultStatus.transform, "Score", "", 0, 50, 800, 150);
        status.bestScore = SceneKit.Text(status.infiniteResultStatus.transform, "BestScore", "", 0, -60, 800, 80);
        status.newHighScore = PersistentObjects.Localized(SceneKit.Text(status.infiniteResultStatus.transform, "NewHighScore", "", 0, 130, 800, 80), "best_score").gameObject;
        // The new-high-score text starts hidden.
        status.newHighScore.SetActive(false);

        status.levelResultStatus = SceneKit.Rect("LevelResult", s, 0, 0, 800, 300).gameObject;
        Transform l = status.levelResultStatus.transform;
        status.levelNumber = SceneKit.Text(l, "LevelNumber", "", 0, 100, 800, 120);
        status.resultInfo = SceneKit.Text(l, "ResultInfo", "", 0, 0, 800, 80);

        // The medal widget gets all three medal sprites, a round backing image, the image it
        // swaps, and its own particle system.
        var medal = SceneKit.Rect("Medal", l, 0, -100, 200, 200).gameObject.AddComponent<MedalAnim>();
        medal.bronzeMedal = SceneKit.Sprite("medal_bronze");
        medal.silverMedal = SceneKit.Sprite("medal_silver");
        medal.goldMedal = SceneKit.Sprite("medal_gold");
        medal.roundRect = (RectTransform)SceneKit.Image(medal.transform, "Round", 0, 0, 200, 200).transform;
        medal.medalImage = SceneKit.Image(medal.transform, "MedalImage", 0, 0, 150, 150);
        medal.medalRect = (RectTransform)medal.medalImage.transform;
        medal.ps = SceneKit.Add<ParticleSystem>("MedalParticle", medal.transform);
        status.medalAnim = medal;

        // The fail medal takes the same spot as the medal, at y -100, and starts hidden.
        status.levelFailMedal = SceneKit.Rect("LevelFailMedal", l, 0, -100, 200, 200).gameObject;
        status.failMedal = SceneKit.Image(status.levelFailMedal.transform, "FailMedalImage", 0, 0, 150, 150);
        status.levelFailMedal.SetActive(false);
        return status.gameObject;
    }

    // Restart (endless, with the revival offer), next level (won), replay and skip by video (lost), and back to the mode's home.
    static GameObject BuildGameOverButtons(Transform holder)
    {
        var buttons = SceneKit.Rect("GameOverButtons", holder, 0, 0, 600, 500).gameObject.AddComponent<GameOverButtons>();
        Transform b = buttons.transform;

        // Restart, next and replay share the centre spot; skip and back share the spot 175 below
        // it.
        Button restart = SceneKit.Button(b, "RestartButton", null, 0, 0, null, 300, 150);
        restart.gameObject.AddComponent<RestartInfinityButton>().button = restart;
        buttons.restartInfinity = restart.gameObject;
        // The revival button is built as a child of the restart button.
        RewardObjects.RevivalButton(restart.transform);

        Button next = SceneKit.Button(b, "NextLevelButton", null, 0, 0, null, 300, 150);
        next.gameObject.AddComponent<NextLevelButton>().playNextLevel = next;
        buttons.nextLevelButton = next.gameObject;

        Button replay = SceneKit.Button(b, "ReplayButton", null, 0, 0, null, 300, 150);
        replay.gameObject.AddComponent<ReplayLevelButton>().replay = replay;
        buttons.replayLevelButton = replay.gameObject;

        Button skip = SceneKit.Button(b, "SkipLevelButton", null, 0, -175, null, 300, 150);
        var skipLevel = skip.gameObject.AddComponent<SkipLevelWithVideoButton>();
        skipLevel.button = skip;
        // The skip widget's holder field is its video icon object.
        skipLevel.holder = SceneKit.Image(skip.transform, "VideoIcon", 0, 0, 100, 100).gameObject;
        buttons.skipLevelByVideoButton = skip.gameObject;

        Button back = SceneKit.Button(b, "GameOverBackButton", null, 0, -175, null, 300, 150);
        back.gameObject.AddComponent<BackToGameMenuButton>().button = back;
        // Only the back button's RectTransform is stored here, not its GameObject.
        buttons.backButtonRect = (RectTransform)back.transform;
        return buttons.gameObject;
    }
}
