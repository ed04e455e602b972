// The plugin manager's part of the scene: the maker's servers' stand-in, on the port that the shipped
// settings name, and the PluginManager, started as the game starts it (its first call). The label PMStatus
// shows the PluginManager's game state and its last lifecycle or configuration event (see `show`).
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
    static Text pmStatus;
    static string pmEvent;

    static partial void BuildPluginManager()
    {
        TextAsset settings = (TextAsset)Resources.Load("PluginManager/AndroidParams/androidLocalParameters");
        Servers.LocalServer.Start(new Uri(PlistSimpleReader.LoadPlist(settings.text)["xmlUrl"]).Port);
        PluginManager.StartPluginManager();

        pmStatus = new GameObject("PMStatus", typeof(Text)).GetComponent<Text>();
        PMStatus(string.Empty);
        PluginManager.BackFromBackgroundEvent += () => PMStatus("back from background");
        PluginManager.PluginManagerMakePauseEvent += () => PMStatus("pause made by the PluginManager");
        PluginManager.RefreshConfigSuccessEvent += () => PMStatus("config refreshed");
        PluginManager.RefreshConfigFailEvent += () => PMStatus("config refresh failed");
        PlatformPluginManager.ConfigurationWasChangedEvent += () => PMStatus("configuration changed");
    }

    /// <summary>With the game's scene built: PMStatus follows the game's state as the PluginManager hears of it.</summary>
    static partial void FollowGameState()
    {
        GameController.Instance.OnGameStateChangedEvent += (state, args) => PMStatus(pmEvent);
    }

    static void PMStatus(string lastEvent)
    {
        pmEvent = lastEvent;
        pmStatus.text = PluginManager.GetGameState() + (lastEvent == string.Empty ? "" : ", " + lastEvent);
    }

    /// <summary>An address on the servers' stand-in, whose host the shipped settings' xmlUrl names.</summary>
    public static string Server(string path)
    {
        return new Uri(new Uri(PluginManager.GetLocalParameter("xmlUrl")), path).ToString();
    }
}
