// Stand-in for the Unity IAP plug-in (a billing service, not rebuilt): Initialize answers with the
// products the builder was given (title is the product id, price empty), and every purchase fails:
// the stand-in is always unpaid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, UserCancelled, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IPurchasingModule { }
    public interface IStoreConfiguration { }
    public interface IExtensionProvider { }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }

        public Product(string id)
        {
            definition = new ProductDefinition { id = id };
            metadata = new ProductMetadata { localizedTitle = id, localizedDescription = "", localizedPriceString = "" };
        }
    }

    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();
        public Product[] all => list.ToArray();
        public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        class GooglePlay : IGooglePlayConfiguration
        {
            public void SetPublicKey(string key) { }
        }

        internal readonly ProductCollection products = new ProductCollection();
        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();
        public T Configure<T>() where T : IStoreConfiguration => (T)(IStoreConfiguration)new GooglePlay();
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.list.Add(new Product(id)); return this; }
    }

    public static class UnityPurchasing
    {
        class Store : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            public void InitiatePurchase(string productId)
            {
                Debug.Log("Store: purchase of " + productId + " declined");
                listener.OnPurchaseFailed(products.WithID(productId), PurchaseFailureReason.PaymentDeclined);
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            listener.OnInitialized(store, store);
        }
    }
}
