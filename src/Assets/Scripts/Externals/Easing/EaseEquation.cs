/*
 * Names the easing curve families an ease can use.
 */
namespace Easing
{
    public enum EaseEquation
    {
        Back,
        Bounce,
        Circ,
        Cubic,
        Elastic,
        Expo,
        Linear,
        Quad,
        Quart,
        Quint,
        Sine,
        Strong
    }
}
