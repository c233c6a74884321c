using System;

/// <summary>
/// The store window; it shows the tab it was opened on.
/// </summary>
public class UIStore : UIWindow
{
    public enum StoreTab
    {
        COIN,
    }

    public StoreTab CurTab;

    private UILabel m_tab;

    public override void OnCreate()
    {
        base.OnCreate();
        m_tab = GetChildComponent<UILabel>("Tab");
    }

    public void ShowTab(StoreTab tab)
    {
        CurTab = tab;
        m_tab.text = tab.ToString();
    }
}
