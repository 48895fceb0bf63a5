/*
 * Decides whether a straight sight line between two grid squares is blocked, first by walls and
 * then, optionally, by units not of the viewer's allegiance. Both checks work in a doubled
 * coordinate space where square (x, y) has its centre at (2x+1, 2y+1). Each blocking square is a
 * plus shape: two length-2 segments through that centre. The sight line runs between the two
 * squares' centres. Each check first scans a bounding box cheaply to see whether any blocker
 * exists, and only then runs segment intersection tests.
 */
using UnityEngine;
using SolroRel.GridSystem;

namespace SolroRel.LineOfSightSystem
{
    public class LineOfSight
    {
        /// <summary>
        /// Terrain only; units never block this overload.
        /// </summary>
        public static bool HasLineOfSightFromTo(GridPoint from, GridPoint to)
        {
            bool foundIntersection = FoundTerrainIntersection(from, to, DungeonController.Instance.CurrentGridData.GetGrid());
            if (foundIntersection)
                return false;

            return true;
        }

        public static bool HasLineOfSightFromTo(GridPoint from, GridPoint to, Allegiance ownerFaction, bool ignoreUnitLoS)
        {
            bool foundIntersection = FoundTerrainIntersection(from, to, DungeonController.Instance.CurrentGridData.GetGrid());
            if (foundIntersection)
                return false;

            // When ignoreUnitLoS is true, only walls can block.
            if (!ignoreUnitLoS)
            {
                bool foundFactionIntersection = FoundFactionIntersection(from, to, ownerFaction, DungeonController.Instance.SquareScripts);
                if (foundFactionIntersection)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true as soon as the sight line crosses either arm of any wall's plus. For
        /// example, from (2,3) to (5,3) the box is x 1..6, y 2..4. The line runs from (5,7) to
        /// (11,7), and a wall at (3,3) is centred at (7,7). The line passes through that point,
        /// crossing the arm from (7,6) to (7,8).
        /// </summary>
        private static bool FoundTerrainIntersection(GridPoint squareA, GridPoint squareB, ISquare[,] terrainGrid)
        {
            // Min and Max points to compare against collision
            int min_x = Mathf.Clamp(Mathf.Min(squareA.x - 1, squareB.x - 1), 0, terrainGrid.GetLength(0) - 1);
            // The box is widened by one square on every side, and clamping keeps it inside the
            // array, so edge squares never index out of range.
            int max_x = Mathf.Clamp(Mathf.Max(squareA.x + 1, squareB.x + 1), 0, terrainGrid.GetLength(0) - 1);
            int min_y = Mathf.Clamp(Mathf.Min(squareA.y - 1, squareB.y - 1), 0, terrainGrid.GetLength(1) - 1);
            int max_y = Mathf.Clamp(Mathf.Max(squareA.y + 1, squareB.y + 1), 0, terrainGrid.GetLength(1) - 1);

            // Found Intersection?
            bool found = false;
            for (int x = min_x; x < max_x + 1; ++x)
            {
                for (int y = min_y; y < max_y + 1; ++y)
                {
                    if (terrainGrid[x, y].Type == SquareType.Wall)
                    {
                        found = true;
                        break;
                    }
                }
                if (found)
                    break;
            }

            // Sighting Validated, safe to exit
            if (!found)
                return false;

            // Check for collision
            GridPoint aVectorPoint = GetCenterVisualPointForSquareAt(squareA);
            GridPoint bVectorPoint = GetCenterVisualPointForSquareAt(squareB);

            // Essentially diablo FOV cutting
            for (int x = min_x; x < max_x + 1; ++x)
            {
                for (int y = min_y; y < max_y + 1; ++y)
                {
                    if (terrainGrid[x, y].Type != SquareType.Wall)
                        continue;

                    GridPoint currentSquaresCenterPoint = GetCenterVisualPointForSquareAt(x, y);
                    // This arm lies along x, from centre-1 to centre+1; the next pair lies along
                    // y.
                    GridPoint vertA = currentSquaresCenterPoint + new GridPoint(-1, 0);
                    GridPoint vertB = currentSquaresCenterPoint + new GridPoint(1, 0);

                    if (Geometry.doLinesIntersect(aVectorPoint, bVectorPoint, vertA, vertB))
                        return true;

                    GridPoint horzA = currentSquaresCenterPoint + new GridPoint(0, 1);
                    GridPoint horzB = currentSquaresCenterPoint + new GridPoint(0, -1);

                    if (Geometry.doLinesIntersect(aVectorPoint, bVectorPoint, horzA, horzB))
                        return true;
                }
            }

            // Well darn
            return false;
        }

        /// <summary>
        /// A single unit never blocks; the line counts as blocked only when it crosses the plus
        /// shapes of two such units. Unlike the terrain box, this box is not widened, but it
        /// includes both endpoint squares.
        /// </summary>
        private static bool FoundFactionIntersection(GridPoint squareA, GridPoint squareB, Allegiance ownerFaction, ISquareScript[,] squareScripts)
        {
            int min_x = Mathf.Clamp(Mathf.Min(squareA.x, squareB.x), 0, squareScripts.GetLength(0) - 1);
            int max_x = Mathf.Clamp(Mathf.Max(squareA.x, squareB.x), 0, squareScripts.GetLength(0) - 1);
            int min_y = Mathf.Clamp(Mathf.Min(squareA.y, squareB.y), 0, squareScripts.GetLength(1) - 1);
            int max_y = Mathf.Clamp(Mathf.Max(squareA.y, squareB.y), 0, squareScripts.GetLength(1) - 1);

            // Count intersections
            int intersections = 0;
            // Note: inclusive on max point
            for (int x = min_x; x < max_x + 1; ++x)
            {
                for (int y = min_y; y < max_y + 1; ++y)
                {
                    ISquareScript squareScript = squareScripts[x, y];

                    // Skips empty slots, open squares and unoccupied squares.
                    if (squareScript == null || squareScript.IsOpen || !squareScript.IsOccupied)
                        continue;

                    Allegiance squareOccupantFaction = squareScript.OccupyingObject.Allegiance;
                    // The pre-count ignores the owner's allegiance and Allegiance.None.
                    if (squareOccupantFaction != ownerFaction && squareOccupantFaction != Allegiance.None)
                        ++intersections;
                }
            }

            // Sighting Validated, safe to exit
            if (intersections < 2)
                return false;

            // Check for collision line
            GridPoint aVectorPoint = GetCenterVisualPointForSquareAt(squareA);
            GridPoint bVectorPoint = GetCenterVisualPointForSquareAt(squareB);

            // Reset count
            intersections = 0;

            // Essentially diablo FOV cutting
            for (int x = min_x; x < max_x + 1; ++x)
            {
                for (int y = min_y; y < max_y + 1; ++y)
                {
                    ISquareScript squareScript = squareScripts[x, y];

                    if (squareScript == null || squareScript.IsOpen || !squareScript.IsOccupied)
                        continue;

                    // This pass skips only the owner's allegiance, so occupants with
                    // Allegiance.None can count here.
                    if (squareScript.OccupyingObject.Allegiance == ownerFaction)
                        continue;

                    GridPoint currentSquaresCenterPoint = GetCenterVisualPointForSquareAt(x, y);
                    bool found = false;
                    GridPoint vertA = currentSquaresCenterPoint + new GridPoint(-1, 0);
                    GridPoint vertB = currentSquaresCenterPoint + new GridPoint(1, 0);

                    if (Geometry.doLinesIntersect(aVectorPoint, bVectorPoint, vertA, vertB))
                        found = true;

                    GridPoint horzA = currentSquaresCenterPoint + new GridPoint(0, 1);
                    GridPoint horzB = currentSquaresCenterPoint + new GridPoint(0, -1);

                    if (Geometry.doLinesIntersect(aVectorPoint, bVectorPoint, horzA, horzB))
                        found = true;

                    // Crossing both arms of one unit still adds only one to the count.
                    if (found)
                        ++intersections;

                    // Just give up if two of these are found
                    if (intersections >= 2)
                        return true;
                }
            }

            return false;
        }

        // Convert to visual points
        private static GridPoint GetCenterVisualPointForSquareAt(int x, int y)
        {
            // Doubling and adding one puts each centre on odd coordinates, so the ±1 arms end on
            // the square's even-numbered borders.
            return new GridPoint((x * 2) + 1, (y * 2) + 1);
        }

        private static GridPoint GetCenterVisualPointForSquareAt(GridPoint point)
        {
            return GetCenterVisualPointForSquareAt(point.x, point.y);
        }
    }
}
