/*
 * Holds game-wide static settings: version identifiers, lucky draw values, stage thresholds, guide
 * rewards and coin tables. Init first lets InitVersionCode replace the default version fields for
 * the current skin. It then reads guide rewards and stage thresholds from the given config.
 * InitBuildConfig is separate: it parses comma-separated coin tables and map area end positions,
 * and it writes those positions into CapsConfig.
 */
using System.Collections.Generic;

public class CustomConfig
{
	/// <summary>
	/// InitVersionCode sets these three fields together for each skin it matches; any other skin
	/// keeps these defaults.
	/// </summary>
	public static int clientVersionNumber = 5003029;
    public static string VersionString = "5003029";
    public static string GAVersion = "5.0.3029";

	public static string ProjectCode = "ComeOnCooky";

	public static float LukyDrawStartSpeed = 800;
	public static float LuckyDrawAccelerate = -80;

	public static int OpenLuckyDrawStage = 25;
	public static int OpenGiftStage = 0;
    /// <summary>
    /// This has no initializer, so it stays 0 until Init reads it.
    /// </summary>
    public static int OpenFailWatchVideoStage;

    public static int DrawCoin = 35;

	public static readonly string BeeEatEffect = "MilkPotbrokenEffect";

    

    public static void InitVersionCode()
    {
        // The skin is compared branch by branch. One skin with a channel check sets values only
        // for two channels, so its other channels keep the defaults.
        if (GameEnviroment.Instance.CurSkin == SkinName.CandyCrush)
        {
            clientVersionNumber = 703172;
            VersionString = "703172";
            GAVersion = "7.0.3172";
        }
        else if (GameEnviroment.Instance.CurSkin == SkinName.CandyWorld)
        {
            if (GameEnviroment.Instance.EditorChannel == Channel.GooglePlay)
            {
                clientVersionNumber = 7003151;
                VersionString = "7003151";
                GAVersion = "7.00.3151";
            }
            else
            {
                clientVersionNumber = 1003115;
                VersionString = "1003115";
                GAVersion = "1.0.3115";
            }
        }
        else if (GameEnviroment.Instance.CurSkin == SkinName.FishCrush)
        {
            clientVersionNumber = 703151;
            VersionString = "703151";
            GAVersion = "7.0.3151";
        }
        else if (GameEnviroment.Instance.CurSkin == SkinName.CookieBlast)
        {
            clientVersionNumber = 173151;
            VersionString = "173151";
            GAVersion = "1.7.3151";
        }
        else if (GameEnviroment.Instance.CurSkin == SkinName.DessertCrush)
        {
            if (GameEnviroment.Instance.EditorChannel == Channel.GooglePlay)
            {
                clientVersionNumber = 683;
                VersionString = "683";
                GAVersion = "6.8.3";
            }
            else if (GameEnviroment.Instance.EditorChannel == Channel.TalentWalker)
            {
                clientVersionNumber = 683;
                VersionString = "683";
                GAVersion = "6.8.3";
            }
        }
        else if (GameEnviroment.Instance.CurSkin == SkinName.JewelMania)
        {
            clientVersionNumber = 143151;
            VersionString = "143151";
            GAVersion = "1.4.3151";
        }
        else if (GameEnviroment.Instance.CurSkin == SkinName.CandyMania)
        {
            clientVersionNumber = 3;
            VersionString = "3";
            GAVersion = "3";
        }
        else if (GameEnviroment.Instance.CurSkin == SkinName.FarmCrush)
        {
            clientVersionNumber = 1;
            VersionString = "1";
            GAVersion = "1";
        }
    }

    public static void Init(ConfigOperator config)
    {
        InitVersionCode();

        // Empty pieces are dropped, so "a||b" or a trailing "|" adds no empty reward. Each call
        // appends to GuideRewards and never clears it.
        string[] guideRewards = config.GetStringValue("GuideRewards").Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < guideRewards.Length; i++)
        {
            GuideRewards.Add(CapsConfig.TranslateStrToRewards(guideRewards[i]));
        }

        // These three thresholds replace their defaults with whatever the config holds.
        OpenLuckyDrawStage = config.GetIntValue("OpenLuckyDrawStage");
        OpenGiftStage = config.GetIntValue("OpenGiftStage");
        OpenFailWatchVideoStage = config.GetIntValue("OpenFailWatchVideoStage");
    }

    /// <summary>
    /// The list is created when the type initializes, so it already exists before Init appends to
    /// it.
    /// </summary>
    public static List<GameRewards> GuideRewards = new List<GameRewards>();

	/// <summary>
	/// CoinBase and CoinExtra stay null when their config value is missing or empty.
	/// </summary>
	public static int[] CoinBase;
    public static int[] CoinExtra;

    public static void InitBuildConfig(ConfigOperator config)
    {
        string coinBaseStr = config.GetStringValue("CoinBase");
        if (!string.IsNullOrEmpty(coinBaseStr))
        {
            // There is one slot per comma-separated piece: "10,20,30" becomes {10, 20, 30}.
            var array = coinBaseStr.Split(',');
            CoinBase = new int[array.Length];
            for (int i = 0; i < CoinBase.Length; i++ )
            {
                CoinBase[i] = TypeExtend.ToInt(array[i]);
            }
        }
        string coinExtraStr = config.GetStringValue("CoinExtra");
        if (!string.IsNullOrEmpty(coinExtraStr))
        {
            var array = coinExtraStr.Split(',');
            CoinExtra = new int[array.Length];
            for (int i = 0; i < CoinExtra.Length; i++)
            {
                CoinExtra[i] = TypeExtend.ToInt(array[i]);
            }
        }

        string mapAreaEndPosZStr = config.GetStringValue("MapAreaEndPosZ");
        // With no value, CapsConfig.MapAreaEndPoszArray is left as it was.
        if (!string.IsNullOrEmpty(mapAreaEndPosZStr))
        {
            var array = mapAreaEndPosZStr.Split(',');
            CapsConfig.MapAreaEndPoszArray = new float[array.Length];
            for (int i = 0; i < CapsConfig.MapAreaEndPoszArray.Length; i++)
            {
                // The values are read with a '.' decimal point whatever the device's culture, and
                // text that is not a number throws.
                CapsConfig.MapAreaEndPoszArray[i] = System.Convert.ToSingle(array[i], System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
