using System;

public class SocialLoginManager
{
    public static SocialLoginManager Instance = new SocialLoginManager();
    public SocialLoginState CurrentLoginState;
    public bool HasCreatedSocialLoginAdapter() { throw new NotImplementedException("Map and map pop-ups"); }
}
