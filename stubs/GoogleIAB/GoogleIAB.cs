// Stand-in for the Google In-App Billing plugin (a billing service): every purchase answers unpaid.
// Only a test's own call (PayNextPurchase) makes the next purchase succeed; a paid purchase stays
// owned, and is listed by queryInventory, until it is consumed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string orderId, productId, purchaseToken, originalJson;
}

public class GoogleSkuInfo { }

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;

	internal static void BillingSupported() { if(billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void PurchaseSucceeded(GooglePurchase p) { if(purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void PurchaseFailed(string error) { if(purchaseFailedEvent != null) purchaseFailedEvent(error); }
	internal static void ConsumeSucceeded(GooglePurchase p) { if(consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
	internal static void ConsumeFailed(string error) { if(consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
	internal static void InventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if(queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
}

public static class GoogleIAB
{
	static bool payNext;
	static int orders;
	static List<GooglePurchase> owned = new List<GooglePurchase>();

	/// <summary>For tests only: the next purchase is paid.</summary>
	internal static void PayNextPurchase()
	{
		payNext = true;
	}

	public static void init(string publicKey)
	{
		Debug.Log("[Billing] init");
		// Billing is always reported supported, and the public key goes unused; the real plugin
		// reports support only after connecting to the store.
		GoogleIABManager.BillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("[Billing] query " + string.Join(", ", skus));
		// The sku details list is always empty here, while the real plugin returns the store's
		// product details; this event, like each one here, fires inside the call instead of later.
		GoogleIABManager.InventorySucceeded(owned.FindAll(p => Array.IndexOf(skus, p.productId) >= 0), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("[Billing] purchase " + sku);
		if(!payNext)
		{
			GoogleIABManager.PurchaseFailed("unpaid: " + sku);
			return;
		}
		payNext = false;
		orders++;
		GooglePurchase p = new GooglePurchase { productId = sku, orderId = "order." + orders, purchaseToken = "token." + orders };
		p.originalJson = "{\"orderId\":\"" + p.orderId + "\",\"productId\":\"" + sku + "\",\"purchaseToken\":\"" + p.purchaseToken + "\"}";
		owned.Add(p);
		GoogleIABManager.PurchaseSucceeded(p);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase p = owned.Find(o => o.productId == sku);
		if(p == null)
		{
			GoogleIABManager.ConsumeFailed("not owned: " + sku);
			return;
		}
		owned.Remove(p);
		GoogleIABManager.ConsumeSucceeded(p);
	}
}
