/*
 * Chooses a fleeing move: of the squares the unit can walk to this turn, the one closest to the
 * nearest squad leader, or a random walkable square when no leader is found.
 */
using UnityEngine;
using System.Collections.Generic;
using SolroRel.Units;
using SolroRel.Zones;
using SolroRel.UnitGroups;

namespace SolroRel.AI.ActionSolvers
{
    public class SolveMoveToNearestSquadLeader : Solver
    {
        public SolveMoveToNearestSquadLeader()
        {
        }

        public SolvedMoveAction Solve(IUnitScript unit)
        {
            SolvedMoveAction move = null;

            Debug.Log(string.Format("<color=red>Fleeing towards nearest squad leader!</color>"));

            // The nearest leader is measured from the unit's square with GridPoint.Distance and is
            // null when there are no squad leaders.
            ICombatObject nearestSquadLeader = GetClosestObject(UnitGroupController.GetAllSquadLeaders(), unit.GridPoint);
            List<GridPoint> walkablePoints = GridZoneController.GetWalkablePointsFrom(unit.CurrentSquare, unit.MovementRange, unit);

            if (nearestSquadLeader != null && walkablePoints.Count > 0)
            {
                // Ties between equally close squares go to the earliest walkable point.
                GridPoint movePoint = GetClosestPoint(walkablePoints, nearestSquadLeader.GridPoint);
                move = new SolvedMoveAction(unit, movePoint);
            }
            else //Generally this shouldn't happen, but there can be edge cases.
            {
                GridPoint movePoint = walkablePoints[Random.Range(0, walkablePoints.Count)];
                move = new SolvedMoveAction(unit, movePoint);
            }

            return move;
        }
    }
}
