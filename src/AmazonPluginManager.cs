using UnityEngine;
using BRANODEX.Utils;

/// <summary>
/// The Amazon build: everything as on Android, but in-app purchases and store links go through the
/// Amazon Appstore (AmazonIAPProvider).
/// </summary>
public class AmazonPluginManager : AndroidPluginManager
{
    private AmazonIAPProvider amazonStore;

    protected override void InitUtilityProviders()
    {
        base.InitUtilityProviders();
        GameObject go = new GameObject("AmazonStore", typeof(AmazonIAPProvider));
        amazonStore = go.GetComponent<AmazonIAPProvider>();
        amazonStore.Initialize(transform);
        amazonStore.PurchaseSucesfullEvent += OnPurchaseSucesfull;
        amazonStore.PurchaseFailEvent += OnPurchaseFail;
        amazonStore.RestoreInappsSuccessfullEvent += OnRestoreInappsSuccesssfull;
        amazonStore.RestoreInappsFailEvent += OnRestoreInappsFail;
        amazonStore.FalseBackFromBackgroundEvent += BlockBackFromBackground;
        amazonStore.InitInappsSuccessfullEvent += OnInitInappsSuccessfull;
        amazonStore.InitInappsFailEvent += OnInitInappsFail;
        amazonStore.DisableAllTouchesEvent += OnDisableAllTouches;
        amazonStore.EnableAllTouchesEvent += OnEnableAllTouches;
        amazonStore.StoreIsOpenEvent += OnStoreIsOpen;
        amazonStore.StoreWasClosedEvent += OnStoreWasClosed;
        amazonStore.StoreFailToOpenEvent += OnStoreFailToOpen;
        if (PMLogger.DEBUG)
            PMLogger.Log("{PM} Amazon store on");
    }

    public override void InitInapps(string[] keys)
    {
        amazonStore.InitInapps(keys);
    }
    public override void BuyInapp(string key)
    {
        BuyInapp(key, false);
    }

    public override void BuyInapp(string key, bool isConsumable)
    {
        if (adShowed.IsBlocked || moreGamesShowed || freePoints.IsDisplayed)
            return;
        buyingInAppInProgress = PluginManager.GetLocalParameter(key) != string.Empty; // the Appstore is asked (and answers) only for the settings' in-apps
        amazonStore.BuyInapp(key, isConsumable);
    }

    // the Appstore wants no consume call: what is left of it is that the in-app is no longer held
    public override void ConsumeInapp(string key)
    {
        amazonStore.DisableInappUnlocking(key);
    }
    public override bool IsInappBought(string key)
    {
        return amazonStore.IsInappBought(key);
    }
    public override void RestoreInapps()
    {
        amazonStore.RestoreInapps();
    }
    public override void DisplayAppInStore(string appId)
    {
        amazonStore.DisplayAppInStore(appId);
    }
    public override void DisplayAppInStore(string appId, string banner)
    {
        amazonStore.DisplayAppInStore(appId, banner);
    }
    public override string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
    {
        return amazonStore.GetInappPrice(key, getFormattedPrice, out priceSymbol);
    }
    public override string GetInappPriceWithoutSpecialCharacters(string key)
    {
        return amazonStore.GetInappPriceWithoutSpecialCharacters(key);
    }
    public override string GetAppLink()
    {
        return "amzn://apps/android?p=" + appId;
    }
    public override void DisableInappUnlocking(string key)
    {
        amazonStore.DisableInappUnlocking(key);
    }

    public override void UnlockInapp(string key)
    {
        amazonStore.UnlockInapp(key);
        base.UnlockInapp(key);
    }
}
