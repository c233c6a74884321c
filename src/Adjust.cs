/*
 * Drives the Adjust Android SDK through Unity's Java bridge. onCreate builds an AdjustConfig from
 * GameEnviroment's app id and production flag, starts the SDK and reports a resume. TrackEvent and
 * TrackRevenue send events, and onPause and onResume forward lifecycle changes. Every method
 * returns at once when not running on Android, and each call into Java catches and logs its
 * exception instead of throwing. onCreate must succeed first, since the other calls use the class
 * handle it stores.
 */
using System;
using UnityEngine;

public class Adjust
{
	#region Singleton
	
	/// <summary>
	/// Assigned once by the static constructor, so it is set before any instance member can be
	/// reached.
	/// </summary>
	public static Adjust Instance;

	static Adjust()
	{
		if (Instance == null)
		{
			Instance = new Adjust();
		}
		else
		{
			throw new Exception("init adjust error!");
		}
	}

	/// <summary>
	/// Handle to the Java Adjust class; it stays null until onCreate gets past its first line in
	/// the try block.
	/// </summary>
	private AndroidJavaClass _plugin;

	public void onCreate()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}

		// Stops a second call from building another config and starting the SDK again.
		if (_plugin != null)
		{
			return;
		}

		try
		{
			_plugin = new AndroidJavaClass("com.adjust.sdk.Adjust");

			AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
			// AdjustProductionMode true gives "production", false gives "sandbox".
			var environment = GameEnviroment.Instance.AdjustProductionMode ? "production" : "sandbox";
			// Constructor arguments go to the Java AdjustConfig in this order: current activity,
			// app id, environment string, then the boolean flag.
			AndroidJavaObject config = new AndroidJavaObject("com.adjust.sdk.AdjustConfig", 
			                                                 activity, 
			                                                 GameEnviroment.Instance.AdjustId, 
			                                                 environment, 
			                                                 true);

			// The log level is set on the config before onCreate hands it to the SDK.
			AndroidJavaObject logLevel = new AndroidJavaClass("com.adjust.sdk.LogLevel").GetStatic<AndroidJavaObject>("VERBOSE");
			config.Call("setLogLevel", logLevel);
			_plugin.CallStatic("onCreate", config);
			_plugin.CallStatic("onResume");
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
	}

	private void runOnUiThread()
	{
	}

	#endregion

	public void TrackEvent(string code)
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}

		try
		{
			AndroidJavaObject adjustEvent = new AndroidJavaObject("com.adjust.sdk.AdjustEvent", code);
			// If onCreate has not run, _plugin is null here; the resulting exception is caught and
			// logged, and the event is dropped.
			_plugin.CallStatic("trackEvent", adjustEvent);
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
	}

	public void TrackRevenue(string code, float price)
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}

		try
		{
			AndroidJavaObject adjustEvent = new AndroidJavaObject("com.adjust.sdk.AdjustEvent", code);
			// The float is widened to double for the Java call and always tagged "USD"; a price of
			// 1.99f reaches Java as 1.99000000953674, the nearest double to that float.
			adjustEvent.Call("setRevenue", (double)price, "USD");
			_plugin.CallStatic("trackEvent", adjustEvent);
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
	}

	public void onPause()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}

		try
		{
			_plugin.CallStatic("onPause");
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
	}

	public void onResume()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}

		try
		{
			_plugin.CallStatic("onResume");
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
	}
}
