using SolroRel.DiceSystem;
using SolroRel.TurnOrderSystem;
using SolroRel.GridSystem;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.GameStates
{
    /// <summary>
    /// The dice phase: the dice of the units are rolled and handed out. Without a dice controller in the scene the phase
    /// is skipped.
    /// </summary>
    public class SetupPhase : GameState
    {
        private DiceController _diceController;

        public SetupPhase (GameController gameController, DungeonController dungeonController, UnitController unitController) :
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
                return GameStateID.SetupPhase;
            }
        }

        public override void Start ()
        {
            TurnOrder.Instance.StartDiceAssignmentPhase();

            _diceController = Object.FindObjectOfType<DiceController>();

            if (_diceController)
            {
                _diceController.Setup(this);
                return;
            }

            GameController.SkippedDicePhase();
            AllDiceHaveBeenAssigned();
        }

        public void AllDiceHaveBeenAssigned ()
        {
            GameController.TransitionToNewGameState(new PrimaryActivationPhase(GameController, DungeonController, UnitController));
        }
    }
}
