/*
 * Static hook for testing live tiles: TestLiveTiles runs testLiveTiles if something has assigned
 * it, and otherwise only logs.
 */
using System;

using UnityEngine;

using WSA_PluginManager;
using BRANODEX.Utils;

public class WSALiveTilesProvider : MonoBehaviour {

    public static Action testLiveTiles = null;

    public static void TestLiveTiles()
    {
        if (testLiveTiles != null)
        {
            testLiveTiles();
        }
        else
        {
            Debug.Log("Test Live Tiles Not Connected to windows phone");
        }
    }
}
