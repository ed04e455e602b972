using System.Collections.Generic;
using UnityEngine;
using BRANODEX.Utils;

/// <summary>
/// The plugin manager in the Unity editor: the local parameters of the Android build, the remote config,
/// and the maker's own ads; no native plugins.
/// </summary>
public class EditorPluginManager : PlatformPluginManager
{
    public override void Initialize()
    {
        if (PMLogger.DEBUG) PMLogger.Log("initialize editor");

        InitParams();

        base.Initialize();
    }

    #region InitParams

    void InitParams()
    {
        TextAsset parameters = (TextAsset)Resources.Load("PluginManager/AndroidParams/androidLocalParameters");
        localParameters = PlistSimpleReader.LoadPlist(parameters.text);
        TryParseBool(localParameters, "debug", out PMLogger.DEBUG);
        TryParseBool(localParameters, "isLandscape", out isLandscape);
        TryParseFloat(localParameters, "xmlUpdateInterval_hours", out xmlUpdateIntervalHours);
        TryGetString(localParameters, "appId", out appId);
        TryGetString(localParameters, "xmlUrl", out PlatformPluginManager.xmlUrl);
        actualVersion = Application.version;
        actualVersionParts = ParseVersion(actualVersion);
    }

    #endregion
    #region ProvidersInits

    protected override void InitUtilityProviders()
    {
    }

    protected override void InitAdProviders()
    {
        GameObject valvitixAdsManager = new GameObject("ValvitixAdsProvider", typeof(ValvitixAdsProvider));
        providers.Add("AM", valvitixAdsManager.GetComponent<ValvitixAdsProvider>());
        providers["AM"].Initialize(transform, null);
        (providers["AM"] as IAdsProvider).EndOfAdEvent += EndOfAd;
    }

    #endregion
}
