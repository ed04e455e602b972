// Stand-in for Prime31's Google In-App Billing plugin for Android (GoogleIAB, GoogleIABManager): the
// Play store of a phone whose user pays for nothing. Purchases fail unless a test's own call sets
// PayForTests; the products and their prices are the store's catalogue (the data file products.json of
// this folder) and those a test puts in Products. Answers come in the next frame.
// Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Device;
using Newtonsoft.Json;

public class GooglePurchase
{
    public string productId;
    public string orderId;

    public override string ToString() { return productId + " (" + orderId + ")"; }
}

public class GoogleSkuInfo
{
    public string productId;
    public string price;
    public string priceCurrencyCode;
    public long priceAmountMicros;
}

public static class GoogleIABManager
{
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

    internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
    internal static void QueryInventoryFailed(string error) { queryInventoryFailedEvent?.Invoke(error); }
    internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
    internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
    internal static void ConsumeSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
}

public static class GoogleIAB
{
    /// <summary>Only a test sets this: then purchases go through.</summary>
    public static bool PayForTests;

    /// <summary>The products the store knows, by id: its catalogue, and those a test adds; the program never adds any.</summary>
    public static readonly Dictionary<string, GoogleSkuInfo> Products = JsonConvert.DeserializeObject<List<GoogleSkuInfo>>(
        File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GooglePlayBilling", "products.json"))).ToDictionary(product => product.productId);

    static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();
    static bool started;
    static int orders;


    public static void init(string publicKey)
    {
        Console.WriteLine("[GoogleIAB] init");
        started = true;
    }

    public static void queryInventory(string[] skus)
    {
        Console.WriteLine("[GoogleIAB] queryInventory " + string.Join(",", skus));
        Frames.Next(() =>
        {
            if (!started) { GoogleIABManager.QueryInventoryFailed("Billing service not started"); return; }
            List<GooglePurchase> purchases = new List<GooglePurchase>();
            List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
            foreach (string sku in skus)
            {
                if (owned.ContainsKey(sku)) purchases.Add(owned[sku]);
                if (Products.ContainsKey(sku)) infos.Add(Products[sku]);
            }
            GoogleIABManager.QueryInventorySucceeded(purchases, infos);
        });
    }

    public static void purchaseProduct(string sku)
    {
        Console.WriteLine("[GoogleIAB] purchaseProduct " + sku + (PayForTests ? "" : ": not paid"));
        Frames.Next(() =>
        {
            if (!PayForTests) { GoogleIABManager.PurchaseFailed("User canceled. (response: 1:User Canceled)", 1); return; }
            GooglePurchase purchase = new GooglePurchase { productId = sku, orderId = "GPA.test-" + (++orders) };
            owned[sku] = purchase;
            GoogleIABManager.PurchaseSucceeded(purchase);
        });
    }

    public static void consumeProduct(string sku)
    {
        Console.WriteLine("[GoogleIAB] consumeProduct " + sku);
        Frames.Next(() =>
        {
            GooglePurchase purchase;
            if (!owned.TryGetValue(sku, out purchase)) return;
            owned.Remove(sku);
            GoogleIABManager.ConsumeSucceeded(purchase);
        });
    }
}
