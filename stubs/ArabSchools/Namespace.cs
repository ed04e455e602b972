// Stand-in for the ArabSchools library (Arabic right-to-left text): src/ only imports its namespace. Part of stubs/, see README.md.
namespace ArabSchools
{
    // Only imported (src/ShareImageController.cs); a namespace needs one type to exist in C#.
    internal static class NamespacePlaceholder
    {
    }
}
