using System;
using System.Collections.Generic;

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
        public int reduceTimePerFriend;
    }

    public static RiddleManager Singleton;

    public int CurStageNum;

    public LevelState GetLevelState(int level) { throw new NotImplementedException("Riddle boxes"); }
    public int GetCurrentRewardProgress() { throw new NotImplementedException("Riddle boxes"); }
    public void OpenCurrentBox() { throw new NotImplementedException("Riddle boxes"); }
    public List<GameRewards.RewardValue> GetNextBoxRewards() { throw new NotImplementedException("Riddle boxes"); }
    public void ImmediateGetReward() { throw new NotImplementedException("Riddle boxes"); }
    public List<GameRewards.RewardValue> GetBoxRewards(int box) { throw new NotImplementedException("Riddle boxes"); }
    public List<GameRewards.RewardValue> GetStageRewards() { throw new NotImplementedException("Riddle boxes"); }
    public int GetCurStageRewardCount() { throw new NotImplementedException("Riddle boxes"); }
    public int GetStageBoxCount(int stage) { throw new NotImplementedException("Riddle boxes"); }
    public void GetSubLevelStar(int stage, out int s1, out int s2, out int s3) { throw new NotImplementedException("Riddle boxes"); }
    public void EnterSubLevel(int sub) { throw new NotImplementedException("Riddle boxes"); }
    public void PassCurrentSubLevel(int stars, int score) { throw new NotImplementedException("Riddle boxes"); }
    public bool IsTestMode() { throw new NotImplementedException("Riddle boxes"); }
    public void RefreshStages() { throw new NotImplementedException("Riddle boxes"); }
    public int GetTotalStar(int level) { throw new NotImplementedException("Riddle boxes"); }
    public int GetTotalStar() { throw new NotImplementedException("Riddle boxes"); }
    public int GetCountDownLeftTime(int level) { throw new NotImplementedException("Riddle boxes"); }
    public int GetCountDownLeftTime() { throw new NotImplementedException("Riddle boxes"); }
    public int GetImmediateOpenGold() { throw new NotImplementedException("Riddle boxes"); }
    public RuleData GetCurrentRuleData() { throw new NotImplementedException("Riddle boxes"); }
    public int GetHelpFriendCount() { throw new NotImplementedException("Riddle boxes"); }
    public List<CloudFriendData> GetHelpedFriends() { throw new NotImplementedException("Riddle boxes"); }
    public List<string> GetRecievedHelpFriends(int stage) { throw new NotImplementedException("Riddle boxes"); }
    public bool CanAskFriendReduceTime(int stage) { throw new NotImplementedException("Riddle boxes"); }
}
