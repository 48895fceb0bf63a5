/*
 * The two turn order phases: assigning dice, then activating units.
 */
namespace SolroRel.TurnOrderSystem
{
    public enum TurnOrderPhase : int
    {
        DiceAssignment = 0,
        UnitActivation = 1
    }
}
