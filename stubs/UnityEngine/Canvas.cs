// Stand-in for UnityEngine.Canvas: the root of a UI; its children's positions are screen pixels.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour { }
}
