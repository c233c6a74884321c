/// <summary>
/// The store channel the build is made for; None for a build made for no particular channel.
/// </summary>
public enum Channel
{
    None,
    GooglePlay,
    TalentWalker,
    oppo_India,
}
