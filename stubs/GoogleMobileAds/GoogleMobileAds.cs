// Stand-in for the Google Mobile Ads (AdMob) SDK, GoogleMobileAds.Api in its pre-v6 form: banner, interstitial and
// rewarded video. No network: an ad loads at once; showing it prints a line; a rewarded video is watched to the
// end, so OnAdRewarded and then OnAdClosed are raised. An interstitial or video is used up by showing it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        AdSize() { }
    }

    public enum AdPosition { Bottom }

    public class Reward : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class BannerView
    {
        readonly string adUnitId;
        bool loaded, visible;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        // A banner shows itself once it has loaded.
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Show();
        }

        public void Show()
        {
            if (!loaded || visible) return;
            visible = true;
            Debug.Log("[AdMob] banner shown (" + adUnitId + ")");
        }

        public void Hide()
        {
            if (!visible) return;
            visible = false;
            Debug.Log("[AdMob] banner hidden");
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded, destroyed;

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad; // never raised: an ad loads at once

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { if (!destroyed) loaded = true; }
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[AdMob] interstitial shown (" + adUnitId + ")");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();
        public static RewardBasedVideoAd Instance => instance;

        string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = true;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[AdMob] rewarded video shown (" + adUnitId + "), watched to the end");
            // Both events are raised inside Show, before it returns. The SDK raises them later,
            // once the user has watched and closed the video.
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
