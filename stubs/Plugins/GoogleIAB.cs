// Stand-in for the Google IAB (in-app billing) plugin. There is no store here: billing is supported,
// nothing is owned and every purchase is answered unpaid. Only a test's own code may set `paid`.
// Each call prints one line; the answers reach the game's handlers on GoogleIABManager's events.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
	public static bool paid; // set by a test only: purchases succeed
	static List<string> owned = new List<string>();

	public static void init(string publicKey)
	{
		Console.WriteLine("[GoogleIAB] init");
		GoogleIABManager.billingSupportedEvent?.Invoke();
	}

	public static void queryInventory(string[] skus)
	{
		Console.WriteLine("[GoogleIAB] queryInventory " + string.Join(",", skus));
		var purchases = new List<GooglePurchase>();
		foreach (string sku in skus) if (owned.Contains(sku)) purchases.Add(new GooglePurchase { productId = sku });
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku)
	{
		Console.WriteLine("[GoogleIAB] purchaseProduct " + sku + (paid ? " paid" : " unpaid"));
		if (!paid) { GoogleIABManager.purchaseFailedEvent?.Invoke("unpaid"); return; }
		owned.Add(sku);
		GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
	}

	public static void consumeProduct(string sku)
	{
		Console.WriteLine("[GoogleIAB] consumeProduct " + sku);
		if (owned.Remove(sku)) GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		else GoogleIABManager.consumePurchaseFailedEvent?.Invoke("not owned");
	}
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }
	public string productId;
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo { }
