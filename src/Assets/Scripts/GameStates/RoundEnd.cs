using SolroRel.Abilities;
using SolroRel.Abilities.TileEffects;
using SolroRel.GridSystem;
using SolroRel.Units;

namespace SolroRel.GameStates
{
    /// <summary>
    /// Ends the round: the units' round end abilities trigger, status and tile effects tick and every unit is reset for
    /// the next round, which starts at once.
    /// </summary>
    public class RoundEnd : GameState
    {
        public RoundEnd (GameController gameController, DungeonController dungeonController, UnitController unitController) :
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
                return GameStateID.RoundEnd;
            }
        }

        public override void Start ()
        {
            UnitController.TriggerAbilitiesOfTriggerType(AbilityTriggerType.OnRoundEnd);
            UnitController.TickStatusEffects();
            SpawnPointController.Instance.TickStatusEffects();
            TileEffectsController.UpdateTileEffects();

            UnitController.ResetTurnPropertiesForAllUnits();
            SpawnPointController.ResetTurnPropertiesForAllSpawnPoints();

            GameController.RoundHasEnded();

            GameController.TransitionToNewGameState(new RoundStart(GameController, DungeonController, UnitController));
        }
    }
}
