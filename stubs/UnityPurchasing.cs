// Stands in for Unity IAP (UnityEngine.Purchasing and UnityEngine.Purchasing.Security): a billing service that answers
// "not paid". Initialize answers OnInitialized with the configured products; a purchase fails (PaymentDeclined) unless a
// test has approved that one purchase with the stand-in-only UnityPurchasing.ApproveNextPurchase. No receipt is ever valid.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable = 0, NonConsumable = 1, Subscription = 2 }
    public enum PurchaseProcessingResult { Complete = 0, Pending = 1 }
    public enum InitializationFailureReason { PurchasingUnavailable = 0, NoProductsAvailable = 1, AppNotKnown = 2 }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IPurchasingModule { }

    public class AppleAppStore { public const string Name = "AppleAppStore"; }
    public class GooglePlay { public const string Name = "GooglePlay"; }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        internal Dictionary<string, string> byStore = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (string s in stores) byStore[s] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return byStore.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, string storeSpecificId) { this.id = id; this.storeSpecificId = storeSpecificId; }
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition d) { definition = d; availableToPurchase = true; }
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
        public Product purchasedProduct { get; private set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string specific;
            // The Google Play id is always taken as the store-specific id here, whereas Unity IAP
            // picks the id for the store the app actually runs on.
            if (storeIDs == null || !storeIDs.byStore.TryGetValue(GooglePlay.Name, out specific)) specific = id;
            products.Add(new ProductDefinition(id, specific));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static readonly Dictionary<string, string> approved = new Dictionary<string, string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new Controller { listener = listener };
            foreach (ProductDefinition d in builder.products) controller.products.all.Add(new Product(d));
            // OnInitialized is called before Initialize returns here, whereas Unity IAP answers
            // asynchronously once the store replies.
            listener.OnInitialized(controller, new Extensions());
        }

        /// <summary>Stand-in only, for tests: the next purchase of this product goes through with this receipt.</summary>
        public static void ApproveNextPurchase(string productId, string receipt) { approved[productId] = receipt; }
        internal static void Clear() { approved.Clear(); }

        class Controller : IStoreController
        {
            internal IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();
            public void InitiatePurchase(Product product)
            {
                string receipt;
                try
                {
                    if (approved.TryGetValue(product.definition.id, out receipt))
                    {
                        approved.Remove(product.definition.id);
                        product.receipt = receipt;
                        // The returned Pending or Complete is ignored here, so a Pending purchase
                        // is never delivered again as it would be in Unity IAP.
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
                catch (Exception e) { Host.LogException(e); }
            }
        }

        class Extensions : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>() where T : IStoreExtension { return this is T ? (T)(object)this : default(T); }
            /// <summary>
            /// Restoring always reports failure here, whatever was bought.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) { if (callback != null) callback(false); }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException() { }
        public IAPSecurityException(string message) : base(message) { }
    }

    // The generated key classes hold no key here.
    public class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }
    public class AppleTangle { public static byte[] Data() { return new byte[0]; } }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }
        public IPurchaseReceipt[] Validate(string unityIAPReceipt) { throw new IAPSecurityException("No receipt can be validated here"); }
    }
}
