// Stand-in for Unity IAP (not available here). There is no store: every purchase is answered unpaid.
using System;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        UserCancelled,
        PaymentDeclined,
        Unknown
    }

    public class IAPButton : MonoBehaviour
    {
        // Only a test's own call makes the store answer paid.
        internal static bool storePays;

        public string productId;
        public Action<Product> onPurchaseComplete;
        public Action<Product, PurchaseFailureReason> onPurchaseFailed;

        public void Purchase()
        {
            var product = new Product { definition = new ProductDefinition { id = productId } };
            if (storePays)
            {
                onPurchaseComplete?.Invoke(product);
            }
            else
            {
                onPurchaseFailed?.Invoke(product, PurchaseFailureReason.PurchasingUnavailable);
            }
        }
    }
}
