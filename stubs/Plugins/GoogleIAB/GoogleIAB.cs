// Stand-in for the Android in-app billing plug-in (GoogleIAB, GoogleIABManager events, GooglePurchase, GoogleSkuInfo): a store that answers unpaid. Nothing is bought and no purchase succeeds, unless a test itself calls GoogleIAB.TestAllowNextPurchase; nothing in the program calls it.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public string orderId;
	public string productId;
	public string developerPayload;
	public string signature;
	public string originalJson;
}

public class GoogleSkuInfo
{
}

/// <summary>The plug-in's events; raised by GoogleIAB at the call that answers them.</summary>
public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void RaiseBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void RaisePurchaseCompleteAwaitingVerification(string data, string signature) { if (purchaseCompleteAwaitingVerificationEvent != null) purchaseCompleteAwaitingVerificationEvent(data, signature); }
	internal static void RaisePurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void RaisePurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }
	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
	internal static void RaiseConsumePurchaseFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
}

public static class GoogleIAB
{
	/// <summary>The store's answer to a purchase it refuses: billing unavailable.</summary>
	public const int BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE = 3;

	static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
	static string allowedProductId;
	static int orderCount;

	public static void init(string publicKey)
	{
		GoogleIABManager.RaiseBillingSupported();
	}

	/// <summary>Answers with the purchases owned and not yet consumed (none unless a test allowed one) and no sku details.</summary>
	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(owned), new List<GoogleSkuInfo>());
	}

	/// <summary>Fails (billing unavailable), unless a test allowed this product with TestAllowNextPurchase.</summary>
	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (sku == null || sku != allowedProductId)
		{
			GoogleIABManager.RaisePurchaseFailed("Billing unavailable", BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE);
			return;
		}
		allowedProductId = null;
		orderCount++;
		var p = new GooglePurchase();
		p.productId = sku;
		p.developerPayload = developerPayload;
		p.orderId = "TEST." + orderCount;
		p.originalJson = "{\"orderId\":\"" + p.orderId + "\",\"productId\":\"" + sku + "\",\"developerPayload\":\"" + developerPayload + "\"}";
		p.signature = string.Empty;
		owned.Add(p);
		GoogleIABManager.RaisePurchaseCompleteAwaitingVerification(p.originalJson, p.signature);
		GoogleIABManager.RaisePurchaseSucceeded(p);
	}

	/// <summary>Consumes an owned purchase of that product; fails when none is owned.</summary>
	public static void consumeProduct(string sku)
	{
		var p = owned.Find(e => e.productId == sku);
		if (p == null)
		{
			GoogleIABManager.RaiseConsumePurchaseFailed("Item not owned");
			return;
		}
		owned.Remove(p);
		GoogleIABManager.RaiseConsumePurchaseSucceeded(p);
	}

	/// <summary>Test hook: the next purchaseProduct of this product succeeds. Only a test calls this.</summary>
	public static void TestAllowNextPurchase(string productId)
	{
		allowedProductId = productId;
	}
}
