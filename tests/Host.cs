using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does: a new scene with the GameEnviroment object (its values
/// set by the test, as the Inspector would), the Windows Phone app's store and the
/// Match3Application object, then frames.
/// </summary>
public static class Host
{
    /// <summary>
    /// Starts the game on a new data folder, or on the given one to start it again.
    /// </summary>
    public static string Start(Action<GameEnviroment> settings = null, string dataPath = null, RuntimePlatform platform = RuntimePlatform.LinuxPlayer, Dictionary<string, string> metaData = null)
    {
        GameObject.ClearScene();
        if (dataPath == null)
        {
            dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
        }
        Application.persistentDataPath = dataPath;
        Application.platform = platform;
        UnityPlayer.MetaData.Clear();
        foreach (KeyValuePair<string, string> pair in metaData ?? new Dictionary<string, string>())
        {
            UnityPlayer.MetaData[pair.Key] = pair.Value;
        }
        // Statics a new process would start without.
        CustomConfig.GuideRewards.Clear();
        GlobalVars.InMapNeedPopWindowQueue.Clear();
        MapController.Instance = null;
        GlobalVars.ServerTime = DateTime.Now;
        GlobalVars.GiveFacebookGold = 0;

        GameObject environmentObject = new GameObject("GameEnviroment");
        environmentObject.SetActive(false);
        GameEnviroment environment = environmentObject.AddComponent<GameEnviroment>();
        if (settings != null)
        {
            settings(environment);
        }
        environmentObject.SetActive(true);
        WP_MGBinding.GetInstance().OnWPPay = new GameObject("WindowsPhoneStore").AddComponent<WindowsPhoneStore>().Pay;
        new GameObject("Match3Application").AddComponent<Match3Application>();
        PlayerLoop.RunFrame();
        return dataPath;
    }

    /// <summary>
    /// Writes saved values before a start, as a player's earlier runs would have.
    /// </summary>
    public static string Saved(params string[] lines)
    {
        string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        File.WriteAllLines(Path.Combine(dataPath, "PlayerPrefs.txt"), lines);
        return dataPath;
    }

    public static void Click(string path)
    {
        GameObject target = GameObject.Find(path);
        Assert.True(target != null, "no active object " + path);
        target.SendMessage("OnClick");
        PlayerLoop.RunFrame();
    }

    public static void Wait(float seconds)
    {
        PlayerLoop.Run(seconds);
    }

    public static T Find<T>(string path) where T : class
    {
        GameObject target = GameObject.Find(path);
        return target == null ? null : target.GetComponent<T>();
    }
}
