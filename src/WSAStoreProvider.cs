/*
 * Bridges in-app purchases between WSAStoreConnector and game code. Initialize points the
 * connector's static callbacks at this instance, and most public calls run it first if it has not
 * run. Game code names purchases by keys: BuyInApp turns a key into a product id through
 * GetLocalParameter, and the purchase callbacks turn the id back through GetLocalParameterKey
 * before raising iapSucess or iapFailed. Ownership is stored as a PlayerPrefs int under a FastHash
 * of the key, which IsIAPBought, UnlockInapp and DisableInappUnlocking read or write.
 */
using System;

using UnityEngine;
using WSA_PluginManager;
using BRANODEX.Utils;

public class WSAStoreProvider   {

	public bool initalized = false;
    
    public Action<string> iapSucess;
    public Action<string> iapFailed;

    public Action initializeIAPSuccess;
    public Action initializeIAPFailed;
    public Action restoreIAPSuccess;
    public Action restoreIAPFailed;

    public void Initialize(){

        // Uses plain assignment rather than +=, so the connector reports only to the provider
        // initialised last.
        WSAStoreConnector.buyIAPSucess = new Action<string>(IAPSucess);
        WSAStoreConnector.buyIAPFailed = new Action<string>(IAPFail);

        WSAStoreConnector.initializeIAPSuccess = new Action(OnInitializeIAPSuccess);
        WSAStoreConnector.initializeIAPFailed = new Action(OnInitializeIAPFailed);

        WSAStoreConnector.restoreIAPSuccess = new Action(OnRestoreIAPSuccess);
        WSAStoreConnector.restoreIAPFailed = new Action(OnRestoreIAPFailed);

        initalized = true;
	}

    /// <summary>
    /// Raises the same restoreIAPSuccess action as OnRestoreIAPSuccess, the method the connector is
    /// wired to.
    /// </summary>
    public void RestoreIAPSucess(){

        if (restoreIAPSuccess != null)
            restoreIAPSuccess();
    }

    public void RestoreIAPFailed(){

        if (restoreIAPFailed != null)
            restoreIAPFailed();
    }

    public void InitializeInApp()
    {
        WSAStoreConnector.InitInapps();
    }

    public void OnInitializeIAPSuccess() {
        if (initializeIAPSuccess != null)
            initializeIAPSuccess();
    }

    public void OnInitializeIAPFailed() {
        if (initializeIAPFailed != null)
            initializeIAPFailed();
    }

    public void OnRestoreIAPSuccess() {
        if (restoreIAPSuccess != null)
            restoreIAPSuccess();
    }

    public void OnRestoreIAPFailed() {
        if (restoreIAPFailed != null)
            restoreIAPFailed();
    }

    public void RestoreIAPs(){
		if(!initalized) Initialize();
		WSAStoreConnector.RestoreIAPs();
	}
	
	public void IAPSucess(string inapp)
	{
        if (!initalized)
            Initialize();

		string key;

		// The connector reports a product id. The owned flag is written only when that id maps
		// back to a key, and it is stored under that key.
		if (TryGetInappKey(inapp, out key))
		{
			PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);

			if(iapSucess!=null)
				iapSucess(key);
		}
		else
		{
			if(PMLogger.DEBUG) PMLogger.Log("Key for IAP not found: "+ key);
		}
	}
	
	public void IAPFail(string inapp)
	{
        if (!initalized)
            Initialize();

		string key;
		
		if(TryGetInappKey(inapp, out key))
		{
			if(iapFailed!=null)
				iapFailed(key);
		}
		else
		{
			if(PMLogger.DEBUG) PMLogger.Log("Key for IAP not found: "+ key);
		}
	}
	
	public void UnlockInapp(string key)
	{
        // Unlocks without a store purchase. iapSucess fires only on the first unlock; later calls
        // just log.
        if (PluginManager.GetLocalParameter(key) != string.Empty){
		
			if(PMLogger.DEBUG) PMLogger.Log("StoreKitProvider Unlock inapp "+key);
			
            if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) == 0){
				
				PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
				
				if(iapSucess!=null)
					iapSucess(key);
				
			}
			else if(PMLogger.DEBUG)
				PMLogger.Log("StoreKitProvider inapp "+key+" is already unlocked");
			
		}
		else if(PMLogger.DEBUG)
			PMLogger.Log("StoreKitProvider can't Unlock inapp "+key);
		
	}
	
	public void DisableInappUnlocking(string key)
	{
        PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 0);
	}

	public bool IsIAPBought(string key)
	{
        // Any stored value above zero counts as bought, and a key that was never written reads as
        // 0.
        if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) > 0)
			return true;
		return false;
	}
	
	
	public void BuyInApp(string key)
	{
        if (!initalized)
            Initialize();
		string inapp;

		if (TryGetInapp(key, out inapp))
		{
			WSAStoreConnector.BuyIAP(inapp);
		}
		else
		{
			if(PMLogger.DEBUG) PMLogger.Log("Key for IAP not found: "+ key);
		}
	}
	
	private bool TryGetInapp(string key, out string inapp)
	{
		inapp = PluginManager.GetLocalParameter(key);
		
		if (inapp != null)
		{
			return true;
		}
		else
		{
		    if(PMLogger.DEBUG) PMLogger.Log("Plugin Manager dont have inapp "+ "with key="+key+ " in file with local parameters, please add this tag to local parameters file");
			return false;
		}
	}
	
	private bool TryGetInappKey(string inapp, out string key)
	{
		key = PluginManager.GetLocalParameterKey(inapp);
		
		if (key != null)
		{
			return true;
		}
		else
		{
		    if(PMLogger.DEBUG) PMLogger.Log("Plugin Manager dont have inapp =" +inapp+ " in file with local parameters, please add this tag to local parameters file");
			return false;
		}
	}
	
	
	public string GetInappPrice(string key, bool getFormattedPrice,bool priceSymbolInCurrencyCode, out string priceSymbol){

        if (!initalized)
            Initialize();

        string inapp;
		
		if(TryGetInapp(key, out inapp)){

            // Price and currency are read from the connector's last-value fields right after this
            // call returns. For example, 1.99 with a symbol of $ gives "1.99 $" when
            // getFormattedPrice is true.
            WSAStoreConnector.GetIAPPrice(inapp, priceSymbolInCurrencyCode);

            priceSymbol = WSAStoreConnector.lastFormattedCurrency;

                if (getFormattedPrice){
                    return WSAStoreConnector.lastFormattedPrice + " " + priceSymbol;
                }

                return WSAStoreConnector.lastFormattedPrice;
        }
        else {
            if (PMLogger.DEBUG)
                PMLogger.Log("Key for IAP not found: " + key);
       }

        // Unknown keys yield "0" and an empty symbol.
        priceSymbol = string.Empty;

        return "0";
	}

}
