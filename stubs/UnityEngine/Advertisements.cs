// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements, the legacy Advertisement API). No network: every
// placement is ready once Advertisement.Initialize has run; showing prints a line and the ad is watched to the
// end, so ShowOptions.resultCallback hears ShowResult.Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("[UnityAds] initialized (" + gameId + (testMode ? ", test mode" : "") + ")");
        }

        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId) => Show(placementId, null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!IsReady(placementId))
            {
                Debug.Log("[UnityAds] " + placementId + " is not ready");
                showOptions?.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            Debug.Log("[UnityAds] " + placementId + " shown, watched to the end");
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
