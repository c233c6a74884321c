/// <summary>
/// Tells the player there are no hearts left to play a stage.
/// </summary>
public class UINoMoreHearts : UIWindow
{
    /// <summary>
    /// The stage the player tried to play, -1 for none.
    /// </summary>
    public static int ClickedStageNumber;

    public override void OnCreate()
    {
        base.OnCreate();
        GetChildComponent<UILabel>("Text").text = Localization.Get("UINoMoreHearts");
        AddButtonClick("Close", () => LoginState.Instance.ClosePopUpWindow(true, false));
    }
}
