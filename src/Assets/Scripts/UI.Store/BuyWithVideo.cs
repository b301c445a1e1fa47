/*
 * Store button that plays a rewarded video when clicked, listening for purchase events from both
 * GameEvents and the Soomla store.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyWithVideo : MonoBehaviour
{
	public Button buyWithRuby;

	private ItemInfo itemInfo;

	void OnEnable()
	{
		// Each subscription here is undone in OnDisable, which keeps the handler count at one
		// across repeated enables.
		buyWithRuby.onClick.AddListener(BuyWithRubyButtonAction);

		GameEvents.OnItemPurchased += OnItemPurchased;

		Soomla.Store.StoreEvents.OnItemPurchased += OnItemPurchased_Soomla;
    }

	void Start()
	{
        // Start runs once, after the first OnEnable. Deactivating here runs OnDisable, which drops
        // the subscriptions again.
        if (!AdExpert.IsAvailableRewardVideo())
            gameObject.SetActive(false);
    }

	void OnDisable()
	{
		buyWithRuby.onClick.RemoveListener(BuyWithRubyButtonAction);

		GameEvents.OnItemPurchased -= OnItemPurchased;

        Soomla.Store.StoreEvents.OnItemPurchased -= OnItemPurchased_Soomla;
    }

	void BuyWithRubyButtonAction()
	{
		SoundManager.PlayButtonSound();

		AdExpert.ShowRewardVideo(GiveItem);
	}

	void GiveItem()
	{
	}

	void OnItemFocused()
	{

	}

	void OnItemPurchased ()
	{
		// The string name is resolved when called, so renaming _ShowAppopriateButtonSet stops this
		// one-second delayed call.
		Invoke("_ShowAppopriateButtonSet", 1);
	}

	void _ShowAppopriateButtonSet ()
	{
	}

	void OnItemPurchased_Soomla(Soomla.Store.PurchasableVirtualItem pvi, string payload)
	{
		_ShowAppopriateButtonSet();
	}
}
