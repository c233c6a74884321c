using System;
using System.Collections.Generic;

public class GlobalVars
{
    public static AdsAdapter Ads;

    public static TAppFlow CurAppFlow;

    public static bool InMapFTUE;

    /// <summary>
    /// Windows waiting to pop up on entering the map, one per entry.
    /// </summary>
    public static Queue<UIWindow> InMapNeedPopWindowQueue = new Queue<UIWindow>();

    /// <summary>
    /// Gold for linking the social account: set by the player's first sign-in, given on entering
    /// the map and then set back to zero.
    /// </summary>
    public static int GiveFacebookGold;

    /// <summary>
    /// Least number of seconds between two full-screen ads.
    /// </summary>
    public static int ShowFullScreenADInterval = 30;

    private static TimeSpan s_serverTimeOffset;

    /// <summary>
    /// The game server's time: the local clock until the server tells its own.
    /// </summary>
    public static DateTime ServerTime
    {
        get { return DateTime.Now + s_serverTimeOffset; }
        set { s_serverTimeOffset = value - DateTime.Now; }
    }
}
