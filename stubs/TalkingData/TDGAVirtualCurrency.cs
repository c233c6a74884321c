// Stand-in for the TalkingData SDK's virtual currency events: logs each to the console.
using UnityEngine;

public static class TDGAVirtualCurrency
{
    public static void OnReward(double virtualCurrencyAmount, string reason)
    {
        Debug.Log("TD reward " + virtualCurrencyAmount + " " + reason);
    }
}
