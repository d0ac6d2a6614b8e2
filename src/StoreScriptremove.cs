/*
 * Wraps the Google in-app billing plug-in for the one remove-ads product. OnEnable initializes
 * billing and subscribes to the manager's static purchase and inventory events, and OnDisable
 * removes those handlers. Start then asks the inventory for that product. A matching purchase or
 * owned entry is passed on as its product id through this script's own events, which fire only
 * when something listens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Store for remove-ads without a screen: a purchase of it that succeeds raises
/// OnSuccessfullPurchase_Event, an inventory that holds it raises OnSuccessfullRestore_Event.
/// </summary>
public class StoreScriptremove : MonoBehaviour {

	public event Action<string> OnSuccessfullPurchase_Event;
	public event Action<string> OnSuccessfullRestore_Event;

	void OnEnable()
	{
		GoogleIAB.init( AdNetworkID_Android.INAPP_ID );
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
	}

	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
	}

	void Start () {
		GoogleIAB.queryInventory( new string[] { AdNetworkID_Android.IAP_REMOVE_ADS } );
	}

	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		for(int i=0;i< purchases.Count;i++)
		{
			// This fires once for each matching entry, so a list that holds the product twice
			// raises the restore event twice.
			if(purchases[i].productId == AdNetworkID_Android.IAP_REMOVE_ADS && OnSuccessfullRestore_Event != null)
			{
				OnSuccessfullRestore_Event(purchases[i].productId);
			}
		}
	}

	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		if(purchase.productId == AdNetworkID_Android.IAP_REMOVE_ADS && OnSuccessfullPurchase_Event != null)
		{
			OnSuccessfullPurchase_Event(purchase.productId);
		}
	}

	public void PurchaseProduct(string sku)
	{
		GoogleIAB.purchaseProduct(sku);
	}
}
