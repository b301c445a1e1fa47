// The cross promotion and news objects in code: CrossPromotion (kept with the persistent objects) with the house
// interstitial and the more-games panel it finds by name, the promotion icon of a game scene's game-over view, and
// the news popup's play buttons. The games and images come from the server (stubs/CrossPromotionServer stands in).
using UnityEngine;
using UnityEngine.UI;

public static class PromotionObjects
{
    const string HOP_POP_DROP = "com.ralvetro.hoppopdrop";
    const string HOP_POP_DROP_URL = "https://play.google.com/store/apps/details?id=" + HOP_POP_DROP;

    public static void Build(Transform root)
    {
        var crossPromotion = SceneKit.Add<CrossPromotion>("CrossPromotion", root);
        crossPromotion.bundleId = IAPStoreIDS.BUILD_ID;
        crossPromotion.urlScheme = "";

        Transform interstitial = SceneKit.Canvas("InterstitialCanvas", 50, crossPromotion.transform).transform;
        SceneKit.Image(interstitial, "BG", 0, 0, Screen.width, Screen.height).color = Color.black;
        GameInfoButton(interstitial, "DownloadImage", 0, 0, 800, 1200);
        SceneKit.Button(interstitial, "Close", null, 420, 780, crossPromotion.HideInterstitialAd, 120, 120);

        GameObject moreGames = SceneKit.Canvas("MoreGamesCanvas", 40, crossPromotion.transform).gameObject;
        RectTransform moreGamesBase = SceneKit.Rect("Base", moreGames.transform, 0, 0, 900, 1200);
        SceneKit.Image(moreGamesBase, "Background", 0, 0, 900, 1200);
        PersistentObjects.Localized(SceneKit.Text(moreGamesBase, "MoreGamesTitle", "", 0, 500), "more_games");
        crossPromotion.creativeImages = new[] { GameInfoButton(moreGamesBase, "MoreGame1", 0, 50, 700, 700) };
        SceneKit.Button(moreGamesBase, "MoreGamesCloseButton", null, 0, -480, crossPromotion.CloseMoreGamesCanvas, 120, 120);
        SceneKit.SetField(crossPromotion, "moreGamesList", new System.Collections.Generic.List<CrossPromotion.MoreGames>
        {
            new CrossPromotion.MoreGames { creativeTexutes = new Texture2D(1, 1) { name = "hoppopdrop_featured" }, bundleId = HOP_POP_DROP, iOSLink = "", androidLink = HOP_POP_DROP_URL },
        });
        moreGames.SetActive(false);

        BuildNewsPlayButtons(root.GetComponentInChildren<Notification>(true).newsPopup.transform);
    }

    // A creative: the picture of a game that opens its store page.
    static RawImage GameInfoButton(Transform parent, string name, float x, float y, float width, float height)
    {
        var image = SceneKit.Rect(name, parent, x, y, width, height).gameObject.AddComponent<RawImage>();
        var info = image.gameObject.AddComponent<GameInfo>();
        info.appUrl = info.iosUrl = info.androidUrl = info.bundleId = "";
        image.gameObject.AddComponent<Button>().onClick.AddListener(info.Open);
        return image;
    }

    // The promotion icon of a game scene's game-over view, hidden until CrossPromotion.ShowIcon fills it.
    public static void BuildIcon(Transform gameOverView)
    {
        var icon = SceneKit.Rect("CrossPromotionIcon", gameOverView, 380, 700, 160, 160).gameObject.AddComponent<CrossPromotionIcon>();
        icon.downloadedImage = SceneKit.Rect("CrossPromotionIconButton", icon.transform, 0, 0, 160, 160).gameObject.AddComponent<RawImage>();
        icon.downloadedImage.gameObject.AddComponent<Button>().onClick.AddListener(icon.Open);
        icon.holder = icon.downloadedImage.gameObject;
    }

    // The news popup's shortcuts: the new mode, and the new levels of a mode.
    static void BuildNewsPlayButtons(Transform newsPopup)
    {
        PlayButton(newsPopup, "NewsModeButton", NewsPlayButton.ButtonType.Mode, GameMode.DunkBall, LevelType.None, -200);
        PlayButton(newsPopup, "NewsLevelButton", NewsPlayButton.ButtonType.Level, GameMode.Degree360, LevelType.Hard, 200);
    }

    static void PlayButton(Transform parent, string name, NewsPlayButton.ButtonType type, GameMode mode, LevelType levelType, float x)
    {
        Button button = SceneKit.Button(parent, name, null, x, 0, null, 360, 200);
        var playButton = button.gameObject.AddComponent<NewsPlayButton>();
        playButton.buttonType = type;
        playButton.gameMode = mode;
        playButton.levelType = levelType;
        playButton.levelNumber = 1;
        playButton.buttonBackground = button.GetComponent<Image>();
        playButton.buttonText = SceneKit.Text(button.transform, "Mode", "", 0, -30, 360, 80);
        playButton.newModeLevelText = SceneKit.Text(button.transform, "New", "", 0, 50, 360, 60);

        // the popup lives on through the scene load the button starts: the button closes it as well
        var close = button.gameObject.AddComponent<NotificationButton>();
        close.button = button;
        close.buttonType = NotificationButtonType.Positive;
    }
}
