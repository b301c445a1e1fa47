// The menu's store in code: StoreView with PurchaseManager on it, the store canvas (closed until the StoreButton opens
// it) with its star balance, one ItemInfo a character (char0 … char29 bought with stars, char100 … char119 unlocked by
// a goal), the restore and back buttons. Laid out as ItemInfo.Reset reads an item: background, character, lock, price
// (star and text), then the selector and the "can be unlocked" sign. Art is blank; the selector reads "✓" and the
// sign "!" so that they show as text.
using UnityEngine;
using UnityEngine.UI;

public static class StoreObjects
{
    // The goals of the special characters, char100 onward: play N games, score N in a mode, complete the levels of a type.
    static readonly (int playNGames, int scoreXorMore, int completeYLevels, GameMode mode, LevelType levelType)[] goals =
    {
        (10, -1, -1, GameMode.None, LevelType.None), (50, -1, -1, GameMode.None, LevelType.None),
        (100, -1, -1, GameMode.None, LevelType.None), (250, -1, -1, GameMode.None, LevelType.None),
        (-1, 25, -1, GameMode.LineVsBall, LevelType.None), (-1, 25, -1, GameMode.DipDop, LevelType.None),
        (-1, 25, -1, GameMode.Degree360, LevelType.None), (-1, 25, -1, GameMode.DunkBall, LevelType.None),
        (-1, 100, -1, GameMode.LineVsBall, LevelType.None), (-1, 100, -1, GameMode.DipDop, LevelType.None),
        (-1, 100, -1, GameMode.Degree360, LevelType.None), (-1, 100, -1, GameMode.DunkBall, LevelType.None),
        (-1, -1, 12, GameMode.LineVsBall, LevelType.Easy), (-1, -1, 12, GameMode.DipDop, LevelType.Easy),
        (-1, -1, 12, GameMode.Degree360, LevelType.Easy), (-1, -1, 12, GameMode.DunkBall, LevelType.Easy),
        (-1, -1, 12, GameMode.LineVsBall, LevelType.Medium), (-1, -1, 12, GameMode.DipDop, LevelType.Medium),
        (-1, -1, 12, GameMode.Degree360, LevelType.Medium), (-1, -1, 12, GameMode.DunkBall, LevelType.Medium),
    };

    public static StoreView BuildStoreView(MainMenuViewManager manager, Buttons buttons)
    {
        var storeView = SceneKit.Add<StoreView>("StoreView");
        storeView.storeCanvas = SceneKit.Canvas("StoreCanvas", 10, storeView.transform);
        Transform s = storeView.storeCanvas.transform;
        SceneKit.Image(s, "StoreBackground", 0, 0, Screen.width, Screen.height);
        PersistentObjects.Localized(SceneKit.Text(s, "StoreTitle", "", 0, 850), "store");

        var currencyInfo = SceneKit.Rect("StoreStarBalance", s, 350, 850, 300, 100).gameObject.AddComponent<MenuCurrencyInfo>();
        currencyInfo.rectTransform = (RectTransform)currencyInfo.transform;
        currencyInfo.currencyImage = SceneKit.Image(currencyInfo.transform, "StarIcon", -100, 0, 80, 80);
        currencyInfo.count = SceneKit.Text(currencyInfo.transform, "StarCount", "", 60, 0, 200, 100);
        currencyInfo.currencySprite = SceneKit.Sprite("star");

        var purchaseManager = storeView.gameObject.AddComponent<PurchaseManager>();
        purchaseManager.warningSprite = SceneKit.Sprite("warning");
        purchaseManager.warningColor = Color.yellow;
        purchaseManager.itemInfos = new ItemInfo[30 + goals.Length];
        Transform characters = SceneKit.Rect("Characters", s, 0, 0, 1000, 1500);
        for (int i = 0; i < purchaseManager.itemInfos.Length; i++)
            purchaseManager.itemInfos[i] = Item(characters, i < 30 ? i : 100 + i - 30, -400 + 200 * (i % 5), 700 - 150 * (i / 5));
        purchaseManager.defaultItemInfo = purchaseManager.itemInfos[0];

        // restore: its handlers are attached first (IAPStoreEvents stays with the persistent objects)
        var iapStoreEvents = PersistentObjects.Root.GetComponentInChildren<IAPStoreEvents>();
        Button restore = Button(s, "RestorePurchaseButton", "restore_all_items", -200, -850, iapStoreEvents.InitializeRestoreTransactionEvents);
        restore.onClick.AddListener(buttons.RestorePurchase);
        Button(s, "StoreBackButton", "back", 200, -850, manager.BackToHome);

        storeView.storeCanvas.gameObject.SetActive(false);
        return storeView;
    }

    static ItemInfo Item(Transform parent, int id, float x, float y)
    {
        Button button = SceneKit.Button(parent, "char" + id, null, x, y, null, 180, 140);
        var item = button.gameObject.AddComponent<ItemInfo>();
        Transform t = item.transform;
        item.storeId = "char" + id;
        item.index = id;
        item.button = button;
        item.characterBgImage = SceneKit.Image(t, "Background", 0, 0, 180, 140);
        item.characterImage = SceneKit.Image(t, "Character", 0, 0, 100, 100);
        item.itemSprite = item.characterImage.sprite = SceneKit.Sprite(item.storeId);
        item.lockHolder = SceneKit.Image(t, "Lock", 0, 15, 60, 60).gameObject;
        item.priceHolder = SceneKit.Rect("Price", t, 0, -45, 180, 50).gameObject;
        SceneKit.Image(item.priceHolder.transform, "Star", -50, 0, 40, 40);
        item.priceText = SceneKit.Text(item.priceHolder.transform, "PriceText", "", 20, 0, 120, 50);
        item.charSelector = SceneKit.Text(t, "Selector", "✓", 60, 45, 60, 50).gameObject;
        if (id >= 100)
        {
            var goal = goals[id - 100];
            item.isSpecialCharacter = true;
            item.specialBgColor = new Color(0.5f, 0.3f, 0.7f);
            item.playNGames = goal.playNGames;
            item.scoreXorMore = goal.scoreXorMore;
            item.completeYLevels = goal.completeYLevels;
            item.gameMode = goal.mode;
            item.levelType = goal.levelType;
            item.exclamatorySign = Sign(t, -70, 50);
        }
        return item;
    }

    // The "!" that tells a special character can be unlocked (on its item, and on the StoreButton of the home).
    public static GameObject Sign(Transform parent, float x, float y)
    {
        GameObject sign = SceneKit.Text(parent, "WarningSign", "!", x, y, 40, 50).gameObject;
        sign.SetActive(false);
        return sign;
    }

    static Button Button(Transform parent, string name, string key, float x, float y, UnityEngine.Events.UnityAction onClick)
    {
        Button button = SceneKit.Button(parent, name, "", x, y, onClick, 300, 140);
        PersistentObjects.Localized(button.GetComponentInChildren<Text>(true), key);
        return button;
    }
}
