/*
 * Wraps the Unity Ads SDK through fixed placement names for AdManager's waterfall. Initialize
 * starts the SDK with the game ID for the current platform, and after that the SDK reports
 * readiness on its own; this class never requests a load. Only rewarded videos get a result
 * handler, which maps the show result onto the shared AdManager callback.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    static bool debug = AdManager.debug;
    static string gameName = AdManager.gameName;

    private const string androidId = "YOUR_UNITY_ADS_ANDROID_GAME_ID";

    private const string iOSId = "YOUR_UNITY_ADS_IOS_GAME_ID";

	private const string placementId_interstitialImage = "interstitialImage";
	
	private const string placementId_interstitialVideo = "interstitialVideo";
	
	private const string placementId_rewardedVideo = "rewardedVideo";

    public void Initialize ()
    {
        InitializeUnityAdsSdk ();
    }
    
    private void InitializeUnityAdsSdk ()
    {
        // The second argument is test mode, turned off here; any platform other than iPhone uses
        // the Android ID.
        Advertisement.Initialize (Application.platform == RuntimePlatform.IPhonePlayer ? iOSId : androidId , false);
    }
    
    public bool IsAvailableInterstitial ()
    {
        return Advertisement.IsReady (placementId_interstitialImage);
    }
    
    public void ShowInterstitial ()
    {
        // Shown without ShowOptions, so the interstitial's outcome is not reported anywhere.
        Advertisement.Show (placementId_interstitialImage);
    }
    
    public bool IsAvailableRewardVideo ()
    {
        return Advertisement.IsReady (placementId_rewardedVideo);
    }
    
    public void ShowRewardVideo (Action<bool> _rewardedVideoCallback = null)
    {
        ShowOptions tempShowOptions = new ShowOptions ();
        tempShowOptions.resultCallback = HandleShowResult;

        if (_rewardedVideoCallback != null) {
            AdManager.isAvailableRewardedVideoCallback = true;
            AdManager.RewardedVideoCallback = _rewardedVideoCallback;
        }

        Advertisement.Show (placementId_rewardedVideo , tempShowOptions);
    }
    
    void HandleShowResult (ShowResult result)
    {
        // Only Finished rewards the player, while Skipped and Failed both report false; each path
        // clears the flag before invoking, so the callback runs once.
        if (result == ShowResult.Finished) {
            if (AdManager.isAvailableRewardedVideoCallback) {
                AdManager.isAvailableRewardedVideoCallback = false;
                AdManager.RewardedVideoCallback (true);
            }
        } else if (result == ShowResult.Skipped) {
            if (AdManager.isAvailableRewardedVideoCallback) {
                AdManager.isAvailableRewardedVideoCallback = false;
                AdManager.RewardedVideoCallback (false);
            }
        } else if (result == ShowResult.Failed) {
            if (AdManager.isAvailableRewardedVideoCallback) {
                AdManager.isAvailableRewardedVideoCallback = false;
                AdManager.RewardedVideoCallback (false);
            }
        }
    }
}
