using System.Collections.Generic;
using UnityEngine;

using SolroRel.GameStates;
using SolroRel.Units;
using SolroRel.PlayerSettingsData;
using SolroRel.Pathfinding;
using SolroRel.GridSystem;
using SolroRel.Zones;

/// <summary>
/// Handles an Agent network and AgentActions.
/// </summary>
namespace SolroRel.AI
{
    /// <summary>
    /// Handles moving of a unit on the grid.
    /// </summary>
    public class MoveActionHandler : MonoBehaviour
    {
        private const float DELAY_BEFORE_MOVE = 0.6f;
        private const float WALK_STEP_TIME = 0.175f;
        private const float ZIP_STEP_TIME = 0.3f;

        private bool _moveInProgress = false;

        /// <summary>
        /// Unity Awake Method
        /// </summary>
        void Awake()
        {
            useGUILayout = false;
        }

        /// <summary>
        /// Starts a move.
        /// </summary>
        public void StartMove(IUnitScript unit, ISquareScript targetSquare)
        {
            if (unit == null || targetSquare == null)
            {
                End();
                return;
            }

            if (unit.CurrentSquare == targetSquare)
            {
                GameController.Instance.GameStateCommands.SkipCurrentActionStep(unit);
                End();
                return;
            }

            List<GridPoint> gridPath = AStar.astar.FindPath(unit.CurrentSquare.GridPoint, targetSquare.GridPoint, unit.Allegiance);
            List<ISquareScript> path = GetSquaresAlongPath(gridPath);
            if (!_moveInProgress)
            {
                StartCoroutine(MoveUnitAlongPath(unit, path));
            }
        }

        /// <summary>
        /// Returns a set of squares that should be on the path, based on the game speed.
        /// </summary>
        /// <param name="gridPath">Contains GridPoints that make up the search.</param>
        /// <returns>Returns a set of squares that should be on the path, based on the game speed.</returns>
        private List<ISquareScript> GetSquaresAlongPath(List<GridPoint> gridPath)
        {
            switch(PlayerSettings.GameSpeed)
            {
                case GameSpeed.Normal :
                    return GetWalkPath(gridPath);
                case GameSpeed.Fast :
                    return GetZipPath(gridPath);
                case GameSpeed.Instant :
                    return GetPopPath(gridPath);
                default :
                    return GetWalkPath(gridPath);
            }
        }

        /// <summary>
        /// Returns squares for the walk animation.
        /// </summary>
        /// <param name="gridPath">Contains GridPoints that make up the search.</param>
        /// <returns>Returns Walk Path</returns>
        private List<ISquareScript> GetWalkPath(List<GridPoint> gridPath)
        {
            List<ISquareScript> path = new List<ISquareScript>();
            if (gridPath.Count > 0)
            {
                for (int i = 0; i < gridPath.Count; i++)
                {
                    path.Add(DungeonController.GetSquareScript(gridPath[i]));
                }
            }

            return path;
        }

        /// <summary>
        /// Returns squares for the zip animation.
        /// </summary>
        /// <param name="gridPath">Contains GridPoints that make up the search.</param>
        /// <returns>Returns Zip Path</returns>
        private List<ISquareScript> GetZipPath(List<GridPoint> gridPath)
        {
            List<ISquareScript> path = new List<ISquareScript>();
            if (gridPath.Count > 0)
            {
                path.Add(DungeonController.GetSquareScript(gridPath[0]));
                path.Add(DungeonController.GetSquareScript(gridPath[gridPath.Count - 1]));
            }

            return path;
        }

        /// <summary>
        /// Returns squares for the pop animation.
        /// </summary>
        /// <param name="gridPath">Contains GridPoints that make up the search.</param>
        /// <returns>Returns Pop Path</returns>
        private List<ISquareScript> GetPopPath(List<GridPoint> gridPath)
        {
            List<ISquareScript> path = new List<ISquareScript>();
            if (gridPath.Count > 0)
            {
                path.Add(DungeonController.GetSquareScript(gridPath[0]));
                path.Add(DungeonController.GetSquareScript(gridPath[gridPath.Count - 1]));
            }

            return path;
        }

        /// <summary>
        /// Moves unit along squares in path.
        /// </summary>
        /// <param name="unit">Unit being moved.</param>
        /// <param name="path">Path to follow.</param>
        /// <returns>Nothing.</returns>
        private System.Collections.IEnumerator MoveUnitAlongPath(IUnitScript unit, List<ISquareScript> path)
        {
            _moveInProgress = true;

            System.Collections.IEnumerator movementMethod = GetMovementMethod(unit, path);
            if (movementMethod != null)
            {
                yield return movementMethod;
            }

            End();
        }

        /// <summary>
        /// Returns an IEnumerator method based on path.
        /// </summary>
        /// <param name="unit">Unit being moved.</param>
        /// <param name="path">Path to follow.</param>
        /// <returns>Object with IEnumerator.</returns>
        private System.Collections.IEnumerator GetMovementMethod(IUnitScript unit, List<ISquareScript> path)
        {
            switch(PlayerSettings.GameSpeed)
            {
                case GameSpeed.Normal :
                    return Walk(unit, path);
                case GameSpeed.Fast :
                    return Zip(unit, path);
                case GameSpeed.Instant :
                    return Pop(unit, path);
                default :
                    return Walk(unit, path);
            }
        }

        /// <summary>
        /// Walks along GridPath.
        /// </summary>
        /// <param name="unit">Unit being moved.</param>
        /// <param name="path">Squares to move through on the path.</param>
        /// <returns>Nothing.</returns>
        private System.Collections.IEnumerator Walk(IUnitScript unit, List<ISquareScript> path)
        {
            _moveInProgress = true;

            yield return new WaitForSeconds(DELAY_BEFORE_MOVE);

            ISquareScript end = path[path.Count - 1];

            ISquareScript lastStep = path[0];
            while (path.Count > 0)
            {
                ISquareScript step = path[0];
                path.RemoveAt(0);

                GameController.Instance.GameStateCommands.MoveToSquare(unit, step, lastStep);
                lastStep = step;

                yield return new WaitForSeconds(WALK_STEP_TIME);
            }

            GameController.Instance.GameStateCommands.CompleteMove(unit, end);

            End();
        }

        /// <summary>
        /// Zips along GridPath. Slightly faster than walking.
        /// </summary>
        /// <param name="unit">Unit being moved.</param>
        /// <param name="path">Squares to move through on the path.</param>
        /// <returns>Nothing.</returns>
        private System.Collections.IEnumerator Zip(IUnitScript unit, List<ISquareScript> path)
        {
            _moveInProgress = true;

            yield return new WaitForSeconds(DELAY_BEFORE_MOVE);

            ISquareScript end = path[path.Count - 1];

            ISquareScript lastStep = path[0];
            while (path.Count > 0)
            {
                ISquareScript step = path[0];
                path.RemoveAt(0);

                GameController.Instance.GameStateCommands.MoveToSquare(unit, step, lastStep);
                lastStep = step;

                yield return new WaitForSeconds(WALK_STEP_TIME);
            }

            GameController.Instance.GameStateCommands.CompleteMove(unit, end);

            End();
        }

        /// <summary>
        /// Pops to destination on GridPath.
        /// </summary>
        /// <param name="unit">Unit being moved.</param>
        /// <param name="path">Squares to move through on the path. Only first and last positions used.</param>
        /// <returns>Nothing.</returns>
        private System.Collections.IEnumerator Pop(IUnitScript unit, List<ISquareScript> path)
        {
            _moveInProgress = true;

            yield return new WaitForSeconds(DELAY_BEFORE_MOVE);

            ISquareScript start = path[0];
            ISquareScript end = path[path.Count - 1];

            GameController.Instance.GameStateCommands.CompleteMove(unit, end);
            GridZoneController.UpdateUnitFacing(unit, start.GridPoint, end.GridPoint);

            End();
        }

        /// <summary>
        /// Ends move action.
        /// </summary>
        private void End()
        {
            Destroy(this);
        }
    }
}
