/*
 * Maps each of the eight grid directions to its GridPoint step and gets that step's angle with
 * Atan2. GetClosestNavDirToAngle compares an angle against every direction's angle and returns the
 * nearest one.
 */
using UnityEngine;

namespace SolroRel
{
    /// <summary>
    /// The eight directions of the grid as steps and as angles, counted anticlockwise from east in degrees.
    /// </summary>
    public static class NavDirExtensions
    {
        /// <summary>
        /// The search in GetClosestNavDirToAngle runs in this order, so it settles ties.
        /// </summary>
        private static readonly NavDir[] _directions =
        {
            NavDir.North, NavDir.NorthEast, NavDir.East, NavDir.SouthEast,
            NavDir.South, NavDir.SouthWest, NavDir.West, NavDir.NorthWest
        };

        public static GridPoint GetGridPoint(this NavDir navDir)
        {
            switch (navDir)
            {
                case NavDir.North: return GridPoint.North;
                case NavDir.NorthEast: return GridPoint.NorthEast;
                case NavDir.East: return GridPoint.East;
                case NavDir.SouthEast: return GridPoint.SouthEast;
                case NavDir.South: return GridPoint.South;
                case NavDir.SouthWest: return GridPoint.SouthWest;
                case NavDir.West: return GridPoint.West;
                case NavDir.NorthWest: return GridPoint.NorthWest;
                // None and any other value map to the zero step.
                default: return GridPoint.zero;
            }
        }

        public static float GetAngle(this NavDir navDir)
        {
            GridPoint step = navDir.GetGridPoint();
            // Atan2 returns an angle in the range -180 to 180 degrees. The zero step gives 0.
            return Mathf.Atan2(step.y, step.x) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// The direction nearest to the angle.
        /// </summary>
        public static NavDir GetClosestNavDirToAngle(this NavDir navDir, float angle)
        {
            NavDir closest = NavDir.None;
            float smallestDifference = float.MaxValue;

            foreach (NavDir direction in _directions)
            {
                // DeltaAngle takes the shortest way around the circle, so 350 against 0 gives a
                // difference of 10, not 350.
                float difference = Mathf.Abs(Mathf.DeltaAngle(angle, direction.GetAngle()));

                // The comparison is strict, so on a tie the direction found first in _directions
                // wins.
                if (difference < smallestDifference)
                {
                    smallestDifference = difference;
                    closest = direction;
                }
            }

            // Any finite angle beats float.MaxValue on the first pass. A NaN angle makes every
            // comparison fail and returns None.
            return closest;
        }
    }
}
