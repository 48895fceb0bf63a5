// Stand-in for the Odin Inspector plug-in (Sirenix.OdinInspector): the game's files import it but use none of its
// editor attributes, so the namespace only has to exist.
namespace Sirenix.OdinInspector
{
    internal static class PlugIn { }
}
