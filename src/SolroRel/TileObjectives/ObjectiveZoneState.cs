/*
 * Display state of an objective zone, numbered the same as ObjectiveObjectState.
 */
namespace SolroRel.TileObjectives
{
    public enum ZoneState : int
    {
        Normal = 0,
        Inactive = 1,
        Highlighted = 2
    }
}
