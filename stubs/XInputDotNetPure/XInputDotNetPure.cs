// Stand-in for the XInputDotNet gamepad plug-in (XInputDotNetPure): the game's files import it but use none of its
// types, so the namespace only has to exist.
namespace XInputDotNetPure
{
    internal static class PlugIn { }
}
