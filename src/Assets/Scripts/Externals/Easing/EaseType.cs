/*
 * Which end of an easing curve is eased: start, end or both.
 */
namespace Easing
{
    public enum EaseType
    {
        EaseIn,
        EaseOut,
        EaseInOut
    }
}
