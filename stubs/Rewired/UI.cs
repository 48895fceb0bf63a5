// Stand-in for Rewired's UI namespace (Rewired.UI): the vendored control-mapper file imports it, so it only has to exist.
namespace Rewired.UI
{
    internal static class PlugIn { }
}
