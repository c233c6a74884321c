/*
 * Unity component that forwards ad, banner, level and analytics requests to an Android Java bridge
 * singleton. Init picks the bridge class from the current skin and channel and stores the object
 * returned by its static getInstance in the shared static _plugin. Every other native call depends
 * on that, so Init must run first on Android. PlayVideo stores a callback that a later
 * OnGetVideoReward call runs, and Track keeps a persisted list so each event code is sent only
 * once.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class GPPluginNewBinding : MonoBehaviour
{
    private static AndroidJavaObject _plugin ;
    /// <summary>
    /// Set by the constructor, so the most recently created component wins. GetInstance returns
    /// null until one exists.
    /// </summary>
    private static GPPluginNewBinding _instance = null;

    /// <summary>
    /// Event codes already sent through Track. Loaded from DB on first use and written back on
    /// every new code.
    /// </summary>
    private static List<string> m_points ;

    private string nickName;

    /// <summary>
    /// Only the latest PlayVideo callback is kept; each call overwrites the previous one.
    /// </summary>
    private Action m_playVideoCallback;
    public GPPluginNewBinding()
    {
        _instance = this;
    }

    public static GPPluginNewBinding GetInstance()
    {
        return _instance;
    }
    public void Init()
    {
        // Off Android, _plugin is left null. Only methods with a null guard or a WindowsEditor
        // shortcut then avoid touching it.
        if (Application.platform != RuntimePlatform.Android)
            return;
        // Default bridge class, replaced for two specific skin and channel combinations.
        string bridgeClassName = "com.landetro.yunbubinder.GPPluginBridge";
        if (GameEnviroment.Instance.CurSkin == SkinName.CandyMonsterLegend)
        {
             bridgeClassName = "com.landetro.appgobinder.GPPluginBridge";
        }
        else if (GameEnviroment.Instance.CurSkin == SkinName.CandyWorld && GameEnviroment.Instance.EditorChannel == Channel.oppo_India)
        {
            bridgeClassName = "com.landetro.yunbuindia.GPPluginBridge";
        }

        // The class handle is disposed after this block; the instance it returned stays in
        // _plugin.
        using (AndroidJavaClass bridgeClass = new AndroidJavaClass(bridgeClassName))
        {
            _plugin = bridgeClass.CallStatic<AndroidJavaObject>("getInstance");
        }
        if (_plugin == null)
        {
            Debug.Log("_plugin is null");
        }

    }

    public bool CanPlayVideo()
    {
        // Unlike the ShowInterstitial methods, this has no null check on _plugin.
        return _plugin.Call<bool>("CanPlayVideo");
    }
    public bool GetNativeAdLoaded()
    {
        return _plugin.Call<bool>("GetNativeLoaded");
    }
    public void ShowInterstitialHome()
    {
        // Each ShowInterstitial method logs and returns when Init has not produced a plugin.
        if (_plugin == null)
        {
            Debug.Log("_plugin not found");
            return;
        }
        _plugin.Call("ShowInterstitialHome");
        Debug.Log("ShowInterstitialHome called");
    }
    public void ShowInterstitialFail()
    {
        if (_plugin == null)
        {
            Debug.Log("_plugin not found");
            return;
        }
        _plugin.Call("ShowInterstitialFail");
        Debug.Log("ShowInterstitialFail called");
    }
    public void ShowInterstitialPause()
    {
        if (_plugin == null)
        {
            Debug.Log("_plugin not found");
            return;
        }
        _plugin.Call("ShowInterstitialPause");
        Debug.Log("ShowInterstitialPause called");
    }
    public void ShowInterstitialWin()
    {
        if (_plugin == null)
        {
            Debug.Log("_plugin not found");
            return;
        }
        _plugin.Call("ShowInterstitialWin");
        Debug.Log("ShowInterstitialWin called");
    }
    public void ShowInterstitialMain()
    {
        if (_plugin == null)
        {
            Debug.Log("_plugin not found");
            return;
        }
        _plugin.Call("ShowInterstitialMain");
        Debug.Log("ShowInterstitialMain called");
    }
    public bool IsInterstitialMainReady()
    {
        // In the Windows editor this reports ready without touching _plugin; the other readiness
        // checks do the same.
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return true;
        return _plugin.Call<bool>("IsInterstitialMainReady");

    }
    public bool IsInterstitialWinReady()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return true;
        return _plugin.Call<bool>("IsInterstitialWinReady");
    }
    public bool IsInterstitialFailedReady()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return true;
        return _plugin.Call<bool>("IsInterstitialFailedReady");

    }
    public void ShowInterstitialSwichIn()
    {
        if (_plugin == null)
        {
            Debug.Log("_plugin not found");
            return;
        }
        _plugin.Call("ShowInterstitialSwichIn");
        Debug.Log("ShowInterstitialSwichIn called");
    }
	
	public void ShowNativeAD()
    {
        _plugin.Call("ShowNativeAd");
    }
	public void Track(string code)
    {
        try
        {
            // Loaded lazily once, then reused for the rest of the session.
            if (m_points == null)
            {
                m_points = DB.GetStringArray("AdjustPoints").ToList();
            }
            // Duplicate codes stop here. For example, calling Track("a") twice sends "a" only the
            // first time, including across restarts.
            if (m_points.Contains(code))
                return;
            m_points.Add(code);
            // The code is saved before the native call, so if that call throws, the code stays
            // recorded and is not sent again.
            DB.SetStringArray("AdjustPoints", m_points.ToArray());
            _plugin.Call("TrackEvent", code);
        }
        catch { Debug.Log("Track Adjust Error"); }
    }
    public void HideNativeAD()
    {
        _plugin.Call("HideNativeAd");
    }
    public bool IsGiftAdAvailable()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return true;
        return _plugin.Call<bool>("isGiftAdAvailable");
    }
    public void ShowGiftAd()
    {

        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;
        _plugin.Call("showGiftAd");
    }
    public void SetResumeAdOff()
    {

    }
    public void PlayVideo(Action callBack)
    {
        m_playVideoCallback = callBack;
        _plugin.Call("PlayVideo");
    }
    public void ShowBanner()
    {
        _plugin.Call("ShowBanner");
    }
    public void HideBanner()
    {
        _plugin.Call("HideBanner");
    }
    public void SetLevel(int level)
    {
        _plugin.Call("SetLevel", level);
    }
    public void TrackRevenue(string code,float price)
    {
        try
        {
            // Unlike Track, revenue events are not deduplicated. Each call is forwarded, and any
            // exception is only logged.
            _plugin.Call("TrackRevenue", code, price);
        }
        catch { Debug.Log("Track Adjust Error"); }

    }
    public void OnGetVideoReward()
    {
        // The callback is not cleared after running, so another call reruns the same action.
        if(m_playVideoCallback != null)
        {
            m_playVideoCallback();
        }
    }
    public void SDKExit()
    {
        _plugin.Call("SDKExit");
    }
    public void UnityExit()
    {
        // Quits the Unity application directly; SDKExit instead asks the native bridge.
        Application.Quit();
    }

}
