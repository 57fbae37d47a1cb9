// Stand-in for Unity IAP's codeless purchasing (UnityEngine.Purchasing): IAPButton, Product,
// ProductDefinition, PurchaseFailureReason and CodelessIAPStoreListener. No store is reached and
// nothing is ever paid for: a press on an IAPButton's Button fails with UserCancelled, unless a
// test's own call installs CodelessIAPStoreListener.approvePurchase and it answers true for that
// product id.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable = 0,
        NonConsumable = 1,
        Subscription = 2
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable = 0,
        ExistingPurchasePending = 1,
        ProductUnavailable = 2,
        SignatureInvalid = 3,
        UserCancelled = 4,
        PaymentDeclined = 5,
        DuplicateTransaction = 6,
        Unknown = 7
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; }

        public string storeSpecificId { get; }

        public ProductType type { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, string receipt, string transactionID)
        {
            this.definition = definition;
            this.receipt = receipt;
            this.transactionID = transactionID;
        }

        public ProductDefinition definition { get; }

        public string receipt { get; }

        public string transactionID { get; }
    }

    public class CodelessIAPStoreListener
    {
        private static CodelessIAPStoreListener instance;
        private static int transactions;

        /// <summary>Test hook: answers whether the purchase of a product id is paid. Unset, nothing is.</summary>
        public static Func<string, bool> approvePurchase;

        /// <summary>The store's catalogue has loaded (settable: a test may report a store that did not).</summary>
        public static bool initializationComplete { get; set; } = true;

        public static CodelessIAPStoreListener Instance => instance ?? (instance = new CodelessIAPStoreListener());

        /// <summary>Buys the product and reports to the button's events: paid only if approvePurchase says so.</summary>
        public void InitiatePurchase(IAPButton button)
        {
            var product = new Product(new ProductDefinition(button.productId, button.productType), null, null);
            if (!initializationComplete)
            {
                button.onPurchaseFailed.Invoke(product, PurchaseFailureReason.PurchasingUnavailable);
                return;
            }
            if (approvePurchase != null && approvePurchase(button.productId))
            {
                string transaction = "T" + (++transactions);
                var paid = new Product(product.definition, "{\"Store\":\"fake\",\"TransactionID\":\"" + transaction + "\"}", transaction);
                button.onPurchaseComplete.Invoke(paid);
            }
            else button.onPurchaseFailed.Invoke(product, PurchaseFailureReason.UserCancelled);
        }
    }

    [RequireComponent(typeof(Button))]
    public class IAPButton : MonoBehaviour
    {
        [Serializable]
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }

        [Serializable]
        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        public string productId = "";

        public ProductType productType = ProductType.Consumable;

        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();

        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        private void Start()
        {
            Button button = GetComponent<Button>();
            if (button != null) button.onClick.AddListener(PurchaseProduct);
        }

        private void PurchaseProduct() => CodelessIAPStoreListener.Instance.InitiatePurchase(this);
    }
}
