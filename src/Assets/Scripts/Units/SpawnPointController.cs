/*
 * Singleton that creates and tracks the spawn points of an encounter. GameController calls
 * Initialize with its instance and the encounter data. That must happen first, because
 * CreateSpawnPointsForEncounter reads the stored spawner tokens and GetAllSpawnPoints walks
 * gameController.Players. Each persistent token becomes a spawn point instantiated on its grid
 * square, owned by Player2 and filed in a per-player dictionary. Static helpers read that
 * dictionary to list spawn points and to cycle selection among those without dice. They also run a
 * timed activation and reset, redraw or tick every spawn point.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SolroRel.DiceSystem;
using UnityEngine;

namespace SolroRel.Units
{
    public class SpawnPointController : MonoBehaviour
    {
        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        protected GameController gameController;

        [Header("Spawn Point Prefab")]
        public GameObject spawnPointPrefab;

        /// <summary>
        /// Keyed by player index. A list is created only when that player's first spawn point is
        /// made, so a key may be missing.
        /// </summary>
        private Dictionary<int, List<SpawnPoint>> spawnPoints = new Dictionary<int, List<SpawnPoint>>();

        /// <summary>
        /// Empty until Initialize, so CreateSpawnPointsForEncounter creates nothing before then.
        /// </summary>
        protected DungeonSystem.SpawnerToken[] spawnerTokens = new DungeonSystem.SpawnerToken[0];

        private static SpawnPointController _instance = null;
        public static SpawnPointController Instance { get { return _instance; } }

        void Awake()
        {
            _instance = this;
            useGUILayout = false;
        }

        public void Initialize(GameController gameController, DungeonSystem.EncounterData encounter)
        {

            this.gameController = gameController;
            spawnerTokens = encounter.SpawnerTokens;
        }

        public void CreateSpawnPointsForEncounter()
        {
            for (int i = 0; i < spawnerTokens.Length; i++)
            {
                var spawnToken = spawnerTokens[i];
                // Only persistent tokens produce spawn points. A token with no spawner data is
                // logged and skipped.
                if (!spawnToken.Persistent)
                    continue;

                var spawnPointData = Spawning.SpawnController.GetSpawnerData(spawnToken.SummaryData);
                if (spawnPointData == null)
                {
                    Debug.LogError(string.Format("CreateSpawnPointsForEncounter: ERROR! spawnPointData was null."));
                    continue;
                }

                // Every spawn point created here belongs to Player2.
                var player = gameController.GetPlayer((int)PlayerData.Player.PlayerIndex.Player2);
                var square = GridSystem.DungeonController.GetSquareScript(spawnToken.GridPos);
                CreateSpawnPoint(spawnPointData, player, square);
            }
        }

        private SpawnPoint CreateSpawnPoint(SpawnPointData spawnPointData, IPlayer player, ISquareScript square)
        {
            SpawnPoint newSpawnPoint = null;

            var spawnPos = square.WorldPos;
            // The base prefab goes at the square's world position with no rotation. The optional
            // graphics prefab is instantiated separately and handed to Setup.
            var spawnPointInstance = Instantiate(spawnPointPrefab, spawnPos, Quaternion.identity);

            GameObject newGraphicsPrefab = null;

            if (spawnPointData.GraphicsPrefab)
            {
                newGraphicsPrefab = Instantiate(spawnPointData.GraphicsPrefab);
            }

            newSpawnPoint = spawnPointInstance.GetComponent<SpawnPoint>();
            newSpawnPoint.Setup(spawnPointData, player, newGraphicsPrefab);

            if (!spawnPoints.ContainsKey(player.PlayerIndex))
            {
                spawnPoints[player.PlayerIndex] = new List<SpawnPoint>();
            }

            spawnPoints[player.PlayerIndex].Add(newSpawnPoint);
            // Links both ways: the square holds the spawn point and the spawn point records its
            // square.
            square.Occupy(newSpawnPoint);
            newSpawnPoint.SetSquare(square);

            return newSpawnPoint;
        }

        public void RemoveSpawnPointFromList(SpawnPoint spawnPoint)
        {
            RemoveSpawnPointFromList(spawnPoint, spawnPoint.Player.PlayerIndex);
        }

        private void RemoveSpawnPointFromList(SpawnPoint spawnPoint, int playerIndex)
        {
            // Expects a list to exist for playerIndex, which holds for any spawn point made
            // through CreateSpawnPoint for that player.
            spawnPoints[playerIndex].Remove(spawnPoint);
        }

        public static List<ISpawnPoint> GetSpawnPoints()
        {
            if (!_instance)
                return new List<ISpawnPoint>();

            return _instance.GetAllSpawnPoints();
        }

        public List<ISpawnPoint> GetAllSpawnPoints()
        {
            List<ISpawnPoint> list = new List<ISpawnPoint>();

            // Walks indices 0 to Players.Length-1, so results are ordered by player and then by
            // creation order. Lists under other keys are left out.
            for (int i = 0; i < gameController.Players.Length; i++)
            {
                if (spawnPoints.ContainsKey(i))
                {
                    for (int j = 0; j < spawnPoints[i].Count; j++)
                    {
                        list.Add(spawnPoints[i][j]);
                    }
                }
            }

            return list;
        }

        public static List<ISpawnPoint> GetSpawnPointsOfPlayerIndex(int playerIndex)
        {
            if (!_instance)
                return new List<ISpawnPoint>();

            return _instance.GetPlayerSpawnPoints(playerIndex);
        }

        public List<ISpawnPoint> GetPlayerSpawnPoints(int playerIndex)
        {
            if (!spawnPoints.ContainsKey(playerIndex))
                return new List<ISpawnPoint>();

            // Returns a new list, so callers can change it without touching the stored one.
            List<ISpawnPoint> list = new List<ISpawnPoint>();

            for (int j = 0; j < spawnPoints[playerIndex].Count; j++)
            {
                list.Add(spawnPoints[playerIndex][j]);
            }
            return list;
        }

        public List<IActionDiceData> GetActionDiceDataFromSpawnPoints()
        {
            var result = new List<IActionDiceData>();

            var allSpawnPoints = GetAllSpawnPoints();
            for (int i = 0; i < allSpawnPoints.Count; i++)
            {
                result.Add(allSpawnPoints[i].GetDiceData());
            }

            return result;
        }

        public static ISpawnPoint GetNextUnitForDiceSelection(int playerIndex)
        {
            // Keeps only spawn points with no assigned dice. FindIndex gives -1 when none is
            // selected, so the search starts from the first entry.
            var unitsWOActions = _instance.GetPlayerSpawnPoints(playerIndex).Where(item => item.AssignedDice == ActionDiceFace.None).ToList();

            var index = unitsWOActions.FindIndex(item => item.Selected);

            return GetNextSpawnPoint(unitsWOActions.ToArray(), index, true);
        }

        public static ISpawnPoint GetPrevUnitForDiceSelection(int playerIndex)
        {
            var unitsWOActions = _instance.GetPlayerSpawnPoints(playerIndex).Where(item => item.AssignedDice == ActionDiceFace.None).ToList();

            var index = unitsWOActions.FindIndex(item => item.Selected);

            return GetNextSpawnPoint(unitsWOActions.ToArray(), index, false);
        }

        private static ISpawnPoint GetNextSpawnPoint(ISpawnPoint[] spawnPointList, int startingIndex, bool searchForward)
        {
            // Steps at most Length times with wraparound and skips null entries. With three
            // points, going forward from -1 gives 0 and from 2 gives 0, and going back from 0
            // gives 2. An empty list returns null.
            var loop = spawnPointList.Length;
            var index = startingIndex;

            while (loop > 0)
            {
                if (searchForward)
                    index++;
                else
                    index--;

                if (index < 0)
                    index = spawnPointList.Length - 1;
                else if (index > spawnPointList.Length - 1)
                    index = 0;

                var spawnPoint = spawnPointList[index];
                if (spawnPoint != null)
                {
                    return spawnPoint;
                }

                loop--;
            }

            return null;
        }

        public static void ActivateASpawnPoint(ISpawnPoint spawnPoint, GameStates.PrimaryActivationPhase gameState)
        {
            if (!_instance)
                return;

            _instance.StartCoroutine(_instance.ActivateSpawnPoint(spawnPoint, gameState));
        }

        /// <summary>
        /// The game state is notified only after the one-second pause and after Activate and
        /// ActivationComplete have run.
        /// </summary>
        IEnumerator ActivateSpawnPoint(ISpawnPoint spawnPoint, GameStates.PrimaryActivationPhase gameState)
        {
            spawnPoint.SetToActive();
            yield return new WaitForSeconds(1.0f);
            spawnPoint.Activate();
            spawnPoint.ActivationComplete();
            spawnPoint.SetToInactive();
            gameState.UnitActivationHasEnded();
        }

        public static void ResetTurnPropertiesForAllSpawnPoints()
        {
            if (_instance == null)
                return;

            var list = _instance.GetAllSpawnPoints();
            for (int i = 0; i < list.Count; i++)
            {
                list[i].ResetTurnProperties();
            }
        }

        public static void HideUnitCircles()
        {
            if (!_instance)
                return;

            var list = _instance.GetAllSpawnPoints();
            // Each entry is cast to the concrete SpawnPoint to reach its activation circle
            // methods.
            for (int i = 0; i < list.Count; i++)
            {
                (list[i] as SpawnPoint).HideActivationCircle();
            }
        }

        public static void UpdateUnitCircles()
        {
            if (!_instance)
                return;

            var list = _instance.GetAllSpawnPoints();
            for (int i = 0; i < list.Count; i++)
            {
                (list[i] as SpawnPoint).UpdateActivationCircleState();
            }
        }

        public void TickStatusEffects()
        {
            // Ticks the status effects of every spawn point, in the same order as
            // GetAllSpawnPoints.
            var list = GetAllSpawnPoints();
            foreach (var spawnPoint in list)
            {
                spawnPoint.Status.TickStatusEffects();
            }
        }

        void OnDestroy()
        {
            // Clears the singleton so the static helpers return early or give empty lists once
            // this object is gone.
            _instance = null;
        }
    }
}
