// Stand-in for the game server's record of one of the player's friends.
public class CloudFriendData
{
    public string FriendUserId = string.Empty;
    public string DisplayName = string.Empty;
    public string HeadUrl = string.Empty;
}
