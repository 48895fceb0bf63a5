/*
 * Resolves a teleport by moving the acting unit to the first target square. It only does so if
 * that square is open. It updates the occupancy of both squares and the unit's square. The unit's
 * position is set at once rather than animated. Smoke appears at the old and new positions, and a
 * 0.3-second delay is placed on the action after it resolves.
 */
using UnityEngine;
using SolroRel.Combat;
using SolroRel.SFX;
using SolroRel.Units;
using SolroRel.VFX;

namespace SolroRel.Abilities.PhysicalEffects
{
    public class Teleport : PhysicalEffect
    {
        public Teleport() : base() { name = string.Format("传送"); }

        public override void Resolve(CombatAction combatAction)
        {
            if (!(combatAction.Source is IUnitScript))
                return;

            IUnitScript source = combatAction.Source as IUnitScript;

            // An empty target list logs a warning and aborts. A closed target square below also
            // aborts, but without a warning.
            if (combatAction.targetSquares.Length <= 0)
            {
                Debug.LogWarning(string.Format("警告！无法进行传送，因为没有目标方格！"));
                return;
            }
            
            ISquareScript targetSquare = combatAction.targetSquares[0];
            // The destination position is captured before the move so the arrival smoke can use
            // it.
            Vector3 targetPosition = targetSquare.WorldPos;

            if (targetSquare.IsOpen == false)
                return;

            Debug.Log(string.Format("{0} 传送到了 {1}！", source.Name, targetSquare.GridPoint.ToString()));

            ISquareScript currentSquare = source.CurrentSquare;
            Vector3 sourcePosition = currentSquare.WorldPos;

            if (currentSquare != null)
            {
                currentSquare.ClearOccupation();
            }

            targetSquare.Occupy(source);
            source.SetSquare(targetSquare);

            float time = 0.3f;

            // The position is snapped directly, with no tween. The delay set at the end gives the
            // effects time to play.
            source.SetPosition(source.CurrentSquare.WorldPos);
            VFXController.PlayEffectsAt(VFXType.SmokePuffGround, sourcePosition + new Vector3(0, 0.1f, 0), 0f);
            VFXController.PlayEffectsAt(VFXType.SmokePuffGround, targetPosition + new Vector3(0, 0.1f, 0), 0f);

            // The 0.3-second delay is handed to the action rather than to the effects, which start
            // at zero delay.
            combatAction.SetDelayAfterResolve(time);
        }
    }
}
