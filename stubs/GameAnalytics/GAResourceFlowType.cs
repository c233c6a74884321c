// Stand-in for the GameAnalytics SDK's resource flow type.
namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType
    {
        Source = 1,
        Sink = 2,
    }
}
