/*
 * Computes sets of grid squares for a tactical map: the squares a unit can reach within a step
 * budget, checks for moving between neighbouring squares, facing and rotation angles, and the
 * squares an ability covers. The movement search is a recursive flood fill over path nodes. It
 * keeps its progress on the squares themselves (CheckedWithSteps, WasChecked, Walkable), so it
 * must begin with DungeonController.ResetWalkableProperties. Ability areas start from the
 * ability's orthogonal or diagonal template. The template is rotated by a rotation index and
 * shifted onto the centre. Off-grid and non-Normal squares are then dropped, and the rest are
 * filtered by line of sight from the centre.
 */
using SolroRel.Abilities;
using SolroRel.LineOfSightSystem;
using SolroRel.Pathfinding;
using SolroRel.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using SolroRel.GridSystem;

namespace SolroRel.Zones
{
	public static class GridZoneController
	{		
		/// <summary>
		/// Returns the squares reachable from squareScript within steps moves. The start square is
		/// included only when it is open or holds walkingUnit itself. Squares holding allies are
		/// crossed but not returned, and squares holding opponents are never returned and end the
		/// walk there.
		/// </summary>
		public static List<GridPoint> GetWalkablePointsFrom(ISquareScript squareScript, int steps, ICombatObject walkingUnit)
		{
			List<GridPoint> walkablePoints = new List<GridPoint>();

			// The walk reads and writes Walkable and CheckedWithSteps on the squares, so they are
			// reset before each search.
			DungeonController.ResetWalkableProperties();
			
			// The start square uses up one count. With steps 2, the start is marked 3, its
			// neighbours 2 and theirs 1, where the budget reaches 0 and the walk stops, so squares
			// two moves away are the farthest reached.
			steps++;

			WalkFromSquare(squareScript, steps, -1, walkablePoints, walkingUnit);

			return walkablePoints;
		}

		private static void WalkFromSquare(ISquareScript squareScript, int steps, int fromDir, List<GridPoint> walkablePoints, ICombatObject walkingUnit)
		{
			// Records the budget this square was reached with. Later arrivals with no more budget
			// than this are skipped, which stops endless recursion while still letting a square be
			// revisited by a route that leaves more budget.
			squareScript.CheckedWithSteps = steps;
			steps--;

			squareScript.WasChecked = true;

			// A square already marked Walkable was added earlier, so this check keeps the list
			// free of duplicates when a better route revisits it.
			if (!squareScript.Walkable)
			{
				if (squareScript.IsOpen)
				{
					squareScript.Walkable = true;
					walkablePoints.Add(squareScript.GridPoint);
				}
				else if (squareScript.IsOccupied)
				{
					// The walking unit's own square counts as reachable. A square held by an ally
					// is neither added nor a stop, so the walk passes through it.
					if(squareScript.IsOccupiedByUnit && squareScript.OccupyingObject == walkingUnit)
					{
						squareScript.Walkable = true;
						walkablePoints.Add(squareScript.GridPoint);
					}
					else if(squareScript.OccupyingObject.Allegiance != walkingUnit.Allegiance)
					{
						// An opposing unit blocks: its square is not added and no neighbours are
						// explored from it.
						steps = 0;
					}
				}
			}

			if(steps <= 0)
			{
				return;
			}

			PathNode pathNode = PathNode.GetPathNode(squareScript.X, squareScript.Y);

			// Passing -1 makes all eight neighbour directions get explored.
			var dirsToCheck = GetDirectionsToCheck(-1);

			for (int i = 0; i < dirsToCheck.Length; i++)
			{
				int dir = dirsToCheck[i];

				// Edge squares have null neighbour slots. Path node neighbours carry the grid row
				// in z.
				if (pathNode.neighbors[dir] == null) { continue; }
			
				ISquareScript neighborSquare = DungeonController.GetSquareScript(pathNode.neighbors[dir].x, pathNode.neighbors[dir].z);

				// Skips a neighbour already reached with at least this much budget left.
				if (neighborSquare.CheckedWithSteps >= steps) { continue; }

				if (!CanWalkDiagonal(squareScript.GridPoint, neighborSquare.GridPoint, walkingUnit.Allegiance)) { continue; }

				if (!CanWalkBetween(squareScript, neighborSquare)) { continue; }

				WalkFromSquare(neighborSquare, steps, dir, walkablePoints, walkingUnit);
			}
		}

		/// <summary>
		/// Maps a direction index to the indices to explore next. -1 or any value outside 0 to 7
		/// gives all eight, 0 to 3 give five, and 4 to 7 give three; each list includes the index
		/// itself.
		/// </summary>
		private static int[] GetDirectionsToCheck(int fromDir)
		{
			switch (fromDir)
			{
				case -1:
					return new int[8] { 0, 1, 2, 3, 4, 5, 6, 7 };
				case 0:
					return new int[5] { 0, 1, 3, 4, 7 };
				case 1:
					return new int[5] { 0, 1, 2, 4, 5 };
				case 2:
					return new int[5] { 1, 2, 3, 5, 6 };
				case 3:
					return new int[5] { 0, 2, 3, 6, 7 };
				case 4:
					return new int[3] { 0, 1, 4 };
				case 5:
					return new int[3] { 1, 2, 5 };
				case 6:
					return new int[3] { 2, 3, 6 };
				case 7:
					return new int[3] { 0, 3, 7 };
			}

			return new int[8] { 0, 1, 2, 3, 4, 5, 6, 7 };
		}

		/// <summary>
		/// True when a step from pointA to pointB is allowed for the allegiance. pointB must not
		/// hold an opposing unit, and at most one of the two squares flanking the step may be
		/// non-Normal or hold an opponent. The offsets are clamped to -1..1, so only squares next
		/// to pointA are checked; for A (3,3) and B (4,4) these are (3,4) and (4,3).
		/// </summary>
		public static bool WalkableForAllegiance(GridPoint pointA, GridPoint pointB, Allegiance walkingUnitAllegiance)
		{
			//can't walk on a square with an opposing unit
			var occupiedSquare = DungeonController.GetSquareScript(pointB.x, pointB.y);
			if (occupiedSquare != null && occupiedSquare.IsOccupied && occupiedSquare.OccupyingObject.Allegiance != walkingUnitAllegiance) { return false; }

			int stepSizeX = Mathf.Clamp(pointB.x - pointA.x, -1, 1);
			int stepSizeY = Mathf.Clamp(pointB.y - pointA.y, -1, 1);

			int wallsBlocking = 0;

			// For a straight step from (3,3) to (3,4), the two squares checked are (3,4), which is
			// pointB, and (3,3), which is pointA itself.
			var northOrSouth = DungeonController.GetSquareScript(pointA.x, pointA.y + stepSizeY);

			if (SquareIsBlockedByWallOrOpponent(northOrSouth, walkingUnitAllegiance))
			{
				wallsBlocking++;
			}
		
			var eastOrWest = DungeonController.GetSquareScript(pointA.x + stepSizeX, pointA.y);

			if (SquareIsBlockedByWallOrOpponent(eastOrWest, walkingUnitAllegiance))
			{
				wallsBlocking++;
			}

			return wallsBlocking < 2;
		}

		/// <summary>
		/// Path nodes store the grid row in z, which becomes GridPoint.y.
		/// </summary>
		public static bool WalkableForAllegiance(PathNode nodeA, PathNode nodeB, Allegiance walkingUnitAllegiance)
		{
			return WalkableForAllegiance(new GridPoint(nodeA.x, nodeA.z), new GridPoint(nodeB.x, nodeB.z), walkingUnitAllegiance);
		}


		/// <summary>
		/// Straight steps always pass. A diagonal is refused only when both corner squares it cuts
		/// past are blocked by a non-Normal square or an opponent. Unlike WalkableForAllegiance,
		/// this does not check who occupies the destination.
		/// </summary>
		public static bool CanWalkDiagonal(GridPoint pointA, GridPoint pointB, Allegiance walkingUnitAllegiance)
		{
			int stepSizeX = Mathf.Clamp(pointB.x - pointA.x, -1, 1);
			int stepSizeY = Mathf.Clamp(pointB.y - pointA.y, -1, 1);

			if (Mathf.Abs(stepSizeX) + Mathf.Abs(stepSizeY) < 2) { return true; }

			//diagonal movement. 

			int wallsBlocking = 0;

			var northOrSouth = DungeonController.GetSquareScript(pointA.x, pointA.y + stepSizeY);

			if (SquareIsBlockedByWallOrOpponent(northOrSouth, walkingUnitAllegiance))
			{
				wallsBlocking++;
			}
		
			var eastOrWest = DungeonController.GetSquareScript(pointA.x + stepSizeX, pointA.y);

			if (SquareIsBlockedByWallOrOpponent(eastOrWest, walkingUnitAllegiance))
			{
				wallsBlocking++;
			}

			return wallsBlocking < 2;
		}

		/// <summary>
		/// A missing (off-grid) square or an open one never blocks. A non-Normal square, or one
		/// holding a unit of another allegiance, does block; an ally does not.
		/// </summary>
		private static bool SquareIsBlockedByWallOrOpponent(ISquareScript squareScript, Allegiance referenceAllegiance)
		{
			if (squareScript == null || squareScript.IsOpen)
			{
				return false;
			}

			if (squareScript.Type != SquareType.Normal 
				|| (squareScript.IsOccupied && squareScript.OccupyingObject.Allegiance != referenceAllegiance))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Uses the path node graph and is stricter than CanWalkDiagonal. The step needs a valid
		/// direction index, squareA needs a path node with a neighbour in that direction, and both
		/// flanking squares must exist and be Normal. For (3,3) to (4,4), both (3,4) and (4,3) must
		/// be Normal; for a straight step the two checked are squareB and squareA itself.
		/// </summary>
		public static bool CanWalkBetween(ISquareScript squareA, ISquareScript squareB)
		{
			GridPoint pathGridPointDirection = squareB.GridPoint - squareA.GridPoint;
			
			int pathDirIndex = AStar.astar.GetDirIndex(pathGridPointDirection);

			// A negative index is taken to mean there is no valid direction between the squares.
			if(pathDirIndex < 0)
			{
				return false;
			}

			PathNode squarePathNode = PathNode.GetPathNode(squareA.X, squareA.Y);

			if (!squarePathNode || !squarePathNode.neighbors[pathDirIndex])
			{
				return false;
			}

			ISquareScript northOrSouth = DungeonController.GetSquareScript(squareA.X, squareA.Y + pathGridPointDirection.y);

			if (northOrSouth == null || northOrSouth.Type != SquareType.Normal) { return false; }

			ISquareScript eastOrWest = DungeonController.GetSquareScript(squareA.X + pathGridPointDirection.x, squareA.Y);

			if (eastOrWest == null || eastOrWest.Type != SquareType.Normal) { return false; }

			return true;
		}

		public static bool CanWalkBetween(GridPoint pointA, GridPoint pointB)
			{
			ISquareScript squareA = DungeonController.GetSquareScript(pointA.x, pointA.y);
			ISquareScript squareB = DungeonController.GetSquareScript(pointB.x, pointB.y);

			return CanWalkBetween(squareA, squareB);
		}

		public static void UpdateUnitFacing(IUnitScript unitScript, GridPoint pointA, GridPoint pointB)
			{
			float facing = GetFacingAngleBetweenTwoPoints(pointA, pointB);

			unitScript.SetUnitFacing(facing);
		}

		/// <summary>
		/// Converts the counterclockwise Atan2 angle into one measured clockwise from +y, offset by
		/// 360. (0,1) gives 360, (1,0) gives 450, (0,-1) gives 540 and (-1,0) gives 270. The result
		/// lies in [270, 630) and is not wrapped into 0..360.
		/// </summary>
		private static float GetFacingAngleBetweenTwoPoints(GridPoint pointA, GridPoint pointB)
		{
			GridPoint dir = pointB - pointA;

			float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

			angle = 360 - angle;

			angle += 90;

			return angle;
		}

		/// <summary>
		/// Even rotation indices use the orthogonal template and odd ones the diagonal template.
		/// The template is copied into a new list so the rotation, which replaces entries in place,
		/// leaves the ability's own list unchanged.
		/// </summary>
		private static List<AreaEffectPoint> GetAreaEffectZone(IAbilityComponent abilityComponent, int rotationIndex = 0)
		{
			bool orthogonal = (rotationIndex % 2 == 0);

			var areaPoints = new List<AreaEffectPoint>();

			//Get initial effect zone and rotate the points to match rotation index
			if (orthogonal)
			{ //orthogonal Directions
				areaPoints = new List<AreaEffectPoint>(abilityComponent.OrthogonalAreaEffect.Points);
			}
			else // Diagonal
			{
				areaPoints = new List<AreaEffectPoint>(abilityComponent.DiagonalAreaEffect.Points);
			}

			areaPoints = RotateAreaEffectPoints(areaPoints, rotationIndex);

			return areaPoints;
		}

		/// <summary>
		/// Rotation indices count 45-degree steps counterclockwise, starting from +y. (0,1) gives
		/// 0, (-1,0) gives 2, (0,-1) gives 4, (1,0) gives 6 and (1,1) gives 7.
		/// </summary>
		public static int GetClosestRotationIndexBetweenTwoPoints(GridPoint pointA, GridPoint pointB)
		{
			GridPoint vectorBetweenPoints = pointB - pointA;

			float angle = Mathf.Atan2(vectorBetweenPoints.y, vectorBetweenPoints.x) * Mathf.Rad2Deg;

			return GetRotationIndex(angle);
		}

		//angle in degrees
		private static int GetRotationIndex(float angle)
		{
			// Shifts the angle so that +y is 0, then wraps it into 0..360. Angles within 22.5
			// degrees below 360 round to 8: (1,3) gives 71.6, then 341.6, then 7.59, which rounds
			// to 8. Since 8 is even and matches no rotation branch, it acts as 0.
			angle -= 90;

			while (angle < 0)
			{
				angle += 360;
			}

			while (angle > 360)
			{
				angle -= 360;
			}

			return Mathf.RoundToInt(angle / 45f);
		}

		/// <summary>
		/// Each odd index shares the turn of the even index after it (1 with 2, 3 with 4, 5 with 6,
		/// 7 with 0). So the diagonal template is laid out facing (1,1) and the orthogonal one
		/// facing (0,1). Entries are replaced in the given list, which is also the one returned.
		/// </summary>
		private static List<AreaEffectPoint> RotateAreaEffectPoints(List<AreaEffectPoint> areaEffectPoints, int rotationIndex)
		{
			if (rotationIndex == 0 || rotationIndex == 7)
			{
				return areaEffectPoints;
			}

			if (rotationIndex == 2 || rotationIndex == 1)
			{
				// Turns 90 degrees counterclockwise: (x, y) becomes (-y, x), so (0,1) becomes
				// (-1,0).
				for (int i = 0; i < areaEffectPoints.Count; i++)
				{
					//flips the x and the y, switches one for negative
					int newX = -areaEffectPoints[i].y;
					int newY = areaEffectPoints[i].x;
					areaEffectPoints[i] = new AreaEffectPoint(newX, newY, areaEffectPoints[i].value);
				}
			}
			else if (rotationIndex == 4 || rotationIndex == 3)
			{
				// Turns 180 degrees.
				for (int i = 0; i < areaEffectPoints.Count; i++)
				{
					//switches both the x and the y for negative
					int newX = -areaEffectPoints[i].x;
					int newY = -areaEffectPoints[i].y;
					areaEffectPoints[i] = new AreaEffectPoint(newX, newY, areaEffectPoints[i].value);
				}
			}
			else if (rotationIndex == 6 || rotationIndex == 5)
			{
				// Turns 90 degrees clockwise: (x, y) becomes (y, -x), so (0,1) becomes (1,0).
				for (int i = 0; i < areaEffectPoints.Count; i++)
				{
					//flips the x and the y, switches other for negative
					int newX = areaEffectPoints[i].y;
					int newY = -areaEffectPoints[i].x;
					areaEffectPoints[i] = new AreaEffectPoint(newX, newY, areaEffectPoints[i].value);
				}
			}

			return areaEffectPoints;
		}

		/// <summary>
		/// Moves template offsets onto the grid around offset, then drops points that fall off the
		/// grid or on non-Normal squares. Removal runs backwards so RemoveAt does not skip the
		/// entry that slides into place.
		/// </summary>
		private static List<AreaEffectPoint> OffsetAreaEffectPoints(List<AreaEffectPoint> areaEffectPoints, GridPoint offset)
		{
			for (int i = 0; i < areaEffectPoints.Count; i++)
			{
				areaEffectPoints[i] = new AreaEffectPoint(areaEffectPoints[i].GridPoint + offset, areaEffectPoints[i].value);
			}
			
			if(areaEffectPoints.Count > 0)
			{
				for(int i = areaEffectPoints.Count -1; i >= 0; i--)
				{
					var squareScript = DungeonController.GetSquareScript(areaEffectPoints[i].GridPoint);

					if (squareScript == null || squareScript.Type != SquareType.Normal) {

						areaEffectPoints.RemoveAt(i);
					}
				}
			}

			return areaEffectPoints;
		}

		/// <summary>
		/// Drops points not visible from center but always keeps center itself. An empty input
		/// returns a new empty list rather than the argument.
		/// </summary>
		private static List<AreaEffectPoint> RemovePointsNotInLineOfSight(List<AreaEffectPoint> areaEffectPoints, GridPoint center)
		{
			if (areaEffectPoints.Count == 0)
			{
				return new List<AreaEffectPoint>();
			}

			for (int i = areaEffectPoints.Count - 1; i >= 0; i--)
			{
				if (center == areaEffectPoints[i].GridPoint)
				{
					continue;
				}

				if (!LineOfSight.HasLineOfSightFromTo(center, areaEffectPoints[i].GridPoint))
				{
					areaEffectPoints.RemoveAt(i);
				}
			}

			return areaEffectPoints;
		}

		/// <summary>
		/// Same filter, but passes the source allegiance and the ignore-opponents flag on to the
		/// line of sight check.
		/// </summary>
		private static List<AreaEffectPoint> RemovePointsNotInLineOfSight(List<AreaEffectPoint> areaEffectPoints, GridPoint center, Allegiance sourceAllegiance, bool ignoreOpponentLoS)
		{
			if (areaEffectPoints.Count == 0)
			{
				return new List<AreaEffectPoint>();
			}

			for (int i = areaEffectPoints.Count - 1; i >= 0; i--)
			{
				if (center == areaEffectPoints[i].GridPoint)
				{
					continue;
				}

				if (!LineOfSight.HasLineOfSightFromTo(center, areaEffectPoints[i].GridPoint, sourceAllegiance, ignoreOpponentLoS))
				{
					areaEffectPoints.RemoveAt(i);
				}
			}

			return areaEffectPoints;
		}

		/// <summary>
		/// Keeps only points on existing, open squares, and returns a new list.
		/// </summary>
		private static List<AreaEffectPoint> RemovePointsThatArentOpen(List<AreaEffectPoint> areaEffectPoints)
		{
			return areaEffectPoints.Where(areaEffectPoint => DungeonController.GetSquareScript(areaEffectPoint.GridPoint) != null && DungeonController.GetSquareScript(areaEffectPoint.GridPoint).IsOpen).ToList();
		}

		/// <summary>
		/// Squares an aimed ability actually hits. Aiming types other than the three handled yield
		/// an empty list.
		/// </summary>
		public static List<AreaEffectPoint> GetDamageZoneGridPoints(GridPoint center, IAbilityComponent abilityComponent, int rotationIndex = 0)
		{
			var points = new List<AreaEffectPoint>();

			if (abilityComponent.AimingType == AimingType.SingleTarget)
			{
				points = GetSingleSquareDamageZone(center, abilityComponent);
			}
			else if (abilityComponent.AimingType == AimingType.Directional)
			{
				points = GetDirectionalDamageZone(center, abilityComponent, rotationIndex);
			}
			else if (abilityComponent.AimingType == AimingType.Self)
			{
				points = GetAllPointsForOnSelfAbility(center, abilityComponent);
			}

			return points;
		}

		/// <summary>
		/// The template is used unrotated and centred on center.
		/// </summary>
		private static List<AreaEffectPoint> GetSingleSquareDamageZone(GridPoint center, IAbilityComponent abilityComponent)
		{
			//get the points
			var points = GetAreaEffectZone(abilityComponent, 0);
			points = OffsetAreaEffectPoints(points, center);
			points = RemovePointsNotInLineOfSight(points, center);

			return points;
		}

		private static List<AreaEffectPoint> GetDirectionalDamageZone(GridPoint center, IAbilityComponent abilityComponent, int rotationIndex)
		{
			//get the points
			var points = GetAreaEffectZone(abilityComponent, rotationIndex);
			points = OffsetAreaEffectPoints(points, center);
			points = RemovePointsNotInLineOfSight(points, center);

			return points;
		}

		public static List<GridPoint> GetEntireEffectAreaGridPoints(GridPoint center, IAbilityComponent abilityComponent, Allegiance ownerAllegiance)
		{
			var points = new List<AreaEffectPoint>();

			if (abilityComponent.AimingType == AimingType.SingleTarget)
			{
				points = GetAllPointsForSingleTargetAbility(center, abilityComponent, ownerAllegiance);
			}
			else if (abilityComponent.AimingType == AimingType.Directional)
			{
				points = GetAllPointsForDirectionalAbility(center, abilityComponent);
			}
			else if (abilityComponent.AimingType == AimingType.Self)
			{
				points = GetAllPointsForOnSelfAbility(center, abilityComponent);
			}

			List<GridPoint> gridPoints = new List<GridPoint>();

			for (int i = 0; i < points.Count; i++)
			{
				gridPoints.Add(points[i].GridPoint);
			}

			return gridPoints;
		}

		/// <summary>
		/// Collects Normal squares within RangeMax of center in both x and y, which forms a square
		/// box. It then excludes squares whose x and y distances are both below RangeMin. With
		/// RangeMax 3 and RangeMin 2 this is a 7x7 box minus its middle 3x3; RangeMin 0 removes
		/// nothing and RangeMin 1 removes only the centre.
		/// </summary>
		private static List<AreaEffectPoint> GetAllPointsForSingleTargetAbility(GridPoint center, IAbilityComponent abilityComponent, Allegiance sourceAllegiance)
		{
			var points = new List<AreaEffectPoint>();
			int minX = center.x - abilityComponent.RangeMax;
			int maxX = center.x + abilityComponent.RangeMax;
			int minY = center.y - abilityComponent.RangeMax;
			int maxY = center.y + abilityComponent.RangeMax;
			for (int y = minY; y <= maxY; y++)
			{
				for (int x = minX; x <= maxX; x++)
				{
					var squareScript = DungeonController.GetSquareScript(x, y);
					if (squareScript == null || squareScript.Type != SquareType.Normal)
					{
						continue;
					}
					points.Add(new AreaEffectPoint(squareScript.GridPoint, 0));
				}
			}

			for (int i = 0; i < points.Count; i++)
			{
				GridPoint gridPoint = points[i].GridPoint;
				int distX = Mathf.Abs(gridPoint.x - center.x);
				int distY = Mathf.Abs(gridPoint.y - center.y);
				if (distX < abilityComponent.RangeMin && distY < abilityComponent.RangeMin)
				{
					points.RemoveAt(i);
					// Steps back after RemoveAt so the entry that moved into index i is checked.
					i--;
				}
			}

			// Movement-aim abilities may only target open squares.
			if (abilityComponent.Type == AbilityType.MovementAim)
			{
				points = RemovePointsThatArentOpen(points);
			}

			// With IgnoreWallsForLineOfSight set, no line of sight filtering happens at all.
			var ignoreWallsLoS = abilityComponent.Has(SpecialProperties.IgnoreWallsForLineOfSight);

			if (!ignoreWallsLoS)
			{
				var ignoreOpponentsLoS = abilityComponent.Has(SpecialProperties.IgnoreOpponentsForLineOfSight);

				points = RemovePointsNotInLineOfSight(points, center, sourceAllegiance, ignoreOpponentsLoS);
			}

			return points;
		}
		
		/// <summary>
		/// Union of the area over all eight rotation indices.
		/// </summary>
		private static List<AreaEffectPoint> GetAllPointsForDirectionalAbility(GridPoint center, IAbilityComponent abilityComponent)
		{
			//this will get all the points at and around the unit, 
			//to give visual feedback for the area you could potentially hit

			List<AreaEffectPoint> points = new List<AreaEffectPoint>();

			for (int i = 0; i < 8; i++) // loop through all the rotation indexes
			{
				var effectArea = GetAreaEffectZone(abilityComponent, i);

				effectArea = OffsetAreaEffectPoints(effectArea, center);

				//add each point if it isn't already there
				for (int j = 0; j < effectArea.Count; j++)
				{
					// Contains keeps a single copy of points shared by several rotations.
					if (!points.Contains(effectArea[j]))
					{
						points.Add(effectArea[j]);
					}
				}
			}

			points = RemovePointsNotInLineOfSight(points, center);

			return points;
		}

		/// <summary>
		/// Self-aimed abilities use the unrotated template around center. The same result serves
		/// both the hit zone and the full area.
		/// </summary>
		private static List<AreaEffectPoint> GetAllPointsForOnSelfAbility(GridPoint center, IAbilityComponent abilityComponent)
		{
			//get the points 
			var points = GetAreaEffectZone(abilityComponent, 0);

			points = OffsetAreaEffectPoints(points, center);

			points = RemovePointsNotInLineOfSight(points, center);

			return points;
		}

		/// <summary>
		/// Spawn candidates are Normal, unoccupied squares within rangeMax of center in both x and
		/// y, including center itself when it is free.
		/// </summary>
		public static List<GridPoint> GetSpawnZone(GridPoint center, int rangeMax)
		{
			var points = new List<GridPoint>();
			int minX = center.x - rangeMax;
			int maxX = center.x + rangeMax;
			int minY = center.y - rangeMax;
			int maxY = center.y + rangeMax;
			for (int y = minY; y <= maxY; y++)
			{
				for (int x = minX; x <= maxX; x++)
				{
					var squareScript = DungeonController.GetSquareScript(x, y);
					if (squareScript == null || squareScript.Type != SquareType.Normal)
					{
						continue;
					}
					if (squareScript.IsOccupied)
					{
						continue;
					}
					points.Add(squareScript.GridPoint);
				}

			}

			return points;
		}
	}
}
