/*
 * Starts with defaults, runs a second of frames, and checks the login state, the map HUD and five
 * hearts.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartEntersTheMapWithTheHudAndRunsFrames()
    {
        Host.Start();
        Host.Wait(1f);

        Assert.IsType<LoginState>(BaseApplication.BaseSingleton.mCurGameState);
        Assert.NotNull(GameObject.Find("HudManager/MapItems"));
        Assert.Equal("5", Host.Find<UILabel>("HudManager/MapItems/Hearts").text);
    }
}
