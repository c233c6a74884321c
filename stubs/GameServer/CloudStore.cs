// Stand-in for the game server's data store. It answers from GameServer.json in the persistent
// data folder (this week's ranking, users' public data, friends, the friends who helped on each
// riddle stage, server flags) and writes it back when a user's public data is saved or a friend is
// asked for help.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class CloudStore
{
    private static CloudStore s_instance;
    private static string s_loadedFrom;

    /// <summary>The player's rank in this week's challenge, 0 when not ranked.</summary>
    public int ChallengeWeekRank;

    public List<CloudChallengeMonthData> ChallengeWeekList = new List<CloudChallengeMonthData>();

    public Dictionary<string, CloudGameUser> Users = new Dictionary<string, CloudGameUser>();

    public List<CloudFriendData> Friends = new List<CloudFriendData>();

    /// <summary>The ids of the friends who helped, per riddle stage.</summary>
    public Dictionary<int, List<string>> RiddleHelpers = new Dictionary<int, List<string>>();

    /// <summary>The ids of the friends asked for help, per riddle stage.</summary>
    public Dictionary<int, List<string>> RiddleRequests = new Dictionary<int, List<string>>();

    public Dictionary<string, string> Flags = new Dictionary<string, string>();

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "GameServer.json"); }
    }

    public static CloudStore Instance
    {
        get
        {
            if (s_instance == null || s_loadedFrom != FilePath)
            {
                s_loadedFrom = FilePath;
                s_instance = File.Exists(FilePath) ? JsonConvert.DeserializeObject<CloudStore>(File.ReadAllText(FilePath)) : new CloudStore();
            }
            return s_instance;
        }
    }

    public void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
    }

    /// <summary>
    /// Sends the friend a request to help on the riddle stage.
    /// </summary>
    public void AskRiddleHelp(int stage, string friendUserId)
    {
        if (!RiddleRequests.ContainsKey(stage))
        {
            RiddleRequests[stage] = new List<string>();
        }
        RiddleRequests[stage].Add(friendUserId);
        Save();
    }

    /// <summary>
    /// Hands the user's data to the callback; a user the server does not know gets no answer.
    /// </summary>
    public void GetOtherUserInfo(string userId, bool refresh, Action<CloudGameUser> callback)
    {
        CloudGameUser user;
        if (Users.TryGetValue(userId, out user))
        {
            callback(user);
        }
        else
        {
            Debug.LogWarning("Game server: no user " + userId);
        }
    }
}
