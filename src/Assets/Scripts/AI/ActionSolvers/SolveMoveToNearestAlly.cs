using UnityEngine;
using System.Collections.Generic;
using SolroRel.Units;
using SolroRel.AI.ActionSolvers;
using SolroRel.Zones;
using SolroRel.UnitGroups;
using SolroRel.Targeting;
using SolroRel.Abilities;
using SolroRel.Factions;

namespace SolroRel.AI.ActionSolvers
{
    public class SolveMoveToNearestAlly : Solver
    {
        public SolveMoveToNearestAlly()
        {
        }

        /// <summary>
        /// Move to the nearest ally within moverange. If no allies are within moverange across all 4 squares, find the closest square to the nearest ally
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="abilityComponent"></param>
        /// <returns></returns>
        public SolvedMoveAction Solve(IUnitScript unit, IAbilityComponent abilityComponent)
        {
            SolvedMoveAction move = null;

            //Find our closest ally using the their priority.
            ITargetable priorityAlly = UnitHelper.GetHighestPriorityAllyTarget(unit.Allegiance);

            //Get the desired allies' attack zone
            //The ability is irrelevant
            //We need to figure out the squares for an intersection check
            //Get all points where the unit can walk to
            //Check for intersection with the intended target gridpoints
            //Move there
            List<GridPoint> priorityAllyAreaSquares = GridZoneController.GetEntireEffectAreaGridPoints(priorityAlly.GridPoint, abilityComponent, unit.Allegiance);
            // Squares reachable this turn within MovementRange. The ability area around the ally
            // only defines which squares count as near enough.
            List<GridPoint> walkableSquaresInRange = GridZoneController.GetWalkablePointsFrom(unit.CurrentSquare, unit.MovementRange, unit);

            List<GridPoint> intersectingSquares = GetIntersectingPoints(priorityAllyAreaSquares, walkableSquaresInRange);

            // Any reachable square inside the ally's area will do, so one is picked at random and
            // the result varies between runs.
            if (intersectingSquares.Count > 0)
            {
                //Get a random point that "intersects" our vulnerable targets.
                GridPoint chosenPoint = intersectingSquares[Random.Range(0, intersectingSquares.Count)];
                move = new SolvedMoveAction(unit, chosenPoint);
            }
            else //No intersecting squares found from above, no squares are in moverange for target vulnerability. Move there the closest we can to the target.
            {
                //Just get the closest point to the unit overall
                GridPoint chosenPoint = GetClosestPoint(walkableSquaresInRange, priorityAlly.GridPoint);
                // GetClosestPoint reads index 0, so at least one walkable square is required. Ties
                // keep the earliest square.
                move = new SolvedMoveAction(unit, chosenPoint);
            }

            return move;
        }
    }
}
