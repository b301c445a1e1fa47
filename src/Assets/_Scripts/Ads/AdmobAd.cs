/*
 * Wraps the Google Mobile Ads banner, interstitial and rewarded video for AdManager's waterfall.
 * Initialize loads all three, and each ad is loaded again after it closes, so one is usually ready
 * for the next request. An interstitial object is single-use: after closing it is destroyed and
 * replaced, and the close handler must be attached again to each new object. A rewarded result is
 * decided when the video closes, from whether a reward event came first.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobAd : MonoBehaviour
{
    static bool debug = AdManager.debug;
    static string gameName = AdManager.gameName;

    private BannerView bannerView;
    private InterstitialAd interstitial;
    /// <summary>
    /// Set by the load-failed handler and cleared by each new request; it separates a failed load
    /// from one still in progress.
    /// </summary>
    private bool isInterstitialLoadFailed = false;
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Set when the SDK reports a reward and read when the video closes; it is static, so every
    /// AdmobAd shares it.
    /// </summary>
    static bool isToRewardPlayer = false;

    private const string androidBannerId = "YOUR_ADMOB_ANDROID_BANNER_ID";

    private const string iOSBannerId = "YOUR_ADMOB_IOS_BANNER_ID";

    private const string androidInterstitialId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";

    private const string iOSInterstitialId = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";

    private const string androidRewardedId = "YOUR_ADMOB_ANDROID_REWARDED_ID";

    private const string iOSRewardedId = "YOUR_ADMOB_IOS_REWARDED_ID";

    public void Initialize ()
    {
        RequestBannerAd ();
        RequestInterstitial ();

        // The rewarded-video object is a shared singleton reused for every load, unlike the
        // interstitial, which is rebuilt.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestRewardVideo ();

        // Registration comes after the requests because it attaches to the objects those requests
        // just created.
        RegisterInterstitialEvents ();
        RegisterRewardVideoEvents ();
    }

    public bool IsAvailableInterstitial ()
    {
        if (interstitial == null) {
            RequestInterstitial ();
            return false;
        }

        if (interstitial.IsLoaded ()) {
            return true;
        }

        // a load still pending is left to finish; a failed one is requested again
        if (isInterstitialLoadFailed) {
            // The failed object is replaced, and the new one gets its close handler here because
            // RequestInterstitial attaches only the load-failed handler.
            interstitial.Destroy ();
            RequestInterstitial ();
            RegisterInterstitialEvents ();
        }
        return false;
    }

    private void RequestInterstitial ()
    {
        isInterstitialLoadFailed = false;
        interstitial = new InterstitialAd (GetPlatformBasedInterstitialId ());
        interstitial.OnAdFailedToLoad += HandleOnInterstitialAdFailedToLoad;
        AdRequest request = new AdRequest.Builder ().Build ();
        interstitial.LoadAd (request);
    }

    public void ShowInterstitial ()
    {
        if (interstitial == null) {
            RequestInterstitial ();
            return;
        }
        interstitial.Show ();
    }

    public bool IsAvailableRewardVideo ()
    {
        if (rewardBasedVideo == null) {
            RequestRewardVideo ();
            return false;
        }

        if (rewardBasedVideo.IsLoaded ()) {
            return true;
        }

        // Unlike the interstitial, any not-loaded state triggers a new LoadAd on every call,
        // including while a load is still pending.
        RequestRewardVideo ();
        return false;
    }

    private void RequestRewardVideo ()
    {
        AdRequest request = new AdRequest.Builder ().Build ();
        rewardBasedVideo.LoadAd (request, GetPlatformBasedRewardedId ());
    }

    public void ShowRewardVideo (System.Action<bool> _rewardedVideoCallback = null)
    {
        if (rewardBasedVideo == null) {
            RequestRewardVideo ();
            return;
        }

        // Only a supplied callback is stored and flagged for the close handler.
        if (_rewardedVideoCallback != null) {
            AdManager.isAvailableRewardedVideoCallback = true;
            AdManager.RewardedVideoCallback = _rewardedVideoCallback;
        }
        rewardBasedVideo.Show ();
    }

    private void RequestBannerAd ()
    {
        bannerView = new BannerView ( GetPlatformBasedBannerId () , AdSize.Banner , AdPosition.Bottom );
        bannerView.LoadAd (new AdRequest.Builder ().Build ());
    }

    public void ShowBanner ()
    {
        if (bannerView != null) {
            bannerView.Show ();
        }
    }

    public void HideBanner ()
    {
        if (bannerView != null) {
            bannerView.Hide ();
        }
    }

    private void RegisterInterstitialEvents ()
    {
        if (interstitial != null) {
            interstitial.OnAdClosed += HandleOnInterstitialAdClosed;
        }
    }

    private void UnRegisterInterstitialEvents ()
    {
        if (interstitial != null) {
            interstitial.OnAdClosed -= HandleOnInterstitialAdClosed;
        }
    }

    private void RegisterRewardVideoEvents ()
    {
        if (rewardBasedVideo != null) {
            rewardBasedVideo.OnAdClosed += HandleOnRewardVideoClosed;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        }
    }

    private void HandleOnInterstitialAdClosed (object sender, System.EventArgs args)
    {
        if (interstitial != null) {
            // Handlers are detached before Destroy, and a fresh interstitial is loaded whether or
            // not one existed.
            UnRegisterInterstitialEvents ();

            interstitial.Destroy ();
        }

        RequestInterstitial ();
        RegisterInterstitialEvents ();
    }

    private void HandleOnInterstitialAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
    {
        isInterstitialLoadFailed = true;
    }

    void HandleOnRewardVideoClosed (object sender , System.EventArgs args)
    {
        // Example: a fully watched video raises OnAdRewarded first, so here the flag is true and
        // the callback gets true; closing early raises no reward, so it gets false. Either way the
        // flag is cleared before invoking, so a callback runs at most once per show.
        if (isToRewardPlayer) {
            isToRewardPlayer = false;
            if (AdManager.isAvailableRewardedVideoCallback) {
                AdManager.isAvailableRewardedVideoCallback = false;
                AdManager.RewardedVideoCallback (true);
            }
        }else {

            if (AdManager.isAvailableRewardedVideoCallback) {
                AdManager.isAvailableRewardedVideoCallback = false;
                AdManager.RewardedVideoCallback (false);
            }
        }

        RequestRewardVideo ();
    }

    void HandleRewardBasedVideoRewarded (object sender , Reward args)
    {
        isToRewardPlayer = true;
    }
    
    public string GetPlatformBasedBannerId ()
    {
        // Any platform other than iPhone, including the editor, gets the Android ID.
        return Application.platform == RuntimePlatform.IPhonePlayer ? iOSBannerId : androidBannerId;
    }
    
    public string GetPlatformBasedInterstitialId ()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer ? iOSInterstitialId : androidInterstitialId;
    }
    
    public string GetPlatformBasedRewardedId ()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer ? iOSRewardedId : androidRewardedId;
    }
}
