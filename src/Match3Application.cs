using UnityEngine;

/// <summary>
/// The game's application object. On its first frame it reads the settings, makes the catalogue
/// and the ads, logs the player in and enters the map.
/// </summary>
public class Match3Application : BaseApplication
{
    public static Match3Application Singleton;

    /// <summary>
    /// Set when the next return to the game must not pop a full-screen ad.
    /// </summary>
    public bool SkipNextAdPop;

    protected override void Awake()
    {
        base.Awake();
        Singleton = this;
    }

    void Start()
    {
        CustomConfig.Init(new ConfigOperator(Resources.Load("Config/GameConfig") as TextAsset));
        CustomConfig.InitBuildConfig(new ConfigOperator(Resources.Load("Config/BuildConfig") as TextAsset));
        CapsConfig.Init(new ConfigOperator(Resources.Load("Config/GameConfig") as TextAsset));

        GameEnviroment.Instance.ChannelName = GameEnviroment.Instance.GetChannelName();
        new PaymentManager();
        Initor.InitPayment();
        PaymentManager.GetInstance().InitPayImplement();

        if (GameEnviroment.Instance.AD_Platform != LandeTroADS.AdPlatform.none)
        {
            GlobalVars.Ads = new LandeTroAdapter();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            new GameObject("GPPluginNewBinding").AddComponent<GPPluginNewBinding>().Init();
            GlobalVars.Ads = new GPNewADSAdapter();
        }
        else
        {
            GlobalVars.Ads = new AdsAdapter();
        }
        if (GameEnviroment.Instance.EnableAdjust)
        {
            Adjust.Instance.onCreate();
        }

        Initor.InitPetScoreColor();

        UIWindowManager.Singleton = new UIWindowManager();
        LocalUser.Login();
        RiddleManager.Singleton = new RiddleManager();
        new SocialLoginManager();
        ChangeState(new LoginState());
    }

    /// <summary>
    /// Leaving the game pauses the trackers and the ads; coming back shows the full-screen ad,
    /// unless SkipNextAdPop asked to skip it once or the player bought the removal of ads.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (GameEnviroment.Instance.EnableAdjust)
            {
                Adjust.Instance.onPause();
            }
            LandeTroADS.Instance.onPause();
            return;
        }
        if (GameEnviroment.Instance.EnableAdjust)
        {
            Adjust.Instance.onResume();
        }
        LandeTroADS.Instance.onResume();
        if (SkipNextAdPop)
        {
            SkipNextAdPop = false;
        }
        else if (!PaymentManager.PurchaseCloseAd())
        {
            GlobalVars.Ads.ShowFullScreenAD(FullScreenADPos.SwithIn);
        }
    }
}
