using System;

namespace SolroRel
{
    /// <summary>
    /// A square of an ability's area of effect, relative to its target, with the damage modifier that applies there.
    /// </summary>
    [Serializable]
    public class AreaEffectPoint
    {
        public int x;
        public int y;
        public int value;

        public AreaEffectPoint(int x, int y, int value)
        {
            this.x = x;
            this.y = y;
            this.value = value;
        }

        public AreaEffectPoint(GridPoint gridPoint, int value) : this(gridPoint.x, gridPoint.y, value)
        {
        }

        public GridPoint GridPoint
        {
            get { return new GridPoint(x, y); }
        }
    }
}
