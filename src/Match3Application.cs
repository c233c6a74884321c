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

        GlobalVars.Ads = new AdsAdapter();

        Initor.InitPetScoreColor();

        UIWindowManager.Singleton = new UIWindowManager();
        LocalUser.Login();
        new SocialLoginManager();
        ChangeState(new LoginState());
    }
}
