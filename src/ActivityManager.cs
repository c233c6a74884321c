using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The lucky-draw activity from Config/LuckyDraw.txt. The wheel's table is one line per sector,
/// "Sector&lt;i&gt;=rewards|gold board (1 or 0)|sell price|weight in ticket and video draws|weight in
/// coin draws"; "LuckyDrawRandSec" holds entries separated by ';', each the sectors of the first coin
/// draws in order. An activity named in "Activities" (with "&lt;name&gt;.Date=first day,last day",
/// yyyy-MM-dd, and its own "&lt;name&gt;.Sector&lt;i&gt;" lines) replaces the undated table on its days.
/// </summary>
public class ActivityManager
{
    public class ActivityLuckyDrawReward
    {
        public GameRewards rewards;
        public bool isGoldBoard;
        public int sellPrice;
        public int weight;
        public int goldWeight;
    }

    public class LuckyDrawRandSecData
    {
        public int[] sec;
    }

    private static ActivityManager s_singleton;

    /// <summary>
    /// Made on first use.
    /// </summary>
    public static ActivityManager Singleton
    {
        get
        {
            if (s_singleton == null)
            {
                s_singleton = new ActivityManager(new ConfigOperator(Resources.Load("Config/LuckyDraw") as TextAsset));
            }
            return s_singleton;
        }
    }

    public List<LuckyDrawRandSecData> LuckyDrawRandSec = new List<LuckyDrawRandSecData>();

    private static System.Random s_random = new System.Random();
    private ConfigOperator m_config;
    private string m_table;
    private List<ActivityLuckyDrawReward> m_rewards;

    public ActivityManager(ConfigOperator config)
    {
        m_config = config;
        foreach (string entry in config.GetStringValue("LuckyDrawRandSec").Split(';'))
        {
            string[] secs = entry.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            LuckyDrawRandSec.Add(new LuckyDrawRandSecData { sec = Array.ConvertAll(secs, s => s.ToInt()) });
        }
        CheckLuckyDrawActivityDate();
    }

    public List<ActivityLuckyDrawReward> GetLuckyDrawRewardData()
    {
        return m_rewards;
    }

    /// <summary>
    /// Takes the table of the activity in force at the server time, or the undated one.
    /// </summary>
    public void CheckLuckyDrawActivityDate()
    {
        string table = string.Empty;
        DateTime today = GlobalVars.ServerTime.Date;
        foreach (string name in m_config.GetStringValue("Activities").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] days = m_config.GetStringValue(name + ".Date").Split(',');
            if (today >= ParseDay(days[0]) && today <= ParseDay(days[1]))
            {
                table = name + ".";
                break;
            }
        }
        if (m_rewards != null && table == m_table)
        {
            return;
        }
        m_table = table;
        m_rewards = new List<ActivityLuckyDrawReward>();
        for (int i = 0; m_config.GetStringValue(table + "Sector" + i).Length > 0; i++)
        {
            string[] fields = m_config.GetStringValue(table + "Sector" + i).Split('|');
            ActivityLuckyDrawReward reward = new ActivityLuckyDrawReward();
            reward.rewards = CapsConfig.TranslateStrToRewards(fields[0]);
            reward.isGoldBoard = fields[1].ToInt() == 1;
            reward.sellPrice = fields[2].ToInt();
            reward.weight = fields[3].ToInt();
            reward.goldWeight = fields[4].ToInt();
            m_rewards.Add(reward);
        }
    }

    /// <summary>
    /// A sector drawn by the ticket and video weights.
    /// </summary>
    public int LuckyDrawRandCooky()
    {
        return RandSector(r => r.weight);
    }

    /// <summary>
    /// A sector drawn by the coin weights.
    /// </summary>
    public int LuckyDrawRandCookyGold()
    {
        return RandSector(r => r.goldWeight);
    }

    private int RandSector(Func<ActivityLuckyDrawReward, int> weight)
    {
        int total = 0;
        foreach (ActivityLuckyDrawReward reward in m_rewards)
        {
            total += weight(reward);
        }
        int rand = s_random.Next(total);
        for (int i = 0; i < m_rewards.Count; i++)
        {
            rand -= weight(m_rewards[i]);
            if (rand < 0)
            {
                return i;
            }
        }
        return 0;
    }

    private static DateTime ParseDay(string day)
    {
        return DateTime.ParseExact(day.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
    }
}
