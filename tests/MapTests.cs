/*
 * Checks the world map drawn from saved stage stars: star and hard-stage sprites, blockers, and
 * which area is shown. Further tests cover the effects when a stage has opened since the last
 * show, the pop-up order on entering the map, and the colour-to-pet mapping built at start. Played
 * builds a save in which the given number of stages all have three stars. Several tests restart
 * the host with the folder returned by an earlier start to act as a second session.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
    private static string Played(int count)
    {
        return "StageStars=" + string.Join(",", Enumerable.Repeat(3, count));
    }

    private static bool Active(string path)
    {
        // Find skips inactive objects, so false covers both hidden and missing objects.
        return GameObject.Find(path) != null;
    }

    [Fact]
    public void MapShowsStarsHardStagesAndBlockerStates()
    {
        // Twelve played stages; stages 2 and 15 use hard sprites, and stage 15, unplayed, shows
        // zero stars.
        Host.Start(null, Host.Saved("StageStars=3,2,1,3,3,3,3,3,3,3,3,2"));

        Assert.Equal("MapPointStar3", Host.Find<MeshAtlas>("Map/MapArea1/Stage1/Point").spriteName);
        Assert.Equal("MapPointStar2_hard", Host.Find<MeshAtlas>("Map/MapArea1/Stage2/Point").spriteName);
        Assert.Equal("MapPointStar1", Host.Find<MeshAtlas>("Map/MapArea1/Stage3/Point").spriteName);
        Assert.Equal("MapPointStar0_hard", Host.Find<MeshAtlas>("Map/MapArea1/Stage15/Point").spriteName);
        // The blocker at stage 10: passed, open while stage 10 is the newest, else not reached.
        Assert.False(Active("Map/MapArea1/Blocker1"));
        Assert.True(Active("Map/MapArea1/Blocker1Passed"));
        // Nine stages played makes stage 10 the newest, so the blocker shows its open point.
        Host.Start(null, Host.Saved(Played(9)));
        Assert.True(Active("Map/MapArea1/Blocker1/Point"));
        Assert.False(Active("Map/MapArea1/Blocker1Passed"));
        // With only five played, the blocker shows but neither its point nor its passed marker.
        Host.Start(null, Host.Saved(Played(5)));
        Assert.True(Active("Map/MapArea1/Blocker1"));
        Assert.False(Active("Map/MapArea1/Blocker1/Point"));
        Assert.False(Active("Map/MapArea1/Blocker1Passed"));

        // The area of the newest stage is shown; in a new area only its open stage.
        Host.Start(null, Host.Saved(Played(20)));
        // Twenty played puts the newest stage, 21, in area 2, where only stage 21 is on.
        Assert.True(Active("Map/MapArea2/Stage21"));
        Assert.False(Active("Map/MapArea2/Stage22"));
    }

    [Fact]
    public void StageOpenedSinceLastShowPlaysItsEffectsOnce()
    {
        // First session with stage 10 open; after a second there is still no help, egg effect or
        // flash.
        string data = Host.Start(null, Host.Saved(Played(9)));
        Host.Wait(1f);
        Assert.False(Active("Map/MapArea1/Help") || Active("Map/EggEffect(Clone)") || Active("UIFlash"));

        // Index 9 is stage 10: giving it stars and saving makes the next start see a stage opened
        // since the last show.
        LocalUser.Current.StageStars[9] = 2;
        LocalUser.Current.Save();
        // Console output is captured to read the sound log, and restored in finally so a failing
        // start doesn't leave later tests writing into this buffer.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            Host.Start(null, data);
            Host.Wait(1f);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Sound BoardOut", log.ToString());
        Assert.True(Active("Map/MapArea1/Help"));
        Assert.True(Active("Map/EggEffect(Clone)"));
        Assert.True(Active("UIFlash"));
        Assert.Equal("MapPointStar2", Host.Find<MeshAtlas>("Map/MapArea1/Stage10/Point").spriteName);
        // After three more seconds the egg effect is gone, and a further Show doesn't bring it
        // back, so the effects play once.
        Host.Wait(3f);
        Assert.False(Active("Map/EggEffect(Clone)"));

        MapController.Instance.Show();
        Host.Wait(1f);
        Assert.False(Active("Map/EggEffect(Clone)"));
    }

    [Fact]
    public void MapPopsQueuedWindowsGiftBagAndFacebookGoldByTheirRules()
    {
        // Today's date in the saved format, used to mark the daily reward as already claimed.
        string today = GlobalVars.ServerTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        // No gift bag on the first stage or while the daily reward can be claimed.
        Host.Start(null, Host.Saved("DailyRewardDate=" + today));
        Assert.Null(LoginState.Instance.GetPopUpWindow());
        // Second stage reached but the daily reward still claimable, so no gift bag either.
        Host.Start(null, Host.Saved(Played(2)));
        Assert.Null(LoginState.Instance.GetPopUpWindow());

        string data = Host.Saved(Played(2), "DailyRewardDate=" + today);
        // With the social-login file present as well, the gift bag pops and the coins reach 100.
        File.WriteAllText(Path.Combine(data, "SocialLogin.txt"), "");
        Host.Start(null, data);
        Assert.IsType<UIGift>(LoginState.Instance.GetPopUpWindow());
        Assert.Equal(100, PaymentManager.GetInstance().Coins);

        UIStageInfo first = UIWindowManager.Singleton.GetUIWindow<UIStageInfo>();
        // Two windows are queued behind the open gift: Show leaves the queue untouched while a
        // pop-up is up, then takes one window per call, in queue order, once the previous one
        // closes.
        GlobalVars.InMapNeedPopWindowQueue.Enqueue(first);
        GlobalVars.InMapNeedPopWindowQueue.Enqueue(UIWindowManager.Singleton.GetUIWindow<UIInGameNotice>());
        MapController.Instance.Show();
        Assert.Equal(2, GlobalVars.InMapNeedPopWindowQueue.Count);
        Host.Click("UIGift/Close");
        MapController.Instance.Show();
        Assert.Same(first, LoginState.Instance.GetPopUpWindow());
        Assert.Single(GlobalVars.InMapNeedPopWindowQueue);
        first.HideWindow();
        MapController.Instance.Show();
        Assert.IsType<UIInGameNotice>(LoginState.Instance.GetPopUpWindow());
        LoginState.Instance.ClosePopUpWindow(true, false);
        MapController.Instance.Show();
        Assert.Null(LoginState.Instance.GetPopUpWindow());
        // Neither the pop-ups nor a restart on the same save add the 100 coins again.
        Assert.Equal(100, PaymentManager.GetInstance().Coins);

        Host.Start(null, data);
        Assert.Equal(100, PaymentManager.GetInstance().Coins);
    }

    [Fact]
    public void StartMapsFourTileColoursToThePets()
    {
        // Clearing first makes the assertion depend on Start rebuilding the mapping.
        PetManager.Singleton.PetScoreColorMapping.Clear();
        Host.Start();

        Assert.Equal(new Dictionary<TBlockColor, PetEnum>
        {
            { TBlockColor.Purple, PetEnum.Pet_Anole1 },
            { TBlockColor.Green, PetEnum.Pet_Anole2 },
            { TBlockColor.Blue, PetEnum.Pet_Anole3 },
            { TBlockColor.Yellow, PetEnum.Pet_Anole4 },
        }, PetManager.Singleton.PetScoreColorMapping);
    }
}
