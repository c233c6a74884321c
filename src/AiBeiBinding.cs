/*
 * Implements PayImplement without doing any payment work: it reports initialisation as already
 * successful, returns an empty price for every product, asks for the wait UI, and ignores add,
 * init, purchase, restore and renew calls.
 */
using UnityEngine;

public class AiBeiBinding : MonoBehaviour, PayImplement
{
	#region PayImplement implementation

	public void AddProduct( string productID )
	{
	}

	public PayImplementState GetInitState()
	{
		return PayImplementState.InitSuccess;
	}

	public string GetProductPrice( string productID )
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

	public void Purchase( string productID, PurchaseMethod payType, string sdkPayType )
	{
	}

	void PayImplement.RestorePurchases()
	{
	}

	void PayImplement.RenewSubscriptions()
	{
	}

	#endregion
}
