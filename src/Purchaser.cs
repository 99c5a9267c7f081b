using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so the connection outlives this component and later instances skip initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// These ids must match the product ids set up in each store.
    /// </summary>
    public static string PRODUCT_100_LIVES = "100livestest";
    public static string PRODUCT_250_LIVES = "250livestest";
    public static string PRODUCT_10000_LIVES = "10000livestest";

    private LevelManager save;

    void Start()
    {

        save = new LevelManager();
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // The 100-lives pack is consumable and can be bought repeatedly. The other two are
        // non-consumable, so the store treats each as owned once.
        builder.AddProduct(PRODUCT_100_LIVES, ProductType.Consumable);
        builder.AddProduct(PRODUCT_250_LIVES, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_10000_LIVES, ProductType.NonConsumable);

        // Initialization is asynchronous; it ends in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both references are set together in OnInitialized, so either being null means not ready.
    /// </summary>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void Buy100Lives()
    {
        BuyProductID(PRODUCT_100_LIVES);
    }

    public void Buy250Lives()
    {
        BuyProductID(PRODUCT_250_LIVES);
    }

    public void Buy10000Lives()
    {
        BuyProductID(PRODUCT_10000_LIVES);
    }


    /// <summary>
    /// Purchases before initialization, or for ids the store does not offer, are only logged.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // --- IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// References stay null, so buying logs "Not initialized" until a later Start retries.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Lives are added and saved before returning Complete. After that Unity IAP treats the
    /// purchase as delivered and will not send it again. Unknown ids are also marked Complete.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_100_LIVES, StringComparison.Ordinal))
        {
            LevelManager.lifeCount += 100;
            save.Save();
        }
        // Or ... a non-consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_250_LIVES, StringComparison.Ordinal))
        {
            LevelManager.lifeCount += 250;
            save.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_10000_LIVES, StringComparison.Ordinal))
        {
            LevelManager.lifeCount += 10000;
            save.Save();
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating that this product has completely been received.
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// No lives are granted; the reason is only logged.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
