// Stand-in for the social sign-in (the Facebook login the game links the player to). The service
// keeps the session of an earlier sign-in: the start makes the manager, and the player is signed in
// when the data folder holds SocialLogin.txt, else not until SignIn is called. The first sign-in of a player links the
// account, which earns the link gold (GlobalVars.GiveFacebookGold, given once on the map).
using System.IO;
using UnityEngine;

public class SocialLoginManager
{
    public const int LinkGold = 100;

    public static SocialLoginManager Instance;

    public SocialLoginState CurrentLoginState;

    public SocialLoginManager()
    {
        Instance = this;
        if (File.Exists(Path.Combine(Application.persistentDataPath, "SocialLogin.txt")))
        {
            SignIn();
        }
    }

    /// <summary>
    /// The sign-in adapter is made with the manager.
    /// </summary>
    public bool HasCreatedSocialLoginAdapter()
    {
        return true;
    }

    public void SignIn()
    {
        CurrentLoginState = SocialLoginState.Success;
        if (!DB.HasKey("SocialLinked"))
        {
            DB.SetInt("SocialLinked", 1);
            GlobalVars.GiveFacebookGold = LinkGold;
        }
    }
}
