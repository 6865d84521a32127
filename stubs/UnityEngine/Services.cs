// Stand-ins for the Unity analytics and ads services (UnityEngine.Cloud.Analytics,
// UnityEngine.Advertisements): nothing is sent or shown; each call is printed, and every ad plays to its end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("[analytics] " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}");
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show() { Debug.Log("[ads] interstitial shown"); }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[ads] " + placementId + " shown");
            options.resultCallback(ShowResult.Finished);
        }
    }
}
