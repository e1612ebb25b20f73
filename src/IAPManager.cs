using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager Instance;

    // IAP objects- instance variable for unity IAP's Configuration Builder and Extension Provider
    private IStoreController controller;
    private IExtensionProvider extensions;

    private DiamondManager DiamondMngr;
    private CoinManager CoinMngr;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        DiamondMngr = this.gameObject.GetComponent<DiamondManager>();
        CoinMngr = this.gameObject.GetComponent<CoinManager>();

        // configuration builder intialzationproducts are called
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("GOOGLE_PLAY_PUBLIC_KEY");
        builder.AddProduct(Gems.BLUE_GEM, ProductType.Consumable);
        builder.AddProduct(Gems.RED_GEM, ProductType.Consumable);
        builder.AddProduct(Gems.GREEN_GEM, ProductType.Consumable);
        builder.AddProduct(Gems.PINK_GEM, ProductType.Consumable);
        builder.AddProduct(Gems.YELLOW_GEM, ProductType.Consumable);
        builder.AddProduct(Gems.PURPLE_GEM, ProductType.Consumable);

        // kick start the IAP
        UnityPurchasing.Initialize(this, builder);

    } // end Start

    private void Update()
    {
    }

    /// <summary>
    /// unity IAP's initializing failed.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {

    } // end initialzaiton failure method

    /// <summary>
    /// this is a helper method to determine whther IAP's has been initialized
    /// </summary>
    private bool IsInitialized()
    {
        return this.controller != null && this.extensions != null;
    }

    /// <summary>
    /// Unity's IAP's API interface.  IntialzieStoreListener.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
        foreach (var prod in controller.products.all)
        {
            Debug.Log(prod.metadata.localizedTitle);
            Debug.Log(prod.metadata.localizedDescription);
            Debug.Log(prod.metadata.localizedPriceString);
        }
    }

    /// <summary>
    /// retrieves a product of type UnityEngine.Purchasing.Product, given its product idenifier
    /// </summary>
    public Product GetProductWithId(string id)
    {
        return this.controller.products.WithID(id);
    }

    /// <summary>
    /// from a string value, makes a call to uAP's API to being the purchase.
    /// </summary>
    public void OnPurchaseClicked(string productId)
    {
        Debug.Log(productId);
        if (!IsInitialized()) return;
        controller.InitiatePurchase(productId);
    }

    /// <summary>
    /// callback method, when a product has failed to be purchased.
    /// </summary>
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("purchase failed: " + i.definition);
    }

    /// <summary>
    /// callback method, notifies us that a product has successfully
    /// been processed.  here is where you would place code to 
    /// provide the user what he/she paid for.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (string.Equals(e.purchasedProduct.definition.id, Gems.BLUE_GEM, System.StringComparison.Ordinal))
        {
            CoinMngr.Coin += 3000;
        }
        else if (string.Equals(e.purchasedProduct.definition.id, Gems.RED_GEM, System.StringComparison.Ordinal))
        {
            CoinMngr.Coin += 10000;
        }
        else if (string.Equals(e.purchasedProduct.definition.id, Gems.GREEN_GEM, System.StringComparison.Ordinal))
        {
            CoinMngr.Coin += 25000;
        }
        else if (string.Equals(e.purchasedProduct.definition.id, Gems.PINK_GEM, System.StringComparison.Ordinal))
        {
            CoinMngr.Coin += 75000;
        }
        else if (string.Equals(e.purchasedProduct.definition.id, Gems.YELLOW_GEM, System.StringComparison.Ordinal))
        {
            CoinMngr.Coin += 150000;
        }
        else if (string.Equals(e.purchasedProduct.definition.id, Gems.PURPLE_GEM, System.StringComparison.Ordinal))
        {
            CoinMngr.Coin += 500000;
        }

        return PurchaseProcessingResult.Complete;

    } // end ProcessPurchase
}

public class Gems
{
    public static string BLUE_GEM = "3000gold";
    public static string RED_GEM = "10000gold";
    public static string GREEN_GEM = "25000gold";
    public static string PINK_GEM = "75000gold";
    public static string YELLOW_GEM = "150000gold";
    public static string PURPLE_GEM = "500000gold";
}
