using System;

public class UIGift : UIWindow
{
    public static string analyticsPosition;
    public static void PopGitBag(int id, bool b1, bool b2, bool b3) { throw new NotImplementedException("Map and map pop-ups"); }
}
