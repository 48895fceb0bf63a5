/*
 * Picks where an AI unit aims a support ability. It aims at the first target's square if that
 * square is in the ability's effect area from the unit's square. Otherwise it aims at the first
 * point shared by the targets' squares and that area, or returns null when nothing fits.
 */
using UnityEngine;
using SolroRel.Abilities;
using SolroRel.AI.ActionSolvers;
using System.Collections.Generic;
using SolroRel.Targeting;
using SolroRel.Units;
using SolroRel.Zones;
using System.Linq;

namespace SolroRel.AI.ActionSolvers
{
    public class SolveSupportAlly : Solver
    {
        public SolveSupportAlly()
        {
        }

        public SolvedAimedAction Solve(IUnitScript unit, List<ITargetable> targets, IAbilityComponent abilityComponent)
        {
            if (targets.Count == 0)
                return null;
            // The list order decides priority; only this first entry is checked for null below.
            ITargetable priorityTarget = targets[0];

            if (priorityTarget == null)
            {
                Debug.LogError("priorityTarget is null!");
                return null;
            }

            //Determine "abilityApplicableSquares" - the squares of which we can target
            List<GridPoint> abilityApplicableSquares = GridZoneController.GetEntireEffectAreaGridPoints(unit.CurrentSquare.GridPoint, abilityComponent, unit.Allegiance);

            GridPoint priorityPoint = priorityTarget.GridPoint;
            if (abilityApplicableSquares.Contains(priorityPoint))
            {
                return new SolvedAimedAction(unit, abilityComponent, priorityPoint);
            }
            else //No "direct targets" within range, select another point that intersects with a target
            {
                List<GridPoint> targetPoints = TargetingHelper.GetGridPointsFrom(targets);
                targetPoints = GetIntersectingPoints(targetPoints, abilityApplicableSquares);

                // When the intersection is empty, control falls through to the null return, so
                // callers must handle null.
                if (targetPoints.Count > 0)
                {
                    GridPoint targetPoint = targetPoints[0];
                    return new SolvedAimedAction(unit, abilityComponent, targetPoint);
                }
            }

            // Also reached when the priority square is out of range and no other target square is.
            return null;
        }
    }
}
