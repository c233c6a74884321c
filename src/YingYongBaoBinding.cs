/*
 * MonoBehaviour payment binding whose members are empty apart from GetInitState (InitSuccess),
 * GetProductPrice (empty string) and IsShowWaitUI (true); a purchase has no effect.
 */
using UnityEngine;

public class YingYongBaoBinding : MonoBehaviour, PayImplement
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

	public bool IsShowWaitUI()
	{
		return true;
	}

	void PayImplement.Purchase(string productID, PurchaseMethod payType, string sdkPayType)
	{
	}

	void PayImplement.RestorePurchases()
	{
	}

	void PayImplement.RenewSubscriptions()
	{
	}
}
