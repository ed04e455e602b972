using UnityEngine;
using TapjoyUnity;
using BRANODEX.Utils;

/// <summary>
/// Tapjoy's offer wall: its placement is shown when its content is ready, and closing it tells the points
/// earned in it; the player's points are Tapjoy's currency balance.
/// </summary>
public partial class TapjoyProvider : IOfferWallProvider
{
    public event AdActionInt EndOfOfferWallEvent;
    public event AdAction FailWhileOfferWallEvent;
    public event AdAction<int, string> GetOfferWallPointsEvent;
    public event AdAction FailToGetOfferWallPointsEvent;

    private TJPlacement offerWallPlacement;
    private int offerWallEarned;
    private bool offerWallListening;
    private bool askingOfferWallPoints;

    void ListenToOfferWall()
    {
        if (offerWallListening)
            return;
        offerWallListening = true;
        TJPlacement.OnContentReady += OnOfferWallReady;
        TJPlacement.OnRequestFailure += OnOfferWallFailed;
        TJPlacement.OnContentDismiss += OnOfferWallClosed;
        Tapjoy.OnEarnedCurrency += OnOfferWallEarned;
        Tapjoy.OnGetCurrencyBalanceResponse += OnOfferWallBalance;
        Tapjoy.OnGetCurrencyBalanceResponseFailure += OnOfferWallBalanceFailed;
    }

    public void ShowOfferWall()
    {
        ListenToOfferWall();
        if (!Tapjoy.IsConnected)
        {
            if (FailWhileOfferWallEvent != null) FailWhileOfferWallEvent();
            return;
        }
        offerWallEarned = 0;
        offerWallPlacement = TJPlacement.CreatePlacement("offerwall_unit");
        OnFalseBackFromBackground();
        offerWallPlacement.RequestContent();
    }

    void OnOfferWallReady(TJPlacement placement)
    {
        if (placement == offerWallPlacement)
            placement.ShowContent();
    }

    void OnOfferWallFailed(TJPlacement placement, string error)
    {
        if (placement != offerWallPlacement)
            return;
        offerWallPlacement = null;
        if (PMLogger.DEBUG) PMLogger.Log("C#: offer wall failed: " + error);
        if (FailWhileOfferWallEvent != null) FailWhileOfferWallEvent();
    }

    void OnOfferWallClosed(TJPlacement placement)
    {
        if (placement != offerWallPlacement)
            return;
        offerWallPlacement = null;
        if (EndOfOfferWallEvent != null) EndOfOfferWallEvent(offerWallEarned);
    }

    void OnOfferWallEarned(string currencyName, int points)
    {
        offerWallEarned += points;
    }

    public void GetOfferWallPoints()
    {
        ListenToOfferWall();
        askingOfferWallPoints = true;
        Tapjoy.GetCurrencyBalance();
    }

    void OnOfferWallBalance(string currencyName, int points)
    {
        if (!askingOfferWallPoints)
            return;
        askingOfferWallPoints = false;
        if (GetOfferWallPointsEvent != null) GetOfferWallPointsEvent(points, "TJ");
    }

    void OnOfferWallBalanceFailed(string error)
    {
        if (!askingOfferWallPoints)
            return;
        askingOfferWallPoints = false;
        if (FailToGetOfferWallPointsEvent != null) FailToGetOfferWallPointsEvent();
    }
}
