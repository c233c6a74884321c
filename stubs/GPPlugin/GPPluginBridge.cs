// Stand-in for the Google Play ad plugin's Java class com.landetro.yunbubinder.GPPluginBridge
// (the Android side of GPPluginNewBinding; AppgoGPPluginBridge and YunbuIndiaGPPluginBridge are
// the same plugin under its other package names). It logs each call; it holds a loaded ad of
// every kind while AdsReady is true; PlayVideo answers OnGetVideoReward to GPPluginNewBinding
// through UnitySendMessage (next frame).
using UnityEngine;

[AndroidJavaStandIn("com.landetro.yunbubinder.GPPluginBridge")]
public class GPPluginBridge
{
    public static bool AdsReady = true;

    private readonly string m_package;

    protected GPPluginBridge(string package)
    {
        m_package = package;
        Log("getInstance");
    }

    public static GPPluginBridge getInstance()
    {
        return new GPPluginBridge("com.landetro.yunbubinder");
    }

    public bool CanPlayVideo() { return Ready("CanPlayVideo"); }
    public bool GetNativeLoaded() { return Ready("GetNativeLoaded"); }
    public bool IsInterstitialMainReady() { return Ready("IsInterstitialMainReady"); }
    public bool IsInterstitialWinReady() { return Ready("IsInterstitialWinReady"); }
    public bool IsInterstitialFailedReady() { return Ready("IsInterstitialFailedReady"); }
    public bool isGiftAdAvailable() { return Ready("isGiftAdAvailable"); }

    public void ShowInterstitialHome() { Log("ShowInterstitialHome"); }
    public void ShowInterstitialFail() { Log("ShowInterstitialFail"); }
    public void ShowInterstitialPause() { Log("ShowInterstitialPause"); }
    public void ShowInterstitialWin() { Log("ShowInterstitialWin"); }
    public void ShowInterstitialMain() { Log("ShowInterstitialMain"); }
    public void ShowInterstitialSwichIn() { Log("ShowInterstitialSwichIn"); }
    public void ShowNativeAd() { Log("ShowNativeAd"); }
    public void HideNativeAd() { Log("HideNativeAd"); }
    public void showGiftAd() { Log("showGiftAd"); }
    public void ShowBanner() { Log("ShowBanner"); }
    public void HideBanner() { Log("HideBanner"); }
    public void SetLevel(int level) { Log("SetLevel " + level); }
    public void TrackEvent(string token) { Log("TrackEvent " + token); }
    public void TrackRevenue(string token, float price) { Log("TrackRevenue " + token + " " + price); }
    public void SDKExit() { Log("SDKExit"); }

    public void PlayVideo()
    {
        Log("PlayVideo");
        UnityPlayer.UnitySendMessage("GPPluginNewBinding", "OnGetVideoReward", string.Empty);
    }

    private bool Ready(string call)
    {
        Log(call + " " + AdsReady);
        return AdsReady;
    }

    private void Log(string text)
    {
        Debug.Log("GPPluginBridge " + m_package + ": " + text);
    }
}
