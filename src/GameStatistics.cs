/// <summary>
/// The player's counters, saved with LocalUser.
/// </summary>
public class GameStatistics
{
    public int TotalSentiment;

    /// <summary>
    /// Gold paid to open riddle boxes at once: four slots per riddle stage, one per box.
    /// </summary>
    public int[] OpenBoxUseGold = new int[LocalUser.MaxRiddleStageCount * 4];
}
