/*
 * Builds and queries the scene's grid of square objects for a dungeon. Setup stores the grid data
 * and colour, then GenerateGrid spawns one prefab instance per Empty square into a 2D array and
 * builds path nodes from that array, so Setup has to run before GenerateGrid. The static helpers
 * reach the single instance registered in Awake and return null or do nothing while none exists.
 * Lookups, nearest-open searches, directional jumps and walkable resets all read the same array,
 * where every cell that is not an Empty square stays null.
 */
using System.Collections.Generic;
using System.Linq;
using SolroRel.DungeonSystem;
using SolroRel.Pathfinding;
using UnityEngine;
using SolroRel.Abilities;
namespace SolroRel.GridSystem {
    public class DungeonController : MonoBehaviour {
        [Header("Tile stuff")]
        public Transform squaresRoot;
        public GameObject squarePrefab;
        /// <summary>
        /// Indexed [x, y]; it starts with zero size, so lookups and loops before GenerateGrid find
        /// nothing.
        /// </summary>
        private ISquareScript[, ] squareScripts = new ISquareScript[0, 0];
        private ISquaresGridData currentGridData;

        private Color _gridColor = Color.white;
        /// <summary>
        /// Set in Awake and cleared in OnDestroy; if several controllers wake, the last one to do
        /// so is the one the static helpers use.
        /// </summary>
        private static DungeonController _instance = null;

        public static DungeonController Instance {
            get {
                return _instance;
            }
        }

        public ISquareScript[, ] SquareScripts {
            get {
                return squareScripts;
            }
        }

        public ISquaresGridData CurrentGridData {
            get {
                return currentGridData;
            }
        }
        private void Awake() {
            _instance = this;
            useGUILayout = false;
        }

        public void Setup(ITileData loadedTileData) {
            currentGridData = loadedTileData.GridData;
            // The colour is passed to each spawned square, so it must be set before GenerateGrid.
            _gridColor = loadedTileData.GridColor;
        }

        public void GenerateGrid() {
            GenerateSquareScripts(currentGridData);
            // Path nodes are built from the freshly filled squareScripts, so this call has to
            // follow the spawning step.
            PathNode.GeneratePathNodes(currentGridData.GetGrid(), squareScripts, 1f);
        }

        private void GenerateSquareScripts(ISquaresGridData gridData) {
            squareScripts = new ISquareScript[gridData.LengthX, gridData.LengthY];
            ISquare[, ] grid = gridData.GetGrid();
            for (int y = 0; y < grid.GetLength(1); y++) {
                for (int x = 0; x < grid.GetLength(0); x++) {
                    ISquare square = grid[x, y];
                    // Only Empty squares get an object; every other type leaves its cell null,
                    // which the lookups below treat as no square.
                    if (square.Type != SquareType.Empty) {
                        continue;
                    }
                    // Grid y maps to world z, so the grid lies flat on the XZ plane with one unit
                    // per square.
                    Vector3 pos = new Vector3(x, 0, y);
                    GameObject clone = Instantiate(squarePrefab, pos, Quaternion.identity);
                    clone.transform.parent = squaresRoot;
                    SquareScript squareScript = clone.GetComponent<SquareScript>();
                    squareScript.Setup(square, _gridColor);
                    squareScripts[x, y] = squareScript;
                }
            }
        }

        public static ISquareScript GetSquareScript(int x, int y) {
            if (!_instance) {
                return null;
            }
            return _instance.GetSquareScriptAt(x, y);
        }

        public static ISquareScript GetSquareScript(GridPoint gridPoint) {
            if (!_instance) {
                return null;
            }
            return _instance.GetSquareScriptAt(gridPoint);
        }

        public ISquareScript GetSquareScriptAt(int x, int y) {
            // Coordinates outside the array on either axis return null instead of throwing, for
            // example (-1, 0) or an x equal to the width.
            if (x > squareScripts.GetLength(0) - 1) {
                return null;
            }
            if (x < 0) {
                return null;
            }
            if (y > squareScripts.GetLength(1) - 1) {
                return null;
            }
            if (y < 0) {
                return null;
            }
            return squareScripts[x, y];
        }
        public ISquareScript GetSquareScriptAt(GridPoint point) {
            return GetSquareScriptAt(point.x, point.y);
        }

        /// <summary>
        /// Given a core point on the grid, this will find an empty square closest to it.
        /// </summary>
        public static ISquareScript GetClosestOpenSquare(GridPoint center) {
            if (!_instance) {
                return null;
            }
            // Ties keep the row-by-row order from GetSquaresList because OrderBy is stable; if no
            // square is open, First throws InvalidOperationException.
            List<ISquareScript> squareScriptsList = _instance.GetSquaresList().Where(item => item.IsOpen).ToList();
            return squareScriptsList.OrderBy(item => {
                return GridPoint.Distance(center, item.GridPoint);
            }).First();
        }

        private List<ISquareScript> GetSquaresList() {
            List<ISquareScript> squaresList = new List<ISquareScript>();
            for (int y = 0; y < squareScripts.GetLength(1); y++) {
                for (int x = 0; x < squareScripts.GetLength(0); x++) {
                    if (squareScripts[x, y] != null) {
                        squaresList.Add(squareScripts[x, y]);
                    }
                }
            }
            return squaresList;
        }

        public static ISquareScript JumpToNextValidSquare(GridPoint current, NavDir navDir) {
            GridPoint dir = navDir.GetGridPoint();
            return GetNextValidSquareInDirection(current, dir);
        }

        /// <summary>
        /// Steps from start by direction until it finds a non-null Empty square or leaves the grid,
        /// then falls back to the start square, which may itself be null. For example, from (2, 3)
        /// with direction (1, 0), a null cell at (3, 3) is skipped and the square at (4, 3) is
        /// returned.
        /// </summary>
        private static ISquareScript GetNextValidSquareInDirection(GridPoint start, GridPoint direction) {
            int newX = start.x;
            int newY = start.y;
            ISquareScript closestValidSquare = GetSquareScript(newX, newY);
            ISquareScript newSquare = null;
            // A zero direction would never move, so the start square is returned instead of
            // looping.
            if (direction.x == 0 && direction.y == 0) {
                return closestValidSquare;
            }
            int loop = 0;
            while (newSquare == null) {
                loop += 1;
                newX += direction.x;
                newY += direction.y;
                newSquare = GetSquareScript(newX, newY);

                // The bounds test follows the lookup; an out-of-range cell has already given null,
                // so breaking leaves newSquare null and the fallback applies.
                if (newX < 0 || newX > _instance.SquareScripts.GetLength(0) - 1) {
                    break;
                }
                if (newY < 0 || newY > _instance.SquareScripts.GetLength(1) - 1) {
                    break;
                }
                if (newSquare != null && newSquare.Type != SquareType.Empty) {
                    newSquare = null;
                }
            }
            return newSquare ?? closestValidSquare;
        }

        /// <summary>
        /// RE-Makes all squares walkable, shows all squares that are empty 
        /// </summary>
        public static void ResetWalkableProperties() {
            if (_instance == null) {
                return;
            }
            _instance.ResetWalkableSquares();
        }

        public void ResetWalkableSquares() {
            for (int y = 0; y < squareScripts.GetLength(1); y++) {
                for (int x = 0; x < squareScripts.GetLength(0); x++) {
                    // Cells without a square are skipped.
                    if (squareScripts[x, y] != null) {
                        squareScripts[x, y].ResetWalkable();
                    }
                }
            }
        }

        private void OnDestroy() {
            // Clearing the static reference makes the static helpers return null instead of
            // reaching a destroyed object.
            _instance = null;
        }
    }
}
