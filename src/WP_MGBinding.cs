/*
 * Routes WP_MG purchases through delegates: Purchase passes the product id to OnWPPay, so OnWPPay
 * must be assigned before any purchase or the call throws. The public callbacks OnPaySuc,
 * OnPayFailed and OnPayCanceled pass results on to PaymentManager or close the wait window.
 */
using UnityEngine;
using System;

public class WP_MGBinding : PayImplement
{
    private static WP_MGBinding _instance;

    /// <summary>
    /// Creates the singleton on first use; the constructor also assigns _instance, so any later new
    /// WP_MGBinding() replaces it.
    /// </summary>
    public static WP_MGBinding GetInstance()
    {
        if (_instance == null)
        {
            _instance = new WP_MGBinding();
        }
        return _instance;
    }

    public WP_MGBinding()
    {
        _instance = this;
    }

    public Action<string> ShowAds;
    public Action HideAds;
    public Action ShowScoreWall;
    public Action<string> OnWPPay;

    #region PayImplement implementation

    void PayImplement.AddProduct(string productID)
    {
        // Do nothing
    }

    void PayImplement.InitPayment()
    {
        PaymentManager.GetInstance().PayingMethod = PurchaseMethod.WP_MG;
    }

    void PayImplement.Purchase(string productID, PurchaseMethod payType, string sdkPayType)
    {
        OnWPPay(productID);
    }

    string PayImplement.GetProductPrice(string productID)
    {
        return string.Empty;
    }

    bool PayImplement.IsShowWaitUI()
    {
        return true;
    }

    #endregion

    void PayImplement.RestorePurchases()
    {
        
    }

    public void OnPaySuc(string productID)
    {
        PaymentManager.GetInstance().OnPurchased(productID, string.Empty);
    }

    public void OnPayFailed()
    {
        PaymentManager.GetInstance().OnPurchaseFailed(string.Empty);
    }

    /// <summary>
    /// A cancel only ends the wait window; PaymentManager is not told.
    /// </summary>
    public void OnPayCanceled()
    {
        UIWait uiWait = UIWindowManager.Singleton.GetUIWindow<UIWait>();
        uiWait.EndWait();
    }

    public PayImplementState GetInitState()
    {
        return PayImplementState.InitSuccess;
    }

    void PayImplement.RenewSubscriptions()
    {
        
    }

    /// <summary>
    /// A false result leaves InitPaymentSDKResult unchanged instead of clearing it.
    /// </summary>
    public void SDK_Inited(bool suc)
    {
        if(suc)
        {
            PaymentManager.GetInstance().InitPaymentSDKResult = true;
        }
    }
}
