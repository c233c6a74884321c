/*
 * Tests the game's ad layer: each test starts a fresh game through Host, drives it with frames,
 * pauses and plugin callbacks, then checks the console output, LandeTroADS states and the saved
 * PlayerPrefs file. The constructor points Console at m_log, and Log() returns and clears what was
 * written since its last call, so each check sees only the steps before it. Dispose restores
 * standard output and the static GPPluginBridge.AdsReady, which every test shares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class AdsTests : IDisposable
{
    private readonly StringWriter m_log = new StringWriter();

    public AdsTests()
    {
        Console.SetOut(m_log);
    }

    public void Dispose()
    {
        GPPluginBridge.AdsReady = true;
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
    }

    private string Log()
    {
        string text = m_log.ToString();
        m_log.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>
    /// Queued messages reach their object only on the next frame, so one frame is run here.
    /// </summary>
    private static void Send(string method, string text)
    {
        UnityPlayer.UnitySendMessage("LandeTroADS", method, text);
        PlayerLoop.RunFrame();
    }

    private static bool Has(LandeTroADS.AdType type, LandeTroADS.AdState state)
    {
        return LandeTroADS.Instance.FindState(type, state);
    }

    private static void StartLandeTro(string dataPath = null)
    {
        // upltv with app id a1, interstitial id i1 and video id v1, as the first test's Init line
        // shows.
        Host.Start(e => e.SetAdParameters(LandeTroADS.AdPlatform.upltv, "a1", "", "i1", "v1", "", ""), dataPath, RuntimePlatform.Android);
    }

    private static void StartGP(Action<GameEnviroment> settings = null, string dataPath = null)
    {
        Host.Start(settings, dataPath, RuntimePlatform.Android);
    }

    private static void Pause(bool pause)
    {
        PlayerLoop.Pause(pause);
    }

    [Fact]
    public void LandeTroInitLoadsThenShowsVideoAndResumeAd()
    {
        // Host.Start already ran the frame in which Init was logged.
        StartLandeTro();
        Assert.Contains("ADManager: Init [{\"appid\":\"a1\",\"appkey\":\"\",\"sdk\":\"upltv\",\"debug\":\"\",\"insert\":\"i1\",\"video\":\"v1\"}]", Log());
        // The next frame asks for an interstitial and a video, but no banner.
        PlayerLoop.RunFrame();
        string log = Log();
        Assert.Contains("ADManager: LoadInterstitial upltv", log);
        Assert.Contains("ADManager: LoadVideo upltv", log);
        Assert.DoesNotContain("LoadBanner", log);
        PlayerLoop.RunFrame();
        Assert.True(GlobalVars.Ads.CanPlayVideo());

        bool rewarded = false;
        // Here the reward runs inside PlayVideo; the GP test below gets it only a frame later.
        GlobalVars.Ads.PlayVideo(() => rewarded = true);
        Assert.True(rewarded);
        Assert.Contains("ADManager: ShowRewardVideo upltv", Log());
        PlayerLoop.RunFrame();
        Assert.True(Has(LandeTroADS.AdType.Video, LandeTroADS.AdState.Played));

        // The resume shows an interstitial.
        Pause(true);
        Pause(false);
        log = Log();
        Assert.Contains("ADManager: onPause", log);
        Assert.Contains("ADManager: onResume", log);
        Assert.Contains("ADManager: ShowInterstitial upltv", log);

        // Once this is turned off, the next resume shows nothing.
        GlobalVars.Ads.SetResumeAdOff();
        Pause(true);
        Pause(false);
        Assert.DoesNotContain("show ad", Log());
        Assert.False(Match3Application.Singleton.SkipNextAdPop);

        // With the removal of ads bought, coming back shows no ad, though LandeTro's show does not check it.
        StartLandeTro(Host.Saved("RemoveAD=1"));
        Pause(true);
        Pause(false);
        log = Log();
        Assert.Contains("ADManager: onResume", log);
        Assert.DoesNotContain("show ad", log);
    }

    [Fact]
    public void GPVideoRewardComesFromThePluginAndInterstitialsGoThroughItsPackage()
    {
        // With this skin the GP bridge's log names com.landetro.appgobinder.
        StartGP(e => e.CurSkin = SkinName.CandyMonsterLegend);
        bool rewarded = false;
        GlobalVars.Ads.PlayVideo(() => rewarded = true);
        // The reward waits for the plugin's answer, which comes a frame later.
        Assert.False(rewarded);
        PlayerLoop.RunFrame();
        Assert.True(rewarded);

        Assert.True(GlobalVars.Ads.ShowFullScreenAD(FullScreenADPos.Win));
        string log = Log();
        Assert.Contains("GPPluginBridge com.landetro.appgobinder: PlayVideo", log);
        Assert.Contains("GPPluginBridge com.landetro.appgobinder: ShowInterstitialWin", log);
    }

    [Fact]
    public void GPTrackSendsAPointOnceAndSavesIt()
    {
        string data = Host.Start(null, null, RuntimePlatform.Android);
        GPPluginNewBinding.GetInstance().Track("ev1");
        // A point already sent is not sent again.
        GPPluginNewBinding.GetInstance().Track("ev1");
        Assert.Single(Regex.Matches(Log(), "TrackEvent ev1"));
        // PlayerPrefs writes its file at each change, so no Save is needed before reading it.
        Assert.Contains("AdjustPoints=ev1", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
    }

    [Fact]
    public void AdjustStartsInProductionAndTracksRevenue()
    {
        // buy1 with revenue 2.5 is logged as 2.5 USD, and the pause reaches Adjust as onPause.
        Host.Start(e => { e.EnableAdjust = true; e.AdjustId = "t1"; }, null, RuntimePlatform.Android);
        Adjust.Instance.TrackRevenue("buy1", 2.5f);
        Pause(true);
        string log = Log();
        Assert.Contains("Adjust: onCreate app token t1, environment production, log level VERBOSE", log);
        Assert.Contains("Adjust: trackEvent buy1, revenue 2.5 USD", log);
        Assert.Contains("Adjust: onPause", log);
    }

    [Fact]
    public void ChannelAndSmsModeComeFromTheManifestOnAndroidOnly()
    {
        // On Android, LandeTro_Channel=MG selects WP_MG payment and the SDK name MG, and
        // useSms=open turns on SMS mode.
        Host.Start(null, null, RuntimePlatform.Android, new Dictionary<string, string> { { "LandeTro_Channel", "MG" }, { "useSms", "open" } });
        Assert.Equal(PurchaseMethod.WP_MG, PaymentManager.GetInstance().PayingMethod);
        Assert.True(GameEnviroment.Instance.IsSmsMode());
        Assert.Equal("MG", GameEnviroment.Instance.GetSDKName());
        Log();

        // On LinuxPlayer the channel is ignored and, even with upltv ads and Adjust on, no
        // ADManager or Adjust line is logged.
        Host.Start(e => { e.AD_Platform = LandeTroADS.AdPlatform.upltv; e.EnableAdjust = true; }, null, RuntimePlatform.LinuxPlayer, new Dictionary<string, string> { { "LandeTro_Channel", "MG" } });
        Assert.NotEqual(PurchaseMethod.WP_MG, PaymentManager.GetInstance().PayingMethod);
        Assert.False(GameEnviroment.Instance.IsSmsMode());
        GlobalVars.Ads.PlayVideo(() => { });
        GlobalVars.Ads.ShowFullScreenAD(FullScreenADPos.Main);
        Pause(true);
        Pause(false);
        string log = Log();
        Assert.DoesNotContain("ADManager", log);
        Assert.DoesNotContain("Adjust:", log);
        Assert.DoesNotContain("Error", log);
    }

    [Fact]
    public void FullScreenAdKeepsItsIntervalUnlessForcedOrTesting()
    {
        StartGP();
        GPPluginBridge.AdsReady = false;
        Assert.False(GlobalVars.Ads.ShowFullScreenAD(FullScreenADPos.Main));
        GPPluginBridge.AdsReady = true;
        // The failed show used up the interval.
        Assert.False(GlobalVars.Ads.ShowFullScreenAD(FullScreenADPos.Main));
        // A second argument of false ignores the interval; the next plain call still fails.
        Assert.True(GlobalVars.Ads.ShowFullScreenAD(FullScreenADPos.Main, false));
        Assert.False(GlobalVars.Ads.ShowFullScreenAD(FullScreenADPos.Main));

        // With TestAD on, a plain call shows again after 20 ms of real time and no frames.
        GameEnviroment.Instance.TestAD = true;
        Thread.Sleep(20);
        Assert.True(GlobalVars.Ads.ShowFullScreenAD(FullScreenADPos.Main));
    }

    [Fact]
    public void VideoAndGiftAvailabilityAreEachKeptForThirtySeconds()
    {
        StartGP();
        // Video is checked at 0 s and the gift at 20 s; with the plugin then not ready, video
        // stays true to 30 s and is false at 35 s, while the gift holds to 50 s.
        Assert.True(GlobalVars.Ads.CanPlayVideo());
        Host.Wait(20f);
        Assert.True(GlobalVars.Ads.IsGiftAdAvailable());
        GPPluginBridge.AdsReady = false;
        Assert.True(GlobalVars.Ads.CanPlayVideo());
        Host.Wait(15f);
        Assert.False(GlobalVars.Ads.CanPlayVideo());
        Assert.True(GlobalVars.Ads.IsGiftAdAvailable());
    }

    [Fact]
    public void RemoveAdsTurnsOnOnlyIsSavedAndStopsFullScreenAdsAndBanners()
    {
        // StartGP does not return the folder, so the test makes one to read PlayerPrefs.txt from.
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        StartGP(null, data);
        // Setting false after true leaves it on, and it is saved as RemoveAD=1.
        GlobalVars.Ads.HasBuyRemoveAds = true;
        GlobalVars.Ads.HasBuyRemoveAds = false;
        Assert.True(GlobalVars.Ads.HasBuyRemoveAds);
        Assert.Contains("RemoveAD=1", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));

        // Read back from the saved value: no full-screen ad and no banner call, though the
        // yunbubinder plugin is still fetched.
        StartGP(null, Host.Saved("RemoveAD=1"));
        Assert.True(GlobalVars.Ads.HasBuyRemoveAds);
        Assert.False(GlobalVars.Ads.ShowFullScreenAD(FullScreenADPos.Main));
        GlobalVars.Ads.ShowBanner();
        string log = Log();
        Assert.Contains("GPPluginBridge com.landetro.yunbubinder: getInstance", log);
        Assert.DoesNotContain("ShowInterstitialMain", log);
        Assert.DoesNotContain("ShowBanner", log);
    }

    [Fact]
    public void LandeTroCallbacksSetTheStateAndReloadOnCancel()
    {
        StartLandeTro();
        Host.Wait(0.1f);
        int rewards = 0;
        LandeTroADS.Instance.OnReward += (sdk, type) => rewards++;
        // Messages are platform|type|code|text, type 0 being the interstitial: 10003 click, 10004
        // and 10099 played, 10007 reward, 10002 loaded, 10005 requesting.
        var codes = new[] { ("10003", LandeTroADS.AdState.Click), ("10004", LandeTroADS.AdState.Played), ("10099", LandeTroADS.AdState.Played), ("10007", LandeTroADS.AdState.Reward), ("10002", LandeTroADS.AdState.Loaded), ("10005", LandeTroADS.AdState.Requesting) };
        foreach (var (code, state) in codes)
        {
            Send("AdCallback", "upltv|0|" + code + "|m");
            Assert.True(Has(LandeTroADS.AdType.Insert, state), code);
        }
        // Exactly one callback raises OnReward; the next check reads only the log after the first
        // 'Insert cancel!'.
        Assert.Equal(1, rewards);
        // A cancel is recorded, then the next ad is requested at once.
        Assert.Contains("ADManager: LoadInterstitial upltv", Log().Split("Insert cancel!")[1]);
        PlayerLoop.RunFrame();
        Assert.True(Has(LandeTroADS.AdType.Insert, LandeTroADS.AdState.Loaded));
    }

    [Fact]
    public void LandeTroGiftNeedsAVideoAndLoadsKeepReadyAdsAndSkipPlatformsWithoutIds()
    {
        // No video id this time.
        Host.Start(e => e.SetAdParameters(LandeTroADS.AdPlatform.upltv, "a1", "", "i1", "", "", ""), null, RuntimePlatform.Android);
        // With no video the gift is unavailable, though the interstitial is loaded.
        Host.Wait(31f);
        Assert.True(Has(LandeTroADS.AdType.Insert, LandeTroADS.AdState.Loaded));
        Assert.False(GlobalVars.Ads.IsGiftAdAvailable());

        // ledou has an app id but no interstitial id, so it is asked for no load.
        LandeTroADS.Instance.SetAdPlatorm(LandeTroADS.AdPlatform.ledou);
        LandeTroADS.Instance.SetAppId(LandeTroADS.AdPlatform.ledou, "a2");
        Log();
        LandeTroADS.Instance.LoadInterstitialAd();
        Assert.DoesNotContain("ADManager: LoadInterstitial", Log());
        Assert.True(Has(LandeTroADS.AdType.Insert, LandeTroADS.AdState.Loaded));
    }

    [Fact]
    public void LandeTroReloadsAfterErrorsUntilTheTenth()
    {
        StartLandeTro();
        Host.Wait(0.1f);
        Log();
        // Type 2 is the video: ten errors bring nine reloads, none after the tenth.
        for (int i = 0; i < 10; i++)
        {
            Send("AdCallback", "upltv|2|10006|e");
        }
        Assert.Equal(9, Regex.Matches(Log(), "ADManager: LoadVideo").Count);
        Assert.True(Has(LandeTroADS.AdType.Video, LandeTroADS.AdState.Error));
    }

    [Fact]
    public void LandeTroShowsFromTheFirstInitialisedPlatformWithALoadedAd()
    {
        StartLandeTro();
        LandeTroADS ads = LandeTroADS.Instance;
        // ledou has ids but no init callback yet, so the show goes to upltv.
        ads.SetAdPlatorm(LandeTroADS.AdPlatform.ledou);
        ads.SetAppId(LandeTroADS.AdPlatform.ledou, "a2");
        ads.SetAdvertisementId(LandeTroADS.AdPlatform.ledou, LandeTroADS.AdType.Insert, "i2");
        Host.Wait(0.1f);
        ads.ShowInterstitialAd();
        Assert.Contains("ADManager: ShowInterstitial upltv", Log());

        Send("InitCallback", "ledou|10000|ok");
        PlayerLoop.RunFrame();
        // Played leaves upltv nothing loaded: the next show reloads it and shows from ledou,
        // initialised by code 10000.
        Send("AdCallback", "upltv|0|10004|m");
        Log();
        ads.ShowInterstitialAd();
        string log = Log();
        Assert.Contains("ADManager: LoadInterstitial upltv", log);
        Assert.Contains("ADManager: ShowInterstitial ledou", log);
    }
}
