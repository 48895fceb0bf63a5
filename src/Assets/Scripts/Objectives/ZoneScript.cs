/*
 * Builds an objective's zone of grid cells and draws it as ground tiles. Awake and Disable build
 * the Zone from localZonePoints offset by the object's rounded x/z position. OverrideZone replaces
 * those points with world points until the next Disable. Enable and OverrideZone spawn one child
 * square per zone point, apply the current state to each, then choose each square's sprite and
 * rotation from which of its eight neighbours are also in the zone. Highlighting and the tooltip
 * are skipped when the zone is hidden.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SolroRel.UI;

namespace SolroRel.TileObjectives
{
	[ExecuteInEditMode]
	public class ZoneScript : ObjectiveObject
	{
		/// <summary>
		/// Sprite indexes passed to ObjectiveHighlightController.GetZoneSpriteByIndex;
		/// UpdateZoneSprites picks one per square from its neighbour pattern.
		/// </summary>
		private const int NeighbourNone = 0;
		private const int NeighbourCorner = 1;
		private const int NeighbourEdge = 2;
		private const int NeighbourParrallel = 3;
		private const int NeighbourSurroundEdge = 4;
		private const int NeighbourSurround = 5;
		private const int NeighbourSurroundCornerBorders = 6;
		private const int NeighbourSurroundCornerOne = 7;
		private const int NeighbourSurroundCornerTwo = 8;
		private const int NeighbourSurroundBorderOne = 9;
		private const int NeighbourSurroundBorderTwo = 10;
		private const int NeighbourSurroundDiagonal = 11;
		private const int NeighbourSurroundBorderThree = 12;
		private const int NeighbourSurroundBorderFour = 13;
		private const int NeighbourEdgeBorder = 14;

		[Header("Zone Properties")]
		[SerializeField] protected GameObject zoneSquarePrefab;
		/// <summary>
		/// Offsets from the object's rounded position, not world cells; GetZone adds the position
		/// to each.
		/// </summary>
		[SerializeField] protected List<GridPoint> localZonePoints = new List<GridPoint>();
		[SerializeField] protected bool hidden;
		/// <summary>
		/// While set, GetZone uses _overridePoints as world cells with no transform offset; Disable
		/// clears both fields.
		/// </summary>
		private bool _zoneWasOverriden;
		private List<GridPoint> _overridePoints = new List<GridPoint>();

		/// <summary>
		/// Returns a new list so callers cannot change the zone's own point list, and an empty list
		/// before any Zone exists.
		/// </summary>
		protected override List<GridPoint> MouseOverZone { get { return _zone != null ? new List<GridPoint>(_zone.GridPoints) : new List<GridPoint>(); } }

		public List<GridPoint> LocalZonePoints { get { return new List<GridPoint>(localZonePoints); } }

		private Zone _zone;
		public Zone Zone { get { return _zone; } }
		/// <summary>
		/// Child squares spawned by GenerateZoneSquares; ClearZoneSquares destroys them and empties
		/// this list.
		/// </summary>
		private List<ObjectiveZoneSquare> _zoneSquares = new List<ObjectiveZoneSquare>();

		protected override void Awake()
		{
			base.Awake();

			// The Zone must exist before Enable, since GenerateZoneSquares iterates
			// _zone.GridPoints.
			_zone = GetZone();
		}

		public override void Enable()
		{
			base.Enable();

			GenerateZoneSquares();
		}

		public override void Disable()
		{
			base.Disable();

			ClearZoneSquares();

			// Dropping the override before GetZone makes the zone revert to transform-relative
			// points on the next enable.
			_zoneWasOverriden = false;
			_overridePoints = new List<GridPoint>();

			_zone = GetZone();
		}

		private void GenerateZoneSquares()
		{
			// Clearing first keeps repeated Enable or OverrideZone calls from stacking duplicate
			// squares.
			ClearZoneSquares();

			// When hidden or without a prefab, no squares are made, so the state loop and sprite
			// update below do nothing.
			if (!hidden && zoneSquarePrefab)
			{
				int squareIndex = 0;

				foreach (GridPoint gridPoint in _zone.GridPoints)
				{
					//Spawn the zone square
					Vector3 point = new Vector3(gridPoint.x, 0.05f, gridPoint.y);
					GameObject zoneSquare = Instantiate(zoneSquarePrefab, point, Quaternion.identity);
					zoneSquare.transform.SetParent(transform);
					zoneSquare.name = string.Format("Square {0} at {1}", squareIndex, gridPoint);

					// The prefab must carry ObjectiveZoneSquare, otherwise GetComponent yields
					// null and Setup throws.
					ObjectiveZoneSquare zoneSquareScript = zoneSquare.GetComponent<ObjectiveZoneSquare>();
					zoneSquareScript.Setup(gridPoint, objectiveColor);
					_zoneSquares.Add(zoneSquareScript);

					squareIndex++;
				}
			}

			// New squares take the objective's current state so they match the existing inactive,
			// normal or highlighted look.
			foreach (ObjectiveZoneSquare zoneSquare in _zoneSquares)
				zoneSquare.SetState(currentState);

			// Sprites are chosen only after every square exists, because each square's choice
			// depends on the full set of points.
			UpdateZoneSprites(_zoneSquares, objectiveColor);
		}

		private void ClearZoneSquares()
		{
			// Removes from the front until empty, destroying each square's GameObject as it goes.
			while (_zoneSquares.Count > 0)
			{
				Destroy(_zoneSquares[0].gameObject);
				_zoneSquares.RemoveAt(0);
			}
		}

		private Zone GetZone()
		{
			if (!_zoneWasOverriden)
			{
				List<GridPoint> worldGridPoints = new List<GridPoint>();

				foreach (GridPoint localGridPoint in localZonePoints)
				{
					// Example: position (3.6, 0, -1.2) with local point (1, 2) gives world cell (4
					// + 1, -1 + 2) = (5, 1).
					int worldX = Mathf.RoundToInt(transform.position.x) + localGridPoint.x;
					int worldY = Mathf.RoundToInt(transform.position.z) + localGridPoint.y;

					worldGridPoints.Add(new GridPoint(worldX, worldY));
				}

				return new Zone(objectName, objectiveColor, worldGridPoints);
			}

			// Override points are used as given, already in world cells.
			return new Zone(objectName, objectiveColor, _overridePoints);
		}

		public void OverrideZone(List<GridPoint> overridePoints)
		{
			_zoneWasOverriden = true;
			// Stores the caller's list itself rather than a copy.
			_overridePoints = overridePoints;

			_zone = GetZone();

			GenerateZoneSquares();
		}

		protected override void UpdateObjectState()
		{
			// Inactive takes priority over highlight, and highlight (mouse over or forced) over
			// normal.
			if (!Active)
				SetToInactive();
			else if (mouseOver || forceHighlight)
				SetToHighlighted();
			else
				SetToNormal();

			foreach (ObjectiveZoneSquare zoneSquare in _zoneSquares)
				zoneSquare.SetState(currentState);
		}

		protected override void HighlightObject()
		{
			// While highlightingObject stays set, repeat calls return early without highlighting
			// again.
			if (highlightingObject)
				return;

			highlightingObject = true;

			if (!hidden)
				ObjectiveHighlightController.HighlightZone(this, Zone, _zoneSquares);
		}

		protected override void DiplayTooltip()
		{
			// Same guard pattern as HighlightObject, using displayingTooltip.
			if (displayingTooltip)
				return;

			displayingTooltip = true;

			if (!hidden && displayTextObject != null)
				Tooltips.ShowObjectiveTooltip(displayTextObject.DisplayText);
		}

		/// <summary>
		/// Builds a 4-bit mask for each square from its orthogonal neighbours (y+1 = 1, x+1 = 2,
		/// y-1 = 4, x-1 = 8), picks a base sprite and rotation from it, then refines the choice
		/// using the four diagonal neighbours.
		/// </summary>
		private void UpdateZoneSprites(List<ObjectiveZoneSquare> zoneSquares, Color color)
		{
			List<GridPoint> gridPoints = zoneSquares.Select(item => item.GridPoint).ToList();

			for (int i = 0; i < zoneSquares.Count; i++)
			{
				ObjectiveZoneSquare zoneSquare = zoneSquares[i];

				// Skips entries whose square object has already been destroyed.
				if (!zoneSquare)
					continue;

				int x = zoneSquare.GridPoint.x;
				int y = zoneSquare.GridPoint.y;

				// Example: neighbours at y+1 and x+1 give 1 + 2 = 3, the edge case below.
				int neighbourValue = 0;

				if (gridPoints.Contains(new GridPoint(x, y + 1)))
					neighbourValue += 1;

				if (gridPoints.Contains(new GridPoint(x + 1, y)))
					neighbourValue += 2;

				if (gridPoints.Contains(new GridPoint(x, y - 1)))
					neighbourValue += 4;

				if (gridPoints.Contains(new GridPoint(x - 1, y)))
					neighbourValue += 8;

				// Diagonals only matter where both orthogonal cells next to that corner are
				// present; they select border variants.
				bool isOneDiagonalNorthEast = gridPoints.Contains(new GridPoint(x + 1, y + 1));
				bool isOneDiagonalSouthEast = gridPoints.Contains(new GridPoint(x + 1, y - 1));
				bool isOneDiagonalSouthWest = gridPoints.Contains(new GridPoint(x - 1, y - 1));
				bool isOneDiagonalNorthWest = gridPoints.Contains(new GridPoint(x - 1, y + 1));

				if (neighbourValue == 0)
				{
					zoneSquare.SetSprite(GetSprite(NeighbourNone));
				}

				//Corners
				if (neighbourValue == 1 ||
				    neighbourValue == 2 ||
				    neighbourValue == 4 ||
				    neighbourValue == 8)
				{
					zoneSquare.SetSprite(GetSprite(NeighbourCorner));

					if (neighbourValue == 1)
						zoneSquare.SetRotation(0.0f);
					else if (neighbourValue == 2)
						zoneSquare.SetRotation(90.0f);
					else if (neighbourValue == 4)
						zoneSquare.SetRotation(180.0f);
					else if (neighbourValue == 8)
						zoneSquare.SetRotation(270.0f);
				}


				//Edges
				if (neighbourValue == 3 ||
				    neighbourValue == 6 ||
				    neighbourValue == 9 ||
				    neighbourValue == 12)
				{
					zoneSquare.SetSprite(GetSprite(NeighbourEdge));

					if (neighbourValue == 3)
					{
						zoneSquare.SetRotation(0.0f);

						if (!isOneDiagonalNorthEast)
							zoneSquare.SetSprite(GetSprite(NeighbourEdgeBorder));
					}
					else if (neighbourValue == 6)
					{
						zoneSquare.SetRotation(90.0f);

						if (!isOneDiagonalSouthEast)
							zoneSquare.SetSprite(GetSprite(NeighbourEdgeBorder));
					}
					else if (neighbourValue == 9)
					{
						zoneSquare.SetRotation(270.0f);

						if (!isOneDiagonalNorthWest)
							zoneSquare.SetSprite(GetSprite(NeighbourEdgeBorder));
					}
					else if (neighbourValue == 12)
					{
						zoneSquare.SetRotation(180.0f);

						if (!isOneDiagonalSouthWest)
							zoneSquare.SetSprite(GetSprite(NeighbourEdgeBorder));
					}
				}

				// Opposite sides only: 5 is y+1 and y-1, 10 is x+1 and x-1.
				if (neighbourValue == 5 ||
				    neighbourValue == 10)
				{
					zoneSquare.SetSprite(GetSprite(NeighbourParrallel));

					if (neighbourValue == 5)
						zoneSquare.SetRotation(0.0f);
					else if (neighbourValue == 10)
						zoneSquare.SetRotation(90.0f);
				}

				// Three sides; the missing side sets the rotation (7 lacks x-1, 11 lacks y-1, 13
				// lacks x+1, 14 lacks y+1). Only the two diagonals between present sides are
				// checked, and the sprite changes when either is absent.
				if (neighbourValue == 7 ||
				    neighbourValue == 11 ||
				    neighbourValue == 13 ||
				    neighbourValue == 14)
				{
					zoneSquare.SetSprite(GetSprite(NeighbourSurroundEdge));

					if (neighbourValue == 7)
					{
						zoneSquare.SetRotation(0.0f);

						if (!isOneDiagonalSouthEast && !isOneDiagonalNorthEast)
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundCornerBorders));
						else if (!isOneDiagonalSouthEast && isOneDiagonalNorthEast)
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundCornerOne));
						else if (isOneDiagonalSouthEast && !isOneDiagonalNorthEast)
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundCornerTwo));
					}
					else if (neighbourValue == 11)
					{
						zoneSquare.SetRotation(270.0f);

						if (!isOneDiagonalNorthEast && !isOneDiagonalNorthWest)
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundCornerBorders));
						else if (!isOneDiagonalNorthEast && isOneDiagonalNorthWest)
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundCornerOne));
						else if (isOneDiagonalNorthEast && !isOneDiagonalNorthWest)
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundCornerTwo));
					}
					else if (neighbourValue == 13)
					{
						zoneSquare.SetRotation(180.0f);

						if (!isOneDiagonalNorthWest && !isOneDiagonalSouthWest)
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundCornerBorders));
						else if (!isOneDiagonalNorthWest && isOneDiagonalSouthWest)
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundCornerOne));
						else if (isOneDiagonalNorthWest && !isOneDiagonalSouthWest)
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundCornerTwo));
					}
					else if (neighbourValue == 14)
					{
						zoneSquare.SetRotation(90.0f);

						if (!isOneDiagonalSouthEast && !isOneDiagonalSouthWest)
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundCornerBorders));
						else if (!isOneDiagonalSouthEast && isOneDiagonalSouthWest)
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundCornerTwo));
						else if (isOneDiagonalSouthEast && !isOneDiagonalSouthWest)
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundCornerOne));
					}
				}

				// All four sides present; the count of absent diagonals (0 to 4) picks the sprite.
				if (neighbourValue == 15)
				{
					zoneSquare.SetSprite(GetSprite(NeighbourSurround));

					int numOfCornorBorders = 0;
					if (!isOneDiagonalNorthEast)
						numOfCornorBorders += 1;
					if (!isOneDiagonalSouthEast)
						numOfCornorBorders += 1;
					if (!isOneDiagonalSouthWest)
						numOfCornorBorders += 1;
					if (!isOneDiagonalNorthWest)
						numOfCornorBorders += 1;

					if (numOfCornorBorders == 0)
						zoneSquare.SetSprite(GetSprite(NeighbourSurround));

					// One absent diagonal; rotation points the border at that corner.
					if (numOfCornorBorders == 1)
					{
						zoneSquare.SetSprite(GetSprite(NeighbourSurroundBorderOne));

						if (!isOneDiagonalNorthEast)
							zoneSquare.SetRotation(90.0f);
						else if (!isOneDiagonalSouthEast)
							zoneSquare.SetRotation(180.0f);
						else if (!isOneDiagonalSouthWest)
							zoneSquare.SetRotation(270.0f);
						else if (!isOneDiagonalNorthWest)
							zoneSquare.SetRotation(0.0f);
					}


					// Two absent corners at opposite diagonals get the diagonal sprite; two on the
					// same side get BorderTwo rotated toward that side.
					if (numOfCornorBorders == 2)
					{
						if (isOneDiagonalNorthEast && isOneDiagonalSouthWest)
						{
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundDiagonal));
							zoneSquare.SetRotation(0.0f);
						}
						else if (isOneDiagonalNorthWest && isOneDiagonalSouthEast)
						{
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundDiagonal));
							zoneSquare.SetRotation(90.0f);
						}
						else
						{
							zoneSquare.SetSprite(GetSprite(NeighbourSurroundBorderTwo));

							if (!isOneDiagonalNorthWest && !isOneDiagonalSouthWest)
								zoneSquare.SetRotation(270.0f);
							else if (!isOneDiagonalNorthEast && !isOneDiagonalSouthEast)
								zoneSquare.SetRotation(90.0f);
							else if (!isOneDiagonalNorthWest && !isOneDiagonalNorthEast)
								zoneSquare.SetRotation(0.0f);
							else if (!isOneDiagonalSouthWest && !isOneDiagonalSouthEast)
								zoneSquare.SetRotation(180.0f);
						}
					}

					// Three absent corners; rotation is set from the one diagonal that remains
					// present.
					if (numOfCornorBorders == 3)
					{
						zoneSquare.SetSprite(GetSprite(NeighbourSurroundBorderThree));

						if (isOneDiagonalNorthEast)
							zoneSquare.SetRotation(180.0f);
						else if (isOneDiagonalSouthEast)
							zoneSquare.SetRotation(270.0f);
						else if (isOneDiagonalSouthWest)
							zoneSquare.SetRotation(0.0f);
						else if (isOneDiagonalNorthWest)
							zoneSquare.SetRotation(90.0f);
					}
					else if (numOfCornorBorders == 4)
					{
						zoneSquare.SetSprite(GetSprite(NeighbourSurroundBorderFour));
					}
				}
			}
		}

		/// <summary>
		/// Sprite lookup goes through ObjectiveHighlightController using the Neighbour index
		/// constants above.
		/// </summary>
		private Sprite GetSprite(int spriteIndex)
		{
			return ObjectiveHighlightController.GetZoneSpriteByIndex(spriteIndex);
		}
	}
}
