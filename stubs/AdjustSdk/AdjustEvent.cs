// Stand-in for the Adjust SDK's Java class com.adjust.sdk.AdjustEvent: an event token and the
// revenue it is given.
using UnityEngine;

[AndroidJavaStandIn("com.adjust.sdk.AdjustEvent")]
public class AdjustEvent
{
    private readonly string m_eventToken;
    private string m_revenue = string.Empty;

    public AdjustEvent(string eventToken)
    {
        m_eventToken = eventToken;
    }

    public void setRevenue(double revenue, string currency)
    {
        m_revenue = ", revenue " + revenue.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + currency;
    }

    public override string ToString()
    {
        return m_eventToken + m_revenue;
    }
}
