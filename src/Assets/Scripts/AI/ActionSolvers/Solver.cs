/*
 * Shared helpers for the AI action solvers, which inherit from this class and combine them to turn
 * candidate squares into a destination or aim point. GetIntersectingPoints filters one point list
 * by another, and the Get...Point methods choose among the remaining points by distance to a
 * target, either deterministically or with random tie-breaking. The selectors use different
 * distance measures: GetClosestPoint and GetClosestObject use GridPoint.Distance, while the random
 * variants use DistanceManhattan.
 */
using UnityEngine;
using SolroRel.Units;
using SolroRel.Targeting;
using System.Collections.Generic;
using SolroRel.Zones;

namespace SolroRel.AI.ActionSolvers
{
    public abstract class Solver
    {
        protected Solver()
        {

        }

        /// <summary>
        /// Get points that exist in both given lists
        /// </summary>
        /// <param name="pointsA"></param>
        /// <param name="pointsB"></param>
        /// <returns></returns>
        protected List<GridPoint> GetIntersectingPoints(List<GridPoint> pointsA, List<GridPoint> pointsB)
        {
            List<GridPoint> intersectingPoints = new List<GridPoint>();

            // Keeps pointsA's order and any duplicates in it; each Contains is a linear scan, so
            // the cost grows with the size of A times the size of B.
            for (int i = 0; i < pointsA.Count; i++)
            {
                if (pointsB.Contains(pointsA[i]))
                {
                    intersectingPoints.Add(pointsA[i]);
                }
            }
            return intersectingPoints;
        }

        /// <summary>
        /// Get the point that is closest to the target.
        /// </summary>
        /// <param name="points"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        protected GridPoint GetClosestPoint(List<GridPoint> points, GridPoint target)
        {
            // points must be non-empty, because indexing an empty list throws. Ties keep the
            // earliest point, since only a strictly smaller distance replaces it.
            GridPoint chosenPoint = points[0];
            float minDistance = GridPoint.Distance(chosenPoint, target);

            for (int i = 1; i < points.Count; i++)
            {
                float distance = GridPoint.Distance(points[i], target);
                if (distance < minDistance)
                {
                    chosenPoint = points[i];
                    minDistance = distance;
                }
            }

            return chosenPoint;
        }

        protected GridPoint GetRandomClosestPoint(List<GridPoint> points, GridPoint target)
        {
            // Any finite distance is below PositiveInfinity, so the first point always replaces
            // this copy. For example, Manhattan distances 3, 2, 2, 5 end with the two points at 2,
            // and one of those is returned.
            List<GridPoint> equidistantPoints = new List<GridPoint>(points);
            float minDistance = float.PositiveInfinity;

            for (int i = 0; i < points.Count; i++)
            {
                float distance = GridPoint.DistanceManhattan(points[i], target);
                if (distance < minDistance)
                {
                    equidistantPoints = new List<GridPoint>();
                    equidistantPoints.Add(points[i]);
                    minDistance = distance;
                }
                else if (distance == minDistance)
                {
                    equidistantPoints.Add(points[i]);
                }
            }

            // Random.Range with int arguments excludes the maximum, so every index of the tie list
            // can be chosen.
            return equidistantPoints[Random.Range(0, equidistantPoints.Count)];
        }

        protected GridPoint GetRandomFarthestPoint(List<GridPoint> points, GridPoint target)
        {
            List<GridPoint> equidistantPoints = new List<GridPoint>(points);
            // Starting at 0 means points exactly on the target tie with it and are appended to the
            // full starting copy; the copy is replaced only once a point lies farther than 0.
            float maxDistance = 0;

            for (int i = 0; i < points.Count; i++)
            {
                float distance = GridPoint.DistanceManhattan(points[i], target);
                if (distance > maxDistance)
                {
                    equidistantPoints = new List<GridPoint>();
                    equidistantPoints.Add(points[i]);
                    maxDistance = distance;
                }
                else if (distance == maxDistance)
                {
                    equidistantPoints.Add(points[i]);
                }
            }

            return equidistantPoints[Random.Range(0, equidistantPoints.Count)];
        }

        /// <summary>
        /// Get the closest object from the point that the list of abilities can be used on
        /// </summary>
        /// <param name="combatObjects"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        protected ICombatObject GetClosestObject(List<ICombatObject> combatObjects, GridPoint target)
        {
            // Returns null for an empty list; when distances are equal, the earlier object wins.
            ICombatObject combatObject = null;
            float minDistance = float.PositiveInfinity;

            //Check every object, including the first one, to find the closest
            for (int i = 0; i < combatObjects.Count; i++)
            {
                float distance = GridPoint.Distance(combatObjects[i].GridPoint, target);
                if (distance < minDistance)
                {
                    combatObject = combatObjects[i];
                    minDistance = distance;
                }
            }

            return combatObject;
        }

        /// <summary>
        /// Get first object in the targets list that exists in the zone given.
        /// </summary>
        /// <param name="targets"></param>
        /// <param name="zone"></param>
        /// <returns></returns>
        protected ITargetable GetHighestPriorityTargetInZone(List<ITargetable> targets, List<GridPoint> zone)
        {
            // Returns the first target in list order whose square lies in the zone, so the
            // caller's ordering sets the priority; returns null when none does.
            for (int i = 0; i < targets.Count; i++)
            {
                if (zone.Contains(targets[i].GridPoint))
                {
                    return targets[i];
                }
            }

            return null;
        }
    }
}
