using System;
using UnityEngine;

/// <summary>
/// The store. Its offer of cubes without limit and no ads for a time lasts until the end time kept in the
/// player's data.
/// </summary>
public class StoreController : MonoBehaviour
{
    private const string tempCubesAndRemoveAdsEndDataName = "TempCubesAndRemoveAdsEnd";

    public static double TempCubesAndRemoveAdsMinutesLeft
    {
        get
        {
            DateTime? end = UserDataManager.Instance.LoadDateTime(tempCubesAndRemoveAdsEndDataName);
            return end.HasValue ? Math.Max(0, (end.Value - PluginManagerUtils.GetServerSideTime()).TotalMinutes) : 0;
        }
    }

    public static bool TempCubesAndRemoveAds
    {
        get { return TempCubesAndRemoveAdsMinutesLeft > 0; }
    }
}
