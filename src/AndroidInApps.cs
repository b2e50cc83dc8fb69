/*
 * Sets up Google Play in-app billing through Prime31 and hooks its purchase and inventory events,
 * then asks which of two product IDs the player owns. A successful purchase, or an owned item in
 * the inventory result, writes flags to PlayerPrefs. The no-ads item sets NoAdsBuy to 1, which
 * GameConfigs checks before it shows ads. The unlock-all item sets the unlocked level count to 15
 * and marks bikes 2 to 8 unlocked.
 */
using UnityEngine;
using Prime31;
using System;
using System.Collections.Generic;

public class AndroidInApps : MonoBehaviour
{
	
	/// <summary>
	/// Set in Start, so it is null until this component has started.
	/// </summary>
	public static AndroidInApps obj;
	void Start()
	{
		obj = this;
		string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		
		// the key from Google Play dev console
		GoogleIAB.init( publicKey );
		
		// These handlers are attached before queryInventory is called, so its result reaches them.
		// Nothing here ever detaches them.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		
		
		var skus = new string[] { "com.blast.bike.rush.noads","com.blast.bike.rush.unlockall" };
		GoogleIAB.queryInventory( skus );
	}

	
	/// <summary>
	/// The same PlayerPrefs writes are repeated in queryInventorySucceededEvent, so a change here
	/// must be made there too.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		
		
		if(purchase.productId == "com.blast.bike.rush.noads"){
			
			PlayerPrefs.SetInt("NoAdsBuy", 1);
			
			
		}



		if(purchase.productId == "com.blast.bike.rush.unlockall"){
			
			// This writes a fixed 15 and overwrites whatever count was saved before.
			PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs, 15);
			PlayerPrefs.SetString(GameEnums.Bike2UnLocked,"true");
			PlayerPrefs.SetString(GameEnums.Bike3UnLocked,"true");
			PlayerPrefs.SetString(GameEnums.Bike4UnLocked,"true");
			PlayerPrefs.SetString(GameEnums.Bike5UnLocked,"true");
			PlayerPrefs.SetString(GameEnums.Bike6UnLocked,"true");
			PlayerPrefs.SetString(GameEnums.Bike7UnLocked,"true");
			PlayerPrefs.SetString(GameEnums.Bike8UnLocked,"true");
			
		}
		

	}
	
	
	/// <summary>
	/// Queries the inventory again with the same two IDs, so an item that is already owned is still
	/// applied by queryInventorySucceededEvent.
	/// </summary>
	void purchaseFailedEvent( string error, int errorCode )
	{

		string[] skus = new string[] { "com.blast.bike.rush.noads"  ,"com.blast.bike.rush.unlockall"};
		GoogleIAB.queryInventory( skus );
	}
	
	
	/// <summary>
	/// Does nothing, so an inventory failure leaves the saved flags as they were.
	/// </summary>
	void queryInventoryFailedEvent( string error )
	{
		

	}
	
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
	
		
		// Only the purchases list drives the flags, and the skus list is just logged. An empty
		// list writes nothing, and no flag is ever cleared here.
		foreach(GooglePurchase p in purchases)
		{
			if(p.productId == "com.blast.bike.rush.noads"){
				PlayerPrefs.SetInt("NoAdsBuy", 1);
				
			}
			
			if(p.productId == "com.blast.bike.rush.unlockall")
			{
				PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs, 15);
				
				PlayerPrefs.SetString(GameEnums.Bike2UnLocked,"true");
				PlayerPrefs.SetString(GameEnums.Bike3UnLocked,"true");
				PlayerPrefs.SetString(GameEnums.Bike4UnLocked,"true");
				PlayerPrefs.SetString(GameEnums.Bike5UnLocked,"true");
				PlayerPrefs.SetString(GameEnums.Bike6UnLocked,"true");
				PlayerPrefs.SetString(GameEnums.Bike7UnLocked,"true");
				PlayerPrefs.SetString(GameEnums.Bike8UnLocked,"true");
			}
		}		
		
	}
	
}
