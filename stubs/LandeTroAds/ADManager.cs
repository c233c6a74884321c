// Stand-in for the LandeTro ad plugin's Java class com.landetro.ads.ADManager (the Android side of
// LandeTroADS). It logs each call and answers LandeTroADS through UnitySendMessage (next frame):
// Init answers a successful init for each platform in its JSON, a load answers the ad loaded, a
// show answers it played (a reward video first answers its reward).
using Newtonsoft.Json.Linq;
using UnityEngine;

[AndroidJavaStandIn("com.landetro.ads.ADManager")]
public class ADManager
{
    public static void Init(object activity, string json)
    {
        Log("Init " + json);
        foreach (JToken sdk in JArray.Parse(json))
        {
            UnityPlayer.UnitySendMessage("LandeTroADS", "InitCallback", sdk["sdk"] + "|10000|init success");
        }
    }

    public static void LoadInterstitial(string sdk) { Load("LoadInterstitial", sdk, 0); }
    public static void LoadBanner(string sdk) { Load("LoadBanner", sdk, 1); }
    public static void LoadVideo(string sdk) { Load("LoadVideo", sdk, 2); }
    public static void LoadNative(string sdk) { Load("LoadNative", sdk, 3); }

    public static void ShowInterstitial(string sdk) { Show("ShowInterstitial", sdk, 0); }
    public static void ShowBanner(string sdk) { Show("ShowBanner", sdk, 1); }
    public static void ShowNative(string sdk) { Show("ShowNative", sdk, 3); }

    public static void ShowRewardVideo(string sdk)
    {
        Answer(sdk, 2, "10007", "reward");
        Show("ShowRewardVideo", sdk, 2);
    }

    public static void HideBanner(string sdk) { Log("HideBanner " + sdk); }
    public static void HideNative(string sdk) { Log("HideNative " + sdk); }
    public static void onPause() { Log("onPause"); }
    public static void onResume() { Log("onResume"); }
    public static void onDestory() { Log("onDestory"); }

    private static void Load(string call, string sdk, int type)
    {
        Log(call + " " + sdk);
        Answer(sdk, type, "10002", "loaded");
    }

    private static void Show(string call, string sdk, int type)
    {
        Log(call + " " + sdk);
        Answer(sdk, type, "10004", "played");
    }

    private static void Answer(string sdk, int type, string code, string message)
    {
        UnityPlayer.UnitySendMessage("LandeTroADS", "AdCallback", sdk + "|" + type + "|" + code + "|" + message);
    }

    private static void Log(string text)
    {
        Debug.Log("ADManager: " + text);
    }
}
