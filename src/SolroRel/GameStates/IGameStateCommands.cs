/*
 * Commands a game state on behalf of a given unit: make it active, step it along squares and
 * complete the move, aim and complete an ability, set the activation type, or skip the current,
 * move or aimed step. Each move step passes the previous square along with the new one.
 */
using SolroRel.Units;
using UnityEngine;
using SolroRel.Abilities;
using SolroRel.GridSystem;

namespace SolroRel.GameStates
{
    public interface IGameStateCommands
    {
        void SetUnitAsActive(IUnitScript unit);
        void MoveToSquare(IUnitScript unit, ISquareScript square, ISquareScript lastSquare);
        void CompleteMove(IUnitScript unit, ISquareScript square);
        void AimAction(IUnitScript unit, IAbilityComponent ability, ISquareScript target);
        void CompleteAimedAction(IUnitScript unit, IAbilityComponent ability, ISquareScript target);

        void SetUnitActivationType(UnitActivationType unitActivationType);

        void SkipCurrentActionStep(IUnitScript unit);
        void SkipMoveAction(IUnitScript unit);
        void SkipAimedAction(IUnitScript unit);
    }
}
