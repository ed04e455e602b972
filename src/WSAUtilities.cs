using UnityEngine;

public static class WSAUtilities
{
    /// <summary>
    /// Returns a fixed version string and does not read anything.
    /// </summary>
    public static string GetAppVersion()
    {
        return "1.0";
    }
}
