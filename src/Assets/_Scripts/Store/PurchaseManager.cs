/*
 * Keeps track of which shop character is selected and wraps the SOOMLA store calls for owning,
 * buying, giving and pricing items. The selected ItemInfo is held in a static field. Start loads
 * it from the index saved in PlayerPrefs, and SetSelectItem replaces it, saves it again and raises
 * GameEvents.OnItemSelect. Once the SOOMLA store reports it is initialized, an interstitial is
 * shown unless ".removead" is owned, and the default character is granted once. The static helpers
 * all reach the inspector data through Instance, which looks the scene object up lazily.
 */
using Soomla.Store;
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    #region Singleton

    /// <summary>
    /// Cached singleton, filled on first access to Instance.
    /// </summary>
    static PurchaseManager instance;

    #endregion Singleton
    #region Saving Constants

    /// <summary>
    /// Stores ItemInfo.index of the selected item, not its position in itemInfos.
    /// </summary>
    const string KEY_SELECTED_ITEM_INDEX = "key_selected_item_index";
    /// <summary>
    /// Only the presence of this key is checked; the stored 1 is never read.
    /// </summary>
    const string KEY_GIVEN_FIRST_ITEM = "key_given_first_item";

    #endregion Saving Constants

    #region Temp

    /// <summary>
    /// Shared selected item; null until Start or SetSelectItem runs, and the selected-item getters
    /// read its fields directly.
    /// </summary>
    static ItemInfo selectedItemInfo;

    #endregion Temp

    #region Inspector Variables

    public ItemInfo defaultItemInfo;
    public ItemInfo[] itemInfos;
    public Sprite warningSprite;
    public Color warningColor;

    #endregion Inspector Variables

    #region getter

    /*
     * Singleton getter.
     */

    public static PurchaseManager Instance
    {
        get
        {
            // Searches the scene only while the cache is empty; if no PurchaseManager exists it
            // stays null, and callers that read its fields throw.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(PurchaseManager)) as PurchaseManager;
            }

            return instance;
        }
    }

    #endregion getter

    #region Unity Methods

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static SOOMLA events from calling
    /// into a disabled component.
    /// </summary>
    void OnEnable()
    {
        StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
        StoreEvents.OnItemPurchased += OnItemPurchased;
    }

    private void OnItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
    }

    void OnDisable()
    {
        StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;
        StoreEvents.OnItemPurchased -= OnItemPurchased;
    }

    private void Start()
    {
        selectedItemInfo = GetSelectedItem();
    }

    void OnSoomlaStoreInitialized()
    {
        if (!IAPStore.IsPurchased(".removead"))
        {
            CrossPromotion.ShowInterstitial();
        }
        GiveDefaultItem("char0");
    }

    public static Sprite GetWarningSprite()
    {
        return Instance.warningSprite;
    }

    public static Color GetWarningColor()
    {
        return Instance.warningColor;
    }

    public void GiveDefaultItem(string storeId)
    {
        // The key is written before the item is granted, so the grant happens at most once; if
        // storeId is already owned, the key stays unset and the check repeats on every store
        // initialization.
        if (!PlayerPrefs.HasKey(KEY_GIVEN_FIRST_ITEM) && !IAPStore.IsPurchased(storeId))
        {
            PlayerPrefs.SetInt(KEY_GIVEN_FIRST_ITEM, 1);
            IAPStore.Give(storeId, 1);
            // Selects the inspector's defaultItemInfo, not an item looked up from storeId.
            SetSelectItem(Instance.defaultItemInfo);
        }
    }

    #endregion Unity Methods

    #region Selected Item Methods

    /// <summary>
    /// Get selected item's sprite.
    /// </summary>
    /// <returns>The item sprite.</returns>
    public static Sprite GetSelectedItemSprite()
    {
        return selectedItemInfo.itemSprite;
    }

    public static string GetSelectedItemStoreId()
    {
        return selectedItemInfo.storeId;
    }

    /// <summary>
    /// Get selected item's index.
    /// </summary>
    /// <returns>The item's index.</returns>
    public static int GetSelectedItemIndex()
    {
        return selectedItemInfo.index;
    }

    /// <summary>
    /// Sets the select item.
    /// </summary>
    /// <param name="itemInfo">Item info of the selected item.</param>
    public static void SetSelectItem(ItemInfo itemInfo)
    {
        PlayerPrefs.SetInt(KEY_SELECTED_ITEM_INDEX, itemInfo.index);
        selectedItemInfo = itemInfo;
        // Notification
        GameEvents.OnItemSelect();
    }

    /// <summary>
    /// Retrieve the item's data which was saved as selected.
    /// </summary>
    /// <returns>The selected item.</returns>
    private static ItemInfo GetSelectedItem()
    {
        // With no saved key it falls back to index 0; Array.Find returns null if no entry has the
        // saved index.
        var selectedItemIndex = !PlayerPrefs.HasKey(KEY_SELECTED_ITEM_INDEX) ? 0 : PlayerPrefs.GetInt(KEY_SELECTED_ITEM_INDEX);
        return System.Array.Find(Instance.itemInfos, itemInfo => itemInfo.index == selectedItemIndex);
    }

    #endregion Selected Item Methods

    #region Methods using SOOMLA SDK

    /// <summary>
    /// Raises OnItemPurchased before SetSelectItem raises OnItemSelect, so listeners refresh twice;
    /// the item is selected as soon as Buy returns.
    /// </summary>
    public static void PurchaseItem(ItemInfo itemInfo)
    {
        IAPStore.Buy(itemInfo.storeId);
        GameEvents.OnItemPurchased();
        SetSelectItem(itemInfo);
        SoundManager.PlaySound(SoundManager.Instance.sound_Celebration);
    }

    /// <summary>
    /// Same sequence as PurchaseItem, but grants one unit without any payment.
    /// </summary>
    public static void GiveItem(ItemInfo itemInfo)
    {
        IAPStore.Give(itemInfo.storeId, 1);
        GameEvents.OnItemPurchased();
        SetSelectItem(itemInfo);
        SoundManager.PlaySound(SoundManager.Instance.sound_Celebration);
    }

    /// <summary>
    /// Virtual-currency items return their Amount, and any other purchase type is cast to
    /// PurchaseWithMarket and returns the market price; the exact type comparison sends subclasses
    /// to the else branch.
    /// </summary>
    public static double GetItemPrice(string itemId)
    {
        var purchasableVirtualItem = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
        if (purchasableVirtualItem.PurchaseType.GetType() == typeof(PurchaseWithVirtualItem))
        {
            PurchaseWithVirtualItem pci = ((PurchaseWithVirtualItem)purchasableVirtualItem.PurchaseType);
            return pci.Amount;
        }
        else
        {
            PurchaseWithMarket pci = (PurchaseWithMarket)purchasableVirtualItem.PurchaseType;
            return (double)(pci.MarketItem.Price);
        }
    }

    /// <summary>
    /// Unlike GiveItem, raises no OnItemPurchased and plays no sound; only SetSelectItem's
    /// OnItemSelect fires.
    /// </summary>
    public static void GiveNextItem(ItemInfo itemInfo)
    {
        IAPStore.Give(itemInfo.storeId, 1);
        SetSelectItem(itemInfo);
    }

    /// <summary>
    /// Returns the first unowned, non-special item in array order, or null. For example, with items
    /// 0 and 1 owned, 2 special and 3 unowned, it returns item 3.
    /// </summary>
    public static ItemInfo ItemToShow()
    {
        for (int i = 0; i < TotalNumberOfItems(); i++)
        {
            if (!IAPStore.IsPurchased(Instance.itemInfos[i].storeId) && !Instance.itemInfos[i].isSpecialCharacter)
            {
                return Instance.itemInfos[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Counts every owned entry, special characters included.
    /// </summary>
    public static int NumberOfUnlockedItems()
    {
        int number = 0;
        for (int i = 0; i < TotalNumberOfItems(); i++)
        {
            if (IAPStore.IsPurchased(Instance.itemInfos[i].storeId))
            {
                number++;
            }
        }
        return number;
    }

    public static int TotalNumberOfItems()
    {
        return Instance.itemInfos.Length;
    }

    #endregion Methods using SOOMLA SDK
}
