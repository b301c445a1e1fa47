/*
 * Builds the catalogue that Soomla's store reads through IStoreAssets: one virtual currency, a
 * remove-ads lifetime good, 50 character lifetime goods and two currency packs. Remove ads and the
 * packs are sold for real money through PurchaseWithMarket, and their market id is
 * IAPStoreIDS.BUILD_ID joined to the item id. Characters are paid in the virtual currency through
 * PurchaseWithVirtualItem. The currency, remove-ads and pack objects are static fields built once,
 * so each getter call returns a new array holding those same objects. GetGoods, however, builds
 * new character objects on every call.
 */
using Soomla.Store;

/// <summary>
/// The store catalogue given to SoomlaStore.Initialize: the currency, the characters bought with it,
/// the remove ads item and the currency packs sold for real money.
/// </summary>
public class IAPStoreCredits : IStoreAssets
{
	/// <summary>
	/// Real-money prices passed to PurchaseWithMarket. The amounts are the Stars each pack adds to
	/// the currency balance.
	/// </summary>
	const double REMOVE_AD_PRICE = 1.99;
	/// <summary>
	/// A pack adds its amount to the balance of IAPStoreIDS.VIRTUAL_CURRENCY, so buying pack 2 once
	/// adds 3000 Stars.
	/// </summary>
	const int VIRTUAL_CURRENCY_PACK_1_AMOUNT = 1000;
	const double VIRTUAL_CURRENCY_PACK_1_PRICE = 0.99;
	const int VIRTUAL_CURRENCY_PACK_2_AMOUNT = 3000;
	const double VIRTUAL_CURRENCY_PACK_2_PRICE = 1.99;

	/// <summary>
	/// The only currency: every pack fills its balance, and every character is paid from it.
	/// </summary>
	static VirtualCurrency VIRTUAL_CURRENCY = new VirtualCurrency (
		"Stars",
		"",
		IAPStoreIDS.VIRTUAL_CURRENCY
	);

	/// <summary>
	/// The market product id is BUILD_ID followed by the item id, so the same item id gives a
	/// different market id under a different build id.
	/// </summary>
	static VirtualGood REMOVE_AD = new LifetimeVG (
		"Remove Ads",
		"",
		IAPStoreIDS.REMOVE_AD,
		new PurchaseWithMarket (IAPStoreIDS.BUILD_ID + IAPStoreIDS.REMOVE_AD, REMOVE_AD_PRICE)
	);

	/// <summary>
	/// The display name is built from the amount, e.g. 1000 + " Stars" gives "1000 Stars".
	/// </summary>
	static VirtualCurrencyPack VIRTUAL_CURRENCY_PACK_1 = new VirtualCurrencyPack (
		VIRTUAL_CURRENCY_PACK_1_AMOUNT + " Stars",
		"",
		IAPStoreIDS.VIRTUAL_CURRENCY_PACK_1,
		VIRTUAL_CURRENCY_PACK_1_AMOUNT,
		IAPStoreIDS.VIRTUAL_CURRENCY,
		new PurchaseWithMarket (IAPStoreIDS.BUILD_ID + IAPStoreIDS.VIRTUAL_CURRENCY_PACK_1, VIRTUAL_CURRENCY_PACK_1_PRICE)
	);

	static VirtualCurrencyPack VIRTUAL_CURRENCY_PACK_2 = new VirtualCurrencyPack (
		VIRTUAL_CURRENCY_PACK_2_AMOUNT + " Stars",
		"",
		IAPStoreIDS.VIRTUAL_CURRENCY_PACK_2,
		VIRTUAL_CURRENCY_PACK_2_AMOUNT,
		IAPStoreIDS.VIRTUAL_CURRENCY,
		new PurchaseWithMarket (IAPStoreIDS.BUILD_ID + IAPStoreIDS.VIRTUAL_CURRENCY_PACK_2, VIRTUAL_CURRENCY_PACK_2_PRICE)
	);

	public VirtualCurrency[] GetCurrencies ()
	{
		return new VirtualCurrency[] { VIRTUAL_CURRENCY };
	}

	public VirtualGood[] GetGoods ()
	{
		// Order is remove ads first, then characters 0 to 29 and 100 to 119; no character from 30
		// to 99 is listed.
		return new VirtualGood[] {
			REMOVE_AD,
			Character (IAPStoreIDS.CHARACTER_0, IAPStorePrices.CHARACTER_0),
			Character (IAPStoreIDS.CHARACTER_1, IAPStorePrices.CHARACTER_1),
			Character (IAPStoreIDS.CHARACTER_2, IAPStorePrices.CHARACTER_2),
			Character (IAPStoreIDS.CHARACTER_3, IAPStorePrices.CHARACTER_3),
			Character (IAPStoreIDS.CHARACTER_4, IAPStorePrices.CHARACTER_4),
			Character (IAPStoreIDS.CHARACTER_5, IAPStorePrices.CHARACTER_5),
			Character (IAPStoreIDS.CHARACTER_6, IAPStorePrices.CHARACTER_6),
			Character (IAPStoreIDS.CHARACTER_7, IAPStorePrices.CHARACTER_7),
			Character (IAPStoreIDS.CHARACTER_8, IAPStorePrices.CHARACTER_8),
			Character (IAPStoreIDS.CHARACTER_9, IAPStorePrices.CHARACTER_9),
			Character (IAPStoreIDS.CHARACTER_10, IAPStorePrices.CHARACTER_10),
			Character (IAPStoreIDS.CHARACTER_11, IAPStorePrices.CHARACTER_11),
			Character (IAPStoreIDS.CHARACTER_12, IAPStorePrices.CHARACTER_12),
			Character (IAPStoreIDS.CHARACTER_13, IAPStorePrices.CHARACTER_13),
			Character (IAPStoreIDS.CHARACTER_14, IAPStorePrices.CHARACTER_14),
			Character (IAPStoreIDS.CHARACTER_15, IAPStorePrices.CHARACTER_15),
			Character (IAPStoreIDS.CHARACTER_16, IAPStorePrices.CHARACTER_16),
			Character (IAPStoreIDS.CHARACTER_17, IAPStorePrices.CHARACTER_17),
			Character (IAPStoreIDS.CHARACTER_18, IAPStorePrices.CHARACTER_18),
			Character (IAPStoreIDS.CHARACTER_19, IAPStorePrices.CHARACTER_19),
			Character (IAPStoreIDS.CHARACTER_20, IAPStorePrices.CHARACTER_20),
			Character (IAPStoreIDS.CHARACTER_21, IAPStorePrices.CHARACTER_21),
			Character (IAPStoreIDS.CHARACTER_22, IAPStorePrices.CHARACTER_22),
			Character (IAPStoreIDS.CHARACTER_23, IAPStorePrices.CHARACTER_23),
			Character (IAPStoreIDS.CHARACTER_24, IAPStorePrices.CHARACTER_24),
			Character (IAPStoreIDS.CHARACTER_25, IAPStorePrices.CHARACTER_25),
			Character (IAPStoreIDS.CHARACTER_26, IAPStorePrices.CHARACTER_26),
			Character (IAPStoreIDS.CHARACTER_27, IAPStorePrices.CHARACTER_27),
			Character (IAPStoreIDS.CHARACTER_28, IAPStorePrices.CHARACTER_28),
			Character (IAPStoreIDS.CHARACTER_29, IAPStorePrices.CHARACTER_29),
			Character (IAPStoreIDS.CHARACTER_100, IAPStorePrices.CHARACTER_100),
			Character (IAPStoreIDS.CHARACTER_101, IAPStorePrices.CHARACTER_101),
			Character (IAPStoreIDS.CHARACTER_102, IAPStorePrices.CHARACTER_102),
			Character (IAPStoreIDS.CHARACTER_103, IAPStorePrices.CHARACTER_103),
			Character (IAPStoreIDS.CHARACTER_104, IAPStorePrices.CHARACTER_104),
			Character (IAPStoreIDS.CHARACTER_105, IAPStorePrices.CHARACTER_105),
			Character (IAPStoreIDS.CHARACTER_106, IAPStorePrices.CHARACTER_106),
			Character (IAPStoreIDS.CHARACTER_107, IAPStorePrices.CHARACTER_107),
			Character (IAPStoreIDS.CHARACTER_108, IAPStorePrices.CHARACTER_108),
			Character (IAPStoreIDS.CHARACTER_109, IAPStorePrices.CHARACTER_109),
			Character (IAPStoreIDS.CHARACTER_110, IAPStorePrices.CHARACTER_110),
			Character (IAPStoreIDS.CHARACTER_111, IAPStorePrices.CHARACTER_111),
			Character (IAPStoreIDS.CHARACTER_112, IAPStorePrices.CHARACTER_112),
			Character (IAPStoreIDS.CHARACTER_113, IAPStorePrices.CHARACTER_113),
			Character (IAPStoreIDS.CHARACTER_114, IAPStorePrices.CHARACTER_114),
			Character (IAPStoreIDS.CHARACTER_115, IAPStorePrices.CHARACTER_115),
			Character (IAPStoreIDS.CHARACTER_116, IAPStorePrices.CHARACTER_116),
			Character (IAPStoreIDS.CHARACTER_117, IAPStorePrices.CHARACTER_117),
			Character (IAPStoreIDS.CHARACTER_118, IAPStorePrices.CHARACTER_118),
			Character (IAPStoreIDS.CHARACTER_119, IAPStorePrices.CHARACTER_119)
		};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks ()
	{
		return new VirtualCurrencyPack[] { VIRTUAL_CURRENCY_PACK_1, VIRTUAL_CURRENCY_PACK_2 };
	}

	// A character is owned once, and bought with the virtual currency
	static VirtualGood Character (string itemId, int price)
	{
		// The name and item id are the same string and the description is empty. The price is
		// taken from the currency balance, e.g. a price of 500 takes 500 Stars when the character
		// is bought.
		return new LifetimeVG (itemId, "", itemId, new PurchaseWithVirtualItem (IAPStoreIDS.VIRTUAL_CURRENCY, price));
	}
}
