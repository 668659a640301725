/*
 * Sells coin packs and an ad-removal item through Unity IAP and records what is bought in
 * PlayerPrefs. Awake reapplies a saved ad removal and publishes the component as Instance. Start
 * registers the six product IDs once, and the store replies through OnInitialized, which keeps the
 * controller and extension provider in static fields. The Buy methods all go through BuyProductID,
 * which starts a purchase only when the store is ready and the product is available. The store
 * then calls ProcessPurchase, which credits coins or sets the no-ads flag.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
     /// <summary>
     /// Product IDs are matched in ProcessPurchase with an ordinal, case-sensitive comparison, so
     /// each must equal the ID set up in the store exactly.
     /// </summary>
     public static string PRODUCT_100COINS    = "coins100";
     public static string PRODUCT_250COINS    = "coins250";
     public static string PRODUCT_500COINS    = "coins500";
     public static string PRODUCT_1000COINS   = "coins1000";
     public static string PRODUCT_5000COINS   = "5000coins";
     public static string PRODUCT_NO_ADS      = "ads9";
    public static Purchaser Instance { get; set; }


    /// <summary>
    /// Static, so a finished initialization outlives this component and scene reloads, and Start
    /// then skips initializing again.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    
   
    void Awake()
    {
        // NoAds holds 1 once the ad-removal item has been bought; 0 is the default when nothing is
        // saved.
        int free = PlayerPrefs.GetInt("NoAds",0);
        if(free == 1)
        {
            AdmobAd.Instance().DisableAd();
        }

        // Must be set before Start, because InitializePurchasing passes Instance to the store as
        // the listener for its callbacks.
        Instance = this; //initialize this object
    }

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Coin packs are consumable and can be bought again and again, while the ad removal is
        // non-consumable and is owned once.
        builder.AddProduct(PRODUCT_100COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_250COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_500COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_1000COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_5000COINS, ProductType.Consumable);

        builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);
        // Asynchronous: the result arrives later through OnInitialized or OnInitializeFailed, and
        // until then BuyProductID only logs that the store is not initialized.
        UnityPurchasing.Initialize(Instance, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy100COINS()
    {
        BuyProductID(PRODUCT_100COINS);
    }

    public void Buy250COINS()
    {
        BuyProductID(PRODUCT_250COINS);
    }

    public void Buy500COINS()
    {
        BuyProductID(PRODUCT_500COINS);
    }

    public void Buy1000COINS()
    {
        BuyProductID(PRODUCT_1000COINS);
    }

    public void Buy5000COINS()
    {
        BuyProductID(PRODUCT_5000COINS);
    }

    public void BuyNoAds()
    {
        BuyProductID(PRODUCT_NO_ADS);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID gives null for an ID not registered in InitializePurchasing, which leads to
            // the failure log below.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Adds the pack size to the saved coin total; with 40 coins stored, buying coins250 saves 290.
    /// Returning Complete tells the store this purchase needs no redelivery, and this also happens
    /// for an unrecognized ID.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_100COINS, StringComparison.Ordinal))
        {
            int purchasedCoins = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
            purchasedCoins += 100;
            PlayerPrefs.SetInt("NoOfCoinsCollected",purchasedCoins);
            Debug.Log("You have just bought 100 coins");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_250COINS, StringComparison.Ordinal))
        {
            int purchasedCoins = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
            purchasedCoins += 250;
            PlayerPrefs.SetInt("NoOfCoinsCollected", purchasedCoins);
            Debug.Log("You have just bought 250 coins");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_500COINS, StringComparison.Ordinal))
        {
            int purchasedCoins = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
            purchasedCoins += 500;
            PlayerPrefs.SetInt("NoOfCoinsCollected", purchasedCoins);
            Debug.Log("You have just bought 500 coins");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_1000COINS, StringComparison.Ordinal))
        {
            int purchasedCoins = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
            purchasedCoins += 1000;
            PlayerPrefs.SetInt("NoOfCoinsCollected", purchasedCoins);
            Debug.Log("You have just bought 1000 coins");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_5000COINS, StringComparison.Ordinal))
        {
            int purchasedCoins = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
            purchasedCoins += 5000;
            PlayerPrefs.SetInt("NoOfCoinsCollected", purchasedCoins);
            Debug.Log("You have just bought 5000 coins");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
        {
            // The value read is overwritten with 1, so the flag ends up 1 whatever was stored.
            int free = PlayerPrefs.GetInt("NoAds", 0);
            free = 1;
            PlayerPrefs.SetInt("NoAds", free);
            AdmobAd.Instance().DisableAd();
            Debug.Log("No Ads");
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }





        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }
    
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
