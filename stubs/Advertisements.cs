// Stand-in for the ad services (Unity Ads and GoogleMobileAd): there is no ad network here, so no
// ad is ever ready and no interstitial shows. Only a test's own call to MakeReady readies one
// rewarded ad and picks the result it reports.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static string readyPlacement;
        private static ShowResult readyResult;

        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }

        /// <summary>For tests only: readies one ad for the placement, ending with the given result.</summary>
        public static void MakeReady(string placementId, ShowResult result)
        {
            readyPlacement = placementId;
            readyResult = result;
        }

        public static bool IsReady(string placementId) { return placementId == readyPlacement; }

        public static void Show(string placementId, ShowOptions options)
        {
            if (!IsReady(placementId)) return;
            readyPlacement = null;
            EngineLoop.Print("ad " + placementId + " " + readyResult);
            options.resultCallback(readyResult);
        }
    }
}

public static class GoogleMobileAd
{
    /// <summary>With no ad network, no interstitial ever arrives.</summary>
    public static void LoadInterstitialAd() { }

    public static void ShowInterstitialAd() { EngineLoop.Print("ad interstitial not loaded"); }
}
