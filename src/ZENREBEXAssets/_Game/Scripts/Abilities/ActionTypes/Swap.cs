/*
 * Resolves a swap by trading places between the acting unit and the unit on the first target
 * square. It first checks that both units exist, then swaps them in each square's occupancy and in
 * each unit's current square. It then plays the visuals: both units hop to their new squares, with
 * smoke and a drop sound at each square. Last, it replaces the action's target squares with both
 * affected squares.
 */
using UnityEngine;
using SolroRel.Combat;
using SolroRel.SFX;
using SolroRel.Units;
using SolroRel.VFX;
using Selvefen.Animation;

namespace SolroRel.Abilities.PhysicalEffects
{
    public class Swap : PhysicalEffect
    {
        public Swap() : base() { name = string.Format("Swap"); }

        public override void Resolve(CombatAction combatAction)
        {
            // A source that is not a unit, an empty target list or an unoccupied first square ends
            // the swap with no change.
            if (!(combatAction.Source is IUnitScript))
                return;

            IUnitScript source = combatAction.Source as IUnitScript;

            if (combatAction.targetSquares.Length == 0)
                return;

            IUnitScript target = null;

            if (combatAction.targetSquares[0].IsOccupiedByUnit)
                target = combatAction.targetSquares[0].OccupyingObject as IUnitScript;

            if (target == null)
                return;

            ISquareScript sourceSquare = source.CurrentSquare;
            ISquareScript targetSquare = target.CurrentSquare;

            // Both squares are cleared before either is occupied again, so neither square still
            // holds its old occupant when the other unit moves in.
            sourceSquare.ClearOccupation();
            targetSquare.ClearOccupation();

            targetSquare.Occupy(source);
            source.SetSquare(targetSquare);

            sourceSquare.Occupy(target);
            target.SetSquare(sourceSquare);

            // One 0.3-second value is shared by the movement, height, effect and sound calls.
            float time = 0.3f;

            Animate.PositionXZ(source.transform, targetSquare.WorldPos, time);
            // The height animation runs over the same duration as the horizontal move, shaped by a
            // bell curve, so each unit arcs between squares.
            Animate.PositionY(source.transform, 1.5f, 0, time, 0, AnimationHelper.BellCurve);

            Animate.PositionXZ(target.transform, sourceSquare.WorldPos, time);
            Animate.PositionY(target.transform, 1.5f, 0, time, 0, AnimationHelper.BellCurve);
            
            VFXController.PlayEffectsAt(VFXType.SmokePuffGround, targetSquare.WorldPos + new Vector3(0, 0.1f, 0), time);
            AudioController.PlaySoundEffect(SoundEffectID.UnitDropped, targetSquare.WorldPos, time);

            VFXController.PlayEffectsAt(VFXType.SmokePuffGround, sourceSquare.WorldPos + new Vector3(0, 0.1f, 0), time);
            AudioController.PlaySoundEffect(SoundEffectID.UnitDropped, sourceSquare.WorldPos, time);

            // Later readers of the action see both touched squares: the source's old square first,
            // then the target's old square.
            combatAction.targetSquares = new ISquareScript[] { sourceSquare, targetSquare };

            Debug.Log(string.Format("\t战斗日志: {0} 与 {1}神奇地交换了位置！", source.Name, target.Name));
        }
    }
    
}
