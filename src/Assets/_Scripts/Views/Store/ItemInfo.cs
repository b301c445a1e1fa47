/*
 * Drives one character tile in the store: its data, its visuals and what a click does. Reset wires
 * the child references by their position and takes storeId and index from the GameObject name.
 * Awake caches the lock holder parts that later calls need. Every purchase, selection or
 * store-initialized event, and each enable, runs SetArtworks, which rebuilds the idle animation
 * and sets the lock, price, selector and background colour from ownership, selection and special
 * status. Buy selects owned items, buys others when currency allows, and unlocks special
 * characters once their play, score or level threshold is reached, showing a progress pop-up
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class ItemInfo : MonoBehaviour
{
    #region Information

    [Header("Store Information")]
    [HideInInspector] public int index;

    [HideInInspector] public string storeId;
    [HideInInspector] public int price;
    public bool isSpecialCharacter;
    public GameMode gameMode;
    public LevelType levelType;

    #endregion Information

    #region View Informarion

    [Header("View Informarion")]
    public Color specialBgColor;

    public Button button;
    public Image characterBgImage;
    public Image characterImage;
    public GameObject lockHolder;
    public GameObject priceHolder;
    public Text priceText;
    public GameObject exclamatorySign;
    public GameObject charSelector;

    #endregion View Informarion

    #region Instatiation Information

    [Header("For Instantiation in Gameplay")]
    public Sprite itemSprite;

    #endregion Instatiation Information

    /// <summary>
    /// A value of -1 turns that unlock condition off; enabled conditions are met when the current
    /// value is greater than or equal to the threshold.
    /// </summary>
    public int completeYLevels = -1;
    public int scoreXorMore = -1;
    public int playNGames = -1;
    /// <summary>
    /// Both tweens are killed before they are rebuilt and again on disable, so loops never stack.
    /// </summary>
    private Tween scaleTween;
    private Sequence sequence;
    private RectTransform lockHolderRect;
    private Image lockHolderImage;
    /// <summary>
    /// Captured in Awake so the pulse tween's scale can be undone in SetArtworks and OnDisable.
    /// </summary>
    private Vector3 lockHolderOriginalScale;
    #region Unity Methods

    private void Reset()
    {
        storeId = gameObject.name;
        // Drops the first four characters of the name and parses the rest; for example, "char12"
        // gives index 12. A non-numeric remainder makes int.Parse throw.
        index = int.Parse(storeId.Remove(0, 4));
        button = GetComponent<Button>();
        // Children are read by position: 0 background, 1 character, 2 lock, 3 price holder, whose
        // child 1 holds the text.
        characterBgImage = transform.GetChild(0).GetComponent<Image>();
        characterImage = transform.GetChild(1).GetComponent<Image>();
        lockHolder = transform.GetChild(2).gameObject;
        priceHolder = transform.GetChild(3).gameObject;
        itemSprite = characterImage.sprite;
        priceText = transform.GetChild(3).GetChild(1).GetComponent<Text>();
    }

    private void Awake()
    {
        lockHolderRect = lockHolder.GetComponent<RectTransform>();
        lockHolderImage = lockHolder.GetComponent<Image>();
        lockHolderOriginalScale = lockHolderRect.localScale;
    }

    private void OnEnable()
    {
        button.onClick.AddListener(Buy);
        GameEvents.OnItemPurchased += SetArtworks;
        GameEvents.OnItemSelect += SetArtworks;
        Soomla.Store.StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
        // Refreshes at once so the tile is current on enable, not only after the next event.
        SetArtworks();
    }

    private void OnDisable()
    {
        button.onClick.RemoveListener(Buy);
        GameEvents.OnItemPurchased -= SetArtworks;
        GameEvents.OnItemSelect -= SetArtworks;
        Soomla.Store.StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;
        // Restores the original scale so a tile disabled mid-pulse does not keep its enlarged
        // size.
        scaleTween.Kill();
        sequence.Kill();
        lockHolderRect.localScale = lockHolderOriginalScale;
    }


    void OnSoomlaStoreInitialized()
    {
        SetArtworks();
    }

    #endregion Unity Methods

    #region Updating Views

    private void  SetArtworks()
    {
        // Resets the character before the new sequence is built.
        characterImage.transform.localPosition = PV.V_0_0_0;
        float time = 0.15f;
        sequence.Kill();
        sequence = DOTween.Sequence();
        // Two hops, each 10 units up and back at 0.15s per move, then a move to 0 that acts as a
        // 1–3s pause. The random pause is picked once per rebuild, and SetLoops(-1) repeats the
        // whole sequence forever.
        sequence.Append(characterImage.transform.DOLocalMoveY(10, time));
        sequence.Append(characterImage.transform.DOLocalMoveY(0, time));
        sequence.Append(characterImage.transform.DOLocalMoveY(10, time));
        sequence.Append(characterImage.transform.DOLocalMoveY(0, time));
        sequence.Append(characterImage.transform.DOLocalMoveY(0, Random.Range(1.0f, 3f)));
        sequence.SetLoops(-1);
        
        scaleTween.Kill();
        lockHolderRect.localScale = lockHolderOriginalScale;
        // The cast truncates the price, so a market price of 0.99 shows as 0.
        price = (int)PurchaseManager.GetItemPrice(storeId);
        // All state-dependent parts are hidden first, and the branches below switch the right ones
        // back on.
        lockHolder.SetActive(false);
        priceHolder.SetActive(false);
        characterImage.gameObject.SetActive(false);
        charSelector.SetActive(false);

        

        if (IAPStore.IsPurchased(storeId))
        {
            if (index == PurchaseManager.GetSelectedItemIndex())
            {
                 characterBgImage.color = ColorManager.selectedCharBgColor;
                charSelector.SetActive(true);
            }
            else
            {
                characterBgImage.color = ColorManager.deselectedCharBgColor;
            }

            characterImage.gameObject.SetActive(true);
        }
        else
        {
            // Not owned: the lock and price are shown over a not-purchased background.
            characterBgImage.color = ColorManager.notPurchasedCharBgColor;
            priceText.text = price.ToString();
            lockHolder.SetActive(true);
            priceHolder.SetActive(true);
        }

        if (isSpecialCharacter)
        {
            if (index == PurchaseManager.GetSelectedItemIndex())
            {
                characterBgImage.color = ColorManager.selectedCharBgColor;
                charSelector.SetActive(true);
            }
            else
            {
                characterBgImage.color = specialBgColor;
            }

            lockHolder.transform.localPosition = PV.V_0_0_0;
            lockHolderRect.anchoredPosition3D = PV.V_0_0_0;
            lockHolderImage.sprite = PurchaseManager.GetWarningSprite();
            lockHolderImage.color = PurchaseManager.GetWarningColor();
            lockHolderRect.sizeDelta = new Vector2(85, 128);
            PlayTween();
            priceHolder.SetActive(false);

            // exclamatorySign is optional, hence the null checks.
            if (IsToUnlockSpecialCharacter())
            {
                if (exclamatorySign)
                {
                    exclamatorySign.SetActive(true);
                }
            }
            else
            {
                if (exclamatorySign)
                {
                    exclamatorySign.SetActive(false);
                }
            }
        }

        
    }

    #endregion Updating Views

    #region Business Logic

    void PlayTween ()
    {
        // Pulses between the original scale and 1.1 times it over 0.6s, yoyo, forever; for
        // example, 1 → 1.1 → 1.
        scaleTween = lockHolderRect.DOScale(lockHolderOriginalScale * 1.1f, 0.6f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }

    public bool IsToUnlockSpecialCharacter()
    {
        // True when any enabled threshold is met, the item is special and it is not owned. For
        // example, with playNGames 50 and 60 games played, it returns true even if the score
        // target is unmet.
        bool isToUnlock = false;
        if (
            (
                (Stats.GetTotalGamePlayedInAllModes() >= playNGames && playNGames != -1)
                || (ScoreManager.GetHighScore(gameMode) >= scoreXorMore && scoreXorMore != -1)
                || (LevelManager.GetUnlockedLevels(gameMode, levelType) >= completeYLevels && completeYLevels != -1)
            )
            && !IAPStore.IsPurchased(storeId)
            && isSpecialCharacter
          )
        {
            isToUnlock = true;
        }

        return isToUnlock;
    }

    public void Give()
    {
        // GiveItem raises events that run SetArtworks; the visibility lines after it then set the
        // final state.
        PurchaseManager.GiveItem(this);
        lockHolder.SetActive(false);
        priceHolder.SetActive(false);
        characterImage.gameObject.SetActive(true);
        if (exclamatorySign) { exclamatorySign.SetActive(false); }
        StartCoroutine(CheckToActiveDeactiveWarning());
    }

    IEnumerator CheckToActiveDeactiveWarning()
    {
        // Waits PV.W_1 before asking the store view to refresh its warning, and skips the refresh
        // outside the main menu.
        yield return PV.W_1;

        if(MainMenuViewManager.Instance != null)
        {
            MainMenuViewManager.Instance.storeView.CheckToActiveDeactiveWarning();
        }
    }

    public void Buy()
    {
        if (isSpecialCharacter && !IAPStore.IsPurchased(storeId))
        {
            // The three conditions are checked independently, and each unmet one opens its own
            // pop-up showing "current/target".
            if (playNGames != -1)
            {
                if (Stats.GetTotalGamePlayedInAllModes() >= playNGames)
                {
                    Give();
                }
                else
                {
                    string textPlay100Games = Localize.GetTextValue(Localize.GetMemberName(() => Messages.play_100_games));
                    // The "100" in the localized text is replaced with the threshold; for example,
                    // playNGames 20 with 7 games played gives the progress "7/20".
                    textPlay100Games = textPlay100Games.Replace("100", playNGames.ToString());

                    string required = textPlay100Games;
                    string left = Stats.GetTotalGamePlayedInAllModes() + "/" + playNGames;
                    Notification.Instance.storeSpecialCharacterPopUp.image.sprite = itemSprite;

                    Notification.OpenPopUp(required, left, NotificationType.StoreSpecialCharacter);
                    SoundManager.PlaySound(SoundManager.Instance.sound_ConditionCharacter);
                }
            }

            if (scoreXorMore != -1)
            {
                if (ScoreManager.GetHighScore(gameMode) >= scoreXorMore)
                {
                    Give();
                }
                else
                {
                    string textScore100In = Localize.GetTextValue(Localize.GetMemberName(() => Messages.score_100_in));
                    textScore100In = textScore100In.Replace("100", scoreXorMore.ToString());

                    string required = textScore100In + " " + GameModeManager.GetGameModeNameForView(gameMode, true);
                    string left = ScoreManager.GetHighScore(gameMode) + "/" + scoreXorMore;
                    Notification.Instance.storeSpecialCharacterPopUp.image.sprite = itemSprite;
                    Notification.OpenPopUp(required, left, NotificationType.StoreSpecialCharacter);
                    SoundManager.PlaySound(SoundManager.Instance.sound_ConditionCharacter);
                }
            }

            if (completeYLevels != -1)
            {
                if (LevelManager.GetUnlockedLevels(gameMode, levelType) >= completeYLevels)
                {
                    Give();
                }
                else
                {
                    string textComplete100LevelsIn = Localize.GetTextValue(Localize.GetMemberName(() => Messages.complete_all_100_levels_in));
                    // Here "100" is replaced with the level name, not with a count.
                    textComplete100LevelsIn = textComplete100LevelsIn.Replace("100", LevelStructureInfos.GetLevelName(gameMode,levelType));

                    string required = textComplete100LevelsIn + " " + GameModeManager.GetGameModeNameForView(gameMode, true);
                    string left = LevelManager.GetUnlockedLevels(gameMode, levelType) + "/" + completeYLevels;
                    Notification.Instance.storeSpecialCharacterPopUp.image.sprite = itemSprite;
                    Notification.OpenPopUp(required, left, NotificationType.StoreSpecialCharacter);
                    SoundManager.PlaySound(SoundManager.Instance.sound_ConditionCharacter);
                }
            }
        }
        else if (IAPStore.IsPurchased(storeId))
        {
            // Already owned: only reselects it.
            PurchaseManager.SetSelectItem(this);
            lockHolder.SetActive(false);
            priceHolder.SetActive(false);
        }

        else if (CurrencyManager.IsCurrencyAvailable(price))
        {
            // Reached for items that are not owned and are not unowned special characters, when
            // CurrencyManager reports enough for price.
            PurchaseManager.PurchaseItem(this);
            characterImage.gameObject.SetActive(true);
            lockHolder.SetActive(false);
            priceHolder.SetActive(false);
        }
        else
        {
            CurrencyManager.NotEnoughCurrency();
        }
    }

    /// <summary>
    /// Grants through GiveItem without any currency or condition check; the events it raises
    /// refresh the tile.
    /// </summary>
    public void BuyAsVideoReward()
    {
        lockHolder.SetActive(false);
        PurchaseManager.GiveItem(this);
    }

    public void SelectPlayer()
    {
        // Selects without checking ownership.
        PurchaseManager.SetSelectItem(this);
    }

    #endregion Business Logic
}
