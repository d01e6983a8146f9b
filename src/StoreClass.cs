/*
 * Sets up Unity IAP. Every product is registered as Consumable under one ID shared by the Apple
 * and Google Play stores, and a CrossPlatformValidator is built from the tangle data. Purchasing
 * is then initialized with this object as listener. OnInitialized keeps the controller and
 * registers a deferred-purchase listener. ProcessPurchase validates receipts and passes product
 * IDs to the GetProduct delegate, which Start wires to GameContext's GetDia. DoIapPurchase follows
 * a separate route through Adunion4Unity, whose callback sets ShopView.updateFlag.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class StoreClass : MonoBehaviour, IStoreListener
{
	public const string removeads="removeads";
	public const string gift1="gift1"; 
	public const string gift2="gift2";
	public const string gift3="gift3";

	/// <summary>
	/// Each constant serves as both the product ID and the store-specific ID, since Start registers
	/// the same string for both stores.
	/// </summary>
	public const string nos0="30.nos";  //金币
	public const string nos1="75.nos"; 
	public const string nos2="150.nos"; 
				
	public const string diamonds100="100.diamonds";//钻石
	public const string diamonds210="210.diamonds"; 
	public const string diamonds340="340.diamonds"; 
	public const string diamonds600="600.diamonds"; 
	public const string diamonds950="950.diamonds"; 
	public const string diamonds2000="2000.diamonds";
	public const string diamonds3500="3500.diamonds"; 
	public const string diamonds7500="7500.diamonds"; 
	/// <summary>
	/// Receives product IDs from ProcessPurchase. Start subscribes GameContext.gameContext.GetDia,
	/// so that instance must already be assigned when this Start runs.
	/// </summary>
	public Action<string> GetProduct;
    public static StoreClass storeClass;

    private string pItem = string.Empty;

    /// <summary>
    /// Built in Start and used only by ProcessPurchase to check receipt signatures.
    /// </summary>
    CrossPlatformValidator validator;
    /// <summary>
    /// Assigned in OnInitialized and remains null until the store reports success.
    /// </summary>
    private IStoreController m_Controller;


    void Start()
    {
        storeClass = this;
        var module = StandardPurchasingModule.Instance();

        var builder = ConfigurationBuilder.Instance(module);
        // The IDs table maps the same string to both store names, so one identifier names the
        // product on either platform.
        builder.AddProduct(nos0, ProductType.Consumable,
            new IDs{
				{nos0,"AppleAppStore"},
				{nos0,GooglePlay.Name},
			});
        builder.AddProduct(nos1, ProductType.Consumable,
           new IDs{
				{nos1,"AppleAppStore"},
				{nos1,GooglePlay.Name},
			});
        builder.AddProduct(nos2, ProductType.Consumable,
           new IDs{
				{nos2,"AppleAppStore"},
				{nos2,GooglePlay.Name},
			});
        builder.AddProduct(removeads, ProductType.Consumable,
            new IDs{
				{removeads,"AppleAppStore"},
				{removeads,GooglePlay.Name},
			});
        builder.AddProduct(gift1, ProductType.Consumable,
            new IDs{
				{gift1,"AppleAppStore"},
				{gift1,GooglePlay.Name},
			});
        builder.AddProduct(gift2, ProductType.Consumable,
            new IDs{
				{gift2,"AppleAppStore"},
				{gift2,GooglePlay.Name},
			});
        builder.AddProduct(gift3, ProductType.Consumable,
           new IDs{
				{gift3,"AppleAppStore"},
				{gift3,GooglePlay.Name},
			});
        builder.AddProduct(diamonds100, ProductType.Consumable,
           new IDs{
				{diamonds100,"AppleAppStore"},
				{diamonds100,GooglePlay.Name},
			});
        builder.AddProduct(diamonds210, ProductType.Consumable,
           new IDs{
				{diamonds210,"AppleAppStore"},
				{diamonds210,GooglePlay.Name},
			});
        builder.AddProduct(diamonds340, ProductType.Consumable,
           new IDs{
				{diamonds340,"AppleAppStore"},
				{diamonds340,GooglePlay.Name},
			});
        builder.AddProduct(diamonds600, ProductType.Consumable,
           new IDs{
				{diamonds600,"AppleAppStore"},
				{diamonds600,GooglePlay.Name},
			});
        builder.AddProduct(diamonds950, ProductType.Consumable,
           new IDs{
				{diamonds950,"AppleAppStore"},
				{diamonds950,GooglePlay.Name},
			});
        builder.AddProduct(diamonds2000, ProductType.Consumable,
           new IDs{
				{diamonds2000,"AppleAppStore"},
				{diamonds2000,GooglePlay.Name},
			});
        builder.AddProduct(diamonds3500, ProductType.Consumable,
           new IDs{
				{diamonds3500,"AppleAppStore"},
				{diamonds3500,GooglePlay.Name},
			});
        builder.AddProduct(diamonds7500, ProductType.Consumable,
           new IDs{
				{diamonds7500,"AppleAppStore"},
				{diamonds7500,GooglePlay.Name},
			});
        // Checks receipts against the Google Play and Apple tangle data and the app's bundle
        // identifier. It is built before Initialize so it exists by the time pending purchases
        // reach ProcessPurchase.
        validator = new CrossPlatformValidator(
                GooglePlayTangle.Data(),
                AppleTangle.Data(),
                Application.bundleIdentifier);
        UnityPurchasing.Initialize(this, builder);
		// Added after Initialize, in the same Start call.
		GetProduct += new Action<string>(GameContext.gameContext.GetDia);

    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        MessageWindow.Instance.ShowMessage("OnInitialized");
        m_Controller = controller;
        // Only the Apple extension is used; purchases awaiting approval there are reported through
        // OnDeferred.
        var apple = extensions.GetExtension<IAppleExtensions>();
        apple.RegisterPurchaseDeferredListener(OnDeferred);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {

    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("purchase failed of reason : " + p);
        MessageWindow.Instance.ShowMessage("purchase failed of reason : " + p.ToString());
    }

    /// <summary>
    /// Validate decodes the receipt into one or more purchase receipts. Each one is logged. Only
    /// Google Play receipts in the Purchased state pass their product ID to GetProduct; Apple
    /// receipts are only logged.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        try
        {
            GetProduct(pItem);
            var result = validator.Validate(e.purchasedProduct.receipt);
            Debug.Log("Receipt is valid. Contents:");
            MessageWindow.Instance.ShowMessage("Receipt is valid. Contents:");
            // A single receipt can contain several purchases, and each is handled separately.
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                MessageWindow.Instance.ShowMessage("productReceipt.productID:" + productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);

                // The as-casts give null for other receipt types, so each block runs only for its
                // own store.
                AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
                if (null != apple)
                {
                    Debug.Log(apple.originalTransactionIdentifier);
                    Debug.Log(apple.subscriptionExpirationDate);
                    Debug.Log(apple.cancellationDate);
                    Debug.Log(apple.quantity);
                }
                GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
                if (null != google)
                {
                    Debug.Log(google.purchaseState);
                    if (google.purchaseState == GooglePurchaseState.Purchased)
                    {
                        GetProduct(productReceipt.productID);
                    }
                }
            }

            // Complete tells Unity IAP the transaction is finished, so it is not delivered again.
            return PurchaseProcessingResult.Complete;
        }
        catch (IAPSecurityException)
        {
            MessageWindow.Instance.ShowMessage("Invalid receipt, not unlocking content");
            Debug.Log("Invalid receipt, not unlocking content");
            return PurchaseProcessingResult.Complete;
        }
    }

    private void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
        MessageWindow.Instance.ShowMessage("Purchase deferred: " + item.definition.id);
    }

    /// <summary>
    /// Does not use m_Controller; payment goes through Adunion4Unity, and the callback is
    /// registered after Pay is called.
    /// </summary>
    public void DoIapPurchase(string pId)
     {
          Adunion4Unity.Instance.Pay(pId);
          AdPayCallback.Instance.SetCallback(PayCallback_2);
   }
    /// <summary>
    /// Forwards the payment string to Adunion4Unity, then raises ShopView.updateFlag.
    /// </summary>
    public void PayCallback_2(string payStr)
   {
       Adunion4Unity.Instance.PayCallback_3(payStr);
       ShopView.updateFlag = true;
   }


}
