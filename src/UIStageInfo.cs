/// <summary>
/// The riddle sub-level the player entered: its stage and sub-level. Playing it needs the board
/// engine, so the window only shows it.
/// </summary>
public class UIStageInfo : UIWindow
{
    public override void OnCreate()
    {
        base.OnCreate();
        AddButtonClick("Close", () => LoginState.Instance.ClosePopUpWindow(true, false));
    }

    public override void OnShow()
    {
        base.OnShow();
        GetChildComponent<UILabel>("Title").text = string.Format(Localization.Get("UIStageInfoRiddle"), RiddleManager.Singleton.CurStageNum, RiddleManager.Singleton.CurSubLevel);
    }
}
