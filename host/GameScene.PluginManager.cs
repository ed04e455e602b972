// The plugin manager's part of the scene: the maker's servers' stand-in, on the port that the shipped
// settings name, and the PluginManager, started as the game starts it (its first call).
using System;
using UnityEngine;

public static partial class GameScene
{
    static partial void BuildPluginManager()
    {
        TextAsset settings = (TextAsset)Resources.Load("PluginManager/AndroidParams/androidLocalParameters");
        Servers.LocalServer.Start(new Uri(PlistSimpleReader.LoadPlist(settings.text)["xmlUrl"]).Port);
        PluginManager.StartPluginManager();
    }
}
