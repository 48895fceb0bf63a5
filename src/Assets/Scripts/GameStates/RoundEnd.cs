using SolroRel.Abilities;
using SolroRel.Abilities.TileEffects;
using SolroRel.Combat;
using SolroRel.GridSystem;
using SolroRel.Units;

namespace SolroRel.GameStates
{
    /// <summary>
    /// Ends the round: the units' round end abilities trigger and status and tile effects tick; once the combat queue has
    /// resolved what they did, every unit is reset for the next round, which starts at once.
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

            CombatController.RunCombatQueue(BeginNextRound);
        }

        private void BeginNextRound ()
        {
            UnitController.ResetTurnPropertiesForAllUnits();
            SpawnPointController.ResetTurnPropertiesForAllSpawnPoints();

            GameController.RoundHasEnded();

            GameController.TransitionToNewGameState(new RoundStart(GameController, DungeonController, UnitController));
        }
    }
}
