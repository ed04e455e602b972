using System.Collections.Generic;
using UnityEngine;
using BRANODEX.Utils;

/// <summary>
/// In-app purchases on Google Play (Prime31 GoogleIAB). Keys are the game's names of the in-apps; the
/// local parameters map each key to its store id. A bought in-app is kept in PlayerPrefs under
/// FastHash.GenerateFastUniqueHash(key).
/// </summary>
public class AndroidStoreKitProvider : MonoBehaviour
{
	public event AdActionString PurchaseSucesfullEvent;
	public event AdActionString PurchaseFailEvent;
	public event AdAction RestoreInappsSuccessfullEvent;
	public event AdAction RestoreInappsFailEvent;
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction InitInappsSuccessfullEvent;
	public event AdAction InitInappsFailEvent;
	public event AdAction DisableAllTouchesEvent;
	public event AdAction EnableAllTouchesEvent;
	public event AdActionString StoreIsOpenEvent;
	public event AdActionString StoreWasClosedEvent;
	public event AdActionString StoreFailToOpenEvent;

	void OnPurchaseSucesfull(string key)
	{
		if (PurchaseSucesfullEvent != null) PurchaseSucesfullEvent(key);
	}
	void OnPurchaseFail(string key)
	{
		if (PurchaseFailEvent != null) PurchaseFailEvent(key);
	}
	void OnRestoreInappsSuccessfull()
	{
		if (RestoreInappsSuccessfullEvent != null) RestoreInappsSuccessfullEvent();
	}
	void OnRestoreInappsFail()
	{
		if (RestoreInappsFailEvent != null) RestoreInappsFailEvent();
	}
	void OnFalseBackFromBackground()
	{
		if (FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
	}
	void OnInitInappsSuccessfull()
	{
		if (InitInappsSuccessfullEvent != null) InitInappsSuccessfullEvent();
	}
	void OnInitInappsFail()
	{
		if (InitInappsFailEvent != null) InitInappsFailEvent();
	}
	void OnDisableAllTouches()
	{
		if (DisableAllTouchesEvent != null) DisableAllTouchesEvent();
	}
	void OnEnableAllTouches()
	{
		if (EnableAllTouchesEvent != null) EnableAllTouchesEvent();
	}
	void OnStoreIsOpen(string appId)
	{
		if (StoreIsOpenEvent != null) StoreIsOpenEvent(appId);
	}
	void OnStoreWasClosed(string appId)
	{
		if (StoreWasClosedEvent != null) StoreWasClosedEvent(appId);
	}
	void OnStoreFailToOpen(string appId)
	{
		if (StoreFailToOpenEvent != null) StoreFailToOpenEvent(appId);
	}

	private Dictionary<string, GoogleSkuInfo> skuInfos = new Dictionary<string, GoogleSkuInfo>();
	private List<string> knownKeys = new List<string>();
	private HashSet<string> consumables = new HashSet<string>();
	private bool restoring;
	private bool initializing;
	private string openedStoreApp;
	private string buyingKey = string.Empty;

	public void Initialize(Transform parent, string[] ids)
	{
		if (parent != null)
			transform.parent = parent;
		GoogleIABManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent += OnGooglePurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += OnGooglePurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += OnConsumeSucceeded;
		GoogleIAB.init(ids != null && ids.Length > 0 ? ids[0] : string.Empty);
	}

	void OnDestroy()
	{
		GoogleIABManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent -= OnGooglePurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= OnGooglePurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent -= OnConsumeSucceeded;
	}

	string Sku(string key)
	{
		string sku = PluginManager.GetLocalParameter(key);
		return sku == string.Empty ? key : sku;
	}

	string Key(string sku)
	{
		string key = PluginManager.GetLocalParameterKey(sku);
		return key == string.Empty ? sku : key;
	}

	string[] KnownSkus()
	{
		string[] skus = new string[knownKeys.Count];
		for (int i = 0; i != knownKeys.Count; i++)
			skus[i] = Sku(knownKeys[i]);
		return skus;
	}

	public void InitInapps(string[] keys)
	{
		for (int i = 0; i != keys.Length; i++)
		{
			if (!knownKeys.Contains(keys[i]))
				knownKeys.Add(keys[i]);
		}
		initializing = true;
		GoogleIAB.queryInventory(KnownSkus());
	}

	public void RestoreInapps()
	{
		restoring = true;
		GoogleIAB.queryInventory(KnownSkus());
	}

	void OnQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		for (int i = 0; i != skus.Count; i++)
			skuInfos[skus[i].productId] = skus[i];
		for (int i = 0; i != purchases.Count; i++)
		{
			if (!consumables.Contains(purchases[i].productId))
				PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(Key(purchases[i].productId)), 1);
		}
		if (initializing)
		{
			initializing = false;
			OnInitInappsSuccessfull();
		}
		if (restoring)
		{
			restoring = false;
			OnRestoreInappsSuccessfull();
		}
	}

	void OnQueryInventoryFailed(string error)
	{
		if (PMLogger.DEBUG)
			PMLogger.Log("{PM} AndroidStoreKitProvider queryInventory failed: " + error, this);
		if (initializing)
		{
			initializing = false;
			OnInitInappsFail();
		}
		if (restoring)
		{
			restoring = false;
			OnRestoreInappsFail();
		}
	}

	public void BuyInapp(string key)
	{
		BuyInapp(key, false);
	}

	public void BuyInapp(string key, bool isConsumable)
	{
		if (isConsumable)
			consumables.Add(Sku(key));
		OnFalseBackFromBackground();
		OnDisableAllTouches();
		buyingKey = key;
		GoogleIAB.purchaseProduct(Sku(key));
	}

	void OnGooglePurchaseSucceeded(GooglePurchase purchase)
	{
		string key = Key(purchase.productId);
		OnEnableAllTouches();
		if (consumables.Contains(purchase.productId))
		{
			GoogleIAB.consumeProduct(purchase.productId);
		}
		else
		{
			PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
		}
		OnPurchaseSucesfull(key);
	}

	void OnGooglePurchaseFailed(string error, int response)
	{
		if (PMLogger.DEBUG)
			PMLogger.Log("{PM} AndroidStoreKitProvider purchase failed: " + error, this);
		OnEnableAllTouches();
		OnPurchaseFail(buyingKey);
	}

	public void ConsumeIAP(string key)
	{
		consumables.Add(Sku(key));
		GoogleIAB.consumeProduct(Sku(key));
	}

	void OnConsumeSucceeded(GooglePurchase purchase)
	{
		PlayerPrefs.DeleteKey(FastHash.GenerateFastUniqueHash(Key(purchase.productId)));
	}

	public bool IsInappBought(string key)
	{
		return PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) == 1;
	}

	/// <summary>Gives a known in-app without a purchase (tests, reviews); the game hears of it as of a purchase.</summary>
	public void UnlockInapp(string key)
	{
		if (PluginManager.GetLocalParameter(key) == string.Empty)
		{
			if (PMLogger.DEBUG)
				PMLogger.Log("{PM} AndroidStoreKitProvider can't unlock unknown inapp " + key, this);
			return;
		}
		if (!IsInappBought(key))
		{
			PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
			OnPurchaseSucesfull(key);
		}
	}

	public void DisableInappUnlocking(string key)
	{
		PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 0);
	}

	public string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
	{
		GoogleSkuInfo info;
		priceSymbol = string.Empty;
		if (!skuInfos.TryGetValue(Sku(key), out info))
			return string.Empty;
		priceSymbol = info.priceCurrencyCode;
		if (getFormattedPrice)
			return info.price;
		return (info.priceAmountMicros / 1000000.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>The price's digits and its currency code, e.g. "4,99 EUR"; "0" for a product the store didn't list.</summary>
	public string GetInappPriceWithoutSpecialCharacters(string key)
	{
		string currency;
		string price = GetInappPrice(key, true, out currency);
		if (price == string.Empty)
			return "0";
		string result = string.Empty;
		for (int i = 0; i != price.Length; i++)
		{
			if (char.IsDigit(price[i]) || price[i] == '.' || price[i] == ',')
				result += price[i];
		}
		return result + " " + currency;
	}

	public void DisplayAppInStore(string appId)
	{
		if (!string.IsNullOrEmpty(appId))
			OnFalseBackFromBackground();
		DisplayAppInStore(appId, string.Empty);
	}

	/// <summary>The plugin manager itself blocks the coming back from the store in this form.</summary>
	public void DisplayAppInStore(string appId, string banner)
	{
		if (string.IsNullOrEmpty(appId))
		{
			OnStoreFailToOpen(appId);
			return;
		}
		openedStoreApp = appId;
		Application.OpenURL("market://details?id=" + appId);
		OnStoreIsOpen(appId);
	}

	void OnApplicationPause(bool pause)
	{
		if (!pause && openedStoreApp != null)
		{
			string appId = openedStoreApp;
			openedStoreApp = null;
			OnStoreWasClosed(appId);
		}
	}
}
