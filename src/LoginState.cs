/// <summary>
/// The map state the player enters after logging in.
/// </summary>
public class LoginState : GameState
{
    public static LoginState Instance;

    public LoginState()
    {
        Instance = this;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        UIWindowManager.Singleton.GetUIWindow<HudManager>().ShowWindow();
        Initor.CheckMapInit();
        new CookyMapUI();
        UIActivityDraw.CheckEnterGame();
        LocalUser.Current.RecordLogin();
        // Show comes last: it compares the open stage count saved at the last visit, so a stage
        // opened since plays its effects here.
        MapController.Instance.Show();
    }

    /// <summary>
    /// Opens the store on the given tab as a sub-window of this state.
    /// </summary>
    public void PopUpStoreUI(UIStore.StoreTab tab)
    {
        UIStore store = UIWindowManager.Singleton.GetUIWindow<UIStore>();
        store.ShowTab(tab);
        PopUpSubWindow(store);
    }
}
