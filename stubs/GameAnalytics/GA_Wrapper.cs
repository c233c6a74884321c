// Stand-in for the GameAnalytics SDK's wrapper: logs each event to the console.
using UnityEngine;

namespace GameAnalyticsSDK.Wrapper
{
    /// <summary>
    /// Only logs; no event is sent.
    /// </summary>
    public static class GA_Wrapper
    {
        public static void AddDesignEvent(string eventID)
        {
            Debug.Log("GA design " + eventID);
        }

        public static void AddDesignEvent(string eventID, float eventValue)
        {
            Debug.Log("GA design " + eventID + " " + eventValue);
        }

        public static void AddResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Debug.Log("GA resource " + flowType + " " + currency + " " + amount + " " + itemType + " " + itemId);
        }
    }
}
