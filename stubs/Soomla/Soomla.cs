// Stand-in for the Soomla Store SDK (Soomla.Store): the game's virtual economy, kept for real. The catalogue
// comes from the IStoreAssets given to SoomlaStore.Initialize; balances of currencies and goods are kept in
// PlayerPrefs under "soomla.balance.", so they survive a restart. Buying with virtual currency checks and takes
// the balance, gives the item and raises StoreEvents. Real money is not available here: a market purchase and a
// restore answer unpaid (nothing is bought; the cancel / failed events are raised). Only a direct
// StoreInventory.GiveItem call can give an item.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Soomla.Store
{
    /// <summary>
    /// This stub's interface asks only for currencies, goods and currency packs, while Soomla's
    /// IStoreAssets also has GetVersion and GetCategories.
    /// </summary>
    public interface IStoreAssets
    {
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
    }

    public abstract class VirtualItem
    {
        public readonly string ID;
        /// <summary>
        /// The name and description are dropped in this stub, while Soomla's VirtualItem keeps them
        /// as Name and Description.
        /// </summary>
        protected VirtualItem(string name, string description, string itemId)
        {
            ID = itemId;
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public readonly PurchaseType PurchaseType;
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
        }
    }

    // A good whose balance counts up with every purchase or gift.
    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    // A good owned once and for ever (a character, "remove ads"): its balance is 0 or 1.
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    // A pack of currency; giving one gives its amount of the currency.
    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public readonly int CurrencyAmount;
        public readonly string CurrencyItemId;
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }
    }

    public abstract class PurchaseType { }

    public class PurchaseWithVirtualItem : PurchaseType
    {
        public readonly string TargetItemId;
        public readonly int Amount;
        public PurchaseWithVirtualItem(string targetItemId, int amount)
        {
            TargetItemId = targetItemId;
            Amount = amount;
        }
    }

    public class MarketItem
    {
        public readonly double Price;
        /// <summary>
        /// The product id is dropped in this stub, while Soomla's MarketItem keeps it as ProductId.
        /// </summary>
        public MarketItem(string productId, double price)
        {
            Price = price;
        }
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public readonly MarketItem MarketItem;
        public PurchaseWithMarket(string productId, double price) { MarketItem = new MarketItem(productId, price); }
    }

    public class VirtualItemNotFoundException : Exception
    {
        public VirtualItemNotFoundException(string itemId) : base("Couldn't find a VirtualItem with itemId: " + itemId) { }
    }

    public class InsufficientFundsException : Exception
    {
        public InsufficientFundsException(string itemId) : base("You tried to buy with itemId: " + itemId + " but you don't have enough funds to buy it.") { }
    }

    public static class StoreEvents
    {
        public static event Action OnSoomlaStoreInitialized;
        public static event Action<PurchasableVirtualItem> OnItemPurchaseStarted;
        public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static event Action<int> OnUnexpectedStoreError;
        public static event Action OnRestoreTransactionsStarted;
        public static event Action<bool> OnRestoreTransactionsFinished;
        public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;

        // Each listener is called on its own, so one that throws does not keep the others from hearing the event.
        static void Raise(Delegate handlers, params object[] args)
        {
            if (handlers == null) return;
            foreach (Delegate d in handlers.GetInvocationList())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }

        internal static void SoomlaStoreInitialized() => Raise(OnSoomlaStoreInitialized);
        internal static void ItemPurchaseStarted(PurchasableVirtualItem item) => Raise(OnItemPurchaseStarted, item);
        internal static void ItemPurchased(PurchasableVirtualItem item, string payload) => Raise(OnItemPurchased, item, payload);
        internal static void MarketPurchaseCancelled(PurchasableVirtualItem item) => Raise(OnMarketPurchaseCancelled, item);
        internal static void RestoreTransactionsStarted() => Raise(OnRestoreTransactionsStarted);
        internal static void RestoreTransactionsFinished(bool success) => Raise(OnRestoreTransactionsFinished, success);
        internal static void CurrencyBalanceChanged(VirtualCurrency currency, int balance, int amountAdded) =>
            Raise(OnCurrencyBalanceChanged, currency, balance, amountAdded);
    }

    public static class SoomlaStore
    {
        public static bool Initialized { get; private set; }

        public static bool Initialize(IStoreAssets storeAssets)
        {
            if (Initialized)
            {
                Debug.Log("[Soomla] SoomlaStore is already initialized");
                return false;
            }
            StoreInfo.SetStoreAssets(storeAssets);
            Initialized = true;
            StoreEvents.SoomlaStoreInitialized();
            return true;
        }

        // No billing service here: nothing can be restored.
        public static void RestoreTransactions()
        {
            StoreEvents.RestoreTransactionsStarted();
            Debug.Log("[Soomla] restore transactions: no billing service, nothing restored");
            StoreEvents.RestoreTransactionsFinished(false);
        }
    }

    public static class StoreInfo
    {
        static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

        internal static void SetStoreAssets(IStoreAssets assets)
        {
            items.Clear();
            foreach (VirtualItem item in assets.GetCurrencies() ?? new VirtualCurrency[0]) items[item.ID] = item;
            foreach (VirtualItem item in assets.GetGoods() ?? new VirtualGood[0]) items[item.ID] = item;
            foreach (VirtualItem item in assets.GetCurrencyPacks() ?? new VirtualCurrencyPack[0]) items[item.ID] = item;
        }

        public static VirtualItem GetItemByItemId(string itemId)
        {
            if (itemId != null && items.TryGetValue(itemId, out VirtualItem item)) return item;
            throw new VirtualItemNotFoundException(itemId);
        }
    }

    public static class StoreInventory
    {
        const string KEY_BALANCE_PREFIX = "soomla.balance.";

        // A balance is read from storage by id, so it answers before SoomlaStore.Initialize too (as the
        // SDK's own storage does): an item never given has 0.
        public static int GetItemBalance(string itemId) => PlayerPrefs.GetInt(KEY_BALANCE_PREFIX + itemId);

        public static void GiveItem(string itemId, int amount)
        {
            VirtualItem item = StoreInfo.GetItemByItemId(itemId);
            if (item is VirtualCurrencyPack pack) GiveItem(pack.CurrencyItemId, pack.CurrencyAmount * amount);
            else ChangeBalance(item, amount);
        }

        public static void TakeItem(string itemId, int amount)
        {
            VirtualItem item = StoreInfo.GetItemByItemId(itemId);
            if (item is VirtualCurrencyPack pack) TakeItem(pack.CurrencyItemId, pack.CurrencyAmount * amount);
            else ChangeBalance(item, -amount);
        }

        /// <summary>
        /// This stub takes no payload and always hands OnItemPurchased an empty string, while
        /// Soomla's BuyItem also has an overload taking a payload string, which reaches that event.
        /// </summary>
        public static void BuyItem(string itemId)
        {
            if (!(StoreInfo.GetItemByItemId(itemId) is PurchasableVirtualItem item))
                throw new VirtualItemNotFoundException(itemId);

            if (item is LifetimeVG && GetItemBalance(itemId) > 0)
            {
                Debug.Log("[Soomla] " + itemId + " is already owned");
                return;
            }

            if (item.PurchaseType is PurchaseWithMarket market)
            {
                StoreEvents.ItemPurchaseStarted(item);
                Debug.Log("[Soomla] market purchase of " + itemId + " (" + market.MarketItem.Price + "): no billing service, not paid");
                StoreEvents.MarketPurchaseCancelled(item);
                return;
            }

            var price = (PurchaseWithVirtualItem)item.PurchaseType;
            if (GetItemBalance(price.TargetItemId) < price.Amount) throw new InsufficientFundsException(itemId);
            StoreEvents.ItemPurchaseStarted(item);
            TakeItem(price.TargetItemId, price.Amount);
            GiveItem(itemId, 1);
            Debug.Log("[Soomla] bought " + itemId + " for " + price.Amount + " " + price.TargetItemId);
            StoreEvents.ItemPurchased(item, "");
        }

        static void ChangeBalance(VirtualItem item, int amount)
        {
            int balance = PlayerPrefs.GetInt(KEY_BALANCE_PREFIX + item.ID);
            int newBalance = Math.Max(0, balance + amount);
            if (item is LifetimeVG) newBalance = Math.Min(newBalance, 1);
            PlayerPrefs.SetInt(KEY_BALANCE_PREFIX + item.ID, newBalance);
            // Only a currency raises an event in this stub, while Soomla also reports a good's new
            // balance through StoreEvents.OnGoodBalanceChanged, which this stub does not have.
            if (item is VirtualCurrency currency) StoreEvents.CurrencyBalanceChanged(currency, newBalance, newBalance - balance);
        }
    }
}
