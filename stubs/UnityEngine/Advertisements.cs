// Stands in for Unity Ads (UnityEngine.Advertisements): an ad is always ready, and Show reports it watched to the end.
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
        public static bool IsReady(string zoneId) { return true; }
        public static void Show(string zoneId, ShowOptions options)
        {
            Engine.Log("[UnityAds] " + zoneId + " shown to the end");
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
