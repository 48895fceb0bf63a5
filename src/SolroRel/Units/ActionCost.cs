/*
 * What an action uses up: nothing, the move, the action, or everything remaining.
 */
namespace SolroRel.Units
{
    public enum ActionCost : int
    {
        None = 0,
        ConsumesMove = 1,
        ConsumesAction = 2,
        ConsumesRemaining = 3
    }
}
