// Stand-in for Stan's Assets Amazon Native: in-app billing through the Amazon Appstore, which answers unpaid; the
// Appstore's catalogue is the data file products.json of this folder. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Device;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>The component singleton: found in the scene or made on a new object named after the type.</summary>
public abstract class AMN_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null || _instance.gameObject == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }
            return _instance;
        }
    }
}

/// <summary>
/// The Amazon Appstore's billing, answering unpaid; each answer comes in the next frame and each call prints one
/// line [Amazon] ... Initialize answers product data for the SKUs asked: those in availableItems (the Appstore's
/// catalogue, and the items a test adds) are available, the others unavailable. A purchase fails (Status "FAILED", no receipt) unless a
/// test has set PayForTests; then it succeeds with a receipt, which GetProductUpdates lists from then on.
/// </summary>
public class SA_AmazonBillingManager : AMN_Singleton<SA_AmazonBillingManager>
{
    /// <summary>Test hook: when set, purchases are paid. Nothing in the program sets it.</summary>
    public static bool PayForTests = false;

    public event Action<AMN_GetProductDataResponse> OnGetProductDataReceived;
    public event Action<AMN_PurchaseResponse> OnPurchaseProductReceived;
    public event Action<AMN_GetPurchaseProductsUpdateResponse> OnGetPurchaseProductsUpdatesReceived;
#pragma warning disable CS0067 // raised by the user data request, which nothing calls
    public event Action<AMN_GetUserDataResponse> OnGetUserDataReceived;
#pragma warning restore CS0067

    public List<string> unavailableSkus = new List<string>();
    public Dictionary<string, SA_AmazonProductData> availableItems = JsonConvert.DeserializeObject<List<SA_AmazonProductData>>(
        File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AmazonNative", "products.json"))).ToDictionary(product => product.Sku);
    public List<SA_AmazonReceipt> listReceipts = new List<SA_AmazonReceipt>();

    int requests;

    public void Initialize(List<string> skus)
    {
        List<string> asked = new List<string>(skus ?? new List<string>());
        Print("Initialize(" + string.Join(", ", asked) + "): product data in the next frame");
        Frames.Next(() =>
        {
            if (this == null || gameObject == null)
            {
                return;
            }
            unavailableSkus = asked.FindAll(sku => !availableItems.ContainsKey(sku));
            if (OnGetProductDataReceived != null)
            {
                OnGetProductDataReceived(new AMN_GetProductDataResponse { isSuccess = true });
            }
        });
    }

    public void Purchase(string sku)
    {
        string requestId = NextRequestId();
        AMN_PurchaseResponse response;
        SA_AmazonReceipt receipt = null;
        if (PayForTests)
        {
            SA_AmazonProductData product;
            availableItems.TryGetValue(sku, out product);
            receipt = new SA_AmazonReceipt
            {
                Sku = sku,
                ReceiptId = "receipt-" + requestId,
                PurchaseDate = DateTime.UtcNow.ToString("o"),
                ProductType = product == null ? null : product.ProductType
            };
            response = new AMN_PurchaseResponse { isSuccess = true, Status = "SUCCESSFUL", Sku = sku, ReceiptId = receipt.ReceiptId };
            Print("Purchase(" + sku + "): paid, receipt " + receipt.ReceiptId);
        }
        else
        {
            response = new AMN_PurchaseResponse { isSuccess = false, Status = "FAILED" };
            Print("Purchase(" + sku + "): not paid, FAILED");
        }
        Frames.Next(() =>
        {
            if (this == null || gameObject == null)
            {
                return;
            }
            if (receipt != null)
            {
                listReceipts.Add(receipt);
            }
            if (OnPurchaseProductReceived != null)
            {
                OnPurchaseProductReceived(response);
            }
        });
    }

    public void GetProductUpdates()
    {
        Print("GetProductUpdates(): the receipts of this phone's purchases");
        Frames.Next(() =>
        {
            if (this != null && gameObject != null && OnGetPurchaseProductsUpdatesReceived != null)
            {
                OnGetPurchaseProductsUpdatesReceived(new AMN_GetPurchaseProductsUpdateResponse { isSuccess = true });
            }
        });
    }

    string NextRequestId()
    {
        requests++;
        return "request-" + requests;
    }

    static void Print(string line)
    {
        Console.WriteLine("[Amazon] " + line);
    }
}

public class AMN_GetProductDataResponse
{
    public bool isSuccess;
}

public class AMN_PurchaseResponse
{
    public bool isSuccess;
    public string Status;
    public string Sku;
    public string ReceiptId;
}

public class AMN_GetPurchaseProductsUpdateResponse
{
    public bool isSuccess;
}

public class AMN_GetUserDataResponse
{
    public string Status;
    public string RequestId;
    public string UserId;
    public string Marketplace;
}

/// <summary>A product as the Appstore describes it.</summary>
public class SA_AmazonProductData
{
    public string Sku;
    public string Price;
    public string Description;
    public string Title;
    public string ProductType;
    public string SmallIconUrl;
}

/// <summary>The receipt of a purchase.</summary>
public class SA_AmazonReceipt
{
    public string Sku;
    public string ReceiptId;
    public string PurchaseDate;
    public string CancelDate;
    public string ProductType;
}

/// <summary>Stan's Assets' on-screen status line; only its text is kept.</summary>
public static class SA_StatusBar
{
    public static string text { get; set; }
}
