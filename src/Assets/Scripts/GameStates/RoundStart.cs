using SolroRel.Abilities;
using SolroRel.TurnOrderSystem;
using SolroRel.GridSystem;
using SolroRel.Units;

namespace SolroRel.GameStates
{
    /// <summary>
    /// Rolls the turn order of the round and triggers the units' round start abilities, then moves on to the dice.
    /// </summary>
    public class RoundStart : GameState
    {
        public RoundStart (GameController gameController, DungeonController dungeonController, UnitController unitController) :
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
                return GameStateID.RoundStart;
            }
        }

        public override void Start ()
        {
            TurnOrder.Instance.SetupTokensForNewRound();
            UnitController.TriggerAbilitiesOfTriggerType(AbilityTriggerType.OnRoundStart);
            GameController.RoundHasBegan();

            GameController.TransitionToNewGameState(new SetupPhase(GameController, DungeonController, UnitController));
        }
    }
}
