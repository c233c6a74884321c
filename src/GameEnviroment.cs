/*
 * Holds the game's build and runtime settings as fields on one MonoBehaviour, which other code
 * reaches through the static Instance. Most values come from the inspector. OnValidate derives the
 * library and project paths from the asset folder. SetAdParameters and ClearADParameters write the
 * ad fields as a group. On Android, the channel, SDK name and SMS mode are read from manifest
 * meta-data through JNI, and ChannelName is the fallback when a value is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameEnviroment : MonoBehaviour
{
	/// <summary>
	/// Set by the constructor, so it refers to the most recently constructed instance; the channel
	/// and SDK lookups read ChannelName through it, not through this.
	/// </summary>
	public static GameEnviroment Instance;
	public int EffectLevel = 1;
	public bool UseUnityAds = true;
	public bool UseRewardCode;
	public Language CurLanguage;
	public string TA_AppId;
	public string AppUrl;
	public string FbUrl;
	public string FbAppLink;
	public string RateUrl;
	public string FacebookHeartId;
	public bool UseShaderEffects;
	public bool OpenDevModeOnMobile;
	public bool DisableRandom;
	public string BuildName;
	public string ServerName;
	public string GA_GameKey;
	public string GA_SecretKey;
	public int AddExtraSteps;
	public bool EnableGA;
	public bool EnableTD;
	public bool EnableUMeng;
	public bool EnableAdjust;
	public bool EnableRecordInit;
	public bool UseSms;
	public bool TestAD;
	public bool FastEnter;
	public bool EnableBugly;
	public string BuglyKey;
	public string UMengAppKey;
	public string AdjustId = string.Empty;
	public bool AdjustProductionMode = true;
	public bool UseChallenge = true;
	/// <summary>
	/// LibPath and ProjectPath are overwritten every time OnValidate runs, so values typed into the
	/// inspector do not last.
	/// </summary>
	public string LibPath = string.Empty;
	public string ProjectPath = string.Empty;
	public string ChannelName;
	public bool VictoryFailAnimation;
	public bool EnableFreeHeart;
	public bool EnableRiddleStage;
	public int TestRiddleStage;
	public bool TestTimeStage;
	public int TestVersionStageCount;
	public int HideStore;
	public bool PaymentPointUploadToServer;
	public bool OpenBigBlockGame;
	public bool UseSDKQuit;
	public SkinName CurSkin;
	public bool OffLineMode;
	public bool OpenAddOneStep;
	public bool OpenGiftGuide;
	public bool OpenTimeStage;
	public bool OpenPlaneBomb;
	public bool ABTestIncreaseIAP;
	public int BlockerSelectorWidth;
	public bool OpenAITest;
	public bool OpenCheckFuuu;
	public bool BirdFlyAnimation = true;
	public bool EnableAsyncOperation = true;
	public string Currency = "CNY";
	public List<string> ChannelPaymentIds = new List<string>();
	public bool useLoginUI = true;
	public bool useComic = true;
	public bool useMiniMap = true;
	public bool OpenGift = true;
	public Channel EditorChannel;
	public bool IsTestServer;
	public float PurchaseRemoveAds = 4.99f;
	public bool PurchaseExtraHeart = true;
	public bool EnableStarterPack = true;
	public bool EnableMoveWhenDroping = true;
	/// <summary>
	/// Cache behind LanguageStr. It is not serialized, so it starts empty on each load and is
	/// rebuilt from CurLanguage on the first read.
	/// </summary>
	[NonSerialized]
	private string m_languageStr;
	public LandeTroADS.AdPlatform AD_Platform;
	public string AD_AppId;
	public string AD_AppKey;
	public string AD_VideoId;
	public string AD_BannerId;
	public string AD_InsertId;
	public string AD_NativeId;
	public bool HoldingBannerInGame;
	public float HoldingBannerHeightReduce;
	public string KochavaAppKey;
	public string AppsFlyerKey;
	public GameEnviroment()
	{
		Instance = this;
	}

	/// <summary>
	/// Returns CurLanguage's enum name and caches it. A later change to CurLanguage is not seen
	/// until null or empty is assigned, which makes the next read rebuild it.
	/// </summary>
	[HideInInspector]
	public string LanguageStr
	{
		get
		{
			if (string.IsNullOrEmpty(this.m_languageStr))
			{
				this.m_languageStr = this.CurLanguage.ToString();
			}
			return this.m_languageStr;
		}
		set
		{
			this.m_languageStr = value;
		}
	}

	/// <summary>
	/// Strips every "ClientProject/Assets" from the data path to get the root. For example,
	/// "/work/ClientProject/Assets" gives ProjectPath "/work/" and LibPath "/work/Libs" plus a
	/// backslash. If the segment is absent, the whole data path becomes the root.
	/// </summary>
	public void OnValidate()
	{
		string rootPath = Application.dataPath.Replace("ClientProject/Assets", string.Empty);
		this.LibPath = rootPath + "Libs\\";
		this.ProjectPath = rootPath;
	}

	/// <summary>
	/// On Android, asks the current Unity activity to run goToMarket, and the using blocks release
	/// the Java references; on other platforms it does nothing.
	/// </summary>
	public void OpenMarket()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					activity.Call("goToMarket");
				}
			}
		}
	}

	/// <summary>
	/// Reads the LandeTro_Channel meta-data. It returns ChannelName when that value is empty or
	/// when not on Android. On any exception it returns ChannelName, or "error channel" if
	/// ChannelName is empty.
	/// </summary>
	public string GetChannelName()
	{
		try
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				if (unityPlayer == null)
				{
					return string.Empty;
				}
				AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaObject packageName = activity.Call<AndroidJavaObject>("getPackageName");
				AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
				string packageNameText = packageName.Call<string>("toString");
				// 128 is PackageManager.GET_META_DATA; without it the returned ApplicationInfo has
				// no metaData bundle to read.
				int getMetaDataFlag = 128;
				AndroidJavaObject applicationInfo = packageManager.Call<AndroidJavaObject>("getApplicationInfo", packageNameText, getMetaDataFlag);
				string channel = applicationInfo.Get<AndroidJavaObject>("metaData").Call<string>("getString", "LandeTro_Channel");
				if (string.IsNullOrEmpty(channel))
				{
					return GameEnviroment.Instance.ChannelName;
				}
				return channel;
			}
			else
			{
				return GameEnviroment.Instance.ChannelName;
			}
		}
		catch
		{
			if (string.IsNullOrEmpty(GameEnviroment.Instance.ChannelName))
			{
				return "error channel";
			}
			return GameEnviroment.Instance.ChannelName;
		}
	}

	/// <summary>
	/// Case-sensitive ordinal comparison with GetSDKName; off Android and iOS, only an empty string
	/// matches.
	/// </summary>
	public bool CheckIsSDK(string sdk)
	{
		return this.GetSDKName().Equals(sdk);
	}

	/// <summary>
	/// Unlike GetChannelName, this has no catch, so a failed JNI lookup throws to the caller.
	/// </summary>
	public string GetSDKName()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			string metaStringAndroid = this.GetMetaStringAndroid("sdkName");
			if (string.IsNullOrEmpty(metaStringAndroid))
			{
				return GameEnviroment.Instance.ChannelName;
			}
			return metaStringAndroid;
		}
		else
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return GameEnviroment.Instance.ChannelName;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// True only on Android when the useSms meta-data is exactly "open"; the UseSms field is not
	/// consulted.
	/// </summary>
	public bool IsSmsMode()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			string metaStringAndroid = this.GetMetaStringAndroid("useSms");
			if (string.IsNullOrEmpty(metaStringAndroid))
			{
				return false;
			}
			return metaStringAndroid.Equals("open");
		}
		else
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return false;
			}
			return false;
		}
	}

	/// <summary>
	/// Has no platform check, so call it only on Android; it returns null when the key is not in
	/// the bundle.
	/// </summary>
	public string GetMetaStringAndroid(string key)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageName = activity.Call<AndroidJavaObject>("getPackageName");
		AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
		string packageNameText = packageName.Call<string>("toString");
		int getMetaDataFlag = 128;
		AndroidJavaObject applicationInfo = packageManager.Call<AndroidJavaObject>("getApplicationInfo", packageNameText, getMetaDataFlag);
		return applicationInfo.Get<AndroidJavaObject>("metaData").Call<string>("getString", key);
	}

	public void ClearADParameters()
	{
		this.AD_Platform = LandeTroADS.AdPlatform.none;
		this.AD_AppId = string.Empty;
		this.AD_AppKey = string.Empty;
		this.AD_InsertId = string.Empty;
		this.AD_VideoId = string.Empty;
		this.AD_BannerId = string.Empty;
		this.AD_NativeId = string.Empty;
	}

	/// <summary>
	/// The parameters put insertId before videoid, which differs from the field order above.
	/// </summary>
	public void SetAdParameters(LandeTroADS.AdPlatform platform, string appid, string appkey, string insertId, string videoid, string bannerId, string nativeId)
	{
		this.AD_Platform = platform;
		this.AD_AppId = appid;
		this.AD_AppKey = appkey;
		this.AD_InsertId = insertId;
		this.AD_VideoId = videoid;
		this.AD_BannerId = bannerId;
		this.AD_NativeId = nativeId;
	}
}
