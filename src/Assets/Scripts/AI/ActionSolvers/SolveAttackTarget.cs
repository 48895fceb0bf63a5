/*
 * Picks where a unit aims an ability: at the first target when its square is inside the ability's
 * area from the unit's square, otherwise at the square of the earliest listed target that is
 * inside. It returns null when no target is inside or the list is empty.
 */
using UnityEngine;
using SolroRel.AI.ActionSolvers;
using SolroRel.Units;
using SolroRel.Abilities;
using System.Collections.Generic;
using SolroRel.Targeting;
using SolroRel.Zones;

namespace SolroRel.AI.ActionSolvers
{
    public class SolveAttackTarget : Solver
    {
        public SolveAttackTarget()
        {
        }

        public SolvedAimedAction Solve(IUnitScript unit, List<ITargetable> targets, IAbilityComponent abilityComponent)
        {
            if (targets.Count == 0)
                return null;
            ITargetable priorityTarget = targets[0];

            // A null first target is logged and yields no action, and later targets are not
            // checked.
            if (priorityTarget == null)
            {
                Debug.LogError("priorityTarget is null!");
                return null;
            }

            List<GridPoint> abilityApplicableSquares = GridZoneController.GetEntireEffectAreaGridPoints(unit.CurrentSquare.GridPoint, abilityComponent, unit.Allegiance);

            GridPoint priorityPoint = priorityTarget.GridPoint;
            if (abilityApplicableSquares.Contains(priorityPoint))
            {
                return new SolvedAimedAction(unit, abilityComponent, priorityPoint);
            }
            else //No "direct targets" within range, select another point that intersects with a target
            {
                List<GridPoint> targetPoints = TargetingHelper.GetGridPointsFrom(targets);
                // Filtering targetPoints against the area keeps the targets' order, so
                // targetPoints[0] is the earliest listed target within reach.
                targetPoints = GetIntersectingPoints(targetPoints, abilityApplicableSquares);

                if (targetPoints.Count > 0)
                {
                    return new SolvedAimedAction(unit, abilityComponent, targetPoints[0]);
                }
            }


            return null;
        }
    }
}
