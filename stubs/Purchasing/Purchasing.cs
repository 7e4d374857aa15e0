// Plain stand-in for Unity IAP (in-app billing): the types the game names. Nothing hands the game a store controller, so no payment is ever taken.
using System;

namespace UnityEngine.Purchasing
{
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IExtensionProvider { }

	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public class ProductDefinition
	{
		/// <summary>
		/// This stub's ProductDefinition takes only an id, while Unity IAP's constructor also takes
		/// a ProductType (consumable, non-consumable or subscription), which the stub does not
		/// keep.
		/// </summary>
		public ProductDefinition(string id) { this.id = id; }
		public string id { get; private set; }
	}

	public class Product
	{
		public Product(ProductDefinition definition) { this.definition = definition; }
		public ProductDefinition definition { get; private set; }
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; private set; }
	}

	/// <summary>No catalogue ships with the stand-in: an empty one.</summary>
	public class ProductCatalog
	{
		public static ProductCatalog LoadDefaultCatalog() { return new ProductCatalog(); }
	}

	public enum FakeStoreUIMode { Default, StandardUser, DeveloperUser }

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return instance; }
		public FakeStoreUIMode useFakeStoreUIMode;
	}
}
