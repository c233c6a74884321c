using System;

public class UIUserInfo : UIWindow
{
    public void ShowDetailsByUserId(string userId, string userName, string head) { throw new NotImplementedException("Weekly rank list"); }
}
