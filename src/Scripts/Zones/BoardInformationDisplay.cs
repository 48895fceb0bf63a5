/*
 * Draws board overlays for movement range, ability targeting, path dots and combat areas.
 * Initialize must run first: it builds one movement square and one attack square for every Empty
 * cell of the board grid, plus an empty combat grid, each under its own child of mainRoot. The
 * static Draw and Clear methods forward to the instance set in Awake and do nothing when it is
 * absent. Movement and attack squares are kept and only toggled and recolored. Path dots and
 * combat squares are instantiated on each draw and destroyed on clear. Boolean flags record which
 * overlays are showing, so clearing a hidden overlay returns early.
 */
using UnityEngine;
using System.Collections.Generic;
using SolroRel;

namespace SolroRel.Zones {

	/// <summary>
	/// This class handles displaying all information that relates to the board
	/// and the surrounding terrain objects.
	/// </summary>
	public class BoardInformationDisplay : MonoBehaviour {

		#region Variable Decl
		public static BoardInformationDisplay Instance {
			get {
				return _instance;
			}
		}

		[Header("Movement Zone Grid")]
		public GameObject movementZoneGridPrefab;
		/// <summary>
		/// Guards both ClearMovementZone and SetActiveMovementZonePoints; the set step is skipped
		/// while this is true, so a draw must clear first.
		/// </summary>
		private bool _showingMovementZone = false;
		[Header("Attack Zone Grid")]
		public GameObject attackZoneSquarePrefab;
		private bool _showingAttackZone = false;
		[Header("Path Node Dots")]
		public GameObject pathDotPrefab;

		[Header("Combat Zone Grid")]
		public GameObject combatZoneSquarePrefab;
		private bool _showingCombatZone = false;

		[Header("Transform Root")]
		public Transform mainRoot;
		private Transform _movementZoneRoot = null;
		private Transform _attackZoneRoot = null;
		private Transform _pathDotRoot = null;
		private Transform _combatZoneRoot = null;

		private MovementZoneSquare[,] movementZoneGrid = new MovementZoneSquare[0, 0];
		/// <summary>
		/// Indexed directly by SetActiveMovementZonePoints with indices from 0 to 14, so the array
		/// needs at least fifteen sprites.
		/// </summary>
		public Sprite[] moveZoneSprites = new Sprite[0];
		private AttackZoneSquare[,] attackZoneGrid = new AttackZoneSquare[0, 0];
		private GameObject[] _pathDots = new GameObject[0];
		private CombatZoneSquare[,] combatZoneGrid = new CombatZoneSquare[0, 0];
		#endregion

		#region Instance Setup
		private static BoardInformationDisplay _instance = null;

		/// <summary>
		/// Sets the instance that every static method forwards to; OnDestroy clears it again.
		/// </summary>
		private void Awake () {
			_instance = this;
			useGUILayout = false;
		}

		public void Initialize(GridSystem.ISquare[,] grid) {
			GenerateMovementZoneSquares(grid);
			GenerateAttackZoneSquares(grid);
			SetupCombatZoneRoot(grid);
		}
		#endregion

		#region Movement Zone Methods
		// Sets up all the movement zone squares for use
		private void GenerateMovementZoneSquares(GridSystem.ISquare[,] grid) {
			movementZoneGrid = new MovementZoneSquare[grid.GetLength(0), grid.GetLength(1)];

			// The root is created only once, so a repeated Initialize reuses it while the grid
			// array itself is rebuilt.
			if (!_movementZoneRoot){
				GameObject obj = new GameObject("Movement Zone");
				_movementZoneRoot = obj.GetComponent<Transform>();
				_movementZoneRoot.parent = mainRoot;
			}
			for (int y = 0; y < grid.GetLength(1); y++) {
				for (int x = 0; x < grid.GetLength(0); x++) {

					GridSystem.ISquare square = grid[x, y];
					// Only Empty cells get a square; every other type leaves a null entry, which
					// ValidMovementPoint treats as invalid.
					if (square.Type != GridSystem.SquareType.Empty) {
						continue;
					}
					// Board x maps to world x and board y to world z, with squares raised 0.01
					// above the ground plane.
					Vector3 spawnPos = new Vector3(x, 0.01f, y);

					GameObject obj = Instantiate(movementZoneGridPrefab, spawnPos, Quaternion.identity);
					obj.transform.parent = _movementZoneRoot;
					MovementZoneSquare mZone = obj.GetComponent<MovementZoneSquare>();
					// Squares start hidden and white until a movement zone is drawn.
					mZone.SetActive(false, Color.white);

					movementZoneGrid[x, y] = mZone;
				}
			}
		}

		// Call this method with the movement zone we are drawing.
		// This internally calls the proper functions to show the movement
		// zone.
		public static void DrawMovementZone(List<GridPoint> movementZonePoints, Color color) {
			if (!_instance) {
				return;
			}
			_instance.SetMovementZone(movementZonePoints, color);
		}

		private void SetMovementZone(List<GridPoint> movementZonePoints, Color color) {
			// ClearMovementZone resets _showingMovementZone, which SetActiveMovementZonePoints
			// needs to be false; calling the set step alone on a showing zone would do nothing.
			ClearMovementZone();
			SetActiveMovementZonePoints(movementZonePoints, color);
		}

		// When called, it recolors any movement zone squares to the given color.
		public static void SetMoveZoneColor(Color color) {
			if (!_instance) {
				return;
			}
			_instance.SetMovementZoneColor(color);
		}

		private void SetMovementZoneColor(Color color) {
			for (int y = 0; y < movementZoneGrid.GetLength(1); y++) {
				for (int x = 0; x < movementZoneGrid.GetLength(0); x++) {
					// Null entries are the non-Empty cells and are skipped.
					if (movementZoneGrid[x, y]) {
						movementZoneGrid[x, y].SetColor(color);
					}
				}
			}
		}

		// Hides all movement zone squares.
		private void ClearMovementZone(){
			if (!_showingMovementZone) {
				return;
			}
			_showingMovementZone = false;
			for (int y = 0; y < movementZoneGrid.GetLength(1); y++) {
				for (int x = 0; x < movementZoneGrid.GetLength(0); x++) {
					if (movementZoneGrid[x, y]) {
						movementZoneGrid[x, y].SetActive(false, Color.white);
					}
				}
			}
		}

		// Sets the given OpenSet indices to active movement zone squares
		// from the movement zone list given.
		private void SetActiveMovementZonePoints(List<GridPoint> movementZonePoints, Color color) {
			if (_showingMovementZone) {
				return;
			}
			_showingMovementZone = true;
			// First pass: points are activated only when inside the grid and backed by a square;
			// all others are ignored.
			for (int i = 0; i < movementZonePoints.Count; i++) {
				GridPoint point = movementZonePoints[i];
				if (!ValidMovementPoint(point)) {
					continue;
				}
				movementZoneGrid[point.x, point.y].SetActive(true, color);
			}
			// now go over each point and set the correct tile depending on
			// the set of surround points
			for (int y = 0; y < movementZoneGrid.GetLength(1); y++) {
				for (int x = 0; x < movementZoneGrid.GetLength(0); x++) {
					MovementZoneSquare square = movementZoneGrid[x, y];
					if (!square) {
						continue;
					}
					// u = 1, r = 2, d = 4, l = 8
					// binary interpretation
					int type = 0;
					if (ActiveMovementPoint(new GridPoint(x, y), new GridPoint(x,   y+1))){
						type += 1;
					}
					if (ActiveMovementPoint(new GridPoint(x, y), new GridPoint(x+1, y))){
						type += 2;
					}
					if (ActiveMovementPoint(new GridPoint(x, y), new GridPoint(x,   y-1))){
						type += 4;
					}
					if (ActiveMovementPoint(new GridPoint(x, y), new GridPoint(x-1, y))){
						type += 8;
					}
					// Diagonals never add to type; they only choose between sprite variants for
					// the two-side corner, three-side and four-side cases.
					bool ur = ActiveMovementPoint(new GridPoint(x, y), new GridPoint(x+1, y+1));
					bool dr = ActiveMovementPoint(new GridPoint(x, y), new GridPoint(x+1, y-1));
					bool dl = ActiveMovementPoint(new GridPoint(x, y), new GridPoint(x-1, y-1));
					bool ul = ActiveMovementPoint(new GridPoint(x, y), new GridPoint(x-1, y+1));
					if (type == 0) {
						square.SetSprite(moveZoneSprites[0]);
					}
					// A single active neighbour: one sprite, rotated 0, 90, 180 or 270 for up,
					// right, down or left.
					if (type == 1 || type == 2 || type == 4 || type == 8) {
						square.SetSprite(moveZoneSprites[1]);
						if (type == 1) {
							square.SetRotation(0);
						}
						else if (type == 2) {
							square.SetRotation(90);
						}
						else if (type == 4) {
							square.SetRotation(180);
						}
						else if (type == 8) {
							square.SetRotation(270);
						}
						continue;
					}
					if (type == 3 || type == 6 || type == 9 || type == 12) {
						square.SetSprite(moveZoneSprites[2]);
						if (type == 3) {
							square.SetRotation(0);
							if (!ur) {
								square.SetSprite(moveZoneSprites[14]);
							}
						}
						else if (type == 6) {
							square.SetRotation(90);
							if (!dr) {
								square.SetSprite(moveZoneSprites[14]);
							}
						}
						else if (type == 9) {
							square.SetRotation(270);
							if (!ul) {
								square.SetSprite(moveZoneSprites[14]);
							}
						}
						else if (type == 12) {
							square.SetRotation(180);
							if (!dl) {
								square.SetSprite(moveZoneSprites[14]);
							}
						}
						continue;
					}
					// Opposite pairs, up with down (5) or left with right (10); there is no
					// continue here, but no later test matches 5 or 10.
					if (type == 5 || type == 10) {
						square.SetSprite(moveZoneSprites[3]);
						if (type == 5) {
							square.SetRotation(0);
						}
						else if (type == 10) {
							square.SetRotation(90);
						}
					}
					// Three active sides: the two diagonals lying between them choose the variant,
					// and moveZoneSprites[4] stays when both are active. Type 14 maps the mixed
					// cases to 8 and 7 in the reverse order of the other three types.
					if (type == 7 || type == 11 || type == 13 || type == 14) {
						square.SetSprite(moveZoneSprites[4]);
						if (type == 7) {
							square.SetRotation(0);
							if (!dr && !ur) {
								square.SetSprite(moveZoneSprites[6]);
							}
							else if (!dr && ur) {
								square.SetSprite(moveZoneSprites[7]);
							}
							else if (dr && !ur) {
								square.SetSprite(moveZoneSprites[8]);
							}
							continue;
						}
						if (type == 11) {
							square.SetRotation(270);
							if (!ur && !ul) {
								square.SetSprite(moveZoneSprites[6]);
							}
							else if (!ur && ul) {
								square.SetSprite(moveZoneSprites[7]);
							}
							else if (ur && !ul) {
								square.SetSprite(moveZoneSprites[8]);
							}
							continue;
						}
						if (type == 13) {
							square.SetRotation(180);
							if (!ul && !dl) {
								square.SetSprite(moveZoneSprites[6]);
							}
							else if (!ul && dl) {
								square.SetSprite(moveZoneSprites[7]);
							}
							else if (ul && !dl) {
								square.SetSprite(moveZoneSprites[8]);
							}
							continue;
						}
						if (type == 14) {
							square.SetRotation(90);
							if (!dr && !dl) {
								square.SetSprite(moveZoneSprites[6]);
							}
							else if (!dr && dl) {
								square.SetSprite(moveZoneSprites[8]);
							}
							else if (dr && !dl) {
								square.SetSprite(moveZoneSprites[7]);
							}
							continue;
						}
					}
					// All four sides active: openCount counts inactive diagonals, 0 to 4. Example:
					// only ur inactive gives openCount 1 and moveZoneSprites[9] at rotation 90.
					if (type == 15) {
						square.SetSprite(moveZoneSprites[5]);
						int openCount = 0;
						if (!ur) {
							openCount++;
						}
						if (!dr) {
							openCount++;
						}
						if (!dl) {
							openCount++;
						}
						if (!ul) {
							openCount++;
						}
						if (openCount == 0) {
							square.SetSprite(moveZoneSprites[5]);
						}
						if (openCount == 1) {
							square.SetSprite(moveZoneSprites[9]);
							if (!ur) {
								square.SetRotation(90);
							}
							else if (!dr) {
								square.SetRotation(180);
							}
							else if (!dl) {
								square.SetRotation(270);
							}
							else if (!ul) {
								square.SetRotation(0);
							}
						}
						if (openCount == 2) {
							// With two open diagonals, an active opposite pair (ur with dl, or ul
							// with dr) uses moveZoneSprites[11]; otherwise the two open diagonals
							// share a side and moveZoneSprites[10] is turned toward that side.
							if (ur && dl) {
								square.SetSprite(moveZoneSprites[11]);
								square.SetRotation(0);
							}
							else if (ul && dr) {
								square.SetSprite(moveZoneSprites[11]);
								square.SetRotation(90);
							}
							else {
								square.SetSprite(moveZoneSprites[10]);
								if (!ul && !dl) {
									square.SetRotation(270);
								}
								else if (!ur && !dr) {
									square.SetRotation(90);
								}
								else if (!ul && !ur) {
									square.SetRotation(0);
								}
								else if (!dl && !dr) {
									square.SetRotation(180);
								}
							}
						}
						if (openCount == 3) {
							// Three open diagonals: the rotation follows the one diagonal that is
							// still active.
							square.SetSprite(moveZoneSprites[12]);
							if (ur) {
								square.SetRotation(180);
							}
							else if (dr) {
								square.SetRotation(270);
							}
							else if (dl) {
								square.SetRotation(0);
							}
							else if (ul) {
								square.SetRotation(90);
							}
						}
						else if (openCount == 4) {
							square.SetSprite(moveZoneSprites[13]);
						}
					}
				}
			}
		}

		// Check to see if there is a valid movement point
		// in one of the directions, if it is inside the
		// movement zone, and we can walk between the tiles.
		private bool ActiveMovementPoint(GridPoint pointA, GridPoint pointB) {
			// A neighbour counts only if it is in bounds, backed by a square, switched on in the
			// first pass, and CanWalkBetween allows the step from pointA; cells that
			// CanWalkBetween separates are treated as unconnected.
			if (!ValidMovementPoint(pointB)) {
				return false;
			}
			if (!movementZoneGrid[pointB.x, pointB.y].Active) {
				return false;
			}
			if (!GridZoneController.CanWalkBetween(pointA, pointB)) {
				return false;
			}
			return true;
		}

		// Check to see if the point is valid. Can't check the other one
		// cause that one doesn't exist.
		private bool ValidMovementPoint(GridPoint gridPoint) {
			// Bounds are tested before indexing, so neighbour offsets such as x-1 at column 0
			// return false instead of indexing outside the array.
			if (gridPoint.x < 0 || gridPoint.x > movementZoneGrid.GetLength(0) - 1) {
				return false;
			}
			if (gridPoint.y < 0 || gridPoint.y > movementZoneGrid.GetLength(1) - 1) {
				return false;
			}
			if (!movementZoneGrid[gridPoint.x, gridPoint.y]) {
				return false;
			}
			return true;
		}
		#endregion

		#region Attack Zone Methods
		// Sets up all the attack zone squares for use.
		private void GenerateAttackZoneSquares(GridSystem.ISquare[,] grid) {
			attackZoneGrid = new AttackZoneSquare[grid.GetLength(0), grid.GetLength(1)];

			if (!_attackZoneRoot){
				GameObject obj = new GameObject("Attack Zone");
				_attackZoneRoot = obj.GetComponent<Transform>();
				_attackZoneRoot.parent = mainRoot;
			}

			for (int y = 0; y < grid.GetLength(1); y++) {
				for (int x = 0; x < grid.GetLength(0); x++) {

					GridSystem.ISquare square = grid[x, y];
					if (square.Type != GridSystem.SquareType.Empty) {
						continue;
					}
					Vector3 spawnPos = new Vector3(x, 0.01f, y);

					GameObject obj = Instantiate(attackZoneSquarePrefab, spawnPos, Quaternion.identity);
					obj.transform.parent = _attackZoneRoot;
					AttackZoneSquare attackZoneSquare = obj.GetComponent<AttackZoneSquare>();
					// Each square is set up once and hidden; later draws only recolor and show it.
					attackZoneSquare.Setup();
					attackZoneSquare.Hide();

					attackZoneGrid[x, y] = attackZoneSquare;
				}
			}
		}

		// Call this method with the attack zone we are drawing.
		// This internally calls the proper functions to show the attack
		// zone. 
		public static void DrawAttackZone(List<GridPoint> zonePoints,
		                                  List<AreaEffectPoint> hitPoints,
		                                  Abilities.AbilityType abilityType,
		                                  ActionDiceFace abilityCost,
										  bool preview = false) {
			if (_instance == null) {
				return;
			}
			_instance.SetAttackZone(zonePoints, hitPoints, abilityType, abilityCost, preview);
		}

		private void SetAttackZone(List<GridPoint> zonePoints,
		                           List<AreaEffectPoint> hitPoints, 
		                           Abilities.AbilityType abilityType, 
		                           ActionDiceFace abilityCost, 
		                           bool preview) {
			// The flag is set before drawing so that a later ClearAttackZone hides the squares;
			// the reset hides every square left from the previous draw.
			_showingAttackZone = true;
			ResetAttackZoneDisplay();
			SetActiveAttackZonePoints(zonePoints, hitPoints, abilityType, abilityCost, preview);
		}

		// Clear the attack zone on the board.
		public static void ClearAttackZone() {
			if (_instance == null) {
				return;
			}
			_instance.HideAttackZoneSquares();
		}

		private void HideAttackZoneSquares(){
			if (!_showingAttackZone) {
				return;
			}
			_showingAttackZone = false;
			ResetAttackZoneDisplay();
		}

		private void ResetAttackZoneDisplay() {
			for (int y = 0; y < attackZoneGrid.GetLength(1); y++) {
				for (int x = 0; x < attackZoneGrid.GetLength(0); x++) {
					if (attackZoneGrid[x, y] != null) {
						attackZoneGrid[x, y].Hide();
					}
				}
			}
		}

		// sets the squares between the zonePoints and hitPoint positions as active.
		private void SetActiveAttackZonePoints(List<GridPoint> attackZonePoints,
		                                       List<AreaEffectPoint> hitPoints,
		                                       Abilities.AbilityType abilityType,
		                                       ActionDiceFace abilityCost,
		                                       bool preview) {
			Color color = GetColorForAbilityPreview(abilityType, abilityCost);

			// Preview draws are fainter: alpha 0.3, against 0.6 for non-preview draws.
			if (preview) {
				color.a = 0.3f;
			}
			else {
				color.a = 0.6f;
			}

			for (int i = 0; i < attackZonePoints.Count; i++) {
				GridPoint point = attackZonePoints[i];
				if (!ValidAttackPoint(point)) {
					continue;
				}
				attackZoneGrid[point.x, point.y].SetActiveNormal(color);
			}
			// Hit points are applied after zone points, so a cell in both lists gets
			// SetActiveHighlighted last.
			for (int i = 0; i < hitPoints.Count; i++) {
				GridPoint point = hitPoints[i].GridPoint;
				if (!ValidAttackPoint(point)) {
					continue;
				}
				attackZoneGrid[point.x, point.y].SetActiveHighlighted(color);
			}
		}

		// Make sure that everything in here exists.
		private bool ValidAttackPoint(GridPoint gridPoint) {
			if (gridPoint.x < 0 || gridPoint.x > attackZoneGrid.GetLength(0) - 1) {
				return false;
			}
			if (gridPoint.y < 0 || gridPoint.y > attackZoneGrid.GetLength(1) - 1) {
				return false;
			}
			if (!attackZoneGrid[gridPoint.x, gridPoint.y]) {
				return false;
			}
			return true;
		}
		#endregion

		#region Path Visual Methods
		public static void DrawPath(List<Pathfinding.PathNode> path) {
			if (_instance == null) {
				return;
			}
			_instance.CreatePath(path);
		}

		// The first item of a path is made to be nothing, so we start at 1.
		private void CreatePath(List<Pathfinding.PathNode> path) {
			ClearPath();

			if (!_pathDotRoot){
				GameObject obj = new GameObject("Path Dots");
				_pathDotRoot = obj.transform;
				_pathDotRoot.parent = mainRoot;
			}

			// Index 0 is left empty because the first path node is not drawn; a path of n nodes
			// makes n-1 dots, at height 0.015, just above the 0.01 zone squares.
			_pathDots = new GameObject[path.Count];
			for (int i = 1; i < _pathDots.Length; i++) {
				Vector3 pos = path[i].GetWorldPos();
				pos.y = 0.015f;
				GameObject obj = Instantiate(pathDotPrefab, pos, Quaternion.identity);
				obj.transform.parent = _pathDotRoot;
				_pathDots[i] = obj;
			}
		}

		public static void ClearPathDots() {
			if (_instance == null) {
				return;
			}
			_instance.ClearPath();
		}

		private void ClearPath() {
			// _pathDots is null after a clear, so a second clear returns early; the next draw
			// replaces it with a new array.
			if (_pathDots == null) {
				return;
			}
			for (int i = 0; i < _pathDots.Length; i++) {
				Destroy(_pathDots[i]);
			}
			_pathDots = null;
		}
		#endregion

		#region Combat Zone Methods
		// Sets up the combat zone grid and its root.
		private void SetupCombatZoneRoot(GridSystem.ISquare[,] grid) {
			// Unlike the other grids, no squares are made here; cells stay null until
			// DrawCombatZone fills them.
			combatZoneGrid = new CombatZoneSquare[grid.GetLength(0), grid.GetLength(1)];

			if (!_combatZoneRoot) {
				GameObject obj = new GameObject("Combat Zone");
				_combatZoneRoot = obj.GetComponent<Transform>();
				_combatZoneRoot.parent = mainRoot;
			}
		}

		// Call this method with the combat zone we are drawing.
		// This internally calls the proper functions to show the combat
		// zone.
		public static void DrawCombatZone(List<GridPoint> points, Color color) {
			if (_instance == null) {
				return;
			}
			_instance.SetCombatZone(points, color);
		}

		private void SetCombatZone(List<GridPoint> points, Color color) {
			_showingCombatZone = true;
			// Every draw destroys the squares of the previous draw, so combat squares never pile
			// up across calls.
			ResetCombatDisplay();
			SetActiveCombatZonePoints(points, color);
		}

		// Clear the combat zone on the board.
		public static void ClearCombatZone() {
			if (_instance == null) {
				return;
			}
			_instance.HideCombatZone();
		}

		private void HideCombatZone() {
			if (!_showingCombatZone) {
				return;
			}
			_showingCombatZone = false;
			ResetCombatDisplay();
		}

		// Remove all the combat zone squares
		private void ResetCombatDisplay() {
			for (int y = 0; y < combatZoneGrid.GetLength(1); y++) {
				for (int x = 0; x < combatZoneGrid.GetLength(0); x++) {
					if (combatZoneGrid[x, y]) {
						// Destroyed and nulled, so ValidCombatPoint accepts the cell again on the
						// next draw.
						Destroy(combatZoneGrid[x, y].gameObject);
						combatZoneGrid[x, y] = null;
					}
				}
			}
		}

		// Go through the given points add them to the root
		private void SetActiveCombatZonePoints(List<GridPoint> points,
												Color color) {
			for (int i = 0; i < points.Count; i++) {
				GridPoint point = points[i];
				if (!ValidCombatPoint(point)) {
					continue;
				}
				int x = point.x;
				int y = point.y;
				Vector3 spawnPos = new Vector3(x, 0.01f, y);

				GameObject obj = Instantiate(combatZoneSquarePrefab, spawnPos, Quaternion.identity);
				obj.transform.parent = _combatZoneRoot;
				CombatZoneSquare combatZoneSquare = obj.GetComponent<CombatZoneSquare>();
				combatZoneSquare.SetActive(true, color);

				combatZoneGrid[x, y] = combatZoneSquare;
			}
		}

		/// <summary>
		/// Unlike the other Valid checks, this one rejects a cell that already holds a square, so a
		/// point listed twice spawns once. It does not check the board square type, so any in-range
		/// cell is accepted.
		/// </summary>
		private bool ValidCombatPoint(GridPoint gridPoint) {
			if (gridPoint.x < 0 || gridPoint.x > combatZoneGrid.GetLength(0) - 1) {
				return false;
			}
			if (gridPoint.y < 0 || gridPoint.y > combatZoneGrid.GetLength(1) - 1) {
				return false;
			}
			if (combatZoneGrid[gridPoint.x, gridPoint.y]) {
				return false;
			}
			return true;
		}
		#endregion

        public static Color GetColorForAbilityPreview(Abilities.AbilityType abilityType, ActionDiceFace abilityCost) {
            switch (abilityType) {
                case Abilities.AbilityType.Offensive: {
                        // Offensive abilities show yellow only at the Default dice cost and red at
                        // any other cost; types not listed fall back to yellow.
                        if (abilityCost == ActionDiceFace.Default) {
                            return SpecialColors.Yellow;
                        } else {
                            return SpecialColors.Red;
                        }
                    }
                case Abilities.AbilityType.Supportive: return SpecialColors.Blue;
                case Abilities.AbilityType.MovementAim: return SpecialColors.Green;
                case Abilities.AbilityType.MovementWalk: return SpecialColors.Green;
                case Abilities.AbilityType.Spawning: return SpecialColors.Purple;
                default: return SpecialColors.Yellow;
            }
        }

		public static void ClearAll() {
			if (_instance == null) {
				return;
			}
			_instance.ClearAllDisplays();
		}
		/// <summary>
		/// ClearAttackZone and ClearCombatZone are the static wrappers, which route back through
		/// _instance to this object.
		/// </summary>
		private void ClearAllDisplays() {
			ClearMovementZone();
			ClearPath();
			ClearAttackZone();
			ClearCombatZone();

		}

		private void OnDestroy() {
			_instance = null;
		}
	}
}
