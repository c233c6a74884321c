// Stand-in for the Adjust SDK's Java class com.adjust.sdk.Adjust (the Android side of Adjust): it
// logs the session start with its configuration, pauses and resumes, and each tracked event.
using UnityEngine;

[AndroidJavaStandIn("com.adjust.sdk.Adjust")]
public class AdjustSdk
{
    public static void onCreate(AdjustConfig config)
    {
        Debug.Log("Adjust: onCreate " + config);
    }

    public static void onResume()
    {
        Debug.Log("Adjust: onResume");
    }

    public static void onPause()
    {
        Debug.Log("Adjust: onPause");
    }

    public static void trackEvent(AdjustEvent adjustEvent)
    {
        Debug.Log("Adjust: trackEvent " + adjustEvent);
    }
}
