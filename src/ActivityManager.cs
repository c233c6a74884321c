using System;
using System.Collections.Generic;

public class ActivityManager
{
    public class ActivityLuckyDrawReward
    {
        public GameRewards rewards;
        public bool isGoldBoard;
        public int sellPrice;
    }

    public class LuckyDrawRandSecData
    {
        public int[] sec;
    }

    public static ActivityManager Singleton;

    public List<LuckyDrawRandSecData> LuckyDrawRandSec = new List<LuckyDrawRandSecData>();

    public List<ActivityLuckyDrawReward> GetLuckyDrawRewardData() { throw new NotImplementedException("Lucky draw"); }
    public void CheckLuckyDrawActivityDate() { throw new NotImplementedException("Lucky draw"); }
    public int LuckyDrawRandCooky() { throw new NotImplementedException("Lucky draw"); }
    public int LuckyDrawRandCookyGold() { throw new NotImplementedException("Lucky draw"); }
}
