// Stand-in for the TalkingData SDK's item events: logs each to the console.
using UnityEngine;

public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        Debug.Log("TD purchase " + item + " x" + itemNumber + " for " + priceInVirtualCurrency);
    }

    public static void OnUse(string item, int itemNumber)
    {
        Debug.Log("TD use " + item + " x" + itemNumber);
    }
}
