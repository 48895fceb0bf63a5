/*
 * Acts as the scene-wide singleton that sets up and drives an encounter. Awake loads the tile
 * data, from the adventure manager if there is one and otherwise from a fallback level. Start
 * waits for async scene loading to finish, then creates the two players and initializes the
 * dungeon, unit, spawn point, board display and story systems. Play runs as a chain of game states
 * passed to TransitionToNewGameState. Once SetVictoryState records an outcome, only an
 * EncounterEnd state may follow. The static round, skip and state-change events are cleared when
 * the object is destroyed.
 */
using System.Collections;
using SolroRel.Abilities;
using SolroRel.DungeonSystem;
using SolroRel.Environment;
using SolroRel.Factions;
using SolroRel.GameStates;
using SolroRel.GridSystem;
using SolroRel.InputLayer.RawInput;
using SolroRel.PlayerData;
using SolroRel.UnitGroups;
using SolroRel.Units;
using SolroRel.Adventures;
using SolroRel.Story;
using SolroRel.TileObjectives;
using SolroRel.TurnOrderSystem;
using SolroRel.Zones;
using UnityEngine;

namespace SolroRel
{
    public class GameController : MonoBehaviour
    {
        private ITileData _loadedTileData;
        private GameState gameState;
        public static GameStateChanged OnGameStateChanged;
        /// <summary>
        /// Set once by SetVictoryState and never cleared here, so after that every transition
        /// except to EncounterEnd is refused.
        /// </summary>
        private bool _encounterHasEnded;
        private VictoryState _victoryState;

        public static SkippedDicePhase OnSkippedDicePhase;

        public static RoundStart OnRoundStart;
        public static RoundStart OnRoundEnd;

        /// <summary>
        /// Starts as an empty array so Players, ActivePlayer and GetPlayer work before
        /// CreatePlayers has run.
        /// </summary>
        private Player[] _players = new Player[0];
        /// <summary>
        /// Starts at 1 and only RoundHasEnded raises it.
        /// </summary>
        private int _roundCount = 1;

        private static GameController _instance = null;
        public static GameController Instance { get { return _instance; } }
        public IPlayer[] Players { get { return _players; } }
        public IPlayer ActivePlayer
        {
            get
            {
                // Uses the turn order's index when it is in range, otherwise falls back to the
                // first player, or null if there is none; for example, index -1 with two players
                // returns Players[0].
                return TurnOrder.CurrentPlayerIndex >= 0 && TurnOrder.CurrentPlayerIndex < Players.Length ?
                    Players[TurnOrder.CurrentPlayerIndex] : Players.Length > 0 && Players[0] != null ?
                    Players[0] : null;
            }
        }
        public ITileData LoadedTileData { get { return _loadedTileData; } }
        public string LoadedSceneName { get { return LoadedTileData != null ? _instance.LoadedTileData.SceneName : "None"; } }
        public static GameStateID CurrentGameStateID { get { return _instance != null && _instance.gameState != null ? _instance.gameState.ID : GameStateID.None; } }
        public IGameStateInput CurrentGameStateInput { get { return gameState; } }
        public IGameStateCommands GameStateCommands { get { return gameState; } }
        public bool EncounterHasEnded { get { return _encounterHasEnded; } }
        public VictoryState VictoryState { get { return _victoryState; } }
        public int RoundCount { get { return _roundCount; } }

        void Awake()
        {
            // Assigned in Awake so other components can reach the instance during their own Start.
            _instance = this;
            useGUILayout = false;

            // Runs in Awake, before Start, so LoadedTileData is already set when the coroutine
            // initializes the core systems.
            LoadTileData();
            
        }

        private IEnumerator Start()
        {
            // Checks again each frame, so players and systems are only created after the scene
            // load completes.
            while (AsyncLoadScene.LoadingInProgress)
            {
                yield return null;
            }

            CreatePlayers();
            InitializeCoreSystems();
            // When a pre-encounter story module exists it is created instead, and StartEncounter
            // is not called here.
            if (StoryController.Instance && StoryController.Instance.HasPreEncounterStoryModule)
            {
                StoryController.Instance.CreatePreEncounterStoryModule();
            }
            else
            {
                StartEncounter();
            }
        }

        public void StartEncounter()
        {
            // Only the first call has an effect, because any existing state blocks it.
            if (gameState == null)
                TransitionToNewGameState(new EncounterStart(this, DungeonController.Instance, UnitController.Instance));
        }

        public void EndEncounter()
        {
            TransitionToNewGameState(new EncounterEnd(this, DungeonController.Instance, UnitController.Instance, _victoryState));
        }

        private void CreatePlayers()
        {
            // Always two players, indexed by Player.PlayerIndex: a human on the Heroes side and an
            // AI on the Consul side.
            _players = new Player[2];

            _players[(int)Player.PlayerIndex.Player1] = new Player((int)Player.PlayerIndex.Player1, Allegiance.Heroes, PlayerType.Human);
            _players[(int)Player.PlayerIndex.Player2] = new Player((int)Player.PlayerIndex.Player2, Allegiance.Consul, PlayerType.AI);

            //set rewired id
            int humanPlayerCounter = 0;
            // Only human players get a Rewired index, numbered in order from 0, so here Player1
            // gets 0 and the AI player gets none.
            for (int playerCounter = 0; playerCounter < _players.Length; playerCounter++)
            {
                if (_players[playerCounter].Type == PlayerType.Human)
                {
                    _players[playerCounter].SetRewiredPlayerIndex(humanPlayerCounter);
                    humanPlayerCounter++;
                }
            }
        }

        private void LoadTileData()
        {
            if (AdventureManager.Instance)
            {
                _loadedTileData = AdventureManager.Instance.CurrentTileData;
            }

            // Used when there is no adventure manager or it has no current tile data. The
            // environment controller is initialized only on this path.
            if (_loadedTileData == null)
            {
                string[] levelNames = { "_DevLab" };
                // Picks a random entry; with one name listed it always picks that one.
                string filename = levelNames[Random.Range(0, levelNames.Length)];

                _loadedTileData = TileData.Load(filename);

                var environmentController = FindObjectOfType<EnvironmentController>();
                environmentController.Initialize(_loadedTileData.SceneName);
            }
        }

        private void InitializeCoreSystems()
        {
            // The dungeon is set up from the tile data before the unit and spawn point controllers
            // are initialized from its encounter data.
            DungeonController.Instance.Setup(_loadedTileData);

            UnitController.Instance.Initialize(this, _loadedTileData.EncounterData.Clone);
            SpawnPointController.Instance.Initialize(this, _loadedTileData.EncounterData.Clone);

            BoardInformationDisplay.Instance.Initialize(_loadedTileData.GridData.GetGrid());

            UnitHelper.Initialize(UnitController.Instance, SpawnPointController.Instance);

            if (StoryController.Instance)
                StoryController.Instance.Initialize();
        }

        public IPlayer GetPlayer(int playerIndex)
        {
            // Indices outside 0..Length-1 return null instead of throwing.
            if (playerIndex < 0 || playerIndex > _players.Length - 1)
                return null;

            return Players[playerIndex];
        }

        public bool MatchesActivePlayerIndex(int playerIndex)
        {
            // An index of -1 counts as matching any player.
            return playerIndex == TurnOrder.CurrentPlayerIndex || TurnOrder.CurrentPlayerIndex == -1;
        }

        private void ResetAllSystems()
        {
            UnitGroupController.ClearAll();
            SelectionController.ResetSystem();
            RawInputController.Clear();
            UnitHelper.Clear();
        }

        public void TransitionToNewGameState(GameState newGameState)
        {
            // Refuses everything but EncounterEnd once a victory state has been set.
            if (_encounterHasEnded && newGameState.ID != GameStateID.EncounterEnd)
                return;

            if (!newGameState)
            {
                Debug.LogError("!ERROR! TransitionToNewGameState newGameState is null!");
                return;
            }

            // The old state's End runs before the swap. Listeners are told the new ID before the
            // new state's Start runs.
            if (gameState)
            {
                gameState.End();
            }

            gameState = newGameState;
            Debug.Log(string.Format("<color=green>游戏状态更改为{0}</color>", gameState.ID));

            if (OnGameStateChanged != null)
                OnGameStateChanged(gameState.ID);

            gameState.Start();
        }

        public void SkippedDicePhase()
        {
            if (OnSkippedDicePhase != null)
                OnSkippedDicePhase();
        }

        public void RoundHasBegan()
        {
            if (OnRoundStart != null)
                OnRoundStart();
        }

        public void RoundHasEnded()
        {
            // Incremented before OnRoundEnd fires, so handlers ending round 1 already read 2.
            _roundCount++;

            if (OnRoundEnd != null)
                OnRoundEnd();
        }

        public void SetVictoryState(VictoryState victoryState)
        {
            // Only the first outcome is kept; later calls are ignored.
            if (_encounterHasEnded)
                return;

            _encounterHasEnded = true;
            _victoryState = victoryState;

            Debug.Log(string.Format("<color=yellow>GameController.SetVictoryState - {0}</color>", victoryState));

            // Only a Victory with a post-encounter story module defers to the story. Every other
            // case ends the encounter at once.
            if (victoryState == VictoryState.Victory && StoryController.Instance && StoryController.Instance.HasPostEncounterStoryModule)
            {
                StoryController.Instance.CreatePostEncounterStoryModule();
            }
            else
            {
                EndEncounter();
            }
        }

        void OnDestroy()
        {
            _instance = null;

            // Static events outlive this object, so they are cleared to stop later scenes from
            // calling handlers that were subscribed during this one.
            OnRoundStart= null;
            OnRoundEnd = null;
            OnGameStateChanged = null;
            OnSkippedDicePhase = null;

            ResetAllSystems();
        }
    }
}
