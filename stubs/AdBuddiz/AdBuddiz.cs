// Stand-in for the AdBuddiz SDK for Unity on Android (AdBuddizBinding, AdBuddizListener): showAd shows an ad by printing a line. Part of stubs/, see README.md.
using System;
using UnityEngine;

public static class AdBuddizBinding
{
    public static void showAd()
    {
        Console.WriteLine("[AdBuddiz] ad shown");
    }
}

/// <summary>The object that gets the SDK's native messages; nothing is sent to it.</summary>
public class AdBuddizListener : MonoBehaviour
{
}
