// Stand-in for the Unity IAP store, the binding of the channels that pay through Unity_IAP.
// Billing is not rebuilt: every purchase is answered as failed (PaymentManager.OnPurchaseFailed),
// on the frame after the one that asked for it (a click is handled in the frame the click runs).
using UnityEngine;

public class UnityIAPStore : MonoBehaviour, PayImplement
{
    private string m_productID;
    private int m_askedFrame;

    public void InitPayment()
    {
    }

    public void AddProduct(string productID)
    {
    }

    public void Purchase(string productID, PurchaseMethod payType, string sdkPayType)
    {
        Debug.Log("Unity IAP: purchase of " + productID);
        m_productID = productID;
        m_askedFrame = Time.frameCount;
    }

    public string GetProductPrice(string productID)
    {
        return string.Empty;
    }

    public bool IsShowWaitUI()
    {
        return true;
    }

    public void RestorePurchases()
    {
    }

    public void RenewSubscriptions()
    {
    }

    void Update()
    {
        if (m_productID != null && Time.frameCount > m_askedFrame + 1)
        {
            string error = "Unity IAP: payment of " + m_productID + " failed";
            m_productID = null;
            PaymentManager.GetInstance().OnPurchaseFailed(error);
        }
    }
}
