using System.Collections.Generic;

namespace SolroRel.Abilities
{
    public interface IAreaEffectPattern
    {

        // Display name of the area effect pattern
        string Name { get; }

        // List of points that make up the shape
        List<AreaEffectPoint> Points { get; }
    }
}
