/*
 * Maps the AdsAdapter operations onto the GPPluginNewBinding singleton, covering rewarded video,
 * interstitials by position, banner, gift, native ads, exit and level reporting. Most calls are
 * wrapped in try/catch blocks that log the exception and then return false or do nothing, so
 * plugin errors stay inside the adapter. The video and gift availability checks each send one
 * GameAnalytics design event the first time that ad type is unavailable while GA is enabled. The
 * interstitial, banner and native show paths return early when HasBuyRemoveAds is set. The video
 * and gift paths do not check it.
 */
using GameAnalyticsSDK.Wrapper;
using System;
using UnityEngine;

public class GPNewADSAdapter : AdsAdapter
{
    /// <summary>
    /// These flags make each failure event fire at most once per adapter instance, because nothing
    /// resets them.
    /// </summary>
    bool hasSubmitNoVideo = false;
    bool hasSubmitNoGift = false;
    public GPNewADSAdapter() : base()
    {
    }

    public override bool DoCanPlayVideo()
    {
        if (GPPluginNewBinding.GetInstance().CanPlayVideo())
            return true;

        // The flag is tested first, so after the first submission GameEnviroment.Instance is no
        // longer read on this path.
        if (!hasSubmitNoVideo && GameEnviroment.Instance.EnableGA)
        {
            GA_Wrapper.AddDesignEvent("ADData:Reqeust Video Failed");
            hasSubmitNoVideo = true;
        }
        return false;
    }

    public override void PlayVideo(Action callBack)
    {
        GPPluginNewBinding.GetInstance().PlayVideo(callBack);
        // This runs after every video request, whether or not an ad actually plays. If the
        // plugin's PlayVideo throws, this step is skipped, because this method has no try/catch.
        SetResumeAdOff();
    }

    public override bool IsFullScreenADReady(FullScreenADPos pos)
    {
        switch (pos)
        {
            case FullScreenADPos.Win:
                return GPPluginNewBinding.GetInstance().IsInterstitialWinReady();
            case FullScreenADPos.Failed:
                return GPPluginNewBinding.GetInstance().IsInterstitialFailedReady();
            case FullScreenADPos.Main:
                return GPPluginNewBinding.GetInstance().IsInterstitialMainReady();
        }

        // Pause and SwithIn are not matched above, so their readiness comes from the base class.
        return base.IsFullScreenADReady(pos);
    }

    /// <summary>
    /// Returns true only when a plugin show call returned without throwing. Pause and SwithIn can
    /// be shown here even though the readiness check sends them to the base class.
    /// </summary>
    public override bool ShowFullScreenADStep1(FullScreenADPos pos)
    {
        try
        {
            if (HasBuyRemoveAds)
                return false;

            switch (pos)
            {
                case FullScreenADPos.Win:
                    GPPluginNewBinding.GetInstance().ShowInterstitialWin();
                    return true;
                case FullScreenADPos.Failed:
                    GPPluginNewBinding.GetInstance().ShowInterstitialFail();
                    return true;
                case FullScreenADPos.Main:
                    GPPluginNewBinding.GetInstance().ShowInterstitialMain();
                    return true;
                case FullScreenADPos.Pause:
                    GPPluginNewBinding.GetInstance().ShowInterstitialPause();
                    return true;
                case FullScreenADPos.SwithIn:
                    GPPluginNewBinding.GetInstance().ShowInterstitialSwichIn();
                    return true;
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Exp when call ad " + pos.ToString() + " : " + e.ToString());
        }
        // This is reached for positions that have no case above and after a caught exception.
        return false;
    }

    /// <summary>
    /// This is left empty because step 1 already triggers the display.
    /// </summary>
    public override void ShowFullScreenADStep2()
    {
    }

    public override void ShowBanner()
    {
        if (HasBuyRemoveAds)
            return;
        try
        {
            GPPluginNewBinding.GetInstance().ShowBanner();
        }
        catch (Exception e)
        {
            Debug.LogError("Exp when ShowBanner : " + e.ToString());
        }
    }

    /// <summary>
    /// This is not gated by HasBuyRemoveAds, so a banner can still be hidden after the purchase.
    /// </summary>
    public override void HideBanner()
    {
        try
        {
            GPPluginNewBinding.GetInstance().HideBanner();
        }
        catch (Exception e)
        {
            Debug.LogError("Exp when HideBanner : " + e.ToString());
        }
    }

    public override void SetResumeAdOff()
    {
        try
        {
            GPPluginNewBinding.GetInstance().SetResumeAdOff();
        }
        catch (Exception e)
        {
            Debug.LogError("Exp when SetResumeAdOff : " + e.ToString());
        }
    }

    public override bool DoIsGiftAdAvailable()
    {
        try
        {
            if (GPPluginNewBinding.GetInstance().IsGiftAdAvailable())
                return true;
            if (!hasSubmitNoGift && GameEnviroment.Instance.EnableGA)
            {
                GA_Wrapper.AddDesignEvent("ADData:Reqeust Gift Failed");
                hasSubmitNoGift = true;
            }
            return false;
        }
        catch (Exception e)
        {
            Debug.LogError("Exp when IsGiftAdAvailable : " + e.ToString());
            return false;
        }
    }

    public override void ShowGiftAd(Action callBack)
    {
        try
        {
            GPPluginNewBinding.GetInstance().ShowGiftAd();
            // callBack runs as soon as ShowGiftAd returns, not when the ad finishes. An exception
            // thrown by callBack is caught and logged like a plugin error.
            callBack();
        }
        catch (Exception e)
        {
            Debug.LogError("Exp when ShowGiftAd : " + e.ToString());
        }
    }

    public override bool GetNativeAdLoaded()
    {
        try
        {
            return GPPluginNewBinding.GetInstance().GetNativeAdLoaded();
        }
        catch (Exception e)
        {
            Debug.LogError("Exp when GetNativeAdLoaded : " + e.ToString());
            return false;
        }
    }
    public override void ShowNativeAD()
    {
        // GetNativeAdLoaded already turns plugin exceptions into false, so a failing check just
        // skips the show.
        if (!GetNativeAdLoaded() || HasBuyRemoveAds)
            return;
        try
        {
            GPPluginNewBinding.GetInstance().ShowNativeAD();
        }
        catch (Exception e)
        {
            Debug.LogError("Exp when ShowNativeAD : " + e.ToString());
        }
    }

    public override void HideNativeAD()
    {
        try
        {
            GPPluginNewBinding.GetInstance().HideNativeAD();
        }
        catch (Exception e)
        {
            Debug.LogError("Exp when HideNativeAD : " + e.ToString());
        }
    }

    public override void SDKExit()
    {
        try
        {
            GPPluginNewBinding.GetInstance().SDKExit();
        }
        catch (Exception e)
        {
            Debug.LogError("Exp when SDKExit : " + e.ToString());
        }
    }

    public override void SetLevel(int level)
    {
        // This call is not wrapped, so plugin exceptions reach the caller.
        GPPluginNewBinding.GetInstance().SetLevel(level);
    }
}
