/*
 * Tracks the unit being activated and its activation type. A selected UnitAction starts a
 * sequence, and completion calls report results back: an aimed action with its target square and
 * damage zone points, a drag with its distance.
 */
using System.Collections.Generic;
using SolroRel.Abilities;
using SolroRel.Units;
using SolroRel.Units.UnitActions;
using SolroRel.InputLayer;
using SolroRel.GridSystem;

namespace SolroRel.GameStates
{
    public interface IActivationController
    {
        IUnitScript ActiveUnit { get; }
        UnitActivationType CurrentActivationType { get; }

        void NewUnitActionSelected(UnitAction unitAction);
        bool ActionSequenceInProgress { get; }

        void AimedActionComplete(IAbilityComponent ability, ISquareScript targetSquare, List<AreaEffectPoint> damageZone);
        void DragActionComplete(IAbilityComponent ability, int distance);

        void InteractActionComplete();
        void CanceledInteractAction();
    }
}
