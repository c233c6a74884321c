// Stand-in for the game server's login service: it keeps the last copy of the player's data
// uploaded to it.
using Newtonsoft.Json;
using UnityEngine;

public class CloudLoginManager
{
    public static CloudLoginManager Instance = new CloudLoginManager();

    public string UploadedUserData;

    public void UploadUserData()
    {
        UploadedUserData = JsonConvert.SerializeObject(new { User = LocalUser.Current, Coins = PaymentManager.GetInstance().Coins });
        Debug.Log("Game server: user data uploaded");
    }
}
