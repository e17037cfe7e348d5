// Stand-in for EasyMobile's InAppPurchasing (customised events; a store that answers unpaid).
using System;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Purchasing;

namespace EasyMobile
{
    public static class InAppPurchasing
    {
        // Only a test's own call sets this: while true a purchase completes (with a receipt the
        // verifier still has to accept) instead of being declined.
        public static bool testPurchaseSucceeds;

        public static event Action InitializeSucceeded;
        public static event Action InitializeFailed;
        public static event Action<IAPProduct, string> PurchaseCompleted;
        public static event Action<IAPProduct, PurchaseFailureReason> PurchaseFailed;
        public static event Action RestoreCompleted;
        public static event Action RestoreFailed;
        public static event Action<IAPProduct> PurchaseDeferred;
        public static event Action<IAPProduct> PromotionalPurchaseIntercepted;

        static bool initialized;

        // A new run of the game (Host.Reset) has no listeners and is not initialised yet.
        static InAppPurchasing()
        {
            Engine.resetting += () =>
            {
                InitializeSucceeded = InitializeFailed = RestoreCompleted = RestoreFailed = null;
                PurchaseCompleted = null;
                PurchaseFailed = null;
                PurchaseDeferred = PromotionalPurchaseIntercepted = null;
                initialized = false;
            };
        }

        public static void InitializePurchasing()
        {
            initialized = true;
            InitializeSucceeded?.Invoke();
        }

        public static bool IsInitialized()
        {
            return initialized;
        }

        public static IAPProduct GetIAPProductById(string productId)
        {
            return Array.Find(EM_Settings.InAppPurchasing.Products, p => p.Id == productId);
        }

        // The store gives no texts on this machine; the game shows its own local price.
        public static ProductMetadata GetProductLocalizedData(string productName)
        {
            return new ProductMetadata();
        }

        // Nothing is owned: no purchase is kept.
        public static bool IsProductOwned(string productName)
        {
            return false;
        }

        public static void Purchase(string productName)
        {
            IAPProduct product = GetIAPProductById(productName);
            if (!testPurchaseSucceeds)
            {
                Debug.Log("InAppPurchasing: purchase of " + productName + " not paid");
                PurchaseFailed?.Invoke(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            // Unity IAP's receipt layout; the Google Play payload carries no signature here.
            string payload = JsonSerializer.Serialize(new { json = JsonSerializer.Serialize(new { productId = product.Id }), signature = "" });
            Debug.Log("InAppPurchasing: purchase of " + productName + " completed");
            PurchaseCompleted?.Invoke(product, JsonSerializer.Serialize(new { Store = "fake", Payload = payload }));
        }
    }
}
