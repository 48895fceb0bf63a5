using UnityEngine;
using SolroRel.AI.ActionSolvers;
using System.Collections.Generic;
using SolroRel.Units;
using SolroRel.Targeting;
using SolroRel.Zones;
using System.Linq;
using SolroRel.Abilities;
using SolroRel.Pathfinding;

namespace SolroRel.AI.ActionSolvers
{
    public class SolveMoveToTarget : Solver
    {
        public SolveMoveToTarget()
        {
        }

        /// <summary>
        /// Returns null only when targets is empty. Otherwise always yields a move, falling back to
        /// the A* path or the closest reachable square.
        /// </summary>
        public SolvedMoveAction Solve(IUnitScript unit, List<ITargetable> targets, IAbilityComponent abilityComponent)
        {
            //Step 1: Choose a target

            //If no targets exist, return null
            if (targets.Count == 0)
                return null;
            //Get the best target
            ITargetable primaryTarget = targets[0];

            //Step 2: Determine what squares we can reach this turn
            //(AKA where we can move to)
            List<GridPoint> moveZone = GridZoneController.GetWalkablePointsFrom(unit.CurrentSquare, unit.MovementRange, unit);

            //Find all the points we can get to
            List<GridPoint> targetPoints = TargetingHelper.GetGridPointsFrom(targets);
            // The primary target has distance 0, so it stays at index 0, which isPrimaryTarget
            // depends on.
            targetPoints = targetPoints.OrderBy(item => GridPoint.Distance(item, primaryTarget.GridPoint)).ToList();

            for (int i = 0; i < targetPoints.Count; i++)
            {
                //Step 3: Filter targets by 1. walkability 2. distance for our best targets
                bool isPrimaryTarget = (i == 0);
                GridPoint point = targetPoints[i];

                //Step 4: Determine what ability will have more than 1 target

                List<GridPoint> abilityArea = GridZoneController.GetEntireEffectAreaGridPoints(point, abilityComponent, unit.Allegiance);
                // Squares we can walk to this turn from which the ability reaches this target.
                List<GridPoint> intersectingPoints = GetIntersectingPoints(abilityArea, moveZone);

                // Offensive abilities and secondary targets close in. For the primary target with
                // a non-offensive ability, the unit takes the farthest square that still reaches
                // it.
                if (intersectingPoints.Count > 0)
                {
                    //Step 5: Pick a point that best gets us a movement closer or further to maximize ability efficiency
                    GridPoint destination = intersectingPoints[0];
                    //Get a random point that is closest or farthest
                    if (!isPrimaryTarget || abilityComponent.Type == AbilityType.Offensive)
                    {
                        destination = GetRandomClosestPoint(intersectingPoints, primaryTarget.GridPoint);
                    }
                    else
                    {
                        destination = GetRandomFarthestPoint(intersectingPoints, primaryTarget.GridPoint);
                    }
                    return new SolvedMoveAction(unit, destination);
                }
            }

            //If we couldn't find squares that work before, just find the closest path to the target
            List<GridPoint> path = AStar.astar.FindPath(unit.GridPoint, primaryTarget.GridPoint, unit.Allegiance);
            // Keeps path order, so the last entry is the farthest reachable step along the path.
            List<GridPoint> fartherPath = GetIntersectingPoints(path, moveZone);
            GridPoint fartherPoint = new GridPoint();

            // A single match is handled like no path. FindPath returns an empty list when end is
            // not reached within its iteration cap.
            if (fartherPath.Count > 1)
            {
                fartherPoint = fartherPath[fartherPath.Count - 1];
            }
            else//AStar couldn't find a path, so just move to the closest point found.
            {
                // Manhattan distance with random tie-breaking.
                fartherPoint = GetRandomClosestPoint(moveZone, primaryTarget.GridPoint);
            }


            return new SolvedMoveAction(unit, fartherPoint);
        }
    }
}
