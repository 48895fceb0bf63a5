/*
 * Tells the turn order to start dice assignment, then searches the scene for a DiceController.
 * When one exists, it is set up with this state and receives the input below;
 * AllDiceHaveBeenAssigned then moves on to PrimaryActivationPhase. When none exists,
 * GameController is told the phase was skipped and the same transition happens at once.
 */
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
        /// <summary>
        /// This is found in Start and used by every input override except MouseOverSquareChanged
        /// and the two cycle methods.
        /// </summary>
        private DiceController _diceController;
        /// <summary>
        /// The hovered square is kept so that the release of the primary button can be reported
        /// with the square under the mouse.
        /// </summary>
        private ISquareScript _mouseOverSquare;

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

            // FindObjectOfType returns null when no DiceController is in the scene. The check
            // below then takes the skip path through Unity's bool conversion.
            _diceController = Object.FindObjectOfType<DiceController>();

            if (_diceController)
            {
                _diceController.Setup(this);
                return;
            }

            // On the skip path, GameController is told first, then the phase ends through the same
            // method the dice controller would use.
            GameController.SkippedDicePhase();
            AllDiceHaveBeenAssigned();
        }

        /// <summary>
        /// This is public and called directly on the skip path. On the dice path, nothing in this
        /// class calls it.
        /// </summary>
        public void AllDiceHaveBeenAssigned ()
        {
            GameController.TransitionToNewGameState(new PrimaryActivationPhase(GameController, DungeonController, UnitController));
        }

        // The dice are picked with the mouse or the gamepad: the dice controller takes the input while dice are handed out
        public override void MouseOverSquareChanged (ISquareScript squareScript, GridPoint mousePoint)
        {
            _mouseOverSquare = squareScript;
        }

        public override void MouseMoved ()
        {
            _diceController.MouseMoved();
        }

        public override void MousePrimaryPressed ()
        {
            _diceController.MousePrimaryPressed();
        }

        public override void MousePrimaryReleased (float holdTime)
        {
            _diceController.ReleasedClickOverSquare(_mouseOverSquare);
        }

        /// <summary>
        /// Cycling picks among units that can receive dice for the current player, through the
        /// selection controller rather than the dice controller.
        /// </summary>
        public override void GamepadPrimaryCycleNext ()
        {
            SelectionController.CycleNextCanReceiveDice(TurnOrder.CurrentPlayerIndex);
        }

        public override void GamepadPrimaryCyclePrev ()
        {
            SelectionController.CyclePrevCanReceiveDice(TurnOrder.CurrentPlayerIndex);
        }

        /// <summary>
        /// The axis values are dropped; only the direction reaches the dice controller.
        /// </summary>
        public override void GamepadPrimaryNav (Vector2 axisInput, NavDir navDir)
        {
            _diceController.GamepadPrimaryNav(navDir);
        }

        public override void GamepadConfirmButtonPressed ()
        {
            _diceController.AssignSelectedDiceToSelectedUnit();
        }
    }
}
