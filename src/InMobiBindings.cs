using UnityEngine;
/// <summary>
/// Enum representing different log levels
/// </summary>
public enum InMobiLogLevel
{
    None = 0,       // No logging
    Debug = 1,      // Debug level
    Verbose = 2     // Very verbose
}

/// <summary>
/// Enum representing different ad sizes supported by SDK
/// </summary>
public enum InMobiAdSize
{
    /// <summary>
    /// Values skip 13 and 14, so they cannot be treated as a dense range.
    /// </summary>
    Unit_300x250 = 10,
    Unit_728x90 = 11,
    Unit_468x60 = 12,
    Unit_320x50 = 15
}
