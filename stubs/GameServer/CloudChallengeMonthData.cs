// Stand-in for the game server's row of a challenge ranking.
public class CloudChallengeMonthData
{
    public string UserId = string.Empty;
    public string UserName = string.Empty;
    public string Head = string.Empty;
    public int Reputation;
}
