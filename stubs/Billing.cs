// Stand-in for the billing plug-in (UM_InAppPurchaseManager): there is no store here, so every
// purchase is unpaid and ends with a failed result. Only a test's own call to CompletePurchase
// can make one succeed; nothing else is ever owned.
using System;
using System.Collections.Generic;

public class UM_PurchaseResult
{
	public UM_PurchaseResult(string productId, bool success)
	{
		ProductId = productId;
		isSuccess = success;
	}

	public string ProductId { get; private set; }
	public bool isSuccess { get; private set; }
}

public class UM_InAppPurchaseManager
{
	private static HashSet<string> s_Owned = new HashSet<string>();

	public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;

	public static void Purchase(string productId)
	{
		Finish(new UM_PurchaseResult(productId, false));
	}

	public static bool IsPurchased(string productId)
	{
		return s_Owned.Contains(productId);
	}

	/// <summary>For tests only: ends a purchase flow as paid.</summary>
	public static void CompletePurchase(string productId)
	{
		s_Owned.Add(productId);
		Finish(new UM_PurchaseResult(productId, true));
	}

	private static void Finish(UM_PurchaseResult result)
	{
		if (OnPurchaseFlowFinishedAction != null)
		{
			OnPurchaseFlowFinishedAction(result);
		}
	}
}
