using UnityEngine;
using SolroRel.AI.ActionSolvers;
using System.Collections.Generic;
using SolroRel.Units;
using SolroRel.Abilities;
using SolroRel.Targeting;
using SolroRel.Zones;
using System.Linq;
using SolroRel.GridSystem;

namespace SolroRel.AI.ActionSolvers
{
    public class SolveAttackTargetAOE : Solver
    {
        public SolveAttackTargetAOE()
        {
        }

        /// <summary>
        /// Tries three stages in order: reachable aim points whose zone covers the goal target,
        /// then the goal target's own square, then each target in list order. Returns null when all
        /// three fail.
        /// </summary>
        public SolvedAimedAction Solve(IUnitScript unit, List<ITargetable> targets, IAbilityComponent abilityComponent)
        {
            if (targets.Count == 0)
                return null;
            ITargetable goalTarget = targets[0];

            if (goalTarget == null)
            {
                Debug.LogError("goal target is null!");
                return null;
            }


            //Step 1
            //Determine which squares we can target our ability on
            //Determine which other units are in those squares
            //Choose the square that targets the most important units

            //Determine "abilityApplicableSquares" - the squares of which we can target
            List<GridPoint> abilityApplicableSquares = GridZoneController.GetEntireEffectAreaGridPoints(unit.CurrentSquare.GridPoint, abilityComponent, unit.Allegiance);

            //Sort through our abilityApplicableSquares list and keep any squares that can possibly damage other units
            //Get the damage zone for each target
            //Check for intersection with our previous search
            List<GridPoint> damageZoneCenterPoints = GridZoneController.GetDamageZoneGridPoints(goalTarget.GridPoint, abilityComponent, 0).Select(point => point.GridPoint).ToList();

            // Keeps only aim points that are both in reach and inside the damage zone computed
            // around the goal target.
            List<GridPoint> damageInducingPoints = GetIntersectingPoints(abilityApplicableSquares, damageZoneCenterPoints);

            if (damageInducingPoints.Count > 0)
            {
                // With several valid aim points, GridPriority chooses among them, so the goal
                // target's square need not be the chosen centre.
                GridPoint chosenPoint = GridPriority.GetHighestPriorityAOETarget(unit, abilityComponent, damageInducingPoints);
                return new SolvedAimedAction(unit, abilityComponent, chosenPoint);
            }
            else
            {
                GridPoint targetPoint = goalTarget.GridPoint;
                // Reached only when no point of the goal target's damage zone is in reach.
                if (abilityApplicableSquares.Contains(targetPoint))
                {
                    return new SolvedAimedAction(unit, abilityComponent, targetPoint);
                }
                else
                {
                    List<GridPoint> targetPoints = TargetingHelper.GetGridPointsFrom(targets);

                    // Index 0 is the goal target again. The first target in list order with any
                    // reachable aim point wins.
                    for (int i = 0; i < targetPoints.Count; i++)
                    {
                        damageZoneCenterPoints = GridZoneController.GetDamageZoneGridPoints(targetPoints[i], abilityComponent, 0).Select(point => point.GridPoint).ToList();

                        damageInducingPoints = GetIntersectingPoints(abilityApplicableSquares, damageZoneCenterPoints);

                        if (damageInducingPoints.Count > 0)
                        {
                            targetPoint = GridPriority.GetHighestPriorityAOETarget(unit, abilityComponent, damageInducingPoints);
                            return new SolvedAimedAction(unit, abilityComponent, targetPoint);
                        }
                    }
                }
            }

            return null;
        }
    }
}
