/*
 * Checks the weekly rank list window against a four-player list written straight into the cloud
 * store after start. Open fills the store and pops the window. The tests then read rows by path,
 * click like buttons, and check the sentiment saved per user, in the statistics and in
 * GameServer.json. The pinned own row, name cutting, crowns and row positions are checked at fixed
 * values.
 */
using System;
using UnityEngine;
using Xunit;

public class WeekRankTests
{
    /// <summary>
    /// Row paths are this prefix plus the rank; the player's own rank has no row while it is
    /// pinned.
    /// </summary>
    private const string Rows = "UIWeekRankList/ClipPanel/RankItem";

    /// <summary>
    /// Starts the game with a week list of four players, the player ranked myRank, and opens the
    /// list as the program opens its windows.
    /// </summary>
    private static CloudStore Open(int myRank, string dataPath = null)
    {
        Host.Start(null, dataPath);
        CloudStore server = CloudStore.Instance;
        // Rank and list are set after the start, and the list is cleared first, so the four rows
        // below are the whole list.
        server.ChallengeWeekRank = myRank;
        server.ChallengeWeekList.Clear();
        string[] names = { "Alice", "Me", "Christopher", "Dan" };
        for (int i = 0; i < names.Length; i++)
        {
            // Reputation falls by 100 per place: 400, 300, 200, 100, which the score column shows.
            server.ChallengeWeekList.Add(new CloudChallengeMonthData { UserId = "u" + (i + 1), UserName = names[i], Reputation = 400 - i * 100 });
            // A user entry is added only when missing, so reopening on the same data keeps the
            // sentiment saved earlier.
            if (!server.Users.ContainsKey("u" + (i + 1)))
            {
                server.Users["u" + (i + 1)] = new CloudGameUser();
            }
        }
        LoginState.Instance.PopUpWindow(UIWindowManager.Singleton.GetUIWindow<UIWeekRankList>());
        Host.Wait(0.1f);
        return server;
    }

    [Fact]
    public void ListShowsRowsPinsOwnRankCrownsTopThreeAndOpensDetails()
    {
        CloudStore server = Open(2);

        // Rank 2 is pinned, so its list row is absent, and there are only four rows.
        Assert.Null(GameObject.Find(Rows + "2"));
        Assert.Null(GameObject.Find(Rows + "5"));
        Assert.Equal(81f, GameObject.Find(Rows + "3").transform.localPosition.y);
        // An eleven-letter name is cut to eight letters plus three dots.
        Assert.Equal("Christop...", Host.Find<UILabel>(Rows + "3/Name").text);
        Assert.Equal("3", Host.Find<UILabel>(Rows + "3/Rank").text);
        Assert.Equal("200", Host.Find<UILabel>(Rows + "3/Score").text);
        // Ranks 1 to 3 carry crowns and rank 4 none; row 1 uses the bright background and row 4
        // the dark one.
        Assert.Equal("no1", Host.Find<UISprite>(Rows + "1/crown").spriteName);
        Assert.Equal("no3", Host.Find<UISprite>(Rows + "3/crown").spriteName);
        Assert.Null(GameObject.Find(Rows + "4/crown"));
        Assert.Equal("bg-wt-ranklist_bright", Host.Find<UIButton>(Rows + "1").normalSprite);
        Assert.Equal("bg-wt-ranklist_dark", Host.Find<UIButton>(Rows + "4").normalSprite);
        Assert.Equal("Players this week: 4", Host.Find<UILabel>("UIWeekRankList/WeekRankCount").text);
        Assert.Equal(GlobalVars.ServerTime.Year + " Week " + TypeExtend.WeekOfYear(GlobalVars.ServerTime), Host.Find<UILabel>("UIWeekRankList/TimeTxt").text);

        // The pinned row shows the own rank in its slot and stays in the band as the list scrolls.
        Assert.Equal("bg-wt-myscroe", Host.Find<UIButton>("UIWeekRankList/RankItemMySelf").normalSprite);
        Assert.Equal("Me", Host.Find<UILabel>("UIWeekRankList/RankItemMySelf/Name").text);
        Assert.Equal("no2", Host.Find<UISprite>("UIWeekRankList/RankItemMySelf/crown").spriteName);
        // The pinned row sits at y 133 and moves to 185 when the list is scrolled to 300.
        Assert.Equal(133f, GameObject.Find("UIWeekRankList/RankItemMySelf").transform.localPosition.y);
        GameObject.Find("UIWeekRankList/ClipPanel").transform.LocalPositionY(300f);
        Host.Wait(0.1f);
        Assert.Equal(185f, GameObject.Find("UIWeekRankList/RankItemMySelf").transform.localPosition.y);

        // Clicking a row opens that player's info over the list.
        Host.Click(Rows + "3");
        Assert.Equal("Christopher", Host.Find<UILabel>("UIUserInfo/Name").text);
        Assert.NotNull(GameObject.Find("UIWeekRankList"));

        // Unranked: no pinned row, every player in the list.
        Host.Click("UIWeekRankList/CancelBtn");
        // The first cancel closes the info window, the second the list.
        Host.Click("UIWeekRankList/CancelBtn");
        Assert.Null(GameObject.Find("UIWeekRankList"));
        // Rank 0 means unranked: nothing is pinned, and the own name is in row 2.
        server.ChallengeWeekRank = 0;
        LoginState.Instance.PopUpWindow(UIWindowManager.Singleton.GetUIWindow<UIWeekRankList>());
        Assert.Null(GameObject.Find("UIWeekRankList/RankItemMySelf"));
        Assert.Equal("Me", Host.Find<UILabel>(Rows + "2/Name").text);
    }

    [Fact]
    public void LikeRaisesThePlayersSentimentOnceAndCountsIt()
    {
        CloudStore server = Open(2);

        // Two clicks on one row count once, and one click on another row counts separately, for a
        // total of 2.
        Host.Click(Rows + "3/GoodJobBtn");
        Host.Click(Rows + "3/GoodJobBtn");
        Host.Click(Rows + "1/GoodJobBtn");
        Host.Wait(1f);

        Assert.Equal(1, server.Users["u3"].PublicData.Sentiment);
        Assert.Equal(1, server.Users["u1"].PublicData.Sentiment);
        Assert.Equal(0, server.Users["u4"].PublicData.Sentiment);
        Assert.Equal(2, LocalUser.Current.GameStatistics.TotalSentiment);
        Assert.False(Host.Find<UIButton>(Rows + "3/GoodJobBtn").isEnabled);
        Assert.True(Host.Find<UIButton>(Rows + "4/GoodJobBtn").isEnabled);
        // The like is written to the server file in the persistent data path.
        Assert.Contains("\"Sentiment\": 1", System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "GameServer.json")));
    }

    [Fact]
    public void SecondLikeOfAPlayerIsRefusedUntilTheNextDay()
    {
        Open(2);
        Host.Click(Rows + "3/GoodJobBtn");

        // Reopening on the same data path keeps the like: the total stays 1, the button is off,
        // and another click is refused.
        CloudStore server = Open(2, Application.persistentDataPath);
        Assert.Equal(1, LocalUser.Current.GameStatistics.TotalSentiment);
        Assert.False(Host.Find<UIButton>(Rows + "3/GoodJobBtn").isEnabled);
        Host.Click(Rows + "3/GoodJobBtn");
        Assert.Equal(1, server.Users["u3"].PublicData.Sentiment);

        // Moving the server time a day ahead and reopening enables the button again.
        GlobalVars.ServerTime = DateTime.Now.AddDays(1);
        LoginState.Instance.PopUpWindow(UIWindowManager.Singleton.GetUIWindow<UIWeekRankList>());
        Assert.True(Host.Find<UIButton>(Rows + "3/GoodJobBtn").isEnabled);
    }
}
