/// <summary>
/// Names for where a full-screen ad is shown, one value per place.
/// </summary>
public enum FullScreenADPos
{
    top,
    Win,
    Failed,
    Main,
    Pause,
    SwithIn,
}
