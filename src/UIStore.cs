using UnityEngine;

/// <summary>
/// The store window; it shows the tab it was opened on. The COIN tab lists the catalogue's coin
/// packs, one row copied from the view's Item row for each, with a buy button.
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
        AddButtonClick("Close", () => LoginState.Instance.ClosePopUpWindow(true, false));
        GameObject template = GetChildComponent<Transform>("Item").gameObject;
        foreach (PaymentManager.PaymentItem item in PaymentManager.GetInstance().Items.FindAll(p => p.Coins > 0))
        {
            GameObject row = GameObject.Instantiate(template);
            row.transform.parent = template.transform.parent;
            row.name = "Item" + item.Id;
            row.SetActive(true);
            UIToolkits.FindComponent<UILabel>(row.transform, "Name").text = item.Name;
            UIToolkits.FindComponent<UILabel>(row.transform, "Price").text = item.PriceStr;
            UIToolkits.AddChildComponentMouseClick(UIToolkits.FindComponent<Transform>(row.transform, "BuyBtn").gameObject, () => PaymentManager.GetInstance().Purchase(item));
        }
    }

    public void ShowTab(StoreTab tab)
    {
        CurTab = tab;
        m_tab.text = tab.ToString();
    }
}
