/*
 * Wraps the Android billing plugin. init registers the coin SKUs, subscribes the result handlers
 * and connects to the store. When setup succeeds, product details are requested, and their arrival
 * fills the price strings and sets isInited. A purchase runs in two stages: OnProductPurchased
 * consumes each coin pack, and coins are credited only when OnProductConsumed reports that
 * consume. Remove-ads is applied directly on purchase and never consumed.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class IAPManager : MonoBehaviour 
{
	//coin list
	public const string COINS_500 = "500coins";
	public const string COINS_1700 = "1700coins";
	public const string COINS_3400 = "3400coins";
	public const string COINS_7000 = "7000coins";
	public const string COINS_15000 = "15000coins";
	//remove ad
	public const string REMOVE_ADS = "removeads";

	//base64
	public const string BASE64 = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	/// <summary>
	/// These hold localized price strings and stay null until retrieval succeeds.
	/// </summary>
	public static string coin500,coin1700,coin3400,coin7000,coin15000;
	/// <summary>
	/// Guards against subscribing the handlers twice; it is set only after init has finished.
	/// </summary>
	static bool ListnersAdded = false;

	static bool _isInited = false;

	public static void init()
	{
		if(ListnersAdded) {	return; }

		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(COINS_500);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(COINS_1700);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(COINS_3400);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(COINS_7000);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(COINS_15000);

		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;		
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

		SA_Singleton<AndroidInAppPurchaseManager>
			.Instance.LoadStore(BASE64);
		ListnersAdded = true;
	}
	
	public static void purchase(string SKU)
	{
		SA_Singleton<AndroidInAppPurchaseManager> .Instance.Purchase(SKU);

	}
	
	public static void consume(string SKU)
	{
		SA_Singleton<AndroidInAppPurchaseManager> .Instance.Consume(SKU);	
	}
	
	/// <summary>
	/// This is true only after the product details have been retrieved successfully.
	/// </summary>
	public static bool isInited 
	{
		get {
			return _isInited;
		}
		
		
	}

	/// <summary>
	/// Coin packs are not credited here; crediting waits for the consume callback in
	/// OnProcessingConsumeProduct.
	/// </summary>
	static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		switch(purchase.SKU)
		{
			//coin
			case (COINS_500):
				consume (COINS_500);
				break;
			case (COINS_1700):
				consume (COINS_1700);
				break;
			case (COINS_3400):
				consume (COINS_3400);
				break;
			case (COINS_7000):
				consume (COINS_7000);
				break;
			case (COINS_15000):
				consume (COINS_15000);
				break;
			//remove ad
			case (REMOVE_ADS):
				IAPHandler.RemoveAds();
				break;
		}
	}
	
	static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		// Maps each coin SKU to its amount and a toast; SKUs with no case are ignored.
		switch(purchase.SKU)
		{
			case (COINS_500):
				IAPHandler.AddCoin(500);
				SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification ("Coin add 500" , 3);
				break;
			case (COINS_1700):
				IAPHandler.AddCoin(1700);
				SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification ("Coin add 1700" , 3);
				break;
			case (COINS_3400):
				IAPHandler.AddCoin(3400);
				SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification ("Coin add 3400" , 3);
				break;
			case (COINS_7000):
				IAPHandler.AddCoin(7000);
				SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification ("Coin add 7000" , 3);
				break;
			case (COINS_15000):
				IAPHandler.AddCoin(15000);
				SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification ("Coin add 15000" , 3);
				break;
		}
	}
	
	#region API Events
	
	static void OnProductPurchased (BillingResult result) {
		// A failed result is only logged.
		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		}
		Debug.Log ("Purchased Responce: " + result.response.ToString()  + " " + result.message);
		
	}
	
	static void OnProductConsumed (BillingResult result) {
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		}
		
		Debug.Log ("Cousume Responce: " + result.response.ToString()  + " " + result.message);
	}
	
	static void OnBillingConnected(BillingResult result) {
		// The handler unsubscribes itself, so it runs once per subscription.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		
		
		if(result.isSuccess) {
			//Store connection is Successful. Next we loading product and customer purchasing details
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.RetrieveProducDetails();
		}
		
		Debug.Log ("Connection Responce: " + result.response.ToString() + " " + result.message);
		
		
	}
	
	//When we check out inventory 
	static void OnRetrieveProductsFinised(BillingResult result) {
		// The handler unsubscribes itself so it fires only once for this request.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		
		if(result.isSuccess) {
			// Inventory processing runs before the prices are read.
			UpdateStoreData();

			coin500 = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(COINS_500).LocalizedPrice;
			coin1700 = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(COINS_1700).LocalizedPrice;
			coin3400 = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(COINS_3400).LocalizedPrice;
			coin7000 = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(COINS_7000).LocalizedPrice;
			coin15000 = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(COINS_15000).LocalizedPrice;

			_isInited = true;
		}
	}
	
	private static void UpdateStoreData() {
		// Logs the loaded products, credits coins for each pack the inventory reports as
		// purchased, and applies remove-ads if it is owned.
		foreach(GoogleProductTemplate tpl in SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.Products) {
			Debug.Log("Loaded product: " + tpl.Title);
		}
		
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(IAPManager.COINS_500)) {
			IAPHandler.AddCoin(500);
		}
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(IAPManager.COINS_1700)) {
			IAPHandler.AddCoin(1700);
		}
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(IAPManager.COINS_3400)) {
			IAPHandler.AddCoin(3400);
		}
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(IAPManager.COINS_7000)) {
			IAPHandler.AddCoin(7000);
		}
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(IAPManager.COINS_15000)) {
			IAPHandler.AddCoin(15000);
		}

		//remove ad
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(REMOVE_ADS)) {
			IAPHandler.RemoveAds();
		}

	}
	
	#endregion
}
