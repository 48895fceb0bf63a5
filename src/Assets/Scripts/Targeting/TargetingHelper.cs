using UnityEngine;
using System.Collections.Generic;
using SolroRel.Abilities;
using SolroRel.Factions;
using SolroRel.Zones;
using SolroRel.Units;

namespace SolroRel.Targeting
{
    /// <summary>
    /// Effect and walk areas are recomputed on every call; nothing is cached.
    /// </summary>
    public static class TargetingHelper
    {
        /// <summary>
        /// Determines if a targetted grid point falls into the area that an ability can target.
        /// </summary>
        /// <param name="unit">Unit that will will attack.</param>
        /// <param name="abilityComponent">Ability to use.</param>
        /// <param name="targetPoint">Target point of the ability</param>
        /// <returns></returns>
        public static bool TargetPointInRange(IUnitScript unit, IAbilityComponent abilityComponent, GridPoint targetPoint)
        {
            // Range is measured from the unit's current square without moving.
            List<GridPoint> squares = GridZoneController.GetEntireEffectAreaGridPoints(unit.CurrentSquare.GridPoint, abilityComponent, unit.Allegiance);

            if (squares.Contains(targetPoint))
            {
                return true;
            }

            return false;
        }

        public static bool TargetPointInRangeAfterMoving(IUnitScript unit, IAbilityComponent abilityComponent, GridPoint targetPoint)
        {
            // Treats the area centred on the target as the squares the unit could attack it from,
            // which assumes the area reads the same in both directions.
            List<GridPoint> targetPointSquares = GridZoneController.GetEntireEffectAreaGridPoints(targetPoint, abilityComponent, unit.Allegiance);
            List<GridPoint> walkableSquaresInRange = GridZoneController.GetWalkablePointsFrom(unit.CurrentSquare, unit.MovementRange, unit);

            //See if we're in range if we were to move to another square, then attack.
            List<GridPoint> intersectingSquares = GetIntersectingPoints(targetPointSquares, walkableSquaresInRange);

            if (intersectingSquares.Count > 0)
            {
                return true;
            }

            return false;
        }

        public static bool AnyTargetPointsInRange(IUnitScript unit, IAbilityComponent abilityComponent, List<GridPoint> targetPoints)
        {
            List<GridPoint> squares = GridZoneController.GetEntireEffectAreaGridPoints(unit.CurrentSquare.GridPoint, abilityComponent, unit.Allegiance);

            // True at the first target in range. False for an empty list.
            for (int i = 0; i < targetPoints.Count; i++)
            {
                if (squares.Contains(targetPoints[i]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get points that exist in both given lists
        /// </summary>
        /// <param name="pointsA"></param>
        /// <param name="pointsB"></param>
        /// <returns></returns>
        static List<GridPoint> GetIntersectingPoints(List<GridPoint> pointsA, List<GridPoint> pointsB)
        {
            // Same rule as Solver.GetIntersectingPoints: pointsA's order and duplicates are kept.
            List<GridPoint> intersectingPoints = new List<GridPoint>();

            for (int i = 0; i < pointsA.Count; i++)
            {
                if (pointsB.Contains(pointsA[i]))
                {
                    intersectingPoints.Add(pointsA[i]);
                }
            }
            return intersectingPoints;
        }

        public static List<GridPoint> GetGridPointsFrom(List<ITargetable> targets)
        {
            // One point per target in list order. Duplicates are kept when targets share a square,
            // and null entries throw.
            List<GridPoint> points = new List<GridPoint>();
            for (int i = 0; i < targets.Count; i++)
            {
                points.Add(targets[i].GridPoint);
            }
            return points;
        }
    }
}
