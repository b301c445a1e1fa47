/*
 * Listens for store purchase events and for button clicks while enabled, and drops both on
 * disable. A click plays the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyWithRuby : MonoBehaviour
{
	public Button button;

	void OnEnable ()
	{
		Soomla.Store.StoreEvents.OnItemPurchased += OnItemPurchased;
		
		button.onClick.AddListener(BuyItem);
	}

    void OnDisable()
    {
        Soomla.Store.StoreEvents.OnItemPurchased -= OnItemPurchased;

        button.onClick.RemoveListener(BuyItem);
    }

	void BuyItem ()
	{
		SoundManager.PlayButtonSound();
		
	}

    void OnItemFocused()
    {

    }

    private void OnItemPurchased(Soomla.Store.PurchasableVirtualItem pvi, string payload)
    {

    }
}
