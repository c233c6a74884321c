/*
 * Controls a Java ad manager for several ad networks and four ad kinds. Callers register
 * platforms, app ids and ad unit ids, then call Init, which serialises them into a JSON array for
 * the Java ADManager. Results come back as pipe-separated strings to InitCallback and AdCallback,
 * which update per-platform, per-type state and raise the C# events. Show calls pick the first
 * initialised platform, in registration order, whose ad is Loaded. LoadAd skips a pair that is
 * already loaded or still requesting, and it treats a request as lost after 30 seconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK.Wrapper;
using System.Text;
using Newtonsoft.Json.Linq;

public class LandeTroADS : MBSingleton<LandeTroADS> {

	/// <summary>
	/// Names travel as text: ToString in Java calls, lowercased as the JSON "sdk" value, and
	/// Enum.Parse in callbacks. Renaming a member breaks both directions.
	/// </summary>
	public enum AdPlatform
	{
		none = 0,
		upltv,
		ledou,
		heyzap,
		Max,
	}

	/// <summary>
	/// Callbacks send the type as its integer value (Insert 0, Banner 1, Video 2, Native 3), and
	/// Init uses the lowercased names as JSON keys. Reordering or renaming members changes both.
	/// </summary>
	public enum AdType
	{
		Insert = 0,
		Banner,
		Video,
		Native,
	}

	/// <summary>
	/// LoadAd sets Requesting and resets a stale request to None. AdCallback codes set the other
	/// states.
	/// </summary>
	public enum AdState
	{
		None = 0,
		Loaded,
		Click,
		Played,
		Cancel,
		Error,
		Reward,
		Requesting,
	}

	#region Delegate

	public event Action<AdPlatform> OnInitSuccess;
	public event Action<AdPlatform> OnInitError;
	public event Action<AdPlatform, AdType> OnLoaded;
	public event Action<AdPlatform, AdType> OnPlayed;
	public event Action<AdPlatform, AdType> OnError;
	public event Action<AdPlatform, AdType> OnCancel;
	public event Action<AdPlatform, AdType> OnClick;
	public event Action<AdPlatform, AdType> OnReward; 

	#endregion Delegate    
    
    /// <summary>
    /// One per registered (platform, type) pair, created by SetAdvertisementId. requestStartTime is
    /// in seconds from Timer.GetSysTimeSinceStartUp. errorCount counts error callbacks for the
    /// pair.
    /// </summary>
    private class AdParameter
    {
        public AdType type { get; set; }
        public AdState state { get; set; }
        public float requestStartTime { get; set; }
        public string AdId { get; set; }
        public float errorCount { get; set; }
    }
    /// <summary>
    /// One per platform, created by SetAppId. hasinit is set only by InitCallback.
    /// </summary>
    private class SdkParameter
    {
        public AdPlatform platform { get; set; }
        public string appid { get; set; }
        public string appkey { get; set; }
        public bool hasinit { get; set; }
    }

	/// <summary>
	/// Set by Init only once the activity is found. The public Load, Show, Hide and lifecycle
	/// methods return early while it is null.
	/// </summary>
	private AndroidJavaClass m_plugin;

	/// <summary>
	/// Registration order is also priority order: GetPriority takes the first loaded platform in
	/// this list.
	/// </summary>
	private List<AdPlatform> m_sdklist = new List<AdPlatform>();
    private Dictionary<AdPlatform, SdkParameter> m_sdkParameters = new Dictionary<AdPlatform, SdkParameter>();
    private Dictionary<AdPlatform, Dictionary<AdType, AdParameter>> m_adParameters = new Dictionary<AdPlatform, Dictionary<AdType, AdParameter>>();

	/// <summary>
	/// Expects "platform|code|msg". For example, "Max|10000|ok" marks Max initialised and starts
	/// loading its ads, and code 10001 marks it failed; any other code is ignored. The platform
	/// must parse as an AdPlatform name and must have an entry from SetAppId.
	/// </summary>
	private void InitCallback(string result)
	{
		var ret = result.Split('|');
        var sdk = (AdPlatform)System.Enum.Parse(typeof(AdPlatform),ret[0]);
        string code = ret[1];
        string msg = ret[2];
        switch(code)
        {
            case "10000":
                m_sdkParameters[sdk].hasinit = true;
                OnSdkInitSuccess(sdk);
                break;
            case "10001":
                m_sdkParameters[sdk].hasinit = false;
                OnSdkInitFailed(sdk);
                break;
        }
	}

	/// <summary>
	/// Expects "platform|typeIndex|code|msg". For example, "Max|2|10002|x" sets Max Video to
	/// Loaded. Codes 10002 to 10007 map in turn to Loaded, Click, Played, Cancel, Error and Reward,
	/// and any other code is ignored. The pair must be registered through SetAdvertisementId.
	/// </summary>
	private void AdCallback(string result)
	{
		var ret = result.Split('|');
        var sdk = (AdPlatform)System.Enum.Parse(typeof(AdPlatform), ret[0]);
        var type = (AdType)TypeExtend.ToInt(ret[1]);
        string code = ret[2];
        string msg = ret[3];
        switch (code)
        {
            case "10002":
                m_adParameters[sdk][type].state = AdState.Loaded;
                OnAdLoaded(sdk, type);
                break;
            case "10003":
                m_adParameters[sdk][type].state = AdState.Click;
                OnAdClick(sdk, type);
                break;
            case "10004":
                m_adParameters[sdk][type].state = AdState.Played;
                OnAdPlayed(sdk, type);
                break;
            case "10005":
                m_adParameters[sdk][type].state = AdState.Cancel;
                OnAdCancel(sdk, type);
                break;
            case "10006":
                m_adParameters[sdk][type].state = AdState.Error;
                OnAdError(sdk, type);
                break;
            case "10007":
                m_adParameters[sdk][type].state = AdState.Reward;
                OnAdReward(sdk, type);
                break;
        }
    }


    private void OnSdkInitFailed(AdPlatform sdk)
    {
        UnityEngine.Debug.Log(sdk + " init failed!");
        if (null != OnInitError)
        {
            OnInitError(sdk);
        }
    }
    /// <summary>
    /// Requests all four kinds at once. LoadAd quietly skips kinds that have no ad id for this
    /// platform.
    /// </summary>
    private void OnSdkInitSuccess(AdPlatform sdk)
    {
        GA_Wrapper.AddDesignEvent("LandeTroNewAds:" + sdk.ToString() + " Init");
        UnityEngine.Debug.Log(sdk + " init success try load ads!");
        LoadAd(sdk, AdType.Banner);
        LoadAd(sdk, AdType.Insert);
        LoadAd(sdk, AdType.Native);
        LoadAd(sdk, AdType.Video);
        if (null != OnInitSuccess)
        {
            OnInitSuccess(sdk);
        }
    }
    private void OnAdLoaded(AdPlatform sdk, AdType type)
    {
        UnityEngine.Debug.Log(sdk + " " + type.ToString() + " loaded!");
        if (null != OnLoaded)
        {
            OnLoaded(sdk, type);
        }
    }
    private void OnAdPlayed(AdPlatform sdk, AdType type)
    {
        GA_Wrapper.AddDesignEvent("LandeTroNewAds:" + sdk + " Played_" + type.ToString());
        UnityEngine.Debug.Log(sdk + " " + type.ToString() + " played!");
        if (null != OnPlayed)
        {
            OnPlayed(sdk, type);
        }
    }
    /// <summary>
    /// errorCount only ever grows in this class. After the tenth error for a pair, error callbacks
    /// stop triggering reloads, though the Load and Show paths can still request one.
    /// </summary>
    private void OnAdError(AdPlatform sdk, AdType type)
    {
        GA_Wrapper.AddDesignEvent("LandeTroNewAds:" + sdk + " Error_" + type.ToString());
        UnityEngine.Debug.Log(sdk + " " + type.ToString() + " error!");
        m_adParameters[sdk][type].errorCount++;
        if (m_adParameters[sdk][type].errorCount < 10)
        {
            LoadAd(sdk, type);
        }
        if (null != OnError)
        {
            OnError(sdk, type);
        }
    }
    /// <summary>
    /// The state is now Cancel rather than Loaded or Requesting, so this LoadAd goes ahead and
    /// fetches a replacement at once.
    /// </summary>
    private void OnAdCancel(AdPlatform sdk, AdType type)
    {
        UnityEngine.Debug.Log(sdk + " " + type.ToString() + " cancel!");
        GA_Wrapper.AddDesignEvent("LandeTroNewAds:" + sdk + " Cancel_" + type.ToString());
        LoadAd(sdk, type);
        if (null != OnCancel)
        {
            OnCancel(sdk, type);
        }
    }
    private void OnAdClick(AdPlatform sdk, AdType type)
    {
        GA_Wrapper.AddDesignEvent("LandeTroNewAds:" + sdk + " Clicked_" + type.ToString());
        UnityEngine.Debug.Log(sdk + " " + type.ToString() + " clicked!");
        if (null != OnClick)
        {
            OnClick(sdk, type);
        }
    }
    private void OnAdReward(AdPlatform sdk, AdType type)
    {
        GA_Wrapper.AddDesignEvent("LandeTroNewAds:" + sdk + " Reward_" + type.ToString());
        UnityEngine.Debug.Log(sdk + " " + type.ToString() + " clicked!");
        if (null != OnReward)
        {
            OnReward(sdk, type);
        }
    }

    /// <summary>
    /// Walks m_sdklist in order, skipping platforms with no app id or not initialised, and returns
    /// the first whose ad of this type is Loaded. Each initialised platform passed over gets a
    /// LoadAd. For example, with [upltv, Max], upltv Requesting and Max Loaded, it calls
    /// LoadAd(upltv) and returns Max; platforms after the winner are not checked. It returns none
    /// if nothing is initialised or nothing is loaded.
    /// </summary>
    private AdPlatform GetPriority(AdType adtype)
    {
        var ret = AdPlatform.none;
        if (m_sdkParameters.Values.Count(p => p.hasinit) == 0)
        {
            UnityEngine.Debug.LogError("No adsdk init success please check it!");
            return ret;
        }

        foreach (var sdk in m_sdklist)
        {
            if (!m_sdkParameters.ContainsKey(sdk))
                continue;
            if (!m_sdkParameters[sdk].hasinit)
            {
                continue;
            }
            if (m_adParameters[sdk].ContainsKey(adtype))
            {
                if (m_adParameters[sdk][adtype].state == AdState.Loaded)
                {
                    ret = sdk;
                    break;
                }
                else
                {
                    UnityEngine.Debug.Log("GetPriority:" + sdk.ToString() + "  " + adtype.ToString() + "  " + m_adParameters[sdk][adtype].state.ToString());
                    LoadAd(sdk, adtype);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Returns quietly for a platform with no app id or a pair with no ad id, so callers can ask
    /// for every type.
    /// </summary>
    private void LoadAd(AdPlatform sdk, AdType adtype)
    {
        if (m_sdkParameters.ContainsKey(sdk) == false)
            return;
        if (m_adParameters.ContainsKey(sdk) == false || m_adParameters[sdk].ContainsKey(adtype) == false)
            return;
        // A request older than 30 seconds is treated as lost and the state is cleared; a loaded ad
        // is kept.
        if (m_adParameters[sdk][adtype].state == AdState.Requesting && Timer.GetSysTimeSinceStartUp() - m_adParameters[sdk][adtype].requestStartTime > 30.0f)
        {
            m_adParameters[sdk][adtype].state = AdState.None;
        }
        // A pair already loaded, or requested within the last 30 seconds, is left alone. Repeated
        // calls therefore send at most one request per pair at a time.
        if (m_adParameters[sdk][adtype].state == AdState.Requesting || m_adParameters[sdk][adtype].state == AdState.Loaded)
        {
            UnityEngine.Debug.Log("LoadAD:" + sdk.ToString() + "  " + adtype.ToString() + "  " + m_adParameters[sdk][adtype].state.ToString());
            return;
        }
        // The timestamp is taken as the request is made, so the 30-second check above is measured
        // from this moment.
        UnityEngine.Debug.Log("tyr load " + sdk.ToString() + " " + adtype.ToString()); m_adParameters[sdk][adtype].requestStartTime = Timer.GetSysTimeSinceStartUp();
        m_adParameters[sdk][adtype].state = AdState.Requesting;
        // Each ad type maps to its own Java load method, and the platform is passed by its enum
        // name.
        if (adtype == AdType.Banner)
        {
            m_plugin.CallStatic("LoadBanner", sdk.ToString());
        }
        else if (adtype == AdType.Insert)
        {
            m_plugin.CallStatic("LoadInterstitial", sdk.ToString());
        }
        else if (adtype == AdType.Native)
        {
            m_plugin.CallStatic("LoadNative", sdk.ToString());
        }
        else if (adtype == AdType.Video)
        {
            m_plugin.CallStatic("LoadVideo", sdk.ToString());
        }
    }

    /// <summary>
    /// True if any registered platform has this type in this state, whatever its init flag.
    /// </summary>
    public bool FindState(AdType adtype, AdState state)
    {
        foreach (var sdk in m_sdklist)
        {
            if (m_adParameters.ContainsKey(sdk) && m_adParameters[sdk].ContainsKey(adtype) && m_adParameters[sdk][adtype].state == state)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Same test for a single platform, used by TestAD.
    /// </summary>
    private bool FindState(AdPlatform platform, AdType adtype, AdState state)
    {
        if (m_adParameters.ContainsKey(platform) && m_adParameters[platform].ContainsKey(adtype) && m_adParameters[platform][adtype].state == state)
            return true;
        return false;
    }
    
    #region Public API

    /// <summary>
    /// Android only, and it runs once: after m_plugin is set, later calls only log. It needs at
    /// least one platform, app id and ad id registered. A platform lacking an app id or ad ids is
    /// left out silently. For Max with an app id "a", an empty key and an insert id "i", it sends
    /// [{"appid":"a","appkey":"","sdk":"max","debug":flag,"insert":"i"}].
    /// </summary>
    public void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (m_plugin == null)
            {
                if (m_sdklist.Count > 0)
                {
                    if (m_sdkParameters.Count == 0)
                    {
                        UnityEngine.Debug.LogError("landetro ads need set appid please call LandeTroADS.Instance.SetAppId");
                        return;
                    }
                    if (m_adParameters.Count == 0)
                    {
                        UnityEngine.Debug.LogError("landetro ads need set advertisement id please call LandeTroADS.Instance.SetAdvertisementId");
                        return;
                    }
                    JArray param = new JArray();
                    foreach(var sdk in m_sdklist)
                    {
                        if (m_sdkParameters.ContainsKey(sdk) &&
                        m_adParameters.ContainsKey(sdk))
                        {
                            var jsonparam = new JObject();
                            jsonparam["appid"] = m_sdkParameters[sdk].appid;
                            jsonparam["appkey"] = m_sdkParameters[sdk].appkey;
                            jsonparam["sdk"] = sdk.ToString().ToLower();
                            // Passed through as the string value of the server flag "AdsDebug".
                            jsonparam["debug"] = ServerFlag.Instance.GetStringFlag("AdsDebug");
                            foreach(var type in m_adParameters[sdk].Keys)
                            {
                                jsonparam[type.ToString().ToLower()] = m_adParameters[sdk][type].AdId;
                            }
                            param.Add(jsonparam);
                        }
                    }
                    try
                    {
                        var cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        var activity = cls.GetStatic<AndroidJavaObject>("currentActivity");
                        // m_plugin is assigned only when an activity exists, so a failed attempt
                        // leaves it null and Init can be called again.
                        if (activity != null)
                        {
                            m_plugin = new AndroidJavaClass("com.landetro.ads.ADManager");
                            m_plugin.CallStatic("Init", activity, param.ToString(Newtonsoft.Json.Formatting.None));
                            GA_Wrapper.AddDesignEvent("LandeTroNewAds:Init Start");
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("LandeTroAds Init Error! currentActivity = null");
                        }                        
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogError("LandeTroAds Init Error!" + e.Message);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogWarning("landetro ads is not open!");
                }
            }
            else
            {
                UnityEngine.Debug.LogError("landetro ads has inited!");
            }
        }
    }

    /// <summary>
    /// Null or empty ids are ignored, and the first id set for a pair is kept; later calls for the
    /// same pair do nothing.
    /// </summary>
    public void SetAdvertisementId(AdPlatform sdk, AdType type, string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return;
        }
        if (!m_adParameters.ContainsKey(sdk))
        {
            m_adParameters.Add(sdk, new Dictionary<AdType, AdParameter>());
        }
        if (!m_adParameters[sdk].ContainsKey(type))
        {
            m_adParameters[sdk].Add(type, new AdParameter() { AdId = id, type = type });
        }
    }

    /// <summary>
    /// Duplicate platforms are ignored, so the order of first calls fixes the priority order.
    /// </summary>
    public void SetAdPlatorm(AdPlatform platform)
    {
        if(null == m_sdklist || m_sdklist.Count == 0)
        {
            m_sdklist = new List<AdPlatform>() { platform};
        }
        else
        {
            if(!m_sdklist.Contains(platform))
            {
                m_sdklist.Add(platform);
            }
        }
    }

    /// <param name="appkey">补充参数</param>
    public void SetAppId(AdPlatform sdk, string appId , string appkey = "")
    {
        if (!m_sdkParameters.ContainsKey(sdk))
        {
            m_sdkParameters.Add(sdk, new SdkParameter()
            {
                platform = sdk,
                appid = appId,
                appkey = appkey,
                hasinit = false,
            });
        }
    }

    //加载插屏广告
    public void LoadInterstitialAd()
    {
        if (m_plugin == null)
        {
            return;
        }
        foreach(var sdk in m_sdklist)
        {
            if (m_sdkParameters.ContainsKey(sdk))
            {
                LoadAd(sdk, AdType.Insert);
            }
        }
    }

    //加载Banner广告
    public void LoadBannerAd()
    {
        if (m_plugin == null)
        {
            return;
        }
        foreach (var sdk in m_sdklist)
        {
            if (m_sdkParameters.ContainsKey(sdk))
            {
                LoadAd(sdk, AdType.Banner);
            }
        }
    }
    //信息流广告
    public void LoadNativeAd()
    {
        if (m_plugin == null)
        {
            return;
        }
        foreach (var sdk in m_sdklist)
        {
            if (m_sdkParameters.ContainsKey(sdk))
            {
                LoadAd(sdk, AdType.Native);
            }
        }
    }
    //加载视频广告
    public void LoadVideoAd()
    {
        if (m_plugin == null)
        {
            return;
        }
        foreach (var sdk in m_sdklist)
        {
            if (m_sdkParameters.ContainsKey(sdk))
            {
                LoadAd(sdk, AdType.Video);
            }
        }
    }

    /// <summary>
    /// If no platform is loaded, nothing is shown, but GetPriority has already requested loads for
    /// the initialised platforms.
    /// </summary>
    public void ShowInterstitialAd()
    {

        if (m_plugin == null)
        {
            return;
        }
        var p = GetPriority(AdType.Insert);
        
        UnityEngine.Debug.Log("show " + p + " InterstitialAd");
        if (p == AdPlatform.none)
        {
            return;
        }
        m_plugin.CallStatic("ShowInterstitial", p.ToString());
    }
    public void ShowBannerAd()
    {

        if (m_plugin == null)
        {
            return;
        }
        var p = GetPriority(AdType.Banner);
        
        UnityEngine.Debug.Log("show " + p + " Banner");
        if (p == AdPlatform.none)
        {
            return;
        }
        m_plugin.CallStatic("ShowBanner", p.ToString());
    }
    /// <summary>
    /// Hides on every platform that has an app id, not just the one that showed the banner, so the
    /// caller need not track which one did.
    /// </summary>
    public void HideBannerAd()
    {
        if (m_plugin == null)
        {
            return;
        }
        foreach (var sdk in m_sdkParameters.Keys)
        {
            m_plugin.CallStatic("HideBanner", sdk.ToString());
        }
    }
    public void ShowVideoAd()
    {
        if (m_plugin == null)
        {
            return;
        }
        var p = GetPriority(AdType.Video);
        UnityEngine.Debug.Log("show " + p + " Video");
        if (p == AdPlatform.none)
        {
            return;
        }
        m_plugin.CallStatic("ShowRewardVideo", p.ToString());
    }
    /// <summary>
    /// Bypasses priority and the init flag to target one platform. If that ad is not Loaded, it
    /// requests a load and returns false.
    /// </summary>
    public bool TestAD(AdPlatform platform , AdType adtype)
    {
        if(FindState(platform,adtype,AdState.Loaded))
        {
            if (adtype == AdType.Banner)
            {
                m_plugin.CallStatic("ShowBanner", platform.ToString());
            }
            else if (adtype == AdType.Insert)
            {
                m_plugin.CallStatic("ShowInterstitial", platform.ToString());
            }
            else if (adtype == AdType.Native)
            {
                m_plugin.CallStatic("ShowNative", platform.ToString());
            }
            else if (adtype == AdType.Video)
            {
                m_plugin.CallStatic("ShowRewardVideo", platform.ToString());
            }
            return true;
        }
        else
        {
            LoadAd(platform, adtype);
            return false;
        }
    }
    //信息流广告
    public void ShowNativeAd()
    {
        if (m_plugin == null)
        {
            return;
        }
        var p = GetPriority(AdType.Native);

        UnityEngine.Debug.Log("show " + p + " Native");
        if (p == AdPlatform.none)
        {
            return;
        }
        m_plugin.CallStatic("ShowNative", p.ToString());
    }
    public void HideNativeAd()
    {
        if (m_plugin == null)
        {
            return;
        }
        foreach (var sdk in m_sdkParameters.Keys)
        {
            m_plugin.CallStatic("HideNative", sdk.ToString());
        }
    }

    /// <summary>
    /// Lifecycle calls go to Java under these exact method names, including "onDestory".
    /// </summary>
    public void onPause()
    {
        if (m_plugin == null)
        {
            return;
        }
        m_plugin.CallStatic("onPause");
    }
    public void onResume()
    {
        if (m_plugin == null)
        {
            return;
        }
        m_plugin.CallStatic("onResume");
    }
    public void onDestory()
    {
        if (m_plugin == null)
        {
            return;
        }
        m_plugin.CallStatic("onDestory");
    }

    
    #endregion Public API

    /// <summary>
    /// Can be run from the component's context menu in the Unity editor. It logs the state of each
    /// ad type for each platform that has both an app id and ad ids.
    /// </summary>
    [UnityEngine.ContextMenu("Dump")]
    public void Dump()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(String.Empty);
        foreach(var sdk in m_sdklist)
        {
            if (m_sdkParameters.ContainsKey(sdk) && m_adParameters.ContainsKey(sdk))
            {
                sb.AppendLine("-------------" + sdk.ToString() + "--------------");
                foreach (var adParameter in m_adParameters[sdk])
                {
                    sb.AppendLine(adParameter.Value.type.ToString() + "    " + adParameter.Value.state.ToString());
                }
            }
        }
        sb.AppendLine(String.Empty);
        UnityEngine.Debug.Log(sb.ToString());
    }
}
