// Stand-in for Unity Ads (UnityEngine.Advertisements): src/ only imports its namespace. Part of stubs/, see README.md.
namespace UnityEngine.Advertisements
{
    // Only imported (src/DataManagementButton.cs); a namespace needs one type to exist in C#.
    internal static class NamespacePlaceholder
    {
    }
}
