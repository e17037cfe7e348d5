// Stand-in for EasyMobile's InAppPurchasing (customised events; a store that answers unpaid).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace EasyMobile
{
    public static class InAppPurchasing
    {
        /// <summary>
        /// Only a test's own call sets this: while true a purchase completes (with a receipt the
        /// verifier still has to accept) instead of being declined.
        /// </summary>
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
        static readonly HashSet<string> owned = new HashSet<string>();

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
            if (InitializeSucceeded != null)
                InitializeSucceeded();
        }

        public static bool IsInitialized()
        {
            return initialized;
        }

        public static IAPProduct GetIAPProductById(string productId)
        {
            return Array.Find(EM_Settings.InAppPurchasing.Products, p => p.Id == productId);
        }

        static IAPProduct GetIAPProductByName(string productName)
        {
            return Array.Find(EM_Settings.InAppPurchasing.Products, p => p.Name == productName);
        }

        /// <summary>
        /// The store knows the product but gives no texts for it on this machine: the strings are
        /// empty, and the game shows its own local price. Null for an unknown product.
        /// </summary>
        public static ProductMetadata GetProductLocalizedData(string productName)
        {
            if (!initialized || GetIAPProductByName(productName) == null)
                return null;
            return new ProductMetadata("", "", "");
        }

        public static bool IsProductOwned(string productName)
        {
            return initialized && owned.Contains(productName);
        }

        public static void Purchase(string productName)
        {
            IAPProduct product = GetIAPProductByName(productName);
            if (product == null)
            {
                Debug.Log("InAppPurchasing: no product named " + productName);
                return;
            }
            if (!initialized || !testPurchaseSucceeds)
            {
                Debug.Log("InAppPurchasing: purchase of " + productName + " not paid");
                if (PurchaseFailed != null)
                    PurchaseFailed(product, initialized ? PurchaseFailureReason.PaymentDeclined : PurchaseFailureReason.PurchasingUnavailable);
                return;
            }
            if (product.Type == IAPProductType.NonConsumable)
                owned.Add(productName);
            // Unity IAP's receipt layout; the Google Play payload carries no signature here.
            string payload = "{\"json\":" + Quote("{\"productId\":" + Quote(product.Id) + "}") + ",\"signature\":\"\"}";
            string receipt = "{\"Store\":\"fake\",\"TransactionID\":" + Quote(Guid.NewGuid().ToString()) + ",\"Payload\":" + Quote(payload) + "}";
            Debug.Log("InAppPurchasing: purchase of " + productName + " completed");
            if (PurchaseCompleted != null)
                PurchaseCompleted(product, receipt);
        }

        static string Quote(string text)
        {
            return System.Text.Json.JsonSerializer.Serialize(text);
        }
    }
}
