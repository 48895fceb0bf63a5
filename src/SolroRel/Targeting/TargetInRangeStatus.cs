
/*
 * Whether a target is reachable: none, primary now, primary after moving, or secondary.
 */
namespace SolroRel.Targeting
{
    public enum TargetInRangeStatus : int
    {
        NoTargetsInRange = 0,
        PrimaryTargetInRange = 1,
        PrimaryTargetInRangeAfterMove = 2,
        SecondaryTargetInRange = 3
    }
}
