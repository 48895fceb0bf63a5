/*
 * Holds one wall segment as a serializable value: its integer x and y, a WallSegmentType, two
 * GridPoint values and an active flag, filled in by one of two constructors that differ only in
 * how that flag is set.
 */
#region Header
using System;
using UnityEngine;
#endregion Header

namespace SolroRel.GridSystem
{
    #region Implementations
    [Serializable]
    public struct WallSegment
    {
        /// <summary>
        /// Starts false for default(WallSegment) and for the five-argument constructor; only the
        /// six-argument overload can set it at creation.
        /// </summary>
        public bool active;
        public int x;
        public int y;
        public WallSegmentType type;
        public GridPoint pointA;
        public GridPoint pointB;
        #region CONSTRUCTORS

        /// <summary>
        /// Public, Constructor, does not activate this WallSegment.
        /// </summary>
        public WallSegment(int x, int y, WallSegmentType type, GridPoint pointA, GridPoint pointB)
        {
            this.x = x;
            this.y = y;
            this.type = type;
            this.pointA = pointA;
            this.pointB = pointB;
            // Assigning false here keeps every field set before the constructor returns, as a
            // struct constructor requires.
            this.active = false;
        }

        /// <summary>
        /// Public, Constructor, with option to manual activate/deacitvate this WallSegment.
        /// </summary>
        public WallSegment(int x, int y, WallSegmentType type, GridPoint pointA, GridPoint pointB, bool active)
        {
            this.x = x;
            this.y = y;
            this.type = type;
            this.pointA = pointA;
            this.pointB = pointB;
            this.active = active;
        }
        #endregion CONSTRUCTORS
    }

    #endregion Implementations
}
