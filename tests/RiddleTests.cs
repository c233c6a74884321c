using System;
using System.IO;
using Xunit;

public class RiddleTests
{
    static long Now
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    static RiddleManager StartWith(params string[] saved)
    {
        Host.Start(null, Host.Saved(saved));
        return RiddleManager.Singleton;
    }

    [Fact]
    public void LevelStateIsCheckedInOrder()
    {
        Assert.Equal(RiddleManager.LevelState.EMPTY, StartWith("RiddleBox1=3", "RiddleOpenTime1=" + Now).GetLevelState(1));
        Assert.Equal(2, RiddleManager.Singleton.CurStageNum);
        Assert.Equal(RiddleManager.LevelState.OPENING, StartWith("RiddleBox1=1", "RiddleOpenTime1=" + Now).GetLevelState(1));
        Assert.Equal(RiddleManager.LevelState.CAN_GET, StartWith("RiddleBox1=1", "RiddleOpenTime1=" + (Now - 3600)).GetLevelState(1));
        Assert.Equal(RiddleManager.LevelState.CAN_NOT_OPEN, StartWith("StageStars=3,2").GetLevelState(1));
        Assert.Equal(RiddleManager.LevelState.LOCKED, StartWith("StageStars=3,3", "RiddleProgress=2").GetLevelState(1));
        Assert.Equal(RiddleManager.LevelState.CAN_OPEN, StartWith("StageStars=3,3", "RiddleProgress=3").GetLevelState(1));
        Assert.Equal(1, RiddleManager.Singleton.CurStageNum);
        Assert.Equal(RiddleManager.LevelState.CAN_NOT_OPEN, RiddleManager.Singleton.GetLevelState(2));
    }

    [Fact]
    public void FriendsHelpShortensTheCountdownUpToTheHelperCount()
    {
        string data = Host.Saved("RiddleBox1=1", "RiddleOpenTime1=" + (Now - 100));
        File.WriteAllText(Path.Combine(data, "GameServer.json"), "{\"RiddleHelpers\": {\"1\": [\"f1\", \"f2\"]}}");
        Host.Start(null, data);
        RiddleManager riddle = RiddleManager.Singleton;
        Assert.InRange(riddle.GetCountDownLeftTime(1), 2298, 2300);
        Assert.True(riddle.CanAskFriendReduceTime(1));

        CloudStore.Instance.RiddleHelpers[1].AddRange(new[] { "f3", "f4" });
        Assert.False(riddle.CanAskFriendReduceTime(1));
        Assert.Equal(RiddleManager.LevelState.OPENING, riddle.GetLevelState(1));
        CloudStore.Instance.RiddleHelpers[1].AddRange(new[] { "f5", "f6" });
        Assert.Equal(0, riddle.GetCountDownLeftTime(1));
        Assert.Equal(RiddleManager.LevelState.CAN_GET, riddle.GetLevelState(1));
        Assert.False(riddle.CanAskFriendReduceTime(1));
    }

    [Fact]
    public void PayingOpensTheBoxAtOnceAndLogsTheGoldAtTheStageSlot()
    {
        StartWith("Coins=150", "StageStars=3,3,3,3,3,3,3", "RiddleProgress=3,3", "RiddleBox2=1", "RiddleOpenTime2=" + Now);
        RiddleManager.Singleton.CurStageNum = 2;
        LoginState.Instance.PopUpSubWindow(UIWindowManager.Singleton.GetUIWindow<UIRiddleReduceTime>());
        Assert.Equal("120", Host.Find<UILabel>("UIRiddleReduceTime/UnlockGoldTxt").text);
        Assert.Equal("Open the box now for 120 coins", Host.Find<UILabel>("UIRiddleReduceTime/UnlockGoldHintTxt").text);
        Assert.NotNull(Host.Find<UnityEngine.Transform>("UIRiddleReduceTime/FriendBoard8/HeadTag8/FriendHead(Clone)"));

        Host.Click("UIRiddleReduceTime/OpenImmediateBtn");
        Assert.Equal(150 - 120 + 150, PaymentManager.GetInstance().Coins);
        Assert.Equal(120, LocalUser.Current.GameStatistics.OpenBoxUseGold[5]);
        Assert.Equal(2, RiddleManager.Singleton.GetCurrentRewardProgress());
        Assert.Equal(1, GameUserItemManager.Instance.GetItemCount(PurchasedItem.ItemDrawChance));
        Assert.Equal(RiddleManager.LevelState.CAN_OPEN, RiddleManager.Singleton.GetLevelState(2));
        Assert.Null(UnityEngine.GameObject.Find("UIRiddleReduceTime"));
    }

    [Fact]
    public void SubLevelsPassInOrderKeepingTheBestStars()
    {
        RiddleManager riddle = StartWith();
        riddle.EnterSubLevel(1);
        riddle.PassCurrentSubLevel(2, 100);
        riddle.PassCurrentSubLevel(1, 100);
        riddle.EnterSubLevel(3);
        riddle.PassCurrentSubLevel(1, 100);
        Assert.Equal(1, LocalUser.Current.RiddleProgress[0]);
        riddle.EnterSubLevel(2);
        riddle.PassCurrentSubLevel(12, 100);
        Assert.Equal(2, LocalUser.Current.RiddleProgress[0]);

        int s1, s2, s3;
        riddle.GetSubLevelStar(1, out s1, out s2, out s3);
        Assert.Equal(new[] { 2, 3, 1 }, new[] { s1, s2, s3 });
        Assert.Equal("2,3,1", UnityEngine.PlayerPrefs.GetString("RiddleStars"));
    }
}
