// Stand-in for Stan's Assets Android Native: the Android share sheet, printed. Part of stubs/, see README.md.
using System;
using UnityEngine;

public static class AndroidSocialGate
{
    /// <summary>Opens the share sheet: prints what it would share.</summary>
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern = "")
    {
        Console.WriteLine("[AndroidNative] share sheet \"" + caption + "\": \"" + message + "\""
            + (texture == null ? "" : " + image " + texture.width + "x" + texture.height)
            + (string.IsNullOrEmpty(packageNamePattern) ? "" : " (apps matching \"" + packageNamePattern + "\")"));
    }
}

namespace SA.Android.Util
{
    // src/ShareImageController.cs only imports this namespace; a namespace needs one type to exist in C#.
    internal static class NamespacePlaceholder
    {
    }
}
