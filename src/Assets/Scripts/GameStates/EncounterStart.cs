using SolroRel.TileObjectives;
using SolroRel.UnitGroups;
using SolroRel.GridSystem;
using SolroRel.Units;

namespace SolroRel.GameStates
{
    /// <summary>
    /// Builds the board of the loaded tile, spawns its heroes, monsters and spawn points ready to act in the first round,
    /// forms their groups and sets up the tile's objectives, then hands over to the hero formation.
    /// </summary>
    public class EncounterStart : GameState
    {
        public EncounterStart (GameController gameController, DungeonController dungeonController, UnitController unitController) :
        base (
            gameController,
            dungeonController,
            unitController)
        {
        }

        public override GameStateID ID
        {
            get
            {
                return GameStateID.EncounterStart;
            }
        }

        public override void Start ()
        {
            DungeonController.GenerateGrid();
            UnitController.SpawnUnitsForEncounter();
            SpawnPointController.Instance.CreateSpawnPointsForEncounter();
            UnitController.ResetTurnPropertiesForAllUnits();
            SpawnPointController.ResetTurnPropertiesForAllSpawnPoints();
            UnitGroupController.CreateNewSpawnUnitGroups();
            LevelObjectivesController.SetupQuests();

            GameController.TransitionToNewGameState(new HeroFormationSetup(GameController, DungeonController, UnitController));
        }
    }
}
