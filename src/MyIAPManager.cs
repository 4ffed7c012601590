using System;
using UnityEngine;
using UnityEngine.Purchasing;


/// <summary>
/// Receives purchase outcomes; it must be assigned before any buy or restore, since failure paths
/// call it directly.
/// </summary>
public interface PurchaseInterface {
	void OnPurchaseSucsess ();
	void OnPurchaseFailed (string reason);
	void OnPurchaseRestoreResult (bool success);
}

public class MyIAPManager : MonoBehaviour, IStoreListener
{

	/// <summary>
	/// Static, so the store connection outlives this component and Start skips a second setup.
	/// </summary>
	private static IStoreController m_StoreController;          
	private static IExtensionProvider m_StoreExtensionProvider; 

	// Product identifiers for all products capable of being purchased: 
	// "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
	// counterparts for use with and outside of Unity Purchasing. 
	// General product identifiers for the consumable, non-consumable, and subscription products.

	static private bool _isPaid;

	public PurchaseInterface purchaseListener {
		get;
		set;
	}

	/// <summary>
	/// Reads PlayerPrefs "Purchased" on every get; a missing key or any value but 1 means not paid.
	/// </summary>
	public static bool IsPaid {
		get { 
			if (PlayerPrefs.HasKey ("Purchased")) {
				if (PlayerPrefs.GetInt ("Purchased") == 1) {
					_isPaid = true;
				} else {
					_isPaid = false;
				}
			} else {
				_isPaid = false;
			}
		
			return _isPaid;
		
		}
		// Persists 1 or 0 so the flag survives restarts.
		set { 
		
			if (value) {
				PlayerPrefs.SetInt ("Purchased", 1);
			
			} else {
				PlayerPrefs.SetInt ("Purchased", 0);
			}
		
			_isPaid = value;
		
		}
	}

	void Start ()
	{
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null) {
			// Begin to configure our connection to Purchasing
			InitializePurchasing ();
		}

	}
		

	public void InitializePurchasing ()
	{

		// If we have already connected to Purchasing ...
		if (IsInitialized ()) {
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

		// Only premiumIAP is registered with the store, as a non-consumable.
		builder.AddProduct (premiumIAP, ProductType.NonConsumable);


		// Asynchronous: OnInitialized or OnInitializeFailed reports the result, and buys made
		// before then report not initialized.
		UnityPurchasing.Initialize (this, builder);
	}


	private bool IsInitialized ()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}


	public static string kProductIDConsumable = "consumable";
	/// <summary>
	/// Must equal the product ID configured in the store.
	/// </summary>
	public static string premiumIAP = "com.renrivio.hod.premium";
	public static string kProductIDSubscription = "subscription";

	// Apple App Store-specific product identifier for the subscription product.
	private static string kProductNameAppleSubscription =  "com.renrivio.hod.premium";

	// Google Play Store-specific product identifier subscription product.
	private static string kProductNameGooglePlaySubscription =  "com.renrivio.hod.premium";
	
	public void BuyConsumable ()
	{

		// Buy the consumable product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID (kProductIDConsumable);
	}

	public void PurchasePremiumIAP(){
		BuyProductID (premiumIAP);
	}

	public void BuySubscription ()
	{
		// Buy the subscription product using its the general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID (kProductIDSubscription);
	}

	void BuyProductID (string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized ()) {
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID (productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase) {
				Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
								// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
								// asynchronously.
				m_StoreController.InitiatePurchase (product);
			} else {
				// The listener is notified synchronously, before any store call.
				purchaseListener.OnPurchaseFailed("Product not found");
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// Otherwise ...
		else {
			Debug.Log ("BuyProductID FAIL. Not initialized.");
			purchaseListener.OnPurchaseFailed("Purchasing is not initialized");
		}
	}


	public void RestorePurchases ()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized ()) {
			// ... report the situation and stop restoring. Consider either waiting longer, or 
			// retrying initialization.
			Debug.Log ("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer) {
			// ... begin restoring purchases
			Debug.Log ("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions ((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
				// True when the restore request completed; restored items arrive through
				// ProcessPurchase.
				purchaseListener.OnPurchaseRestoreResult (result);
			});
		}
		// Otherwise ...
		else {
			// We are not running on an Apple device, so restoring is reported as failed.
			Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			// Non-Apple platforms report restore through the failure callback.
			purchaseListener.OnPurchaseFailed("Restore failed");
		}
	}


	//  
	// --- IStoreListener
	//

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log ("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}


	/// <summary>
	/// Failure is only logged; IsInitialized stays false, so later buys report not initialized.
	/// </summary>
	public void OnInitializeFailed (InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}

	/// <summary>
	/// Returning Complete tells the store the purchase is finished, so it is not delivered again at
	/// next launch.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{
		// A consumable product has been purchased by this user.
		if (String.Equals (args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal)) {
			Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			
		}
		// Or ... a non-consumable product has been purchased by this user.
		else if (String.Equals (args.purchasedProduct.definition.id, premiumIAP, StringComparison.Ordinal)) {
			Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				
			// Persist premium before notifying, so the listener already sees IsPaid true.
			IsPaid = true;
			purchaseListener.OnPurchaseSucsess();
				
		}
		// Or ... a subscription product has been purchased by this user.
		else if (String.Equals (args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal)) {


			Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		

		}
		// Or ... an unknown product has been purchased by this user.
		else {
			Debug.Log (string.Format ("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
			// Unknown products still return Complete below.
			purchaseListener.OnPurchaseFailed("product not reconized");
		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}



	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		// Forwards the enum name, e.g. UserCancelled, as the reason string.
		purchaseListener.OnPurchaseFailed(failureReason.ToString());
	}
}
