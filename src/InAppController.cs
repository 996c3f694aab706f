/*
 * Wraps Google Play in-app billing for premium coin packs behind a persistent singleton. Init
 * subscribes this class's handlers to GoogleIABManager events once, then starts GoogleIAB with the
 * stored key. Purchases and inventory queries are started through GoogleIAB, and their results
 * come back through those handlers. Every purchase reported by a successful buy or inventory query
 * goes to ConnectionController.instance.SavePremiumCoinPurchase. Consume results hide the main
 * menu's wait controller, and a failed consume queries the inventory again.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppController : MonoBehaviour {	
	private static InAppController _instance;
      
	public enum Platform { 	DND_GOOGLE = 1, DND_APPLE = 2, DND_FACEBOOK = 3, DND_PLAYPHONE = 4 };
	public Platform currentPlatform;
	
	public MainMenuController mainMenuController;
	public GameController gameController;
	
	private bool bInited = false;
	private bool bHandlersEnabled = false;
	
	private string strGooglePublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	/// <summary>
	/// When no component exists, the getter creates a GameObject and adds one. AddComponent runs
	/// Awake, which also assigns _instance and marks the object persistent.
	/// </summary>
	public static InAppController instance { //make instance read-only
		get {  
			if(_instance == null)
				_instance = new GameObject("InAppController").AddComponent<InAppController>();
	        return _instance;
		}
	}
	
	public void OnApplicationQuit() {
        // After quit the getter no longer returns this component; any later access builds a new
        // one.
        _instance = null;
    }
	
	void Awake() {
		// The newest component to wake replaces any earlier one as the singleton.
		_instance = this;
		
		DontDestroyOnLoad(this.gameObject);
		
		// This overrides any platform value set in the inspector, so Google is always the starting
		// platform.
		currentPlatform = Platform.DND_GOOGLE;
	}
	
	public void Init() {	

		// The flag is set before GoogleIAB.init, so repeated Init calls are ignored.
		// BillingNotSupportedEvent clears it, which lets Init run again.
		if(!bInited) {
			
			bInited = true;
		
			// Subscribing first puts the handlers in place before GoogleIAB.init is called.
			EnableHandlers();
			
			GoogleIAB.init(strGooglePublicKey);
		}
	}
	
	private void EnableHandlers() {
		
		// Without this guard, a second += would add each handler again, and every event would then
		// run its handler twice.
		if(bHandlersEnabled)
			return; //already has subscriptions
		
		bHandlersEnabled = true;
				
		//GoogleIAB
			GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
			GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
			GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
	}
	
	private void DisableHandlers() {
		
		// The guard makes repeated calls harmless and keeps the flag in step with the real
		// subscriptions.
		if(!bHandlersEnabled)
			return; //already not subscribed
		
		bHandlersEnabled = false;
		
		//GoogleIAB
			GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
			GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailedEvent;
			GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
	}
	
	//--GoogleIAB
	private void BillingSupportedEvent() {
		Debug.Log("BillingSupportedEvent");
		bInited = true;
	}
	
	public void RetriveAndroidPurchases() {
		// Any owned coin purchases come back through QueryInventorySucceededEvent, which saves
		// each one.
		GoogleIAB.queryInventory( new string[] { "br.com.obrovo.premium_coin_25","br.com.obrovo.premium_coin_50","br.com.obrovo.premium_coin_75","br.com.obrovo.premium_coin_100" } );
	}
	
	private void BillingNotSupportedEvent( string error )
	{
		bInited = false;
		
		Debug.Log( "BillingNotSupportedEvent: " + error );
	}
	
	private void PurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "PurchaseSucceededEvent: " + purchase.originalJson );
		
		// The wait indicator is not hidden here; that happens only when a consume result event
		// arrives.
		ConnectionController.instance.SavePremiumCoinPurchase(purchase);
	}
	
	private void PurchaseFailedEvent( string error )
	{
		Debug.Log( "PurchaseFailedEvent: " + error );
	}
	
	private void ConsumePurchaseSucceededEvent( GooglePurchase googlePurchase )
	{
		Debug.Log( "ConsumePurchaseSucceededEvent: " + googlePurchase.originalJson );
		
		mainMenuController.waitController.Hide();
	}
	
	private void ConsumePurchaseFailedEvent( string error )
	{
		Debug.Log( "ConsumePurchaseFailedEvent: " + error );
		
		mainMenuController.waitController.Hide();
		
		// Re-querying after a failed consume means purchases still owned are passed to
		// SavePremiumCoinPurchase again.
		GoogleIAB.queryInventory( new string[] { "br.com.obrovo.premium_coin_25","br.com.obrovo.premium_coin_50","br.com.obrovo.premium_coin_75","br.com.obrovo.premium_coin_100" } );
	}
	
	private void QueryInventorySucceededEvent( List<GooglePurchase> pPurchases, List<GoogleSkuInfo> pSkus )
	{
		// An empty purchase list saves nothing.
		foreach(GooglePurchase gp in pPurchases) {
			Debug.Log( "QueryInventorySucceededEvent: " + gp.originalJson );
			ConnectionController.instance.SavePremiumCoinPurchase(gp);
		}
	}
	
	private void QueryInventoryFailedEvent( string error )
	{
		Debug.Log( "QueryInventoryFailedEvent" + error );
	}
	//--/GoogleIAB
	
	public void Buy25PremiumCoins() {
		// The outcome arrives through PurchaseSucceededEvent or PurchaseFailedEvent, not as a
		// return value.
		GoogleIAB.purchaseProduct( "br.com.obrovo.premium_coin_25" );
	}

	public void Buy50PremiumCoins() {
		GoogleIAB.purchaseProduct( "br.com.obrovo.premium_coin_50" );
	}

	public void Buy75PremiumCoins() {
		GoogleIAB.purchaseProduct( "br.com.obrovo.premium_coin_75" );
	}
	
	public void Buy100PremiumCoins() {
		GoogleIAB.purchaseProduct( "br.com.obrovo.premium_coin_100" );
	}
}
