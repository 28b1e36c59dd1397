// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which is not rebuilt here: an ad is always
// ready, showing one says so on the console and reports that it was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity Ads: " + placementId + " shown");
            options.resultCallback(ShowResult.Finished);
        }
    }
}
