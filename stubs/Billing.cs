// Stand-in for the Prime31 Google in-app billing plug-in. It answers unpaid: the inventory holds no
// purchase and a purchase fails. Only a test's own call to testMarkPaid makes a product paid; then
// its purchase succeeds, it is owned until consumed, and no start or setting marks anything paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
		public override string ToString() { return "purchase of " + productId; }
	}

	public class GoogleSkuInfo { }

	public static class Utils
	{
		public static void logObject(object obj)
		{
			System.Collections.IEnumerable items = obj as System.Collections.IEnumerable;
			Debug.Log(items == null ? obj : "[" + string.Join(", ", items.Cast<object>()) + "]");
		}
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void inventory(List<GooglePurchase> purchases)
		{
			if (queryInventorySucceededEvent != null)
				queryInventorySucceededEvent(purchases, new List<GoogleSkuInfo>());
		}

		internal static void purchased(string sku, bool succeeded)
		{
			if (succeeded && purchaseSucceededEvent != null)
				purchaseSucceededEvent(new GooglePurchase { productId = sku });
			else if (!succeeded && purchaseFailedEvent != null)
				purchaseFailedEvent("not paid: " + sku);
		}

		internal static void consumed(string sku, bool succeeded)
		{
			if (succeeded && consumePurchaseSucceededEvent != null)
				consumePurchaseSucceededEvent(new GooglePurchase { productId = sku });
			else if (!succeeded && consumePurchaseFailedEvent != null)
				consumePurchaseFailedEvent("not owned: " + sku);
		}
	}

	public static class GoogleIAB
	{
		private static readonly HashSet<string> paid = new HashSet<string>();
		private static readonly List<string> owned = new List<string>();

		/// <summary>
		/// The key is not checked: the stand-in answers unpaid whatever it is.
		/// </summary>
		public static void init(string publicKey) { }

		/// <summary>
		/// For tests only: the next purchases of sku are paid.
		/// </summary>
		public static void testMarkPaid(string sku) { paid.Add(sku); }

		internal static void reset()
		{
			paid.Clear();
			owned.Clear();
		}

		public static void queryInventory(string[] skus)
		{
			GoogleIABManager.inventory(owned.Where(skus.Contains).Distinct().Select(s => new GooglePurchase { productId = s }).ToList());
		}

		public static void purchaseProduct(string sku)
		{
			bool succeeded = paid.Contains(sku);
			Debug.Log("GoogleIAB.purchaseProduct " + sku + (succeeded ? ": paid" : ": not paid"));
			if (succeeded)
				owned.Add(sku);
			GoogleIABManager.purchased(sku, succeeded);
		}

		public static void consumeProduct(string sku)
		{
			GoogleIABManager.consumed(sku, owned.Remove(sku));
		}
	}
}
