/*
 * Init registers one platform, with its app id, key and four ad unit ids, with LandeTroADS before
 * calling its Init, because that Init serialises only what is registered by then. The show and
 * hide overrides call the base first and then forward to LandeTroADS. Readiness checks ask
 * FindState for a Loaded ad of the matching type. Gift and video requests both play a rewarded
 * video.
 */
using System;
using GameAnalyticsSDK.Wrapper;

/// <summary>
/// Maps the game's generic ad calls onto LandeTroADS using the single platform set in
/// GameEnviroment.
/// </summary>
public class LandeTroAdapter : AdsAdapter
{
    public override void Init()
    {
        base.Init();

		var platform = GameEnviroment.Instance.AD_Platform;

		// Must come before Init, along with the ids below; anything registered after Init is not
		// sent to Java.
		LandeTroADS.Instance.SetAdPlatorm(platform);
		LandeTroADS.Instance.SetAppId(platform,GameEnviroment.Instance.AD_AppId,GameEnviroment.Instance.AD_AppKey);

		LandeTroADS.Instance.SetAdvertisementId(platform, LandeTroADS.AdType.Insert, GameEnviroment.Instance.AD_InsertId);
		LandeTroADS.Instance.SetAdvertisementId(platform, LandeTroADS.AdType.Video, GameEnviroment.Instance.AD_VideoId);
		LandeTroADS.Instance.SetAdvertisementId(platform, LandeTroADS.AdType.Native,GameEnviroment.Instance.AD_NativeId);
		LandeTroADS.Instance.SetAdvertisementId(platform, LandeTroADS.AdType.Banner, GameEnviroment.Instance.AD_BannerId);

		LandeTroADS.Instance.Init();

        // Subscribed only after Init has been called.
        LandeTroADS.Instance.OnClick += Instance_OnClick;
    }

    private void Instance_OnClick(LandeTroADS.AdPlatform sdk, LandeTroADS.AdType adtype)
    {
        if (GameEnviroment.Instance.CurSkin == SkinName.DessertCrush && GameEnviroment.Instance.EditorChannel == Channel.TalentWalker)
        {
        }
    }

    public override void PlayVideo(Action callBack = null)
    {
        base.PlayVideo(callBack);
		LandeTroADS.Instance.ShowVideoAd();
    }
    public override bool GetNativeAdLoaded()
    {
		return LandeTroADS.Instance.FindState(LandeTroADS.AdType.Native, LandeTroADS.AdState.Loaded);
    }

    public override void ShowBanner()
    {
        base.ShowBanner();
		LandeTroADS.Instance.ShowBannerAd();
    }

	/// <summary>
	/// Returns true even when no interstitial is loaded; in that case ShowInterstitialAd shows
	/// nothing.
	/// </summary>
	public override bool ShowFullScreenADStep1(FullScreenADPos pos = FullScreenADPos.top)
    {
        base.ShowFullScreenADStep1(pos);
		LandeTroADS.Instance.ShowInterstitialAd();
        return true;
    }
    public override void ShowFullScreenADStep2()
    {
        base.ShowFullScreenADStep2();
    }

    public override void HideBanner()
    {
        base.HideBanner();
        // base.HideBanner still runs, but while HoldingBannerInGame is set the banner stays on
        // screen.
        if (GameEnviroment.Instance.HoldingBannerInGame)
        {
            return;
        }
        LandeTroADS.Instance.HideBannerAd();
    }

    public override void HideNativeAD()
    {
        base.HideNativeAD();
	    LandeTroADS.Instance.HideNativeAd();
    }

    public override void ShowNativeAD()
    {
        base.ShowNativeAD();
		LandeTroADS.Instance.ShowNativeAd();
    }

    public override void ShowGiftAd(Action callBack = null)
    {
        base.ShowGiftAd(callBack);
		LandeTroADS.Instance.ShowVideoAd();
    }

    public override void SetResumeAdOff()
    {
        base.SetResumeAdOff();
    }

    public override void SDKExit()
    {
        base.SDKExit();
    }

	/// <summary>
	/// pos is not used: any loaded interstitial on any registered platform counts as ready.
	/// </summary>
	public override bool IsFullScreenADReady (FullScreenADPos pos)
	{
		return LandeTroADS.Instance.FindState(LandeTroADS.AdType.Insert, LandeTroADS.AdState.Loaded);
	}

    /// <summary>
    /// Gift availability is judged by loaded videos, as ShowGiftAd plays a video.
    /// </summary>
    public override bool DoIsGiftAdAvailable()
    {
		return LandeTroADS.Instance.FindState(LandeTroADS.AdType.Video, LandeTroADS.AdState.Loaded);
    }

	public override bool DoCanPlayVideo ()
	{
		return LandeTroADS.Instance.FindState(LandeTroADS.AdType.Video, LandeTroADS.AdState.Loaded);
	}

	/// <summary>
	/// Forwards to LandeTroADS.TestAD, which bypasses priority to show from one platform or else
	/// request a load.
	/// </summary>
	public bool TestAD(LandeTroADS.AdPlatform sdk , LandeTroADS.AdType adtype)
	{
		return LandeTroADS.Instance.TestAD(sdk, adtype);
	}
}
