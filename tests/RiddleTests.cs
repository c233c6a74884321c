/*
 * Exercises the riddle boxes on the map and in their windows: level states, opening countdowns,
 * friend help, paying to open, and sub-level stars. Saved entries set stage stars, riddle
 * progress, each box's state and its open time in Unix seconds; RiddleManager reads them at start,
 * and the tests query its level state and countdown. Some tests write GameServer.json into the
 * data folder before starting, so the start loads helpers, friends or requests from it. Time is
 * moved by rewriting the saved open time rather than by waiting.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class RiddleTests
{
    static long Now
    {
        // Current Unix time in seconds, the unit of the saved open times; Now - 3600 puts an open
        // time one hour back.
        get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    static RiddleManager StartWith(params string[] saved)
    {
        // Starts from the given saved entries and returns the manager that start created, ready
        // for state queries.
        Host.Start(null, Host.Saved(saved));
        return RiddleManager.Singleton;
    }

    static bool Active(string path)
    {
        return UnityEngine.GameObject.Find(path) != null;
    }

    [Fact]
    public void BoxOpensCountsDownAcrossARestartAndIsCollectedIntoTheBottomBar()
    {
        // Two three-star stages and a test riddle at stage 1; the data folder is kept for the
        // restart below.
        string data = Host.Start(e => e.TestRiddleStage = 1, Host.Saved("StageStars=3,3", "Coins=100"));
        Assert.Equal("Riddle4(Clone)", UnityEngine.GameObject.Find("Map/MapArea1/Riddle1").transform.GetChild(0).name);
        Host.Click("Map/MapArea1/Riddle1");
        // The second sub-level button is off until the first is passed; clicking 1 to 3 in order
        // passes all three.
        Assert.False(Host.Find<UIButton>("UIRiddle/Stage2").enabled);
        for (int i = 1; i <= 3; i++)
        {
            Host.Click("UIRiddle/Stage" + i);
        }
        Assert.True(Active("UIRiddle/FTUEPointer") && Active("UIRiddle/Stage3/Pass"));

        // The first box opens at once: its rewards fly to the bar, are given and shown.
        Host.Click("UIRiddle/Table/BoxCurrent");
        Host.Wait(3f);
        Assert.Equal("x50", Host.Find<UILabel>("UIUnlockItem/Reward1").text);
        Host.Click("UIUnlockItem/CloseBtn");
        // The 100 saved coins plus the box's 50 give 150, and the box also gives one draw ticket.
        Assert.Equal(150, PaymentManager.GetInstance().Coins);
        Assert.Equal(1, GameUserItemManager.Instance.GetItemCount(PurchasedItem.ItemDrawChance));
        Assert.True(Active("UIRiddleBottom/Item2/Done") && Active("UIRiddle/EmptyBox1"));

        // The second counts down an hour, also on the map after a restart.
        Host.Click("UIRiddle/Table/BoxCurrent");
        Host.Wait(2f);
        // One hour reads 01:00:00; the pattern also allows a few elapsed seconds, down to
        // 00:59:50.
        Assert.Matches("^(00:59:5.|01:00:00)$", Host.Find<UILabel>("UIRiddle/Table/OpenCountDown").text);
        Assert.True(Active("UIRiddleBottom/Item4/Timeing"));
        // Restarting on the same save keeps the countdown on the map marker.
        Host.Start(e => e.TestRiddleStage = 1, data);
        Assert.Matches("^(00:59:5.|01:00:00)$", Host.Find<TimeNumber3D>("Map/MapArea1/Riddle1/Riddle1(Clone)/NumberTime").text);
        // Rewriting the open time to an hour ago ends the countdown; after a frame the marker
        // switches to its ready look with the point.
        UnityEngine.PlayerPrefs.SetString("RiddleOpenTime1", (Now - 3600).ToString());
        Host.Wait(0.1f);
        Assert.True(Active("Map/MapArea1/Riddle1/Riddle2(Clone)") && Active("Map/MapArea1/Riddle1/RiddlePoint"));
        MapController.Instance.RefreshRiddleFTUE(UnityEngine.GameObject.Find("Map/MapArea1/Riddle1").transform.GetChild(0), -1);
        Assert.False(Active("Map/MapArea1/Riddle1/RiddlePoint"));

        Host.Click("Map/MapArea1/Riddle1");
        Host.Click("UIRiddle/Table/BoxCurrent");
        Host.Wait(2f);
        Host.Click("UIUnlockItem/CloseBtn");
        // Second box: coins become 150 + 100 = 250, pet points 20, and reward progress is now 2.
        Assert.Equal(250, PaymentManager.GetInstance().Coins);
        Assert.Equal(20, LocalUser.Current.PetPoint);
        Assert.Equal(2, RiddleManager.Singleton.GetCurrentRewardProgress());
        Assert.True(Active("UIRiddleBottom/Item4/Done") && !Active("UIRiddleBottom/Item5/Timeing"));
    }

    [Fact]
    public void LevelStateIsCheckedInOrder()
    {
        // Each call restarts, so every state is read from a fresh save; a saved box state of 3
        // reads as empty and moves the current stage to 2.
        Assert.Equal(RiddleManager.LevelState.EMPTY, StartWith("RiddleBox1=3", "RiddleOpenTime1=" + Now).GetLevelState(1));
        Assert.Equal(2, RiddleManager.Singleton.CurStageNum);
        // State 1 with an open time of now is opening; with an open time an hour earlier, the box
        // can be collected.
        Assert.Equal(RiddleManager.LevelState.OPENING, StartWith("RiddleBox1=1", "RiddleOpenTime1=" + Now).GetLevelState(1));
        Assert.Equal(RiddleManager.LevelState.CAN_GET, StartWith("RiddleBox1=1", "RiddleOpenTime1=" + (Now - 3600)).GetLevelState(1));
        // Stage 2 on two stars leaves 5 of the 6 stars shown, so the riddle can't open.
        Assert.Equal(RiddleManager.LevelState.CAN_NOT_OPEN, StartWith("StageStars=3,2").GetLevelState(1));
        Assert.Equal("5/6", Host.Find<FractionNumber3D>("Map/MapArea1/Riddle1/Riddle3(Clone)/NumberStar").text);
        // Full stars with riddle progress 2 is locked; progress 3 can open, the current stage
        // stays 1, and riddle 2 can't open.
        Assert.Equal(RiddleManager.LevelState.LOCKED, StartWith("StageStars=3,3", "RiddleProgress=2").GetLevelState(1));
        Assert.Equal(RiddleManager.LevelState.CAN_OPEN, StartWith("StageStars=3,3", "RiddleProgress=3").GetLevelState(1));
        Assert.Equal(1, RiddleManager.Singleton.CurStageNum);
        Assert.Equal(RiddleManager.LevelState.CAN_NOT_OPEN, RiddleManager.Singleton.GetLevelState(2));
    }

    [Fact]
    public void FriendsHelpShortensTheCountdownUpToTheHelperCount()
    {
        // Opened 100 seconds ago, with two helpers stored in the server file.
        string data = Host.Saved("RiddleBox1=1", "RiddleOpenTime1=" + (Now - 100));
        File.WriteAllText(Path.Combine(data, "GameServer.json"), "{\"RiddleHelpers\": {\"1\": [\"f1\", \"f2\"]}}");
        Host.Start(null, data);
        RiddleManager riddle = RiddleManager.Singleton;
        // 3600 - 100 - 1200 = 2300 seconds left, consistent with 600 seconds per helper; the lower
        // bound allows two seconds of run time.
        Assert.InRange(riddle.GetCountDownLeftTime(1), 2298, 2300);
        Assert.True(riddle.CanAskFriendReduceTime(1));

        // Four helpers reach the asking limit but still leave 3500 - 2400 = 1100 seconds, so the
        // box is still opening.
        CloudStore.Instance.RiddleHelpers[1].AddRange(new[] { "f3", "f4" });
        Assert.False(riddle.CanAskFriendReduceTime(1));
        Assert.Equal(RiddleManager.LevelState.OPENING, riddle.GetLevelState(1));
        // Six helpers cover more than the 3500 seconds left, so the countdown floors at 0 and the
        // box can be collected.
        CloudStore.Instance.RiddleHelpers[1].AddRange(new[] { "f5", "f6" });
        Assert.Equal(0, riddle.GetCountDownLeftTime(1));
        Assert.Equal(RiddleManager.LevelState.CAN_GET, riddle.GetLevelState(1));
        Assert.False(riddle.CanAskFriendReduceTime(1));
    }

    [Fact]
    public void PayingOpensTheBoxAtOnceAndLogsTheGoldAtTheStageSlot()
    {
        // Fourteen three-star stages, progress 3 on riddles 1 and 2, and box 2 opening since now;
        // CurStageNum is then set directly so the window shows box 2.
        StartWith("Coins=100", "StageStars=" + string.Join(",", new int[14].Select(s => 3)), "RiddleProgress=3,3", "RiddleBox2=1", "RiddleOpenTime2=" + Now);
        RiddleManager.Singleton.CurStageNum = 2;
        UIWindowManager.Singleton.GetUIWindow<UIRiddle>().ShowWindow();
        Host.Click("UIRiddle/Table/BoxCurrent");
        Assert.True(Active("UIRiddleBottom/DarkScreen"));
        // Opening now costs 120 coins, and the reduce-time window also shows a friend head in slot
        // 8.
        Assert.Equal("120", Host.Find<UILabel>("UIRiddleReduceTime/UnlockGoldTxt").text);
        Assert.Equal("Open the box now for 120 coins", Host.Find<UILabel>("UIRiddleReduceTime/UnlockGoldHintTxt").text);
        Assert.NotNull(Host.Find<UnityEngine.Transform>("UIRiddleReduceTime/FriendBoard8/HeadTag8/FriendHead(Clone)"));

        // With 100 coins, the 120 price sends the player to the store and takes nothing.
        Host.Click("UIRiddleReduceTime/OpenImmediateBtn");
        Assert.True(Active("UIStore"));
        Assert.Equal(100, PaymentManager.GetInstance().Coins);
        LoginState.Instance.ClosePopUpWindow(true, false);
        PaymentManager.GetInstance().AddCoins(50, false);

        Host.Click("UIRiddleReduceTime/OpenImmediateBtn");
        // 150 after the top-up, minus 120, plus the box's 150 coins; the 120 paid is logged at
        // slot 5 of the open-box statistics.
        Assert.Equal(150 - 120 + 150, PaymentManager.GetInstance().Coins);
        Assert.Equal(120, LocalUser.Current.GameStatistics.OpenBoxUseGold[5]);
        Assert.Equal(2, RiddleManager.Singleton.GetCurrentRewardProgress());
        // The box also gives a draw ticket, and riddle 2 returns to can-open with the window and
        // dark screen gone.
        Assert.Equal(1, GameUserItemManager.Instance.GetItemCount(PurchasedItem.ItemDrawChance));
        Assert.Equal(RiddleManager.LevelState.CAN_OPEN, RiddleManager.Singleton.GetLevelState(2));
        Assert.Null(UnityEngine.GameObject.Find("UIRiddleReduceTime"));
        Assert.False(Active("UIRiddleBottom/DarkScreen"));
    }

    [Fact]
    public void AskingAFriendSavesTheRequestOnTheServerAndTurnsTheButtonOff()
    {
        // Two friends are stored on the server; asking the second one writes its id under riddle
        // 1's requests in GameServer.json.
        string data = Host.Saved("StageStars=3,3", "RiddleProgress=3", "RiddleBox1=1", "RiddleOpenTime1=" + Now);
        File.WriteAllText(Path.Combine(data, "GameServer.json"), "{\"Friends\": [{\"FriendUserId\": \"f1\", \"DisplayName\": \"Bob\"}, {\"FriendUserId\": \"f2\", \"DisplayName\": \"Eve\"}]}");
        Host.Start(null, data);
        Host.Click("Map/MapArea1/Riddle1");
        Host.Click("UIRiddle/Table/BoxCurrent");
        Host.Click("UIRiddleReduceTime/AskFriendHelpBtn");
        Assert.Equal("Eve", Host.Find<UILabel>("UIFriendsRequest/Friend2/NameLabel").text);

        Host.Click("UIFriendsRequest/Friend2/AskBtn");
        // Only the asked friend's button turns off.
        Assert.False(Host.Find<UIButton>("UIFriendsRequest/Friend2/AskBtn").isEnabled);
        Assert.True(Host.Find<UIButton>("UIFriendsRequest/Friend1/AskBtn").isEnabled);
        Assert.Equal(new[] { "f2" }, Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(data, "GameServer.json")))["RiddleRequests"]["1"].ToObject<string[]>());

        // A restart on the same folder reloads the saved request, so the button stays off.
        Host.Start(null, data);
        LoginState.Instance.PopUpWindow(UIWindowManager.Singleton.GetUIWindow<UIFriendsRequest>());
        Assert.False(Host.Find<UIButton>("UIFriendsRequest/Friend2/AskBtn").isEnabled);
    }

    [Fact]
    public void SubLevelsPassInOrderKeepingTheBestStars()
    {
        // RiddleProgress[0] counts the sub-levels passed in order, while stars are kept per
        // sub-level.
        RiddleManager riddle = StartWith();
        riddle.EnterSubLevel(1);
        riddle.PassCurrentSubLevel(2, 100);
        // A worse second pass of sub-level 1 keeps its 2 stars.
        riddle.PassCurrentSubLevel(1, 100);
        // Sub-level 3 passed before 2 stores its 1 star but leaves progress at 1.
        riddle.EnterSubLevel(3);
        riddle.PassCurrentSubLevel(1, 100);
        Assert.Equal(1, LocalUser.Current.RiddleProgress[0]);
        riddle.EnterSubLevel(2);
        // A score of 12 stars is stored as 3, and progress becomes 2, not 3, even though sub-level
        // 3 already has stars.
        riddle.PassCurrentSubLevel(12, 100);
        Assert.Equal(2, LocalUser.Current.RiddleProgress[0]);

        int s1, s2, s3;
        riddle.GetSubLevelStar(1, out s1, out s2, out s3);
        Assert.Equal(new[] { 2, 3, 1 }, new[] { s1, s2, s3 });
        // Stars are saved as comma-separated text in sub-level order.
        Assert.Equal("2,3,1", UnityEngine.PlayerPrefs.GetString("RiddleStars"));
    }
}
