/*
 * A serializable pair of integers naming a grid square. It provides eight one-step compass
 * offsets, two distance measures, addition and subtraction, and value equality with a matching
 * hash, so points compare by value and can serve as dictionary keys.
 */
using System;

namespace SolroRel
{
    /// <summary>
    /// A square's position on the grid.
    /// </summary>
    [Serializable]
    public struct GridPoint
    {
        public int x;
        public int y;

        public GridPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static GridPoint zero
        {
            get { return new GridPoint(0, 0); }
        }

        /// <summary>
        /// North is +y and East is +x, and each diagonal combines the two, so NorthEast is (1, 1).
        /// </summary>
        public static GridPoint North { get { return new GridPoint(0, 1); } }
        public static GridPoint NorthEast { get { return new GridPoint(1, 1); } }
        public static GridPoint East { get { return new GridPoint(1, 0); } }
        public static GridPoint SouthEast { get { return new GridPoint(1, -1); } }
        public static GridPoint South { get { return new GridPoint(0, -1); } }
        public static GridPoint SouthWest { get { return new GridPoint(-1, -1); } }
        public static GridPoint West { get { return new GridPoint(-1, 0); } }
        public static GridPoint NorthWest { get { return new GridPoint(-1, 1); } }

        /// <summary>
        /// The number of steps between two points when a step may be diagonal.
        /// </summary>
        public static int Distance(GridPoint a, GridPoint b)
        {
            // Diagonal steps cover both axes at once, so the larger difference is the count: from
            // (0, 0) to (3, 1) that is 3.
            return Math.Max(Math.Abs(a.x - b.x), Math.Abs(a.y - b.y));
        }

        /// <summary>
        /// The number of steps between two points when every step is straight.
        /// </summary>
        public static int DistanceManhattan(GridPoint a, GridPoint b)
        {
            // From (0, 0) to (3, 1) this gives 3 + 1 = 4 steps.
            return Math.Abs(a.x - b.x) + Math.Abs(a.y - b.y);
        }

        public static GridPoint operator +(GridPoint a, GridPoint b)
        {
            return new GridPoint(a.x + b.x, a.y + b.y);
        }

        public static GridPoint operator -(GridPoint a, GridPoint b)
        {
            return new GridPoint(a.x - b.x, a.y - b.y);
        }

        public static bool operator ==(GridPoint a, GridPoint b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(GridPoint a, GridPoint b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // Only a boxed GridPoint can match; any other type, or null, returns false.
            return obj is GridPoint && this == (GridPoint)obj;
        }

        public override int GetHashCode()
        {
            // Multiplying x by 397 before the xor makes (1, 2) and (2, 1) hash differently, and
            // equal points always give the same hash.
            return x * 397 ^ y;
        }

        public override string ToString()
        {
            // Writes the point as, for example, (3, -1).
            return string.Format("({0}, {1})", x, y);
        }
    }
}
