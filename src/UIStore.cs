using System;

public class UIStore : UIWindow
{
    public enum StoreTab
    {
        COIN,
    }
}
