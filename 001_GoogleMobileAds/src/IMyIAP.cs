using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Shop's in-app purchase of one consumable coins product. The result goes to the scene's
/// IMyAction, the Shop: actDone with the coins when a purchase completes, actFalied otherwise.
/// </summary>
public class IMyIAP : IStoreListener
{
    public static string kProductIDConsumable = "coins";
    public static int coinsConsumable = 10000;

    IStoreController storeController;

    public void InitializePurchasing()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(kProductIDConsumable, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyConsumable1()
    {
        // A store that is not set up fails the purchase at once.
        if (storeController == null)
        {
            action().actFalied();
            return;
        }
        storeController.InitiatePurchase(kProductIDConsumable);
    }

    IMyAction action()
    {
        return Object.FindObjectOfType<Shop>();
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        action().actDone(coinsConsumable);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        action().actFalied();
    }
}
