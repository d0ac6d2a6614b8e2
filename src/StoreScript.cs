/*
 * Runs an in-app store screen. OnEnable starts billing and hooks this object's handlers to the
 * billing manager's static events, and OnDisable unhooks them. Start loads the saved coin and cash
 * counts, builds a table from product id to the coins that product grants, and asks for inventory.
 * The OnGUI buttons start purchases. A bought unlock-all product applies UnlockAll, and any other
 * listed product is consumed; its coins are added to the saved count only when the consume
 * succeeds. The inventory reply repeats this for products the player already owns.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class StoreScript : MonoBehaviour {
	
	/// <summary>
	/// Both values are read from PlayerPrefs in Start and drawn by OnGUI; totalCoins is read again
	/// before each grant.
	/// </summary>
	int totalCash, totalCoins;
	string[] skus;
	/// <summary>
	/// Maps each product id to the coins added when its consume succeeds; the unlock-all and
	/// remove-ads ids map to -1.
	/// </summary>
	Hashtable table;
	
	/// <summary>
	/// Controls whether OnGUI draws the unlock-all button and its price; UnlockAll clears it, so
	/// the button hides at once.
	/// </summary>
	bool showUnlockAllButton;

	//texture
	public Texture2D texture_background;
	//skin strip
	public GUISkin skin_strip1, skin_strip2, skin_strip3, skin_strip4, skin_strip5, skin_strip6;
	
	//button
	public GUISkin skin_button_back;
	public AudioClip sound_touch;
	public GUISkin skin_button_unlock_all;

	// events
	public event Action<string> SuccessfullPurchase_Event;
	public event Action<string> OnSuccessfullPurchase_Event;
	public event Action<string> OnSuccessfullRestore_Event;
	public event Action<string> OnPurchaseFailed_Event;

	/// <summary>
	/// OnEnable runs before Start, so the handlers are attached before Start calls queryInventory.
	/// The events are static, so OnDisable must remove the same handlers or a disabled store keeps
	/// getting callbacks.
	/// </summary>
	void OnEnable()
	{
		// initialize our site with the public key
		GoogleIAB.init( AdNetworkID_Android.INAPP_ID );
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	void Start () {
		totalCash = PlayerPrefs.GetInt("cash");
		totalCoins = PlayerPrefs.GetInt("coins");

		// Scales the font with screen width: at 1600 px wide, 27 becomes 54.
		skin_strip6.label.fontSize = (int)getX(27);
		skin_strip5.label.fontSize = (int)getX(18);

		
		showUnlockAllButton = true;
		table = new Hashtable();
		table.Add("bps3d_purchase1", 500);
		table.Add("bps3d_purchase2", 1000);
		table.Add("bps3d_purchase3", 2000);
		table.Add("bps3d_purchase4", 3500);
		table.Add("bps3d_unlock_all",-1);
		table.Add(AdNetworkID_Android.IAP_REMOVE_ADS,(-1));
		
		// A missing key reads as 0; writing 0 back makes sure the key exists.
		if(PlayerPrefs.GetInt("unlock_all",0)==0)
		{ 
			
			PlayerPrefs.SetInt("unlock_all",0);
			showUnlockAllButton = true;
		}
		else
		{
			showUnlockAllButton = false;
		}	
		
		PlayerPrefs.Save();
		
		// The order matters: OnGUI buys skus[0] to skus[4] by index, and the remove-ads id at
		// index 5 has no button here.
		skus = new string[]
		{
			"bps3d_purchase1",
			"bps3d_purchase2",
			"bps3d_purchase3",
			"bps3d_purchase4",
			"bps3d_unlock_all",
			AdNetworkID_Android.IAP_REMOVE_ADS,
		};
 		// The result arrives later through queryInventorySucceededEvent or
 		// queryInventoryFailedEvent.
 		GoogleIAB.queryInventory( skus );
	}

	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	void billingSupportedEvent()
	{
	}
	
	
	void billingNotSupportedEvent( string error )
	{
	}
	
	
	/// <summary>
	/// Restores owned items on every start. Unlock-all is applied again; every other listed id is
	/// consumed, so its coins come through consumePurchaseSucceededEvent. The skus parameter hides
	/// the field of the same name.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Prime31.Utils.logObject( purchases);
		Prime31.Utils.logObject( skus );

		for(int i=0;i< purchases.Count;i++)
		{
			if(table.Contains(purchases[i].productId))
			{
				if(purchases[i].productId!="bps3d_unlock_all")
				{
					Debug.Log("Consumed id "+purchases[i].productId);
					GoogleIAB.consumeProduct( purchases[i].productId.Trim() ); //consume all except unlock all
				}
				else if(purchases[i].productId == "bps3d_unlock_all")
				{
					UnlockAll();
				}
			}
		}
		
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( " *** queryInventoryFailedEvent  " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( " *** purchaseCompleteAwaitingVerificationEvent. purchaseData  " + purchaseData + ", signature  " +  signature);
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( " ***---- purchaseSucceededEvent  " + purchase );
		
		// The id is trimmed before each comparison, so stray whitespace around the id does not
		// stop the match.
		if( purchase.productId.Trim()=="bps3d_unlock_all")
		{
			UnlockAll();
		}
		else if(table.ContainsKey(purchase.productId.Trim()))
		{
			// No coins are given here; they are added only when the consume succeeds.
			GoogleIAB.consumeProduct( purchase.productId.Trim() );
		}
	}

	void purchaseFailedEvent( string error )
	{
		Debug.Log( " *** purchaseFailedEvent  " + error );
	}

	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( " ***----- consumePurchaseSucceededEvent  " + purchase );
		
		if(table.ContainsKey(purchase.productId.Trim()))
		{
			// Example: with 300 saved coins, consuming bps3d_purchase2 gives 1000, for a saved
			// total of 1300.
			int coins = (int)table[purchase.productId];
			// Reading the count again from PlayerPrefs means the grant adds to the saved value,
			// not to a field that could be out of date.
			totalCoins = PlayerPrefs.GetInt("coins");
			totalCoins+=coins;
			PlayerPrefs.SetInt("coins",totalCoins);
		}
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( " *** consumePurchaseFailedEvent  " + error );
	}

	/// <summary>
	/// Positions are given for an 800x480 layout and scaled to the real screen by getX and getY.
	/// </summary>
	void OnGUI () {
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),texture_background);
		
		
		float XOFFSET = 40;
		float YOFFSET = 150;
		
		//cash & coins
		GUI.skin = skin_strip1;
		// Coins and cash are placed from the right edge, so they stay in the corner on wide
		// screens.
		GUI.Label(new Rect((Screen.width - Utils.getX(180)),(Utils.getY(85)),Utils.getX(200),Utils.getY(200)),(totalCoins)+"");
		GUI.Label(new Rect((Screen.width - Utils.getX(350)),(Utils.getY(85)),Utils.getX(200),Utils.getY(200)),(totalCash)+"");
		
		// Buttons show only their skin image; the text is a single space. GUI.Button returns true
		// only for the event that completes the click.
		if (GUI.Button (new Rect (getX (XOFFSET), getY (YOFFSET), getX (237), getY (111)), " ")) {
			PurchaseProduct(skus[0]);

		}
		
		GUI.skin = skin_strip2;
		if (GUI.Button (new Rect (getX (XOFFSET+240), getY (YOFFSET), getX (237), getY (111)), " ")) {
			PurchaseProduct(skus[1]);

		}
		
		GUI.skin = skin_strip3;
		if (GUI.Button (new Rect (getX (XOFFSET + 480), getY (YOFFSET), getX (237), getY (111)), " ")) {
			PurchaseProduct(skus[2]);

		}
		
		GUI.skin = skin_strip4;
		if (GUI.Button (new Rect (getX (XOFFSET), getY (YOFFSET + 112), getX (237), getY (111)), " ")) {
			PurchaseProduct(skus[3]);

		}
		
		GUI.skin = skin_strip6;

		// These coin amounts and prices are fixed text; keep them in step with the table values
		// and the order of skus.
		GUI.Label(new Rect(getX(155),getY(155),200,100),500+"");
		GUI.Label(new Rect(getX(380),getY(155),200,100),1000+"");
		GUI.Label(new Rect(getX(625),getY(155),200,100),2000+"");
		
		GUI.Label(new Rect(getX(140),getY(265),200,100),3500+"");
		GUI.skin = skin_strip5;
		GUI.Label(new Rect(getX(190),getY(215),200,100),"$0.99");
		GUI.Label(new Rect(getX(425),getY(215),200,100)," $1.99");
		GUI.Label(new Rect(getX(665),getY(215),200,100)," $3.99");
		GUI.Label(new Rect(getX(190),getY(327),200,100)," $4.99");
		
		
		//back button
		GUI.skin = skin_button_back;
		// Returns to scene index 0.
		if (GUI.Button (new Rect ((Screen.width - getX(200)), (Screen.height - getY(80)), getX(167), getY(72)), " ")) {
			Application.LoadLevel(0);
		}
		
		if(showUnlockAllButton)
		{
			GUI.skin = skin_strip6;
			// Fills the second slot of the second row, next to the skus[3] button.
			if (GUI.Button (new Rect (getX (XOFFSET+240),getY (YOFFSET +112), getX (237), getY (111)), " ")) {
				PurchaseProduct(skus[4]);

			}
			
			GUI.skin = skin_strip5;
			GUI.Label(new Rect(getX(400),getY(327),200,100),"$4.99");
			
		}
	}
	private void PurchaseProduct(string sku)
	{
		GoogleIAB.purchaseProduct(sku);
		play_buttonClickSound();		
	}
	/// <summary>
	/// Turns on the remove-ads flag and stops ads, writes the level-progress keys, and sets car1
	/// through car4 to 1.
	/// </summary>
	void UnlockAll()
	{
		PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
		PlayerPrefs.Save();
		AdMob.StopAdMob();
		
		PlayerPrefs.SetInt("level",20);
		PlayerPrefs.SetInt("UnlockedLevel",15);
		PlayerPrefs.SetInt("A",15);
		
		for(int i =1;i<=4;i++)
			PlayerPrefs.SetInt("car"+i,1);
		
		for(int x =0;x<=14;x++)
			PlayerPrefs.SetInt("UnlockedLevel",x); 

		// Start reads this saved flag, so the unlock-all button stays hidden on later runs.
		PlayerPrefs.SetInt("unlock_all",1);
		showUnlockAllButton = false;
		PlayerPrefs.Save();
		
	}
	
	void CheckObjectiveByKey(string key,int keyValue)
	{
		PlayerPrefs.SetInt(key, keyValue);
	}
	
	void play_buttonClickSound() {
		// A missing sound key reads as 0, so no sound plays until it is set to 1.
		if (PlayerPrefs.GetInt ("sound") == 1) {
			audio.PlayOneShot (sound_touch);	
		}
	}
	
	/// <summary>
	/// Converts an x from the 800-wide layout to screen pixels: 400 on a 1280-wide screen is 50
	/// percent, which is 640.
	/// </summary>
	float getX(float valX){
		
		float per = ((valX/800)*100);
		return ((per/100)*Screen.width);
	}
	/// <summary>
	/// Converts a y from the 480-high layout: 240 on a 720-high screen is 360.
	/// </summary>
	float getY(float valY){
		
		float per = ((valY/480)*100);
		return ((per/100)*Screen.height);
	}
}
