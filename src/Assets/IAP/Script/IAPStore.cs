/*
 * Static wrappers over Soomla's StoreInventory and SoomlaStore that buy, give, take and count
 * items by id, and restore transactions.
 */
using Soomla.Store;

/// <summary>
/// The game's calls to the Soomla store
/// </summary>
public class IAPStore
{
	public static void Buy (string itemId)
	{
		StoreInventory.BuyItem (itemId);
	}

	public static void Give (string itemId, int amount)
	{
		StoreInventory.GiveItem (itemId, amount);
	}

	public static void Take (string itemId, int amount)
	{
		StoreInventory.TakeItem (itemId, amount);
	}

	public static int GetBalance (string itemId)
	{
		return StoreInventory.GetItemBalance (itemId);
	}

	public static bool IsPurchased (string itemId)
	{
		// Owned means a balance above zero.
		return GetBalance (itemId) > 0;
	}

	public static void Restore ()
	{
		SoomlaStore.RestoreTransactions ();
	}
}
