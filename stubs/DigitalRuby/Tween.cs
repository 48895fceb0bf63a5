// Stand-in for the Tween plug-in (DigitalRuby.Tween): the game's files import it but use none of its types, so the
// namespace only has to exist.
namespace DigitalRuby.Tween
{
    internal static class PlugIn { }
}
