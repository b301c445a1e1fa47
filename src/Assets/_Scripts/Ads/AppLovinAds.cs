/*
 * Drives the AppLovin plugin through its static AppLovin class for AdManager's waterfall.
 * Initialize sets the SDK key, starts the SDK, registers this GameObject's name as the event
 * listener, and preloads one interstitial and one rewarded video. The plugin reports back with
 * event strings handled in onAppLovinEventReceived, which reloads ads after they are hidden and
 * turns rewarded outcomes into calls on the shared AdManager callback.
 */
using System;
using UnityEngine;

public class AppLovinAds : MonoBehaviour
{
    static bool debug = AdManager.debug;
    static string gameName = AdManager.gameName;

    private const string sdkKey = "YOUR_APPLOVIN_SDK_KEY";
    
    #region EVENT_CALLBACK
    
    public void Initialize ()
    {

        InitializeAppLovinSdk ();
        SetApplovinAdListener ();
        RequestInterstitial ();
        RequestRewardVideo ();
        
    }
    
    private void InitializeAppLovinSdk ()
    {
        AppLovin.SetSdkKey (sdkKey);
        AppLovin.InitializeSdk ();
    }
    
    private void SetApplovinAdListener ()
    {
        // The plugin is given the GameObject's name rather than a reference to this component.
        AppLovin.SetUnityAdListener (gameObject.name);
    }
    
    #endregion
    #region INTERSTITIAL

    public bool IsAvailableInterstitial ()
    {
        if (AppLovin.HasPreloadedInterstitial ()) {
            return true;
        }

        // A miss starts a preload, so the waterfall falls through now and AppLovin can be ready on
        // a later request.
        RequestInterstitial ();
        return false;
    }
    
    private void RequestInterstitial ()
    {
        AppLovin.PreloadInterstitial ();
    }
    
    public void ShowInterstitial ()
    {
        AppLovin.ShowInterstitial ();
    }

    #endregion

    #region REWARD_VIDEO

    public bool IsAvailableRewardVideo ()
    {
        if (AppLovin.IsIncentInterstitialReady ()) {
            return true;
        }

        RequestRewardVideo ();
        return false;
    }
    
    private void RequestRewardVideo ()
    {
        AppLovin.LoadRewardedInterstitial ();
    }
    
    public void ShowRewardVideo (Action<bool> _rewardedVideoCallback = null)
    {
        if (_rewardedVideoCallback != null) {
            AdManager.isAvailableRewardedVideoCallback = true;
            AdManager.RewardedVideoCallback = _rewardedVideoCallback;
        }
        AppLovin.ShowRewardedInterstitial ();
    }
    
    #endregion

    #region CALLBACKS

    void onAppLovinEventReceived (string events)
    {
        // Branches are tested in order and the first substring match wins; only LOADINTERFAILED
        // needs an exact match. The empty branches ignore display, click and load-failure events.
        if (events.Contains ("DISPLAYED")) {
        }else if(events.Contains("HIDDENINTER")) {
            RequestInterstitial ();
        }else if (events.Equals ("LOADINTERFAILED")) {
        }else if (events.Contains ("REWARDREJECTED")) {
            // Rejected and early-closed rewarded videos report false and an approved one reports
            // true; clearing the flag first lets each callback run at most once.
            if (AdManager.isAvailableRewardedVideoCallback) {
                AdManager.isAvailableRewardedVideoCallback = false;
                AdManager.RewardedVideoCallback (false);
            }
        }else if (events.Contains ("USERCLOSEDEARLY")) {
            if (AdManager.isAvailableRewardedVideoCallback) {
                AdManager.isAvailableRewardedVideoCallback = false;
                AdManager.RewardedVideoCallback (false);
            }
        }else if (events.Contains ("REWARDAPPROVEDINFO")) {
            if (AdManager.isAvailableRewardedVideoCallback) {
                AdManager.isAvailableRewardedVideoCallback = false;
                AdManager.RewardedVideoCallback (true);
            }
        }else if (events.Contains ("LOADREWARDEDFAILED")) {
        }else if (events.Contains ("HIDDENREWARDED")) {
            RequestRewardVideo ();
        }else if (events.Contains ("CLICKED")) {
        }
    }
    #endregion
    
}
