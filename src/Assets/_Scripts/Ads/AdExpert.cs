using System;
using UnityEngine;

/// <summary>
/// The game's side of the ads, over AdManager: reward videos the game asks for, and after a game over
/// (GlobalData.isToCallAdExpert) an interstitial, unless ads were removed.
/// </summary>
public class AdExpert
{
	public static bool debug = false;

	public static bool alreadyInRevival = false;
	public static RevivalType LAST_REVIVAL_TYPE = RevivalType.None;

	/// <summary>
	/// A static constructor runs on the first use of AdExpert. Until then no interstitial follows a
	/// game over.
	/// </summary>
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
		// Nothing is called back when the video is skipped or fails.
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

		// The flag is cleared first, so one game over gives at most one interstitial.
		GlobalData.isToCallAdExpert = false;
		ShowInterstitial ();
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
		// The event fires when the show is requested, not when the ad ends.
		GameEvents.OnInterstitialAdWatch ();
	}
}
