using System.Collections.Generic;
using GameAnalyticsSDK.Wrapper;
using UnityEngine;

/// <summary>
/// The purchase catalogue of the channel, its payment binding and the player's coins (saved as
/// "Coins"). A purchase the store confirms credits the item's coins and heart cap.
/// </summary>
public class PaymentManager
{
    public class SubItem
    {
        /// <summary>
        /// The heart cap a purchase of the item raises the player to, 0 for none.
        /// </summary>
        public int AddMaxHeartCount;
    }

    public class PaymentItem
    {
        public int Id;
        public string Name;
        public string ProductId;
        public string PriceStr;
        public float Price;
        public int Coins;
        private SubItem m_defaultSubItem = new SubItem();

        public SubItem GetDefaultSubItem()
        {
            return m_defaultSubItem;
        }
    }

    private static PaymentManager s_instance;

    public PurchaseMethod PayingMethod;

    public bool InitPaymentSDKResult;

    /// <summary>
    /// The screen that opened the store, reported with a purchase.
    /// </summary>
    public string CartType = string.Empty;

    public List<PaymentItem> Items = new List<PaymentItem>();

    private PayImplement m_payImplement;

    public PaymentManager()
    {
        s_instance = this;
    }

    public static PaymentManager GetInstance()
    {
        if (s_instance == null)
        {
            new PaymentManager();
        }
        return s_instance;
    }

    public PaymentItem AddPaymentItem(int id, string name, string productId, string priceStr, float price, int coins)
    {
        PaymentItem item = new PaymentItem { Id = id, Name = name, ProductId = productId, PriceStr = priceStr, Price = price, Coins = coins };
        Items.Add(item);
        return item;
    }

    /// <summary>
    /// Picks the binding of PayingMethod, none for a channel without one, and initialises it.
    /// </summary>
    public void InitPayImplement()
    {
        if (PayingMethod == PurchaseMethod.WP_MG)
        {
            m_payImplement = WP_MGBinding.GetInstance();
        }
        else if (PayingMethod == PurchaseMethod.Unity_IAP)
        {
            m_payImplement = new GameObject("UnityIAPStore").AddComponent<UnityIAPStore>();
        }
        if (m_payImplement != null)
        {
            m_payImplement.InitPayment();
        }
    }

    /// <summary>
    /// Buys the item through the binding, showing UIWait while the binding asks for it; the
    /// binding's answer credits it (OnPurchased) or ends the wait.
    /// </summary>
    public void Purchase(PaymentItem item)
    {
        if (m_payImplement == null)
        {
            OnPurchaseFailed("No payment for " + item.ProductId);
            return;
        }
        if (m_payImplement.IsShowWaitUI())
        {
            UIWindowManager.Singleton.GetUIWindow<UIWait>().ShowWindow();
        }
        m_payImplement.Purchase(item.ProductId, PayingMethod, string.Empty);
    }

    public int Coins
    {
        get { return DB.GetInt("Coins"); }
    }

    /// <summary>
    /// Adds coins; upload also sends the player's data to the game server.
    /// </summary>
    public void AddCoins(int count, bool upload)
    {
        DB.SetInt("Coins", Coins + count);
        if (upload)
        {
            CloudLoginManager.Instance.UploadUserData();
        }
    }

    /// <summary>
    /// Takes count coins, or returns false and takes none when the player has fewer.
    /// </summary>
    public bool ConsumeCoins(int count)
    {
        if (Coins < count)
        {
            return false;
        }
        DB.SetInt("Coins", Coins - count);
        return true;
    }

    /// <summary>
    /// The store confirmed a purchase: the item with this store product id gives its coins and
    /// raises the heart cap to its AddMaxHeartCount where that is larger.
    /// </summary>
    public void OnPurchased(string productID, string receipt)
    {
        PaymentItem item = Items.Find(p => p.ProductId == productID);
        if (item == null)
        {
            Debug.LogError("Purchased an unknown product " + productID);
        }
        else
        {
            AddCoins(item.Coins, true);
            if (item.GetDefaultSubItem().AddMaxHeartCount > HeartManager.MaxHeartCount)
            {
                HeartManager.MaxHeartCount = item.GetDefaultSubItem().AddMaxHeartCount;
            }
            if (GameEnviroment.Instance.EnableGA)
            {
                GA_Wrapper.AddDesignEvent("Purchase:" + CartType + ":" + item.Name, item.Price);
            }
            Debug.Log("Purchased " + item.Name + " from " + CartType);
        }
        UIWindowManager.Singleton.GetUIWindow<UIWait>().EndWait();
    }

    public void OnPurchaseFailed(string error)
    {
        Debug.Log("Purchase failed " + error);
        UIWindowManager.Singleton.GetUIWindow<UIWait>().EndWait();
    }

    /// <summary>
    /// True when the player has bought the removal of ads.
    /// </summary>
    public static bool PurchaseCloseAd()
    {
        return GlobalVars.Ads != null && GlobalVars.Ads.HasBuyRemoveAds;
    }
}
