// Stands in for Unity IAP (UnityEngine.Purchasing): an offline store that declines payment unless a test switches it to paying.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; }
        public ProductType type { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        StandardPurchasingModule() { }
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly Dictionary<string, ProductDefinition> products = new Dictionary<string, ProductDefinition>();
        ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules are ignored in this stub.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products[id] = new ProductDefinition(id, type);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Only the test assembly may make the store pay (InternalsVisibleTo("Tests")).
        internal static bool paying;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("UnityPurchasing: initialized with " + builder.products.Count + " products");
            // OnInitialized runs at once inside this call and OnInitializeFailed is never raised,
            // unlike Unity, where initialization finishes asynchronously and can fail.
            listener.OnInitialized(new StoreController(listener, builder.products), new ExtensionProvider());
        }

        sealed class ExtensionProvider : IExtensionProvider { }

        sealed class StoreController : IStoreController
        {
            readonly IStoreListener listener;
            readonly Dictionary<string, ProductDefinition> products;

            internal StoreController(IStoreListener listener, Dictionary<string, ProductDefinition> products)
            {
                this.listener = listener;
                this.products = new Dictionary<string, ProductDefinition>(products);
            }

            /// <summary>
            /// The outcome is settled inside this call: unless paying is set, every known product
            /// fails with PaymentDeclined, unlike Unity, which asks the store and reports later.
            /// </summary>
            public void InitiatePurchase(string productId)
            {
                Debug.Log("UnityPurchasing: purchase of " + productId);
                if (productId == null || !products.TryGetValue(productId, out ProductDefinition def))
                {
                    Debug.Log("UnityPurchasing: " + productId + " failed: ProductUnavailable");
                    listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable);
                }
                else if (!paying)
                {
                    Debug.Log("UnityPurchasing: " + productId + " failed: PaymentDeclined (the stand-in store is unpaid)");
                    listener.OnPurchaseFailed(new Product(def), PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    // A Pending result is only logged here; Unity keeps such a purchase open until
                    // it is confirmed.
                    PurchaseProcessingResult r = listener.ProcessPurchase(new PurchaseEventArgs(new Product(def)));
                    Debug.Log("UnityPurchasing: " + productId + " paid: " + r);
                }
            }
        }
    }
}
