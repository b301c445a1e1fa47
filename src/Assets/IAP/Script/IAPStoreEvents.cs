/*
 * Connects Soomla store events to on-screen feedback. Start subscribes the purchase and error
 * handlers and initializes the store if it is not yet initialized, and OnDestroy removes them. The
 * restore-transaction handlers are added only on demand through
 * InitializeRestoreTransactionEvents, guarded by a static flag that all instances share. The
 * handlers show or hide the progress bar, open localized popups, and rerun the ad-removal check
 * after initialization, a purchase or a restore.
 */
using UnityEngine;

using Soomla.Store;
using System.Linq.Expressions;
using UnityEngine.UI;

public class IAPStoreEvents: MonoBehaviour 
{
	/// <summary>
	/// Because it is static, every instance shares it, and OnDestroy resets it so a later
	/// InitializeRestoreTransactionEvents call can subscribe again.
	/// </summary>
	static bool isRestoreTransactionInitialized = false;
		
	 
	void Start ()
	{
		StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;			
		StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
		StoreEvents.OnItemPurchased += OnItemPurchased;
		StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedStoreError += OnUnexpectedStoreError;
		// The handlers are subscribed before this call, so OnSoomlaStoreInitialized is already
		// attached when initialization runs.
		if(SoomlaStore.Initialized == false){
			SoomlaStore.Initialize(new IAPStoreCredits());
		}
	}
	 
	void OnDestroy ()
	{
		StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;
		StoreEvents.OnItemPurchaseStarted -= OnItemPurchaseStarted;
		StoreEvents.OnItemPurchased -= OnItemPurchased;
		StoreEvents.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedStoreError -= OnUnexpectedStoreError;
		// The restore handlers are removed even if they were never added, because removing an
		// absent delegate from an event does nothing.
		isRestoreTransactionInitialized = false;
		StoreEvents.OnRestoreTransactionsStarted -= OnRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished -= OnRestoreTransactionsFinished;
	}
	 
	public void InitializeRestoreTransactionEvents()
	{
		// Without this guard, repeated calls would attach the restore handlers again, so each
		// restore event would run them more than once.
		if(isRestoreTransactionInitialized == false){
			isRestoreTransactionInitialized = true;
			StoreEvents.OnRestoreTransactionsStarted += OnRestoreTransactionsStarted;
			StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
		}
	}
	 

	private void OnSoomlaStoreInitialized()
	{
		AdExpert.CheckToRemoveAd ();
	}

	private void OnItemPurchaseStarted(PurchasableVirtualItem pv) {
		// Only the ad-removal purchase shows the progress bar, so other items start with no
		// indicator.
		if(pv.ID ==  IAPStoreIDS.REMOVE_AD) 
		{
			Notification.ShowProgressBar ();
		}
	}
	 
	private void OnItemPurchased(PurchasableVirtualItem pv, string payload) {

		// The bar is hidden for every item, even when none was shown at purchase start.
		Notification.HideProgressBar ();

		if (pv.ID == IAPStoreIDS.REMOVE_AD) 
		{
			AdExpert.CheckToRemoveAd ();
			// Each lambda refers to a Messages member, and GetMemberName derives the key from it
			// for GetTextValue.
			Notification.OpenPopUp (Localize.GetTextValue (Localize.GetMemberName (() => Messages.congratulation)),
                                    Localize.GetTextValue (Localize.GetMemberName (() => Messages.removed_advertisements)),
                                    NotificationType.Success);
		}
	}

	private void OnRestoreTransactionsStarted()
	{
        Notification.ShowProgressBar();
    }
	 

	 
	private void OnMarketPurchaseCancelled(PurchasableVirtualItem pv) {

		Notification.HideProgressBar ();
		// A cancelled purchase gets the same network-problem text as an unexpected store error.
		Notification.OpenPopUp (Localize.GetTextValue (Localize.GetMemberName (() => Messages.oops)), 
                                Localize.GetTextValue (Localize.GetMemberName (() => Messages.there_was_a_problem_connection_to_the_network)), 
                                NotificationType.Error);
	}


	private void OnRestoreTransactionsFinished(bool success)
	{
		Notification.HideProgressBar ();
		if (success) {
			Notification.OpenPopUp (Localize.GetTextValue (Localize.GetMemberName (() => Messages.congratulation)), 
                                    Localize.GetTextValue (Localize.GetMemberName (() => Messages.restored_all_items)), 
                                    NotificationType.Success);
		} else {
			Notification.OpenPopUp (Localize.GetTextValue (Localize.GetMemberName (() => Messages.oops)),
                                    Localize.GetTextValue (Localize.GetMemberName (() => Messages.there_was_a_problem_during_restore)), 
                                    NotificationType.Error);
		}
		// This check runs after either outcome, so the ad state is rechecked whether or not the
		// restore succeeded.
		AdExpert.CheckToRemoveAd ();
	}
	 
	private void OnUnexpectedStoreError(int error) {
		Notification.HideProgressBar ();
		// The error code is not read, so every store error shows this same popup.
		Notification.OpenPopUp (Localize.GetTextValue (Localize.GetMemberName (() => Messages.oops)), 
                                Localize.GetTextValue (Localize.GetMemberName (() => Messages.there_was_a_problem_connection_to_the_network)), 
                                NotificationType.Error);
	}

}
