// Namespaces of the game that some files import and nothing of this repository puts a class in.
namespace AllaBex
{
}

namespace Level
{
}

namespace Localization
{
}

namespace Levels.Helpers
{
}

namespace Levels.Level03
{
}

namespace SmartMath
{
}

namespace Extensions
{
}
