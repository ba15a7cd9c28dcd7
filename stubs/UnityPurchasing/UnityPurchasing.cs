// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing stand-in that answers unpaid. Initialize tells
// the listener at once that purchasing is unavailable, so no store controller is handed out and no purchase
// can succeed; only a caller's own call of ProcessPurchase (e.g. a test) can make one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable = 0, NonConsumable = 1, Subscription = 2 }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled,
        PaymentDeclined, DuplicateTransaction, Unknown
    }
    public enum AppStore { NotSpecified, GooglePlay, AmazonAppStore, MacAppStore, AppleAppStore, WinRT, fake }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() => instance;
        public static StandardPurchasingModule Instance(AppStore store) => instance;
        /// <summary>
        /// appStore is fixed at NotSpecified and Instance(store) ignores its argument; in Unity the
        /// module reports the store it targets.
        /// </summary>
        public AppStore appStore => AppStore.NotSpecified;
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        private ConfigurationBuilder() { }
        /// <summary>
        /// The modules are ignored and a bare builder is returned, unlike Unity, which configures
        /// the builder from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public IEnumerable<ProductDefinition> products => definitions;
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class Product
    {
        public Product(ProductDefinition definition, string transactionID = null, string receipt = null)
        {
            this.definition = definition; this.transactionID = transactionID; this.receipt = receipt;
        }
        public ProductDefinition definition { get; }
        public string transactionID { get; }
        public string receipt { get; }
        public bool hasReceipt => !string.IsNullOrEmpty(receipt);
        /// <summary>
        /// Always false here; in Unity it comes from the store's product data once initialised.
        /// </summary>
        public bool availableToPurchase => false;
    }

    public class ProductCollection
    {
        private readonly List<Product> list;
        public ProductCollection(IEnumerable<Product> products) { list = products.ToList(); }
        public Product[] all => list.ToArray();
        public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
        public Product WithStoreSpecificID(string id) => list.FirstOrDefault(p => p.definition.storeSpecificId == id);
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) =>
            listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
        /// <summary>
        /// Does nothing here; Unity's call clears its local transaction log.
        /// </summary>
        public static void ClearTransactionLog() { }
    }
}
