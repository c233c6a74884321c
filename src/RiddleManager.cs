using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The riddle stages (reward boxes) of Config/Riddle.txt and the player's progress on them. A
/// stage's boxes open one after another: the three sub-levels passed and enough stars let the
/// next box start its countdown, and a box whose countdown ran out is collected. Saved per stage:
/// "RiddleBox&lt;n&gt;" boxes collected, "RiddleOpenTime&lt;n&gt;" when the open box's countdown
/// started (Unix seconds, 0 for none), so a countdown goes on across a restart.
/// </summary>
public class RiddleManager
{
    public enum LevelState
    {
        EMPTY,
        OPENING,
        CAN_GET,
        CAN_NOT_OPEN,
        LOCKED,
        CAN_OPEN,
    }

    public class RuleData
    {
        public int totalStar;
        public int reduceTimePerFriend;
        public int helpFriendCount;
        public int immediateOpenGold;
        public List<BoxData> boxes = new List<BoxData>();
    }

    public class BoxData
    {
        public int openSeconds;
        public GameRewards rewards;
    }

    /// <summary>
    /// Made by the start once the player is logged in.
    /// </summary>
    public static RiddleManager Singleton;

    /// <summary>
    /// The riddle stage shown, from 1; at first the first stage with boxes left.
    /// </summary>
    public int CurStageNum;

    /// <summary>
    /// The sub-level (1 to 3) of the current stage the player plays.
    /// </summary>
    public int CurSubLevel;

    List<RuleData> m_rules = new List<RuleData>();

    public RiddleManager()
    {
        ConfigOperator config = new ConfigOperator(Resources.Load("Config/Riddle") as TextAsset);
        for (int n = 1; config.GetStringValue("Stage" + n) != string.Empty; n++)
        {
            string[] rule = config.GetStringValue("Stage" + n).Split('|');
            RuleData data = new RuleData { totalStar = rule[0].ToInt(), reduceTimePerFriend = rule[1].ToInt(), helpFriendCount = rule[2].ToInt(), immediateOpenGold = rule[3].ToInt() };
            for (int b = 1; config.GetStringValue("Stage" + n + "Box" + b) != string.Empty; b++)
            {
                string[] box = config.GetStringValue("Stage" + n + "Box" + b).Split('|');
                data.boxes.Add(new BoxData { openSeconds = box[0].ToInt(), rewards = CapsConfig.TranslateStrToRewards(box[1]) });
            }
            m_rules.Add(data);
        }
        CurStageNum = 1;
        while (CurStageNum < m_rules.Count && GetLevelState(CurStageNum) == LevelState.EMPTY)
        {
            CurStageNum++;
        }
    }

    static long Now
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    long GetOpenTime(int level)
    {
        return DB.GetLong("RiddleOpenTime" + level);
    }

    int GetRewardProgress(int level)
    {
        return DB.GetInt("RiddleBox" + level);
    }

    public LevelState GetLevelState(int level)
    {
        if (GetRewardProgress(level) >= GetStageBoxCount(level))
            return LevelState.EMPTY;
        if (GetOpenTime(level) > 0)
            return GetCountDownLeftTime(level) > 0 ? LevelState.OPENING : LevelState.CAN_GET;
        if (LocalUser.Current.TotalStar < GetTotalStar(level))
            return LevelState.CAN_NOT_OPEN;
        if (LocalUser.Current.RiddleProgress[level - 1] < 3)
            return LevelState.LOCKED;
        return LevelState.CAN_OPEN;
    }

    /// <summary>
    /// Boxes of the current stage collected.
    /// </summary>
    public int GetCurrentRewardProgress()
    {
        return GetRewardProgress(CurStageNum);
    }

    /// <summary>
    /// Starts the countdown of the current stage's next box; a box of 0 seconds can be collected
    /// at once.
    /// </summary>
    public void OpenCurrentBox()
    {
        DB.SetLong("RiddleOpenTime" + CurStageNum, Now);
    }

    /// <summary>
    /// Collects the current stage's next box: gives its rewards and returns them.
    /// </summary>
    public List<GameRewards.RewardValue> GetNextBoxRewards()
    {
        GameRewards rewards = new GameRewards(m_rules[CurStageNum - 1].boxes[GetCurrentRewardProgress()].rewards);
        LocalUser.Current.AddRewards(rewards);
        DB.SetInt("RiddleBox" + CurStageNum, GetCurrentRewardProgress() + 1);
        DB.SetLong("RiddleOpenTime" + CurStageNum, 0);
        return rewards.Items;
    }

    /// <summary>
    /// Ends the countdown (paid for) and collects the box; its rewards wait no more in the bottom
    /// bar.
    /// </summary>
    public void ImmediateGetReward()
    {
        DB.DeleteKey("RiddleWillGetItems" + CurStageNum);
        GetNextBoxRewards();
    }

    /// <summary>
    /// The rewards of box number box (from 1) of the current stage.
    /// </summary>
    public List<GameRewards.RewardValue> GetBoxRewards(int box)
    {
        return m_rules[CurStageNum - 1].boxes[box - 1].rewards.Items;
    }

    public List<GameRewards.RewardValue> GetStageRewards()
    {
        return m_rules[CurStageNum - 1].boxes.SelectMany(b => b.rewards.Items).ToList();
    }

    public int GetCurStageRewardCount()
    {
        return GetStageBoxCount(CurStageNum);
    }

    public int GetStageBoxCount(int stage)
    {
        return m_rules[stage - 1].boxes.Count;
    }

    public void GetSubLevelStar(int stage, out int s1, out int s2, out int s3)
    {
        int[] stars = LocalUser.Current.RiddleStars;
        s1 = stars[(stage - 1) * 3];
        s2 = stars[(stage - 1) * 3 + 1];
        s3 = stars[(stage - 1) * 3 + 2];
    }

    public void EnterSubLevel(int sub)
    {
        CurSubLevel = sub;
    }

    /// <summary>
    /// Keeps the best stars (0 to 3) of the sub-level played; passing the next sub-level to pass
    /// raises the stage's progress.
    /// </summary>
    public void PassCurrentSubLevel(int stars, int score)
    {
        int index = (CurStageNum - 1) * 3 + CurSubLevel - 1;
        LocalUser.Current.RiddleStars[index] = Math.Max(LocalUser.Current.RiddleStars[index], Math.Clamp(stars, 0, 3));
        if (LocalUser.Current.RiddleProgress[CurStageNum - 1] == CurSubLevel - 1)
        {
            LocalUser.Current.RiddleProgress[CurStageNum - 1]++;
        }
        LocalUser.Current.Save();
    }

    public bool IsTestMode()
    {
        return GameEnviroment.Instance.TestRiddleStage > 0;
    }

    /// <summary>
    /// Draws the map's riddle stages again.
    /// </summary>
    public void RefreshStages()
    {
        MapController.Instance.RefreshRiddleStages();
    }

    /// <summary>
    /// Stars the player needs to open the stage's boxes.
    /// </summary>
    public int GetTotalStar(int level)
    {
        return m_rules[level - 1].totalStar;
    }

    public int GetTotalStar()
    {
        return GetTotalStar(CurStageNum);
    }

    /// <summary>
    /// Seconds left of the open box's countdown: its open seconds less the time since it started
    /// and the time each helping friend took off; 0 when no box is opening or it ran out.
    /// </summary>
    public int GetCountDownLeftTime(int level)
    {
        if (GetOpenTime(level) == 0)
            return 0;
        RuleData rule = m_rules[level - 1];
        long left = rule.boxes[GetRewardProgress(level)].openSeconds - (Now - GetOpenTime(level)) - rule.reduceTimePerFriend * GetRecievedHelpFriends(level).Count;
        return (int)Math.Max(0, left);
    }

    public int GetCountDownLeftTime()
    {
        return GetCountDownLeftTime(CurStageNum);
    }

    public int GetImmediateOpenGold()
    {
        return GetCurrentRuleData().immediateOpenGold;
    }

    public RuleData GetCurrentRuleData()
    {
        return m_rules[CurStageNum - 1];
    }

    /// <summary>
    /// Friends who can help on the current stage: 2, 4, 6 or 8.
    /// </summary>
    public int GetHelpFriendCount()
    {
        return GetCurrentRuleData().helpFriendCount;
    }

    public List<CloudFriendData> GetHelpedFriends()
    {
        return CloudStore.Instance.Friends;
    }

    /// <summary>
    /// Ids of the friends who helped on the stage, as the game server lists them.
    /// </summary>
    public List<string> GetRecievedHelpFriends(int stage)
    {
        List<string> helpers;
        return CloudStore.Instance.RiddleHelpers.TryGetValue(stage, out helpers) ? helpers : new List<string>();
    }

    public bool CanAskFriendReduceTime(int stage)
    {
        return GetLevelState(stage) == LevelState.OPENING && GetRecievedHelpFriends(stage).Count < m_rules[stage - 1].helpFriendCount;
    }
}
