using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// The player's saved progress, loaded at login. Arrays are saved as numbers separated by ',',
/// e.g. "StageStars=3,3,2" for three stages played.
/// </summary>
public class LocalUser
{
    public const int MaxStageCount = 1000;
    public const int MaxRiddleStageCount = 100;

    public static LocalUser Current;

    /// <summary>
    /// Stars of each stage, 0 to 3, indexed by stage number minus one; 0 means not finished.
    /// </summary>
    public int[] StageStars = new int[MaxStageCount];

    /// <summary>
    /// Sub-levels passed on each riddle stage, 0 to 3, indexed by riddle stage minus one.
    /// </summary>
    public int[] RiddleProgress = new int[MaxRiddleStageCount];

    /// <summary>
    /// Stars of each riddle sub-level, 0 to 3, three per riddle stage.
    /// </summary>
    public int[] RiddleStars = new int[MaxRiddleStageCount * 3];

    public int PetPoint;

    /// <summary>
    /// Logins earlier today.
    /// </summary>
    public int LoginCountToday;

    public int LukyDrawWithGoldCount;

    public GameStatistics GameStatistics = new GameStatistics();

    public int TotalStar
    {
        get { return StageStars.Sum(); }
    }

    public int FinishedStageCount
    {
        get { return StageStars.Count(s => s > 0); }
    }

    public int StageAvailableCount
    {
        get { return FinishedStageCount + 1; }
    }

    private static string Today
    {
        get { return GlobalVars.ServerTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }
    }

    public static void Login()
    {
        LocalUser user = new LocalUser();
        Load("StageStars", user.StageStars);
        Load("RiddleProgress", user.RiddleProgress);
        Load("RiddleStars", user.RiddleStars);
        Load("OpenBoxUseGold", user.GameStatistics.OpenBoxUseGold);
        user.GameStatistics.TotalSentiment = DB.GetInt("TotalSentiment");
        user.PetPoint = DB.GetInt("PetPoint");
        user.LukyDrawWithGoldCount = DB.GetInt("LukyDrawWithGoldCount");
        user.LoginCountToday = DB.GetString("LoginDate") == Today ? DB.GetInt("LoginCountToday") : 0;
        Current = user;
    }

    /// <summary>
    /// Counts this login among today's logins.
    /// </summary>
    public void RecordLogin()
    {
        DB.SetString("LoginDate", Today);
        DB.SetInt("LoginCountToday", LoginCountToday + 1);
    }

    public void Save()
    {
        Store("StageStars", StageStars);
        Store("RiddleProgress", RiddleProgress);
        Store("RiddleStars", RiddleStars);
        Store("OpenBoxUseGold", GameStatistics.OpenBoxUseGold);
        DB.SetInt("TotalSentiment", GameStatistics.TotalSentiment);
        DB.SetInt("PetPoint", PetPoint);
    }

    /// <summary>
    /// Gives the rewards: gold to the coins, items to the player's items, pet points to the
    /// player.
    /// </summary>
    public void AddRewards(GameRewards rewards)
    {
        foreach (GameRewards.RewardValue value in rewards.Items)
        {
            switch (value.Type)
            {
                case GameRewardType.Gold:
                    PaymentManager.GetInstance().AddCoins(value.Value, false);
                    break;
                case GameRewardType.Item:
                    GameUserItemManager.Instance.AddItem(value.ItemId, value.Value, value.TimeLimit);
                    break;
                case GameRewardType.PetPoint:
                    PetPoint += value.Value;
                    break;
            }
        }
        Save();
    }

    /// <summary>
    /// True while the daily reward of today is not claimed; day is the day of the reward series
    /// to claim.
    /// </summary>
    public bool CanGetDailyReward(out int day)
    {
        day = DB.GetInt("DailyRewardDay");
        return DB.GetString("DailyRewardDate") != Today;
    }

    /// <summary>
    /// True while the player has not liked this player today.
    /// </summary>
    public bool CanSentiment(string userId)
    {
        return !DB.GetStringArray("SentimentRecords").Contains(userId + "@" + Today);
    }

    public void SaveSentimentRecord(string userId)
    {
        List<string> records = DB.GetStringArray("SentimentRecords").Where(r => r.EndsWith("@" + Today)).ToList();
        records.Add(userId + "@" + Today);
        DB.SetStringArray("SentimentRecords", records.ToArray());
        Save();
    }

    private static void Load(string key, int[] values)
    {
        string[] saved = DB.GetString(key).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < saved.Length && i < values.Length; i++)
        {
            values[i] = TypeExtend.ToInt(saved[i]);
        }
    }

    private static void Store(string key, int[] values)
    {
        int length = values.Length;
        while (length > 0 && values[length - 1] == 0)
        {
            length--;
        }
        DB.SetString(key, string.Join(",", values.Take(length)));
    }
}
