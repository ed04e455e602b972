/*
 * Windows Phone platform manager. Initialize applies hard-coded settings and local parameters
 * before handing over to the base class, and InitAdProviders registers a single ads provider under
 * the "AM" key.
 */
using System.Collections.Generic;
using UnityEngine;
using WSA_PluginManager;
using BRANODEX.Utils;


public class WPPluginManager : PlatformPluginManager
{
    public override void Initialize()
    {
        if(PMLogger.DEBUG) PMLogger.Log("initialize windowsPhone");

        // Runs before base.Initialize, so the settings and localParameters are already in place
        // when the base code starts.
        InitParams();

        base.Initialize();
    }

    public override void BlockBackFromBackground()
    {
        Debug.Log("BlockBackFromBackground IS NOT IMPLEMENTED FOR FACEBOOK");
    }


    #region InitParams

    void InitParams()
    {
        // Switches on the shared static PMLogger.DEBUG flag, which every PMLogger.DEBUG check
        // reads.
        PMLogger.DEBUG = true;

        isLandscape = true;
        xmlUpdateIntervalHours = 2f;
        PlatformPluginManager.xmlUrl = "https://ftp.config-host.example/dbs/configs/NewPluginManagerTest";

        // --------------

        localParameters = new Dictionary<string, string>();
        localParameters.Add("TEST_INAPP", "RAZ_DWA_TRZY_JESTEM_INAPPEM_JAK TY");

    }

    #endregion
    #region ProvidersInits

    protected override void InitUtilityProviders() 
    {
    }

    protected override void InitAdProviders() 
    {
        // The provider lives on its own new GameObject. Its Initialize gets this manager's
        // transform as parent and no ids, and its EndOfAdEvent is routed to EndOfAd.
        GameObject valvitixAdsManager = new GameObject("ValvitixAdsProvider", typeof(ValvitixAdsProvider));
        providers.Add("AM", valvitixAdsManager.GetComponent<ValvitixAdsProvider>());
        providers["AM"].Initialize(transform, null);
        (providers["AM"] as IAdsProvider).EndOfAdEvent += EndOfAd;
    }

    #endregion
} 
