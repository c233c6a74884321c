public class UINoMoreHearts : UIWindow
{
    /// <summary>
    /// The stage the player tried to play, -1 for none.
    /// </summary>
    public static int ClickedStageNumber;
}
