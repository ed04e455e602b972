/*
 * Connects game code to the Amazon billing manager singleton and reports results through C#
 * events. Initialize subscribes to the manager's product-data, purchase, purchase-update and
 * user-data callbacks. Once PluginManager reports ready, it also builds a PreIAPPopup whose buy
 * event starts a purchase. InitInapps turns game keys into store SKUs through the local parameters
 * and passes them to the manager. OnItemDataReceived then builds the key-to-product map used for
 * prices and asks for purchase updates, which unlock entitled items again. Bought state is kept as
 * a PlayerPrefs int flag under the hashed game key, which IsInappBought reads, so Initialize must
 * subscribe the handlers before InitInapps runs.
 */
using Prime31;
using BRANODEX.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public class AmazonIAPProvider : MonoBehaviour
{
    /// <summary>
    /// Cleared whenever a purchase resolves; OnApplicationPause reads it, together with
    /// restoreInProgress, to decide whether going to the background counts as leaving during a
    /// store flow.
    /// </summary>
    private bool purchaseInProgress = false;
    private bool restoreInProgress = false;
    private PreIAPPopup prePopup;
    /// <summary>
    /// Keyed by game key, not by SKU. It stays null until the first successful product-data
    /// response, and GetInappPrice treats that as an unknown price.
    /// </summary>
    private Dictionary<string, SA_AmazonProductData> products;
    /// <summary>
    /// Holds only the latest successful purchase response and is overwritten on each one.
    /// </summary>
    private AMN_PurchaseResponse receipt;
    /// <summary>
    /// Snapshots of the manager's lists, taken when product data arrives successfully.
    /// </summary>
    private List<string> _unavailableSkus;
    private Dictionary<string, SA_AmazonProductData> _availableItems;
    /// <summary>
    /// Receipts copied from the manager on each successful purchase-update response.
    /// </summary>
    private List<SA_AmazonReceipt> listReceipts;
    private List<string> revokedSkus;

    /// <summary>
    /// Every event below is raised through a null-checked helper, so raising one with no subscriber
    /// does nothing.
    /// </summary>
    public event AdActionString PurchaseSucesfullEvent;
    public event AdActionString PurchaseFailEvent;
    public event AdAction RestoreInappsSuccessfullEvent;
    public event AdAction RestoreInappsFailEvent;
    public event AdAction FalseBackFromBackgroundEvent;
    
    /// <summary>
    /// StoreIsOpen, StoreFailToOpen and StoreWasClosed are public relays that forward an app id to
    /// the matching store event; no method of this class calls them.
    /// </summary>
    public void StoreIsOpen(string appid)
    {
        if (StoreIsOpenEvent != null) StoreIsOpenEvent(appid);
    }
    public void StoreFailToOpen(string appid)
    {
        if (StoreFailToOpenEvent != null) StoreFailToOpenEvent(appid);
    }
    public void StoreWasClosed(string appid)
    {
        if (StoreWasClosedEvent != null) StoreWasClosedEvent(appid);
    }
    
    public event AdActionString StoreFailToOpenEvent;
    public event AdActionString StoreIsOpenEvent;
    public event AdActionString StoreWasClosedEvent;
    

    /// <summary>
    /// Raised when the app is paused during a purchase or restore, and at the start of
    /// DisplayAppInStore(string).
    /// </summary>
    void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
    }

    public event AdAction InitInappsSuccessfullEvent;
    public event AdAction InitInappsFailEvent;
    public event AdAction DisableAllTouchesEvent;
    public event AdAction EnableAllTouchesEvent;

    void OnDisableAllTouches()
    {
        if (DisableAllTouchesEvent != null) DisableAllTouchesEvent();
    }
    void OnEnableAllTouches()
    {
        if (EnableAllTouchesEvent != null) EnableAllTouchesEvent();
    }
    
    protected void OnPurchaseSucesfull(string key)
    {
        if (PurchaseSucesfullEvent != null) PurchaseSucesfullEvent(key);
    }
    protected void OnPurchaseFail(string key)
    {
        if (PurchaseFailEvent != null) PurchaseFailEvent(key);
    }

    protected void OnRestoreInappsSuccesssfull()
    {
        if (RestoreInappsSuccessfullEvent != null) RestoreInappsSuccessfullEvent();
    }
    protected void OnRestoreInappsFail()
    {
        if (RestoreInappsFailEvent != null) RestoreInappsFailEvent();
    }

    /// <summary>
    /// Used for receipts replayed by purchase updates. It maps the SKU back to a game key and sets
    /// the bought flag before raising success, so a handler that calls IsInappBought already sees
    /// true. A SKU with no mapping still raises success, but with an empty string, so listeners
    /// must accept "".
    /// </summary>
    private void PurchaseSuccessfull(SA_AmazonReceipt transaction)
    {
        Debug.Log("ABBA PurchaseSuccessfull");

        purchaseInProgress = false;

        string key;

        if (TryGetInappKey(transaction.Sku, out key))
        {
            PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);

            OnPurchaseSucesfull(key);
        }
        else
        {
            OnPurchaseSucesfull(string.Empty);
        }
    }

    /// <summary>
    /// Wired to the popup's cancel event and passes on the inapp string exactly as the popup
    /// supplies it.
    /// </summary>
    private void PurchaseFail(string inapp)
    {
        Debug.Log("ABBA PurchaseFail");

        purchaseInProgress = false;

        OnPurchaseFail(inapp);
    }

    /// <summary>
    /// Both restore helpers clear restoreInProgress before raising, so a handler that starts a new
    /// restore finds the flag already cleared.
    /// </summary>
    private void RestoreFail(string info)
    {
        restoreInProgress = false;

        OnRestoreInappsFail();
    }

    private void RestoreSuccessfull()
    {
        restoreInProgress = false;

        OnRestoreInappsSuccesssfull();
    }

    private void OnInitInappsSuccessfull()
    {
        Debug.Log("AmazonIAPProvider OnInitInappsSuccessfull");

        if (InitInappsSuccessfullEvent != null) InitInappsSuccessfullEvent();
    }

    private void OnInitInappsFail()
    {
        if (InitInappsFailEvent != null) InitInappsFailEvent();
    }

    /* AMAZON INIT SUCCESSFULL AND GETTING DETAILS IN InitInapps() */
    private void OnItemDataReceived(AMN_GetProductDataResponse result)
    {
        if (result.isSuccess)
        {
            _unavailableSkus = AMN_Singleton<SA_AmazonBillingManager>.instance.unavailableSkus;
            _availableItems = AMN_Singleton<SA_AmazonBillingManager>.instance.availableItems;

            if (PMLogger.DEBUG)
            {
                Debug.Log("Printing Unavaliuable items, total items: " + _unavailableSkus.Count);
                foreach (string item in _unavailableSkus)
                {
                    Debug.Log(item);
                }
                Debug.Log("Printing Avaliuable items, total items: " + _availableItems.Count);
                foreach (KeyValuePair<string, SA_AmazonProductData> item in _availableItems)
                {
                    Debug.Log("**************");
                    Debug.Log(item.Value.Sku);
                    Debug.Log(item.Value.Price);
                    Debug.Log(item.Value.Description);
                    Debug.Log(item.Value.Title);
                    Debug.Log(item.Value.ProductType);
                    Debug.Log(item.Value.SmallIconUrl);
                }
                Debug.Log("RecivedProductList");
            }

            // The map is replaced, not merged, so a second response drops any product the earlier
            // one listed.
            products = new Dictionary<string, SA_AmazonProductData>();

            string key;

            foreach (SA_AmazonProductData product in _availableItems.Values)
            {
                if (TryGetInappKey(product.Sku, out key))
                {
                    if (PMLogger.DEBUG)
                    {
                        Debug.Log("RecivedProductList productIdentifier=" + product.Sku);
                        Debug.Log("RecivedProductList title=" + product.ToString());
                    }

                    // Dictionary.Add throws ArgumentException if two available SKUs map to the
                    // same game key.
                    products.Add(key, product);
                }
            }

            // Purchase updates are requested before InitInappsSuccessfullEvent is raised, so
            // listeners learn about init success before any restored unlocks arrive.
            AMN_Singleton<SA_AmazonBillingManager>.instance.GetProductUpdates();
            OnInitInappsSuccessfull();

            SA_StatusBar.text = "Initialization  success!";
        }
        else
        {
            SA_StatusBar.text = "Initialization failed!";
            OnInitInappsFail();
        }
    }

    /* AMAZON SUCCESSFULL BUYING */
    private void OnPurchaseReceived(AMN_PurchaseResponse result)
    {
        if (result.isSuccess)
        {
            receipt = result;
            SA_StatusBar.text = "Purchase success with " + receipt.Sku;
            if (PMLogger.DEBUG)
            {
                Debug.Log("ABBA PurchaseSuccessfull");
            }
            purchaseInProgress = false;

            string key;

            if (TryGetInappKey(receipt.Sku, out key))
            {
                PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
                OnPurchaseSucesfull(key);
            }
            else
            {
                OnPurchaseSucesfull(string.Empty);
            }
        }
        else
        {
            string status = result.Status;
            SA_StatusBar.text = "Purchase failed with reason " + status;
            if (PMLogger.DEBUG)
            {
                Debug.Log("ABBA PurchaseFail");
            }
            purchaseInProgress = false;

            string key;

            // The failure event carries the game key only when ReceiptId is non-null and the SKU
            // maps back to a key; if ReceiptId is null, TryGetInappKey is not called and an empty
            // string is reported.
            if (result.ReceiptId != null && TryGetInappKey(result.Sku, out key))
            {
                OnPurchaseFail(key);
            }
            else
            {
                OnPurchaseFail(string.Empty);
            }
        }
    }

    /* AMAZON RESTORE INAPPS */
    private void OnPurchaseUpdatesReceived(AMN_GetPurchaseProductsUpdateResponse result)
    {
        if (result.isSuccess)
        {
            listReceipts = AMN_Singleton<SA_AmazonBillingManager>.instance.listReceipts;
            if (PMLogger.DEBUG)
            {
                Debug.Log("Printing Receipts list, total items: " + listReceipts.Count);
                foreach (SA_AmazonReceipt item in listReceipts)
                {
                    Debug.Log(item.Sku);
                    Debug.Log(item.ReceiptId);
                    Debug.Log(item.PurchaseDate);
                    Debug.Log(item.CancelDate);
                    Debug.Log(item.ProductType);
                }
            }
            SA_StatusBar.text = "OnPurchaseUpdatesRequestSuccessful!";

            if (PMLogger.DEBUG)
                PMLogger.Log("AMAZON PurchaseUpdateRequestSuccessfull");

            foreach (SA_AmazonReceipt item in listReceipts)
            {
                if (item.ProductType == "ENTITLED")
                {
                    PurchaseSuccessfull(item);
                    if (PMLogger.DEBUG)
                        PMLogger.Log("Repurchasing: " + item.Sku);
                }
            }
        }
        else
        {
            if (PMLogger.DEBUG)
                PMLogger.Log("AMAZON PurchaseUpdateRequestFailed");

            SA_StatusBar.text = "OnPurchaseUpdatesRequestFailed!";
        }
    }

    /// <summary>
    /// Shows the status on the status bar and logs the user data in debug; nothing is stored.
    /// </summary>
    private void OnGetUserId(AMN_GetUserDataResponse result)
    {
        string requestId = result.RequestId;
        string userId = result.UserId;
        string marketplace = result.Marketplace;
        string status = result.Status;
        SA_StatusBar.text = "GetUserData status " + result.Status;

        if (PMLogger.DEBUG)
        {
            Debug.Log("Received user data: " + requestId + " " + userId + " " + marketplace + " " + status);
        }
    }



    /// <summary>
    /// Each call adds another set of manager handlers with +=, so calling it twice makes every
    /// response run twice. prePopup stays null until PluginManagerIsReadyEvent fires.
    /// </summary>
    public void Initialize(Transform parent)
    {
        if (parent != null)
        {
            transform.parent = parent;
        }

        purchaseInProgress = false;

        if (PMLogger.DEBUG)
            PMLogger.Log("<<< AmazonIAPProvider Initialize");

        AMN_Singleton<SA_AmazonBillingManager>.instance.OnGetProductDataReceived += OnItemDataReceived;
        AMN_Singleton<SA_AmazonBillingManager>.instance.OnPurchaseProductReceived += OnPurchaseReceived;
        AMN_Singleton<SA_AmazonBillingManager>.instance.OnGetPurchaseProductsUpdatesReceived += OnPurchaseUpdatesReceived;
        AMN_Singleton<SA_AmazonBillingManager>.instance.OnGetUserDataReceived += OnGetUserId;

        PluginManager.PluginManagerIsReadyEvent += delegate()
        {
            Debug.Log("AmazonIAPProvider PluginManagerIsReadyEvent");

            // The GameObject constructor adds the PreIAPPopup component, and GetComponent then
            // fetches that instance.
            GameObject gmpre = new GameObject("PreIAPPopup", new[] { typeof(PreIAPPopup) });
            prePopup = (PreIAPPopup)gmpre.GetComponent(typeof(PreIAPPopup));

            prePopup.Initialize(this.transform);

            prePopup.DisableAllTouchesEvent += OnDisableAllTouches;
            prePopup.EnableAllTouchesEvent += OnEnableAllTouches;
            prePopup.CancelBuyInappEvent += PurchaseFail;
            // The popup's buy event sends its string straight to the manager's Purchase, without
            // going through TryGetInapp.
            prePopup.BuyInappEvent += delegate(string inapp)
            {
                Debug.Log("ABBA PREPOPUP BUYINAPPEVENT");
                AMN_Singleton<SA_AmazonBillingManager>.instance.Purchase(inapp);
            };
        };

    }

    /*Declaration: void InitSuccessfull(bool ready)
    Parameters:
        ready - is shop ready make purchases*/
    public void InitSuccessfull(bool ready)
    {
        if (PMLogger.DEBUG)
        {
            PMLogger.Log("AMAZON Init inapps successfull");
        }
    }

    /*Declaration: void PurchaseUpdateRequestSuccessfull(System.Collections.Generic.List<string> stringList, System.Collections.Generic.List<SA_AmazonReceipt> receiptList)
    Parameters:
        stringList - revoked product skus, products no longer available for purchase
        receiptList - list of all purchases made*/
    public void PurchaseUpdateRequestSuccessfull(List<string> stringList, List<SA_AmazonReceipt> receiptList)
    {

        if (PMLogger.DEBUG)
        {
            PMLogger.Log("AMAZON PurchaseUpdateRequestSuccessfull");
        }

        foreach (SA_AmazonReceipt item in receiptList)
        {
            PurchaseSuccessfull(item);
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("Repurchasing: " + item.Sku);
            }
        }
    }

    //Can be used for purchase restore
    /*Declaration: void PurchaseUpdateRequestFailed()*/
    public void PurchaseUpdateRequestFailed()
    {
        if (PMLogger.DEBUG)
        {
            PMLogger.Log("AMAZON PurchaseUpdateRequestFailed");
        }
    }

    /*Declaration: void InitInapps(string[] keys)
    Parameters:
        keys - inapps petential inapps list
    */
    public void InitInapps(string[] keys)
    {
        List<string> inapps = new List<string>();

        if (PMLogger.DEBUG)
        {
            Debug.Log("A AMAZON InitInapps: \n");
            for (int i = 0; i < keys.Length; i++)
            {
                Debug.Log("A Inapp: " + keys[i]);
            }
        }

        for (int i = 0; i != keys.Length; i++)
        {
            string inapp;

            if (!TryGetInapp(keys[i], out inapp))
            {
                return;
            }

            inapps.Add(inapp);
        }

        if (PMLogger.DEBUG)
        {
            Debug.Log("B AMAZON InitInapps: \n");
            for (int i = 0; i < inapps.Count; i++)
            {
                Debug.Log("B Inapp: " + inapps[i]);
            }
        }

        if (PMLogger.DEBUG)
            Debug.Log("AmazonIAPProvider InitInapps before Initialize");

        // Call Initialize() on the manager to initialise Amazon services.
        AMN_Singleton<SA_AmazonBillingManager>.instance.Initialize(inapps);
    }

    /*Declaration: void BuyInapp(string key)
    Parameters:
            key - inapp id
    */
    public void BuyInapp(string key)
    {
        Debug.Log("AMAZON BuyInapp: " + key);

        string inapp;

        if (TryGetInapp(key, out inapp))
        {
            Debug.Log("AMAZON BuyInapp key retreived successfully!");

            AMN_Singleton<SA_AmazonBillingManager>.instance.Purchase(inapp);
        }
    }
    /// <summary>
    /// Takes the same path as BuyInapp(string): it looks up the SKU and asks the manager to
    /// purchase it.
    /// </summary>
    public void BuyInapp(string key, bool isConsumable)
    {
        Debug.Log("AMAZON BuyInapp: " + key);

        string inapp;

        if (TryGetInapp(key, out inapp))
        {
            Debug.Log("AMAZON BuyInapp key retreived successfully!");

            AMN_Singleton<SA_AmazonBillingManager>.instance.Purchase(inapp);
        }
    }

    /*Declaration: bool IsInappBought(string key)
    Parameters:
        key - inapp id
    */
    public bool IsInappBought(string key)
    {
        if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) > 0)
        {
            return true;
        }

        return false;
    }

    /*Declaration: void RestoreInapps()*/
    public void RestoreInapps()
    {
        if (PMLogger.DEBUG)
        {
            PMLogger.Log("RestoreInapp NOT NEEDED ON KINDLE");
        }
    }


    /// <summary>
    /// Maps a game key to a store SKU through the local parameters; an empty result means the key
    /// has no mapping.
    /// </summary>
    private bool TryGetInapp(string key, out string inapp)
    {
        inapp = PluginManager.GetLocalParameter(key);

        if (inapp == string.Empty)
        {
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("Plugin Manager dont have inapp with key=" + key + " in file with local parameters, please add this tag to local parameters file");
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Reverse of TryGetInapp: maps a store SKU back to its game key, with an empty result meaning
    /// no mapping.
    /// </summary>
    private bool TryGetInappKey(string inapp, out string key)
    {
        key = PluginManager.GetLocalParameterKey(inapp);

        if (key == string.Empty)
        {
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("Plugin Manager dont have inapp =" + inapp + " in file with local parameters, please add this tag to local parameters file");
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns "0" with an empty symbol when products has not loaded yet or the key is unknown.
    /// Otherwise it returns the store's Price string unchanged whatever getFormattedPrice is, and
    /// priceSymbol is always empty.
    /// </summary>
    public string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
    {
        if (products == null || !products.ContainsKey(key))
        {
            priceSymbol = string.Empty;
            return "0";
        }

        priceSymbol = string.Empty;

        if (getFormattedPrice)
        {
            return products[key].Price;
        }

        return products[key].Price;
    }
    /// <summary>
    /// Returns "0" before products load. Otherwise it strips the store price down to digits and
    /// separators and appends a currency code, picked by checking symbols in the original string in
    /// order, where the first match wins.
    /// </summary>
    public string GetInappPriceWithoutSpecialCharacters(string key)
    {
       if (products == null || !products.ContainsKey(key))
        {
            return "0";
        }

        string currencyString = string.Empty;
        string price = string.Empty;
        string priceString = products[key].Price;
        // Commas and periods are kept as they are, so "1,99" stays "1,99"; separators are not
        // normalized.
        var charsToRemove = new Regex("[^0-9,.]");
        price = charsToRemove.Replace(priceString, string.Empty);
        if (priceString.Contains("$"))
        {
            // For a price containing "$", the code comes from comparing the current culture's
            // ThreeLetterWindowsLanguageName with fixed strings, and falls back to "USD".
            if (CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName == "Canada")
            {
                currencyString = "CDN";
            }
            else if (CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName == "Australia")
            {
                currencyString = "AUD";
            }
            else if (CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName == "Brazil")
            {
                currencyString = "BRL";
            }
            else 
            {
                currencyString = "USD";
            }
        }
        else if (priceString.Contains(string.Empty + HexToChar("20AC")))
        {
            currencyString = "EUR";
        }
        else if (priceString.Contains(string.Empty + HexToChar("00A3")))
        {
            currencyString = "GBP";
        }
        else if (priceString.Contains(string.Empty + HexToChar("00A5")))
        {
            if (CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName == "Japan")
            {
                currencyString = "JPY";
            }
            else
            {
                currencyString = "CNY";
            }
        }
        else if (priceString.Contains(string.Empty + HexToChar("0052") + HexToChar("0024")))
        {
            currencyString = "BRL";
        }
        else if (priceString.Contains(string.Empty + HexToChar("007A") + HexToChar("0142")))
        {
            currencyString = "PLN";
        }
        // For example, "$1.99" with no culture branch matching gives "1.99 USD". If no symbol
        // matches, the code is empty and the result ends in a space, as in "1.99 ".
        string priceWithoutSpecialCharacters = price + " " + currencyString;
        return priceWithoutSpecialCharacters;
    }
    /// <summary>
    /// Parses the text as a hexadecimal ushort and casts it to a single UTF-16 char. Invalid hex
    /// throws FormatException, and values above FFFF throw OverflowException.
    /// </summary>
    public static char HexToChar(string hex)
    {
        return (char)ushort.Parse(hex, System.Globalization.NumberStyles.HexNumber);
    }

    /*Declaration: void DisableInappUnlocking(string key)
     Parameters:
        key - inapp id
     */
    public void DisableInappUnlocking(string key)
    {
        PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 0);
    }

    /*Declaration: void UnlockInapp(string key)
     Parameters:
        key - inapp id
     */
    public void UnlockInapp(string key)
    {
        if (PluginManager.GetLocalParameter(key) != string.Empty)
        {
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("StoreKitProvider Unlock inapp " + key);
            }
            if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) == 0)
            {
                PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
                OnPurchaseSucesfull(key);
            }
            else
            {
                if (PMLogger.DEBUG)
                {
                    PMLogger.Log("StoreKitProvider inapp " + key + " is already unlocked");
                }
            }
        }
        else
        {
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("StoreKitProvider can't Unlock inapp " + key);
            }
        }
    }

    /*Declaration: void DisplayAppInStore(string appId)
    Parameters:
            appId - target application id
    */
    public void DisplayAppInStore(string appId)
    {
        Debug.Log("[PM] DisplayAppInStore NOT IMPLEMENTED ON ANDROID");
        OnFalseBackFromBackground();

        if (PlistAndAppVerReader.CanShowAppstoreInWindow())
        {
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("DisplayAppInStore Show Appstore in window with appId=" + appId);
            }
        }
        else
        {
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("DisplayAppInStore Show Appstore in Appstore ;)");
            }
            Application.OpenURL("amzn://apps/android?p=" + appId);
        }
    }
    
    /*Declaration: void DisplayAppInStore(string appId, string banner)
    Parameters:
            appId - target application id
            banner - banner name
    */
    public void DisplayAppInStore(string appId, string banner)
    {
        Debug.LogWarning("METHOD DisplayAppInStore in AndroidStoreKitProvider NOT IMPLEMENTED");
    }
    
    /// <summary>
    /// Unity calls this with true when the app goes to the background. The event is raised only
    /// then, and only while a purchase or restore flag is set; resuming, with false, is ignored.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (purchaseInProgress || restoreInProgress)
            {
                OnFalseBackFromBackground();
            }
        }
    }
}
