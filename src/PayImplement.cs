/// <summary>
/// A payment channel's binding.
/// </summary>
public interface PayImplement
{
    void InitPayment();

    void AddProduct(string productID);

    /// <summary>
    /// PaymentManager passes its own PayingMethod and an empty sdkPayType.
    /// </summary>
    void Purchase(string productID, PurchaseMethod payType, string sdkPayType);

    string GetProductPrice(string productID);

    /// <summary>
    /// When true, PaymentManager.Purchase shows UIWait before it calls Purchase.
    /// </summary>
    bool IsShowWaitUI();

    void RestorePurchases();

    void RenewSubscriptions();
}
