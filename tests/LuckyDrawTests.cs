/*
 * Drives the lucky-draw wheel window through the test host: each test starts the game from saved
 * values, opens or pops the wheel, clicks its buttons by scene path, and reads tickets, coins and
 * labels back. Spin waits out the wheel animation and turns its final angle into a sector index.
 * The tests use that index to look up the prize in the manager's reward table. After a draw, the
 * draw button stays disabled until the shown reward is taken. The dated-table test changes the
 * shared server time and puts it back in a finally block.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class LuckyDrawTests
{
    /// <summary>
    /// Scene path prefix of the wheel window; every lookup below appends a child path to it.
    /// </summary>
    private const string W = "UIActivityDraw/";
    // Progress past OpenLuckyDrawStage (25).
    private static readonly string Past = "StageStars=" + string.Join(",", Enumerable.Repeat(3, 25));

    /// <summary>
    /// Login-date entry for the current server day, formatted with the invariant culture so the
    /// saved text doesn't depend on the machine's culture settings; it marks today as already
    /// logged in.
    /// </summary>
    private static string Today
    {
        get { return "LoginDate=" + GlobalVars.ServerTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }
    }

    private static int Tickets
    {
        get { return GameUserItemManager.Instance.GetItemCount(PurchasedItem.ItemDrawChance); }
    }

    private static int Coins
    {
        get { return PaymentManager.GetInstance().Coins; }
    }

    /// <summary>
    /// Starts the game from the given saved entries and then pops the wheel window the way the
    /// program pops its windows, so each test begins with the wheel shown.
    /// </summary>
    private static void Open(params string[] saved)
    {
        Host.Start(null, Host.Saved(saved));
        LoginState.Instance.PopUpWindow(UIWindowManager.Singleton.GetUIWindow<UIActivityDraw>());
    }

    /// <summary>
    /// Waits for the wheel to stop and returns the sector it stopped on (sector 0 ends at 0 degrees).
    /// </summary>
    private static int Spin()
    {
        Host.Wait(7f);
        Assert.NotNull(GameObject.Find(W + "RewardTrans"));
        float angle = GameObject.Find(W + "Wheel").transform.localRotation.eulerAngles.z;
        // Converts the wheel's z angle into a 30-degree sector, counting against the rotation: 330
        // degrees gives (360 - 330) % 360 / 30 = 1, and 0 degrees gives 360 % 360 = 0, so the
        // modulo folds a full turn back to sector 0.
        return (int)Math.Round((360 - angle) % 360 / 30);
    }

    private static int Held(GameRewards.RewardValue value)
    {
        // Returns the player's current amount of the prize's kind: coins for gold, pet points for
        // pet points, and the draw-ticket count for any other type.
        return value.Type == GameRewardType.Gold ? Coins : value.Type == GameRewardType.PetPoint ? LocalUser.Current.PetPoint : Tickets;
    }

    [Fact]
    public void TicketDrawSpinsToTheDrawnSectorAndGetGrantsThePrizeTimesTheMultiple()
    {
        Open(Past, "Item_ItemDrawChance=3", "LukyDrawFreeTimes=11");
        // Selecting the triple multiple before drawing makes the one draw cost three tickets, so 3
        // held become 0.
        Host.Click(W + "DrawTrans/Draw3Btn");
        Host.Click(W + "DrawTrans/DrawBtn");
        Assert.Equal(0, Tickets);
        Assert.False(Host.Find<UIButton>(W + "DrawTrans/DrawBtn").isEnabled);

        // The prize is looked up by the sector the wheel stopped on, which ties the wheel angle to
        // the reward table.
        GameRewards.RewardValue prize = ActivityManager.Singleton.GetLuckyDrawRewardData()[Spin()].rewards.Items[0];
        int value = prize.Value;
        // The panel shows the single prize value times three; for example, a prize of 20 reads 60.
        Assert.Equal((value * 3).ToString(), Host.Find<UILabel>(W + "RewardTrans/Item/Count").text);
        Host.Click(W + "RewardTrans/GetBtn");
        // The get button turns off at once after the click; the grant itself is checked only after
        // the two-second wait.
        Assert.False(Host.Find<UIButton>(W + "RewardTrans/GetBtn").isEnabled);
        Host.Wait(2f);
        Assert.Equal(value * 3, Held(prize));
        // The table entry keeps its base value, so multiplying for the triple draw didn't write
        // back into the shared reward data.
        Assert.Equal(value, prize.Value);
        Assert.Null(GameObject.Find(W + "RewardTrans"));
        Assert.True(Host.Find<UIButton>(W + "DrawTrans/DrawBtn").isEnabled);
        Assert.True(Host.Find<UIButton>(W + "CancelBtn").isEnabled);
    }

    [Fact]
    public void DrawUsesATicketThenCoinsThenOpensTheCoinStore()
    {
        // One ticket and 40 coins: enough for one ticket draw and one 35-coin draw, and too few
        // for a third.
        Open(Past, "Item_ItemDrawChance=1", "Coins=40");
        UIActivityDraw wheel = UIWindowManager.Singleton.GetUIWindow<UIActivityDraw>();
        Host.Click(W + "DrawTrans/DrawBtn");
        // The ticket is spent before coins: tickets drop to zero while coins stay at 40.
        Assert.Equal(0, Tickets);
        Assert.Equal(40, Coins);

        // Popping the same window instance again makes it show the coin price now that no ticket
        // is left.
        LoginState.Instance.PopUpWindow(wheel);
        Assert.Equal("35", Host.Find<UILabel>(W + "DrawTrans/DrawBtn/ByCoin/DrawCoin").text);
        Host.Click(W + "DrawTrans/DrawBtn");
        // 40 - 35 = 5, and the saved gold-draw counter records the first paid draw.
        Assert.Equal(5, Coins);
        Assert.Equal(1, DB.GetInt("LukyDrawWithGoldCount"));

        LoginState.Instance.PopUpWindow(wheel);
        Host.Click(W + "DrawTrans/DrawBtn");
        // With 5 coins, short of 35, the draw spends nothing and the store opens on its coin tab
        // with the wheel's cart type, while the wheel stays visible underneath.
        Assert.Equal(5, Coins);
        Assert.Equal("COIN", Host.Find<UILabel>("UIStore/Tab").text);
        Assert.Equal("UIGamb", PaymentManager.GetInstance().CartType);
        Assert.True(wheel.Visible);
    }

    [Fact]
    public void FirstCoinDrawsLandOnTheFixedSectorsAndSellPaysSellPriceTimesMultiple()
    {
        Open(Past, "Coins=1000", "LukyDrawFreeTimes=11");
        // Fixed sector list for the first coin draws: draws 0 and 1 must stop on its first two
        // entries and the triple draw on the third.
        int[] sec = ActivityManager.Singleton.LuckyDrawRandSec[0].sec;
        int coins = 1000;
        for (int draw = 0; draw < 2; draw++)
        {
            Host.Click(W + "DrawTrans/DrawBtn");
            // Each single coin draw costs 35; coins is then re-read after the claim because a gold
            // prize raises the balance by an amount the test doesn't fix.
            Assert.Equal(coins -= 35, Coins);
            Assert.Equal(sec[draw], Spin());
            // Gold and tickets cannot be sold.
            Assert.Null(GameObject.Find(W + "RewardTrans/SellBtn"));
            Host.Click(W + "RewardTrans/GetBtn");
            Host.Wait(2f);
            coins = Coins;
        }

        Host.Click(W + "DrawTrans/Draw3Btn");
        Host.Click(W + "DrawTrans/DrawBtn");
        // A triple draw costs 3 x 35 = 105.
        Assert.Equal(coins -= 105, Coins);
        ActivityManager.ActivityLuckyDrawReward reward = ActivityManager.Singleton.GetLuckyDrawRewardData()[sec[2]];
        Assert.Equal(sec[2], Spin());
        // Selling pays the sector's sell price times the multiple; for example, a sell price of 10
        // shows and pays 30.
        Assert.Equal((reward.sellPrice * 3).ToString(), Host.Find<UILabel>(W + "RewardTrans/Sell/WorthGold").text);
        Host.Click(W + "RewardTrans/SellBtn");
        Host.Wait(2f);
        Assert.Equal(coins + reward.sellPrice * 3, Coins);
        // Pet points stay at 0, and the gold-draw count is 1 + 1 + 3 = 5, with the triple draw
        // counting as three draws.
        Assert.Equal(0, LocalUser.Current.PetPoint);
        Assert.Equal(5, LocalUser.Current.LukyDrawWithGoldCount);

        // Later coin draws follow the coin weights: a sector of weight 0 never comes up.
        for (int i = 0; i < 200; i++)
        {
            // Calls the coin-weighted picker directly 200 times, without spinning, and checks that
            // no pick lands on a zero gold weight.
            Assert.NotEqual(0, ActivityManager.Singleton.GetLuckyDrawRewardData()[ActivityManager.Singleton.LuckyDrawRandCookyGold()].goldWeight);
        }
    }

    [Fact]
    public void EnteringGivesTheDailyFreeTicketAndQueuesTheWheelOnTheSecondLogin()
    {
        // Too few stars for the wheel stage, so entering gives no daily ticket.
        Host.Start(null, Host.Saved("StageStars=3"));
        Assert.Equal(0, Tickets);

        // The returned data folder is reused below to start a second login on the same save.
        string data = Host.Start(null, Host.Saved(Past));
        Assert.Equal(1, Tickets);
        Assert.Null(LoginState.Instance.GetPopUpWindow());
        // The second login on the same save gives no second ticket but queues the wheel as the
        // pop-up.
        Host.Start(null, data);
        Assert.Equal(1, Tickets);
        Assert.IsType<UIActivityDraw>(LoginState.Instance.GetPopUpWindow());

        // With these saved draw counters, entering gives no ticket.
        Host.Start(null, Host.Saved(Past, "LukyDrawWithGoldCount=2", "LukyDrawFreeTimes=1"));
        Assert.Equal(0, Tickets);
        // Two saved tickets stay two rather than gaining the daily one.
        Host.Start(null, Host.Saved(Past, "Item_ItemDrawChance=2"));
        Assert.Equal(2, Tickets);

        // No ticket and the video on cooldown: nothing to pop.
        Host.Start(null, Host.Saved(Past, Today, "LoginCountToday=1", "LuckyDrawWatchVideoTickL=" + DateTime.Now.Ticks));
        Assert.Null(LoginState.Instance.GetPopUpWindow());
    }

    [Fact]
    public void VideoDrawStartsAnHourOfCooldown()
    {
        Open(Past);
        // The video spin is recorded as one free time and starts a one-hour countdown; the pattern
        // allows the clock to have moved a few seconds, reading 60:00 or 59:50 to 59:59.
        Host.Click(W + "DrawTrans/Watch/WatchBtn");
        Assert.Equal(1, DB.GetInt("LukyDrawFreeTimes"));
        Assert.Matches("in (60:00|59:5.)$", Host.Find<UILabel>(W + "DrawTrans/Watch/WatchVideoHint").text);
        Spin();
        Host.Click(W + "RewardTrans/GetBtn");
        Host.Wait(2f);
        // After claiming, the watch button stays off and its count badge is gone while the
        // cooldown runs.
        Assert.False(Host.Find<UIButton>(W + "DrawTrans/Watch/WatchBtn").isEnabled);
        Assert.Null(GameObject.Find(W + "DrawTrans/Watch/WatchBtn/LuckyDrawCount"));

        // Moving the saved watch time back one hour ends the cooldown; the short wait lets the
        // window refresh its hint and button.
        DB.SetLong("LuckyDrawWatchVideoTickL", DateTime.Now.AddHours(-1).Ticks);
        Host.Wait(0.1f);
        Assert.Equal("Watch a video for a free spin", Host.Find<UILabel>(W + "DrawTrans/Watch/WatchVideoHint").text);
        Assert.True(Host.Find<UIButton>(W + "DrawTrans/Watch/WatchBtn").isEnabled);
    }

    [Fact]
    public void ADatedTableIsInForceOnItsDaysOnly()
    {
        // Builds a manager straight from config text: a default sector 0 whose prize value is 5,
        // and a dated table that replaces it during its date range.
        ActivityManager manager = new ActivityManager(new ConfigOperator("Sector0=Gold:5|0|0|1|1\nActivities=Spring\nSpring.Date=2026-03-01,2026-03-31\nSpring.Sector0=Gold:9|1|0|1|1"));
        try
        {
            // The last hour of the range's last day still counts, so the dated table, with its
            // gold-board flag, is in force.
            GlobalVars.ServerTime = new DateTime(2026, 3, 31, 23, 0, 0);
            manager.CheckLuckyDrawActivityDate();
            Assert.True(manager.GetLuckyDrawRewardData()[0].isGoldBoard);
            // On the following day the default sector, with value 5, is back.
            GlobalVars.ServerTime = new DateTime(2026, 4, 1);
            manager.CheckLuckyDrawActivityDate();
            Assert.Equal(5, manager.GetLuckyDrawRewardData()[0].rewards.Items[0].Value);
        }
        finally
        {
            // ServerTime is shared static state; resetting it keeps later tests on the real clock.
            GlobalVars.ServerTime = DateTime.Now;
        }
    }
}
