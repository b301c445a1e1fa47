using System;
using UnityEngine;

/// <summary>
/// The game's side of the ads, over AdManager: reward videos the game asks for, and after a game over
/// (GlobalData.isToCallAdExpert) either a revival offer or an interstitial, unless ads were removed.
/// </summary>
public class AdExpert
{
	public static bool debug = false;

	// Set when the player took a revival; the game over that follows offers no other one
	public static bool alreadyInRevival = false;
	public static RevivalType LAST_REVIVAL_TYPE = RevivalType.None;

	static AdExpert ()
	{
		// the game over scene is loaded again after every game over
		GameEvents.OnSceneLoadFinished += OnSceneLoadFinished;
	}

	public static bool IsAvailableRewardVideo ()
	{
		return AdManager.IsAvailableRewardVideo ();
	}

	/// <summary>
	/// Shows a reward video; onRewarded is called only when the video was watched to the end.
	/// </summary>
	public static void ShowRewardVideo (Action onRewarded)
	{
		AdManager.ShowRewardVideo ((isRewarded) => {
			if (debug) {
				Debug.Log (AdManager.gameName + "reward video rewarded: " + isRewarded);
			}

			if (isRewarded) {
				GameEvents.OnVideoAdWatch ();
				onRewarded ();
			}
		});
	}

	/// <summary>
	/// Called when the store is ready and after a purchase or a restore: no banner once ads are removed.
	/// </summary>
	public static void CheckToRemoveAd ()
	{
		if (IsAdRemoved ()) {
			AdManager.HideBanner ();
		} else {
			AdManager.ShowBanner ();
		}
	}

	static bool IsAdRemoved ()
	{
		return IAPStore.IsPurchased (IAPStoreIDS.REMOVE_AD);
	}

	static void OnSceneLoadFinished ()
	{
		if (!GlobalData.isToCallAdExpert) {
			return;
		}

		GlobalData.isToCallAdExpert = false;

		if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE && !alreadyInRevival && IsAvailableRewardVideo ()) {
			OfferRevival ();
		} else {
			alreadyInRevival = false;
			ShowInterstitial ();
		}
	}

	static void OfferRevival ()
	{
		if (debug) {
			Debug.Log (AdManager.gameName + "revival offered");
		}

		LAST_REVIVAL_TYPE = RevivalType.RewardVideo;
		GameEvents.OnRevivalOffered ();
		Notification.OpenPopUp (Localize.GetTextValue (Localize.GetMemberName (() => Messages.resume)),
		                        Localize.GetTextValue (Localize.GetMemberName (() => Messages.resume_game)),
		                        NotificationType.RevivalOffer);
	}

	static void ShowInterstitial ()
	{
		if (IsAdRemoved () || !AdManager.IsAvailableInterstitial ()) {
			return;
		}

		if (debug) {
			Debug.Log (AdManager.gameName + "interstitial after game over");
		}

		AdManager.ShowInterstitial ();
		GameEvents.OnInterstitialAdWatch ();
	}
}
