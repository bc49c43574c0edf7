// Stands in for Unity Ads (UnityEngine.Advertisements): no ad is fetched; videos report Finished at once, banners are a flag.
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
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode = false)
        {
            isInitialized = true;
            Debug.Log("Advertisement: initialized, game " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady(string placementId = null) { return isInitialized; }

        // No video plays: the placement is logged and the result comes at once.
        public static void Show(string placementId, ShowOptions options = null)
        {
            ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("Advertisement: show " + placementId + ": " + result);
            options?.resultCallback?.Invoke(result);
        }

        public static class Banner
        {
            // Stand-in only: tells a test whether a banner is up.
            public static bool isShowing { get; private set; }

            public static void Show(string placementId)
            {
                isShowing = true;
                Debug.Log("Advertisement: banner " + placementId + " shown");
            }

            public static void Hide(bool destroy = false)
            {
                isShowing = false;
                Debug.Log("Advertisement: banner hidden" + (destroy ? " and destroyed" : ""));
            }
        }
    }
}
