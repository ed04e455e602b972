using System;

namespace WSA_PluginManager
{
    /// <summary>
    /// The bridge between the game and the Windows Store side of the app. The Windows side sets the hooks
    /// (initInapps, restoreIAPs, buyIAP, getIAPPrice) and answers through the callbacks that WSAStoreProvider
    /// sets (buyIAPSucess, initializeIAPSuccess, ...) and through lastFormattedPrice / lastFormattedCurrency.
    /// </summary>
    public static class WSAStoreConnector
    {
        public static Action<string> buyIAPSucess = null;
        public static Action<string> buyIAPFailed = null;
        public static Action initializeIAPSuccess = null;
        public static Action initializeIAPFailed = null;
        public static Action restoreIAPSuccess = null;
        public static Action restoreIAPFailed = null;

        public static string lastFormattedPrice = string.Empty;
        public static string lastFormattedCurrency = string.Empty;

        public static Action initInapps = null;
        public static Action restoreIAPs = null;
        public static Action<string> buyIAP = null;
        public static Action<string, bool> getIAPPrice = null;

        public static void InitInapps()
        {
            if (initInapps != null)
                initInapps();
        }

        public static void RestoreIAPs()
        {
            if (restoreIAPs != null)
                restoreIAPs();
        }

        public static void BuyIAP(string inapp)
        {
            if (buyIAP != null)
                buyIAP(inapp);
        }

        public static void GetIAPPrice(string inapp, bool priceSymbolInCurrencyCode)
        {
            if (getIAPPrice != null)
                getIAPPrice(inapp, priceSymbolInCurrencyCode);
        }
    }
}
