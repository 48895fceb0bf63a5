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

        public override string ToString()
        {
            return string.Format("({0}, {1})", x, y);
        }
    }
}
