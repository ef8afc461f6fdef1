// Stand-in for Unity IAP (UnityEngine.Purchasing): a store whose purchases go unpaid unless a test pays the next one.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined, DuplicateTransaction }

    public interface IExtensionProvider { }
    public interface IPurchasingModule { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();
        internal void Add(Product p) { byId[p.definition.id] = p; }
        public Product WithID(string id) { byId.TryGetValue(id, out Product p); return p; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>The store's price list, by product id: the prices the store reports, which the host's part sets.</summary>
        public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();

        static bool nextPurchasePaid;

        /// <summary>Only a test's own call makes the next purchase paid.</summary>
        public static void PayNextPurchase() { nextPurchasePaid = true; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StoreController(listener);
            foreach (var d in builder.definitions)
            {
                Prices.TryGetValue(d.id, out string price);
                // A product with no entry in Prices gets an empty price string, where the real
                // store reports its own localized price.
                controller.products.Add(new Product { definition = d, availableToPurchase = true, metadata = new ProductMetadata { localizedPriceString = price ?? "" } });
            }
            // OnInitialized runs before Initialize returns, and OnInitializeFailed is never
            // called. The real Initialize reports back asynchronously.
            listener.OnInitialized(controller, new Extensions());
        }

        class Extensions : IExtensionProvider { }

        class StoreController : IStoreController
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();
            public StoreController(IStoreListener listener) { this.listener = listener; }

            public void InitiatePurchase(Product product)
            {
                if (!nextPurchasePaid)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                nextPurchasePaid = false;
                // The result of ProcessPurchase is dropped, so Pending counts as Complete. Real
                // Unity IAP keeps a pending purchase and delivers it again until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
        }
    }
}
