using GameAnalyticsSDK.Wrapper;

/// <summary>
/// The gift pack offer: a gift pack of the catalogue (ids 7 and up) with its name, price and buy
/// button.
/// </summary>
public class UIGift : UIWindow
{
    public const int FirstGiftPackId = 7;

    /// <summary>
    /// Where the offer was made, reported with it.
    /// </summary>
    public static string analyticsPosition;

    private PaymentManager.PaymentItem m_item;

    public override void OnCreate()
    {
        base.OnCreate();
        AddButtonClick("BuyBtn", () => PaymentManager.GetInstance().Purchase(m_item));
        AddButtonClick("Close", () => HideWindow(true));
    }

    public override void OnShow()
    {
        base.OnShow();
        GetChildComponent<UILabel>("Name").text = m_item.Name;
        GetChildComponent<UILabel>("Price").text = m_item.PriceStr;
    }

    /// <summary>
    /// Pops the offer of the gift pack with this id, or of the catalogue's first gift pack for
    /// -1; nothing when the catalogue has no such pack.
    /// </summary>
    public static void PopGitBag(int id, bool b1, bool b2, bool b3)
    {
        PaymentManager.PaymentItem item = PaymentManager.GetInstance().Items.Find(p => id < 0 ? p.Id >= FirstGiftPackId : p.Id == id);
        if (item == null)
        {
            return;
        }
        UIGift window = UIWindowManager.Singleton.GetUIWindow<UIGift>();
        window.m_item = item;
        LoginState.Instance.PopUpWindow(window);
        if (GameEnviroment.Instance.EnableGA)
        {
            GA_Wrapper.AddDesignEvent("GiftBag:" + analyticsPosition + ":" + item.Name);
        }
    }
}
