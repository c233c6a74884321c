/// <summary>
/// Payment channels; InitPayImplement binds WP_MG and Unity_IAP and leaves None without a binding.
/// </summary>
public enum PurchaseMethod
{
    None,
    WP_MG,
    Unity_IAP,
}
