/*
 * Picks an ad network for each request by trying AppLovin first, then Unity Ads, then AdMob, and
 * uses the first one that reports an ad ready; banners go only to AdMob. The three network
 * components are public fields and are started once in Start. Static methods work through the
 * single instance set in Awake, so they must not be called before that Awake. Rewarded-video
 * results reach the caller through the shared RewardedVideoCallback slot, which each network fills
 * when it shows a video and its result handler clears.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using KochavaAnalytics;

public class AdManager : MonoBehaviour
{
	public static AdManager instance;
	public AppLovinAds appLovinAds;
	public UnityAds unityAds;
    public AdmobAd admobAd;

	/// <summary>
	/// Static, so a second AdManager in a later scene skips initialization and the networks are
	/// started only once per run.
	/// </summary>
	static bool isInitialized = false;

	public static bool debug = AdExpert.debug;
	public static string gameName = "TB ~ ";

	void Awake()
	{
		// Only the first instance is kept; a later copy's Start returns early through
		// isInitialized.
		if (instance == null) {
			instance = this;
		}
	}

	void Start ()
	{
		if (isInitialized) {
			return;
		}

		isInitialized = true;

		appLovinAds.Initialize();
		unityAds.Initialize();
        admobAd.Initialize();
	}

	/// <summary>
	/// Analytics record each network asked and each one that had nothing ready. The query itself
	/// may start a load, because AppLovin and AdMob request a new ad when theirs is not ready, so a
	/// false result now can turn true on a later call.
	/// </summary>
	public static bool IsAvailableInterstitial ()
	{
		AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.RequestingAdFromAppLovin));
		bool isAvailable = instance.appLovinAds.IsAvailableInterstitial ();
        
        if (!isAvailable)
        {
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.AppLovinAdNotAvailable));
			AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.RequestingAdFromUnityAds));
            isAvailable = instance.unityAds.IsAvailableInterstitial ();
        }

        if (!isAvailable)
        {
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.UnityAdNotAvailable));
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.RequestingAdFromAdMob));
            isAvailable = instance.admobAd.IsAvailableInterstitial ();
        }

        if (!isAvailable)
        {
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.AdMobAdNotAvailable));
        }

        return isAvailable;
	}

	public static bool IsAvailableRewardVideo ()
	{
		AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.RequestingAdFromAppLovin));
		bool isAvailable = instance.appLovinAds.IsAvailableRewardVideo ();
		
        if (!isAvailable)
        {
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.AppLovinAdNotAvailable));
			AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.RequestingAdFromUnityAds));
            isAvailable = instance.unityAds.IsAvailableRewardVideo ();
        }

        if (!isAvailable)
        {
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.UnityAdNotAvailable));
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.RequestingAdFromAdMob));
            isAvailable = instance.admobAd.IsAvailableRewardVideo ();
        }
        
        if (!isAvailable)
        {
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.AdMobAdNotAvailable));
        }

		return isAvailable;
	}

	/// <summary>
	/// Availability is checked again here rather than reusing an earlier result; if no network is
	/// ready, nothing is shown and no event is sent.
	/// </summary>
	public static void ShowInterstitial ()
	{
		if (instance.appLovinAds.IsAvailableInterstitial ()) {
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.ShowingAdFromAppLovin));
			instance.appLovinAds.ShowInterstitial ();
        }else if (instance.unityAds.IsAvailableInterstitial ()) {
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.ShowingAdFromUnityAds));
            instance.unityAds.ShowInterstitial ();
        }else if (instance.admobAd.IsAvailableInterstitial ()) {
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.ShowingAdFromAdMob));
            instance.admobAd.ShowInterstitial ();
        }
	}

    /// <summary>
    /// Defaults to an empty action so it is not null before any caller sets it; the flag below
    /// records whether a caller supplied one for the current show.
    /// </summary>
    public static Action<bool> RewardedVideoCallback = (isRewarded) => { };
    public static bool isAvailableRewardedVideoCallback = false;

	/// <summary>
	/// When no network is ready, nothing is shown and the callback is never invoked.
	/// </summary>
	public static void ShowRewardVideo (System.Action<bool> _rewardedVideoCallback = null)
	{
        if (instance.appLovinAds.IsAvailableRewardVideo ()) {
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.ShowingAdFromAppLovin));
            instance.appLovinAds.ShowRewardVideo (_rewardedVideoCallback);
        } else if (instance.unityAds.IsAvailableRewardVideo ()) {
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.ShowingAdFromUnityAds));
            instance.unityAds.ShowRewardVideo (_rewardedVideoCallback);
        }else if (instance.admobAd.IsAvailableRewardVideo ()) {
            AnalyticsService.SendCustomEvent (new CustomEvent (CustomEventType.ShowingAdFromAdMob));
            instance.admobAd.ShowRewardVideo (_rewardedVideoCallback);
        }
	}

	public static void ShowBanner ()
	{
        instance.admobAd.ShowBanner ();
	}

	public static void HideBanner ()
	{
        instance.admobAd.HideBanner ();
	}
}
