/// <summary>
/// The game's store catalogue: four cash packs and the remove-ads product, bought through the billing
/// plug-in. A pack whose purchase succeeds credits its cash.
/// </summary>
public static class IAP
{
	public static string REMOVE_ADS_IAP = "remove_ads";
	private const string REMOVE_ADS_PRICE = "$1.99";
	/// <summary>
	/// The three pack arrays run in parallel: index i's id, price and cash amount belong together.
	/// They must keep the same length and order.
	/// </summary>
	private static readonly string[] PACK_IDS = { "cash_pack_small", "cash_pack_medium", "cash_pack_large", "cash_pack_huge" };
	private static readonly string[] PACK_PRICES = { "$0.99", "$2.99", "$5.99", "$12.99" };
	private static readonly int[] PACK_AMOUNTS = { 10000, 35000, 80000, 200000 };

	/// <summary>
	/// Runs once, before the class is first used, so the purchase callback is hooked only after
	/// some IAP member has been touched.
	/// </summary>
	static IAP()
	{
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinished;
	}

	private static void OnPurchaseFlowFinished(UM_PurchaseResult result)
	{
		// Maps the finished product back to its pack index. The remove-ads product and any unknown
		// id give -1, so no cash is credited for them.
		int pack = System.Array.IndexOf(PACK_IDS, result.ProductId);
		if (result.isSuccess && pack >= 0)
		{
			// Credits the pack's cash, for example 35000 for index 1, then refreshes the header so
			// the new amount shows.
			PlayerData.Earn(EIncomeReason.PurchasedPack, PACK_AMOUNTS[pack]);
			ScreenHeaderControl.RefreshText();
		}
	}

	public static bool IsProductPurchased(ref string productId)
	{
		return UM_InAppPurchaseManager.IsPurchased(productId);
	}

	public static void PurchaseProduct(ref string productId)
	{
		UM_InAppPurchaseManager.Purchase(productId);
	}

	public static void PurchaseProduct(int packIndex)
	{
		if (IsProductAvailable(packIndex))
		{
			UM_InAppPurchaseManager.Purchase(PACK_IDS[packIndex]);
		}
	}

	public static string GetPackPrice(ref string productId)
	{
		// Only the remove-ads id has a price here; any other id gives an empty string.
		return productId == REMOVE_ADS_IAP ? REMOVE_ADS_PRICE : string.Empty;
	}

	public static string GetPackPrice(int packIndex)
	{
		return IsProductAvailable(packIndex) ? PACK_PRICES[packIndex] : string.Empty;
	}

	public static int GetPackAmount(int packIndex)
	{
		return IsProductAvailable(packIndex) ? PACK_AMOUNTS[packIndex] : 0;
	}

	public static bool IsProductAvailable(int packIndex)
	{
		// Bounds check shared by the index-based members. An out-of-range index gives an empty
		// price, a zero amount, or no purchase.
		return packIndex >= 0 && packIndex < PACK_IDS.Length;
	}
}
