// Stand-in for Opencoding's TouchConsole (an in-game debug console): src/ only imports its namespaces. Part of stubs/, see README.md.
namespace Opencoding.Console
{
    // Only imported (src/ShareImageController.cs, src/ShareImageParameters.cs); a namespace needs one type to exist in C#.
    internal static class NamespacePlaceholder
    {
    }
}

namespace Opencoding.CommandHandlerSystem
{
    // Only imported (src/ShareImageController.cs); a namespace needs one type to exist in C#.
    internal static class NamespacePlaceholder
    {
    }
}

namespace Opencoding.DataHandlerSystem
{
    // Only imported (src/ShareImageParameters.cs); a namespace needs one type to exist in C#.
    internal static class NamespacePlaceholder
    {
    }
}
