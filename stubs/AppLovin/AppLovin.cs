// Stand-in for the AppLovin SDK's static Unity API (global class AppLovin). No network: an interstitial or a
// rewarded video loads at once and is used up by showing it. Showing prints a line, and the SDK's events reach
// the listener the game names with SetUnityAdListener, by UnitySendMessage to its onAppLovinEventReceived:
// DISPLAYEDINTER then HIDDENINTER for an interstitial; DISPLAYEDREWARDED, REWARDAPPROVEDINFO (watched to the
// end) then HIDDENREWARDED for a rewarded video.
using UnityEngine;

public static class AppLovin
{
    const string CALLBACK = "onAppLovinEventReceived";

    static string sdkKey;
    static string listenerName;
    static bool interstitialLoaded, rewardedLoaded;

    public static void SetSdkKey(string key) => sdkKey = key;
    public static void InitializeSdk() => Debug.Log("[AppLovin] initialized (" + sdkKey + ")");
    public static void SetUnityAdListener(string gameObjectName) => listenerName = gameObjectName;

    public static bool HasPreloadedInterstitial() => interstitialLoaded;
    public static void PreloadInterstitial() => interstitialLoaded = true;

    public static void ShowInterstitial()
    {
        if (!interstitialLoaded)
        {
            Debug.Log("[AppLovin] no interstitial loaded");
            return;
        }
        interstitialLoaded = false;
        Debug.Log("[AppLovin] interstitial shown");
        Send("DISPLAYEDINTER");
        Send("HIDDENINTER");
    }

    public static bool IsIncentInterstitialReady() => rewardedLoaded;
    public static void LoadRewardedInterstitial() => rewardedLoaded = true;

    public static void ShowRewardedInterstitial()
    {
        if (!rewardedLoaded)
        {
            Debug.Log("[AppLovin] no rewarded video loaded");
            return;
        }
        rewardedLoaded = false;
        Debug.Log("[AppLovin] rewarded video shown, watched to the end");
        Send("DISPLAYEDREWARDED");
        Send("REWARDAPPROVEDINFO");
        Send("HIDDENREWARDED");
    }

    static void Send(string appLovinEvent)
    {
        if (listenerName == null) return;
        AndroidJava.UnitySendMessage(listenerName, CALLBACK, appLovinEvent);
    }
}
