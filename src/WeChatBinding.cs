/// <summary>
/// Payment binding whose members do nothing, apart from reporting a successful init state, an empty
/// price and that the wait window should be shown.
/// </summary>
public class WeChatBinding : MBSingleton<WeChatBinding>, PayImplement
{
	public void AddProduct(string productID)
	{
	}

	public PayImplementState GetInitState()
	{
		return PayImplementState.InitSuccess;
	}

	public string GetProductPrice(string productID)
	{
		return string.Empty;
	}

	public void InitPayment()
	{
	}

	void PayImplement.RestorePurchases()
	{
	}

	public bool IsShowWaitUI()
	{
		return true;
	}

	public void Purchase(string productID, PurchaseMethod payType = PurchaseMethod.None, string sdkPayType = "")
	{
	}

	void PayImplement.RenewSubscriptions()
	{
	}
}
