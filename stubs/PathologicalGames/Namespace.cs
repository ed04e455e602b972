// Stand-in for Path-o-logical Games' PoolManager (object pooling): src/ only imports its namespace. Part of stubs/, see README.md.
namespace PathologicalGames
{
    // Only imported (src/BubbleAd.cs, src/TextureOperations.cs, src/LineCustomization/*); a namespace needs one type to exist in C#.
    internal static class NamespacePlaceholder
    {
    }
}
