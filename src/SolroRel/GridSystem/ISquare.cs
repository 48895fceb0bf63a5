/*
 * A grid square has a GridPoint and a type, which SetSquareType changes.
 */
using System;

namespace SolroRel.GridSystem
{
    public enum SquareType : int
    {
        Normal = 0,
        Wall = 1,
        None = 2,
        /// <summary>
        /// Empty, Open and Floor are other names for Normal (0), so they compare equal to it; None
        /// is 2 and is not the default.
        /// </summary>
        Empty = Normal,
        Open = Normal,
        Floor = Normal
    }

    public enum WallSegmentType : int
    {
        None = 0,
        Segment = 1,
        Post = 2
    }

    public interface ISquare
    {
        GridPoint GridPoint { get; }
        SquareType Type { get; }

        void SetSquareType(SquareType newType);
    }
}
