using UnityEngine;
using SolroRel.Units;
using SolroRel.Abilities;
using System.Collections.Generic;
using SolroRel.Targeting;
using SolroRel.Zones;
using SolroRel.Pathfinding;
using SolroRel.GridSystem;
using System.Linq;

namespace SolroRel.AI.ActionSolvers
{
    public class SolveJumpToTarget : Solver
    {

        public SolveJumpToTarget()
        {

        }

        public SolvedAimedAction Solve(IUnitScript unit, List<ITargetable> targets, IAbilityComponent abilityComponent)
        {
            //Step 1: Choose a target

            //If no targets exist, return null
            if (targets.Count == 0)
                return null;
            //Get the best target
            ITargetable primaryTarget = targets[0];

            List<GridPoint> abilityApplicableSquares = GridZoneController.GetEntireEffectAreaGridPoints(unit.GridPoint, abilityComponent, unit.Allegiance);

            //Jump requires a walkable point, for sanity
            abilityApplicableSquares = abilityApplicableSquares.Where(item => DungeonController.GetSquareScript(item).IsOpen).ToList();

            if (abilityApplicableSquares.Count == 0)
            {
                return null;
            }

            IAbilityComponent jumpComponent = abilityComponent.ParentAbility.Get(abilityComponent.ComponentIndex + 1);

            if (jumpComponent != null)
            {
                //Find all the points we can get to
                List<GridPoint> targetPoints = TargetingHelper.GetGridPointsFrom(targets);
                targetPoints = targetPoints.OrderBy(item => GridPoint.Distance(item, primaryTarget.GridPoint)).ToList();

                for (int i = 0; i < targetPoints.Count; i++)
                {
                    //Step 3: Filter targets by 1. walkability 2. distance for our best targets
                    bool isPrimaryTarget = (i == 0);
                    GridPoint point = targetPoints[i];

                    //Step 4: Determine what ability will have more than 1 target

                    List<GridPoint> abilityArea = GridZoneController.GetEntireEffectAreaGridPoints(point, jumpComponent, unit.Allegiance);
                    List<GridPoint> intersectingPoints = GetIntersectingPoints(abilityArea, abilityApplicableSquares);

                    if (intersectingPoints.Count > 0)
                    {
                        //Step 5: Pick a point that best gets us a movement closer or further to maximize ability efficiency
                        GridPoint jumpPoint = intersectingPoints[Random.Range(0, intersectingPoints.Count)];
                        //Get a random point that is closest or farthest
                        if (!isPrimaryTarget || abilityComponent.Type == AbilityType.Offensive)
                        {
                            jumpPoint = GetRandomClosestPoint(intersectingPoints, primaryTarget.GridPoint);
                        }
                        else
                        {
                            jumpPoint = GetRandomFarthestPoint(intersectingPoints, primaryTarget.GridPoint);
                        }
                        return new SolvedAimedAction(unit, abilityComponent, jumpPoint);
                    }
                }
            }

            //If we couldn't find squares that work before that have jump-to-ability spots, just find the closest path to the target
            List<GridPoint> path = AStar.astar.FindPath(unit.GridPoint, primaryTarget.GridPoint, unit.Allegiance);
            List<GridPoint> fartherPath = GetIntersectingPoints(path, abilityApplicableSquares);
            GridPoint fartherPoint = new GridPoint();

            if (fartherPath.Count > 1)
            {
                fartherPoint = fartherPath[fartherPath.Count - 1];
            }
            else//AStar couldn't find a path, so just move to the closest point found.
            {
                fartherPoint = GetRandomClosestPoint(abilityApplicableSquares, primaryTarget.GridPoint);
            }

            return new SolvedAimedAction(unit, abilityComponent, fartherPoint);
        }
    }
}
