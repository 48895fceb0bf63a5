
/*
 * Kinds of unit group: hero, squad, pack or spawn point.
 */
namespace SolroRel.UnitGroups
{
    public enum UnitGroupType : int
    {
        None = 0,

        Hero = 1,
        Squad = 2,
        Pack = 3,
        SpawnPoint = 4
    }
}
