/// <summary>
/// The tutorials (first-time user experience). Instance is set while a tutorial runs and null
/// otherwise.
/// </summary>
public class FtueManager
{
    public static FtueManager Instance;

    /// <summary>
    /// True while a tutorial runs: the manager exists only then.
    /// </summary>
    public bool HasFtue()
    {
        return Instance == this;
    }
}
