
/*
 * A unit's role in its group: none, member or leader.
 */
namespace SolroRel.UnitGroups
{
    public enum GroupStatus : int
    {
        None = 0,
        Member = 1,
        Leader = 2
    }
}
