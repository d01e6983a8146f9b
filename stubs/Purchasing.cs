// Stand-in for Unity IAP (UnityEngine.Purchasing and its Security receipt validator): only the members this game calls; initialization succeeds at once and nothing is ever paid.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
		public ProductType type;

		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}
	}

	public class Product
	{
		public ProductDefinition definition;
		public string receipt;

		public Product(ProductDefinition definition, string receipt)
		{
			this.definition = definition;
			this.receipt = receipt;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;

		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed(InitializationFailureReason error);

		void OnPurchaseFailed(Product i, PurchaseFailureReason p);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
	}

	/// <summary>
	/// The game keeps the controller but calls nothing on it, so it has no members.
	/// </summary>
	public interface IStoreController
	{
	}

	public interface IStoreExtension
	{
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RegisterPurchaseDeferredListener(Action<Product> callback);
	}

	public class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	/// <summary>
	/// Store-specific ids of one product, keyed by store name.
	/// </summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, string store)
		{
			byStore[store] = id;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return byStore.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class StandardPurchasingModule
	{
		static StandardPurchasingModule instance;

		public static StandardPurchasingModule Instance()
		{
			if (instance == null)
			{
				instance = new StandardPurchasingModule();
			}
			return instance;
		}
	}

	public class ConfigurationBuilder
	{
		public List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		/// <summary>
		/// Unity IAP takes each product's store-specific id for the active store from storeIDs.
		/// This stub ignores storeIDs and uses the product id as the store-specific id as well.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.Add(new ProductDefinition(id, id, type));
			return this;
		}
	}

	/// <summary>
	/// Reports success to the listener at once. There is no purchase call, so ProcessPurchase is
	/// never reached.
	/// </summary>
	public static class UnityPurchasing
	{
		/// <summary>
		/// Unity IAP answers later, once the store has replied, and can end in OnInitializeFailed.
		/// Here OnInitialized runs before Initialize returns, and no failure is ever reported.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Debug.Log("[iap] initialized with " + builder.products.Count + " products");
			listener.OnInitialized(new StoreController(), new ExtensionProvider());
		}

		class StoreController : IStoreController
		{
		}

		class ExtensionProvider : IExtensionProvider
		{
			public T GetExtension<T>() where T : IStoreExtension
			{
				object extension = new AppleExtensions();
				if (extension is T)
				{
					return (T)extension;
				}
				return default(T);
			}
		}

		/// <summary>
		/// No purchase is ever deferred, so the listener is kept but never called.
		/// </summary>
		class AppleExtensions : IAppleExtensions
		{
			Action<Product> deferredListener;

			public void RegisterPurchaseDeferredListener(Action<Product> callback)
			{
				deferredListener = callback;
			}
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
		public IAPSecurityException()
		{
		}

		public IAPSecurityException(string message) : base(message)
		{
		}
	}

	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public enum GooglePurchaseState
	{
		Purchased,
		Cancelled,
		Refunded
	}

	public class GooglePlayReceipt : IPurchaseReceipt
	{
		public string productID { get; set; }
		public DateTime purchaseDate { get; set; }
		public string transactionID { get; set; }
		public GooglePurchaseState purchaseState { get; set; }
	}

	public class AppleInAppPurchaseReceipt : IPurchaseReceipt
	{
		public string productID { get; set; }
		public DateTime purchaseDate { get; set; }
		public string transactionID { get; set; }
		public string originalTransactionIdentifier { get; set; }
		public DateTime subscriptionExpirationDate { get; set; }
		public DateTime cancellationDate { get; set; }
		public int quantity { get; set; }
	}

	/// <summary>
	/// The stand-in decodes no receipt: every Validate call throws IAPSecurityException.
	/// </summary>
	public class CrossPlatformValidator
	{
		string appBundleId;

		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
			this.appBundleId = appBundleId;
		}

		/// <summary>
		/// Unity IAP's validator returns the receipts it decodes and throws only on an invalid or
		/// unreadable receipt. This one never returns.
		/// </summary>
		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			throw new IAPSecurityException("the stand-in validator decodes no receipt");
		}
	}

	public class GooglePlayTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}

	public class AppleTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}
}
