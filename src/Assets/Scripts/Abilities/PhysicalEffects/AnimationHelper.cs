using UnityEngine;

namespace SolroRel.Abilities.PhysicalEffects
{
    /// <summary>
    /// Curves shared by the physical effects' animations.
    /// </summary>
    public static class AnimationHelper
    {
        /// <summary>
        /// Rises from 0 to 1 at the middle and falls back to 0: the height of a jump over its time.
        /// </summary>
        public static AnimationCurve BellCurve
        {
            get { return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f)); }
        }
    }
}
