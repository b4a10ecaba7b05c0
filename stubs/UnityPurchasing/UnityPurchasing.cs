// Stand-in for Unity IAP (UnityEngine.Purchasing), the store side of the game's
// InAppPurchaseManager: product set-up, initialisation, buying and restoring. There is no store
// here: the billing answers UNPAID, so every purchase fails with PaymentDeclined and a restore
// finds nothing. Only a test's own call may set UnityPurchasing.AnswerPaid to true; then a
// purchase is handed to the listener's ProcessPurchase and a bought non-consumable is delivered
// again on a restore. Only the members InAppPurchaseManager calls are here.
using System;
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
		public string id { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; private set; }

		public Product(ProductDefinition definition, bool availableToPurchase)
		{
			this.definition = definition;
			this.availableToPurchase = availableToPurchase;
		}
	}

	public class ProductCollection
	{
		private readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

		internal ProductCollection(IEnumerable<ProductDefinition> definitions)
		{
			foreach (ProductDefinition definition in definitions) {
				byId[definition.id] = new Product(definition, true);
			}
		}

		/// <summary>The product with this store id, or null.</summary>
		public Product WithID(string id)
		{
			Product product;
			return id != null && byId.TryGetValue(id, out product) ? product : null;
		}

		internal IEnumerable<Product> all { get { return byId.Values; } }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		/// <summary>Delivers the owned non-consumables again through ProcessPurchase.</summary>
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			definitions.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>
		/// False: the billing answers unpaid. Only a test may set it to true; the engine's reset
		/// sets it back.
		/// </summary>
		public static bool AnswerPaid = false;

		static UnityPurchasing() { Engine.OnReset += () => AnswerPaid = false; }

		/// <summary>
		/// Sets the store up with the builder's products and reports the result to the listener at
		/// once.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (listener == null || builder == null) {
				throw new ArgumentNullException(listener == null ? "listener" : "builder");
			}
			if (builder.definitions.Count == 0) {
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			Store store = new Store(listener, new ProductCollection(builder.definitions));
			listener.OnInitialized(store, store);
		}

		private class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			private readonly IStoreListener listener;
			private readonly HashSet<string> owned = new HashSet<string>();

			public ProductCollection products { get; private set; }

			public Store(IStoreListener listener, ProductCollection products)
			{
				this.listener = listener;
				this.products = products;
			}

			public void InitiatePurchase(string productId)
			{
				Product product = products.WithID(productId);
				if (product == null) {
					listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
					return;
				}
				if (!AnswerPaid) {
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				if (product.definition.type != ProductType.Consumable) {
					owned.Add(product.definition.id);
				}
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return this is T ? (T)(object)this : default(T);
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				foreach (Product product in products.all) {
					if (owned.Contains(product.definition.id)) {
						listener.ProcessPurchase(new PurchaseEventArgs(product));
					}
				}
				if (callback != null) {
					callback(true);
				}
			}
		}
	}
}
