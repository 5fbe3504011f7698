// Namespaces of the game that PluginBootstrapper imports; none of the game's types in this build is declared in them.
namespace ElvaRen.Framework.Sound
{
}

namespace ElvaRen.Framework.RSC
{
}
