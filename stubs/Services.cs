// Stand-ins for the services and assets the scripts call that cannot be had here:
// - UnityEngine.Advertisements (Unity Ads): there is no ad network, so no ad is ever ready.
// - UnityEngine.Purchasing (Unity IAP): a store that answers unpaid. Every purchase fails unless
//   a test's own call to UnityPurchasing.StandInPays sets it to pay.
// - ControlFreak2.CF2Input (the touch-input asset): buttons and axes read from what the host sets.
// - GoogleMobileAds.Api.AdSize and AdRequest (the ad SDK's types named by IBannerClient).
// - CharacterMotor (Unity's standard character motor): walks its object along inputMoveDirection.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() { return false; }
        public static void Show() { }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }

    public class Product
    {
        public string id;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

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
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal HashSet<string> products = new HashSet<string>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool pays;

        /// <summary>For a test's own use only: whether purchases are paid from now on.</summary>
        public static void StandInPays(bool value) { pays = value; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new Store { listener = listener, products = builder.products }, null);
        }

        class Store : IStoreController
        {
            internal IStoreListener listener;
            internal HashSet<string> products;

            public void InitiatePurchase(string productId)
            {
                Product product = new Product { id = productId };
                if (!products.Contains(productId))
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                else if (!pays)
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                else
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
        }
    }
}

namespace ControlFreak2
{
    public static class CF2Input
    {
        static HashSet<string> held = new HashSet<string>();
        static Dictionary<string, int> downFrame = new Dictionary<string, int>();
        static Dictionary<string, int> upFrame = new Dictionary<string, int>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The host holds a button down; GetButtonDown is true in the next frame only.</summary>
        public static void Press(string name)
        {
            if (held.Add(name)) downFrame[name] = Time.frameCount + 1;
        }
        public static void Release(string name)
        {
            if (held.Remove(name)) upFrame[name] = Time.frameCount + 1;
        }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetButtonDown(string name) { return downFrame.TryGetValue(name, out int f) && f == Time.frameCount; }
        public static bool GetButtonUp(string name) { return upFrame.TryGetValue(name, out int f) && f == Time.frameCount; }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdSize { }
    public class AdRequest { }
}

public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection;
    public float maxForwardSpeed = 10;

    void Update()
    {
        transform.position += inputMoveDirection * maxForwardSpeed * Time.deltaTime;
    }
}
