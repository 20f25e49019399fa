/*
 * Maps in-app product keys to quantities of bottle caps or candies and credits the current save
 * state when a purchase succeeds. The product table is fixed in the constructor. A success adds
 * the quantity to Coin for bottle caps or PremiumCoin for candies, shows an alert, saves and
 * refreshes the credits UI. Other purchase events only log, and failures also show an alert. The
 * game object survives scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppManager : MonoBehaviour {

    /// <summary>
    /// Starts true in the constructor and is overwritten by billingSupportedEvent.
    /// </summary>
    public bool isBillingSupported;

    public class Product
    {
        public enum ProductType
        {
            BOTTLECAPS,
            CANDIES
        }
        public string name;
        public int quantity;
        public ProductType productType;

        public Product(string name, int quantity, ProductType productType)
        {
            this.name = name;
            this.quantity = quantity;
            this.productType = productType;
        }
    }

    /// <summary>
    /// Keyed by product key; each key equals its product's name.
    /// </summary>
    Dictionary<string, Product> products;

    public InAppManager()
    {

        this.isBillingSupported = true;

        this.products = new Dictionary<string, Product>();
		
        // Dictionary.Add throws on a duplicate key, so each key can appear only once.
        this.products.Add("candynormal", new Product("candynormal", 10, Product.ProductType.CANDIES));
        this.products.Add("candybig", new Product("candybig", 30, Product.ProductType.CANDIES));
        this.products.Add("candyhuge", new Product("candyhuge", 100, Product.ProductType.CANDIES));
        this.products.Add("candysuper", new Product("candysuper", 300, Product.ProductType.CANDIES));

        this.products.Add("capsnormal", new Product("capsnormal", 1000, Product.ProductType.BOTTLECAPS));
        this.products.Add("capsbig", new Product("capsbig", 3000, Product.ProductType.BOTTLECAPS));
        this.products.Add("capshuge", new Product("capshuge", 10000, Product.ProductType.BOTTLECAPS));
        this.products.Add("capssuper", new Product("capssuper", 30000, Product.ProductType.BOTTLECAPS));
    }

    void Start()
    {
        InitializeIAP();
        DontDestroyOnLoad(this);
    }

    void InitializeIAP()
    {
    }
    
    public Product GetProduct(string productKey)
    {
        return products[productKey];
    }

    void billingSupportedEvent(bool isBillingSupported)
    {
        this.isBillingSupported = isBillingSupported;
    }
    
    void onPurchaseSucceeded(string productKey)
    {
        // Unknown keys are ignored without any message.
        if(products.ContainsKey(productKey))
        {
            Product product = products[productKey];
            try
            {
                if (product.productType == Product.ProductType.BOTTLECAPS)
                {
                    // Example: capsnormal adds 1000 to the current slot's Coin, while candysuper
                    // adds 300 to PremiumCoin.
                    AppManager.GetInstance().GetDatabase().GetCurrentSaveState().inventory.Coin += product.quantity;
                    Muneris.DisplayAlert("Purchase Successful", product.quantity + " Bottle Caps", null, new string[] { "OK" });
                }
                else if (product.productType == Product.ProductType.CANDIES)
                {
                    AppManager.GetInstance().GetDatabase().GetCurrentSaveState().inventory.PremiumCoin += product.quantity;
                    Muneris.DisplayAlert("Purchase Successful", product.quantity + " Candies", null, new string[] { "OK" });
                }
                // Saving follows the credit so the new balance is stored. An exception anywhere in
                // this block is only logged, and the in-memory balance may already have changed.
                AppManager.GetInstance().SaveData();
                AppManager.GetInstance().OnCreditsReceivedChangeUI(product.productType);
            }
            catch(System.Exception e)
            {
                Debug.LogError("purchase succeeded but there was a unity error :" + e);
            }
        }
    }

    void onPurchaseCancelled(string product)
    {
        Debug.Log("Purchase cancelled: "+product);
    }

    void purchaseRefundedEvent(string product)
    {
        Debug.Log("Purchase refunded: " + product);
    }

    void onPurchaseFailed(string productKey)
    {
        Debug.Log("Purchase failed: " + productKey);
        // Unlike onPurchaseSucceeded, an unknown key here throws KeyNotFoundException.
        Product product = products[productKey];
        if (product.productType == Product.ProductType.BOTTLECAPS)
        {
            Muneris.DisplayAlert("Purchase Failed", product.quantity + " Bottle Caps", null, new string[] { "OK" });
        }
        else if (product.productType == Product.ProductType.CANDIES)
        {
            Muneris.DisplayAlert("Purchase Failed", product.quantity + " Candies", null, new string[] { "OK" });
        }
    }

    void transactionsRestoredEvent()
    {
        Debug.Log("Transactions restored");
    }

    void transactionRestoreFailedEvent(string error)
    {
        Debug.Log("Transaction restore failed with error: " + error);
    }
}
