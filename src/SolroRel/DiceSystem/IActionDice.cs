/*
 * An IDiceContributor hands out an IActionDiceData, which pairs an allegiance with the faces of
 * that action die.
 */
using SolroRel.Units;

namespace SolroRel.DiceSystem
{
    public interface IActionDiceData
    {
        Allegiance Allegiance { get; }
        ActionDiceFace[] Faces { get; }
    }

    public interface IDiceContributor
    {
        IActionDiceData GetDiceData();
    }
}
