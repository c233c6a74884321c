using System;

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
        LocalUser.Current.RecordLogin();
        MapController.Instance.Show();
    }

    public void PopUpStoreUI(UIStore.StoreTab tab)
    {
        throw new NotImplementedException("Lucky draw");
    }
}
