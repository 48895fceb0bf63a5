/*
 * Start builds an ActivationController for this state, subscribes to
 * SelectionController.OnUnitSelected and opens the turn order's activation phase before the first
 * activation. StartActivation hands each valid turn either to AIController or to the activation
 * controller for the current player. UnitActivationHasEnded drains pending combat actions, then
 * NextActivation checks the turn order and loops back to StartActivation. The loop stops when no
 * valid turn remains and RoundEnd takes over. Input and command overrides forward to the
 * activation controller.
 */
using SolroRel.Abilities;
using SolroRel.AI;
using SolroRel.Combat;
using SolroRel.TurnOrderSystem;
using SolroRel.UnitGroups;
using SolroRel.GridSystem;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.GameStates
{
    /// <summary>
    /// The units act, token by token in the turn order. The activation controller runs each activation; on an AI
    /// token the AI controller drives it through the game state's commands. What an activation leaves in the combat
    /// queue (a spawn point's reinforcements) resolves before the next token. When no token is left, the round ends.
    /// A unit that the player selects (by a click, or by cycling) becomes the active unit, if it may act.
    /// </summary>
    public class PrimaryActivationPhase : GameState
    {
        /// <summary>
        /// This is built in Start with a reference to this state and released in End.
        /// </summary>
        private ActivationController _activationController;
        /// <summary>
        /// This is cleared at the start of every turn and set by CommitActivation. Other code reads
        /// it through CommitedToActivation.
        /// </summary>
        private bool _commitedToActivation;
        /// <summary>
        /// This holds the group of the unit that committed this turn. It is null until then and is
        /// cleared for each new turn.
        /// </summary>
        private UnitGroup _activeUnitGroup;
        /// <summary>
        /// This is the last square reported by MouseOverSquareChanged. It may be null, which
        /// MousePrimaryPressed checks for.
        /// </summary>
        private ISquareScript _mouseOverSquare;

        public PrimaryActivationPhase (GameController gameController, DungeonController dungeonController, UnitController unitController) :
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
                return GameStateID.PrimaryActionPhase;
            }
        }

        public bool CommitedToActivation { get { return _commitedToActivation; } }
        public UnitGroup ActiveUnitGroup { get { return _activeUnitGroup; } }

        public override void Start ()
        {
            // The controller must exist before the subscription below, because UnitWasSelected
            // uses it. StartActivation needs it as well.
            _activationController = new ActivationController(this);
            _activationController.Start();
            SelectionController.OnUnitSelected += UnitWasSelected;

            // The turn order must be in its activation phase before StartActivation reads
            // ValidTurn.
            TurnOrder.Instance.StartUnitActivationPhase();

            StartActivation();
        }

        public override void End ()
        {
            // This mirrors the subscription in Start. Without it, the static event would keep
            // routing selections to this ended state's controller.
            SelectionController.OnUnitSelected -= UnitWasSelected;
            _activationController.End();
        }

        private void StartActivation ()
        {
            // When the current turn is not valid, the turn order is forced forward once. If it is
            // still not valid, the round is over, so each call advances the turn order at most one
            // forced step.
            if (!TurnOrder.ValidTurn)
            {
                TurnOrder.Instance.ForceNextTurn();
            }

            if (!TurnOrder.ValidTurn)
            {
                // The return skips the per-turn reset and the turn start below.
                GameController.TransitionToNewGameState(new RoundEnd(GameController, DungeonController, UnitController));
                return;
            }

            // The per-turn state is reset before the turn is handed to AI or player, so nothing
            // carries over from the previous token.
            _commitedToActivation = false;
            _activeUnitGroup = null;
            _activationController.ResetForNewTurn();

            if (TurnOrder.IsAITurn)
            {
                AIController.CreateAIActivationHandler(this, TurnOrder.CurrentTokenType);
            }
            else
            {
                _activationController.StartNewTurn(TurnOrder.CurrentPlayerIndex);
            }
        }

        /// <summary>
        /// A selected object that is not an IUnitScript arrives at the controller as null.
        /// </summary>
        private void UnitWasSelected (ICombatObject combatObject)
        {
            _activationController.AttemptToSetActiveUnit(combatObject as IUnitScript);
        }

        /// <summary>
        /// This records the committing unit's group and reports that group to the turn order.
        /// Nothing in this class calls it.
        /// </summary>
        public void CommitActivation (IUnitScript unit)
        {
            _commitedToActivation = true;
            _activeUnitGroup = unit.UnitGroup;
            TurnOrder.Instance.CommittedToActivation(unit.UnitGroup);
        }

        /// <summary>
        /// This only matters on AI turns. On a player's turn the call does nothing.
        /// </summary>
        public void UnitCompletedAnAction ()
        {
            if (TurnOrder.IsAITurn)
            {
                AIController.ContinueAIUnitActivation();
            }
        }

        public void UnitIsContinuingAnActionSequence (int actionSequenceIndex)
        {
            if (TurnOrder.IsAITurn)
            {
                AIController.ContinueAIUnitActionSequence(actionSequenceIndex);
            }
        }

        /// <summary>
        /// The AI activation is ended first. If the encounter has ended, nothing follows: no combat
        /// queue and no next activation. Otherwise NextActivation is passed as the queue's
        /// callback, so the next token waits until the pending actions have resolved.
        /// </summary>
        public void UnitActivationHasEnded ()
        {
            if (TurnOrder.IsAITurn)
            {
                AIController.EndAIActivation();
            }

            if (GameController.EncounterHasEnded)
            {
                return;
            }

            if (CombatController.PendingActionsCount > 0)
            {
                CombatController.RunCombatQueue(NextActivation);
            }
            else
            {
                NextActivation();
            }
        }

        /// <summary>
        /// The turn order checks for a new turn first, so StartActivation sees the updated turn.
        /// </summary>
        private void NextActivation ()
        {
            TurnOrder.Instance.CheckForNewTurn();
            StartActivation();
        }

        #region Input
        public override void MouseOverSquareChanged (ISquareScript squareScript, GridPoint mousePoint)
        {
            _mouseOverSquare = squareScript;
            _activationController.MouseEnteredNewSquare(squareScript, mousePoint);
        }

        /// <summary>
        /// The activation controller sees the press first. A unit is then selected only when the
        /// hovered square holds one that is not already selected, so clicking the selected unit
        /// does not reselect it.
        /// </summary>
        public override void MousePrimaryPressed ()
        {
            _activationController.MousePrimaryPressed();

            if (_mouseOverSquare != null && _mouseOverSquare.IsOccupiedByUnit && _mouseOverSquare.OccupyingObject != SelectionController.SelectedObject)
            {
                SelectionController.SelectUnit(_mouseOverSquare.OccupyingObject);
            }
        }

        public override void MousePrimaryReleased (float holdTime)
        {
            _activationController.MousePrimaryReleased();
        }

        public override void MousePrimaryDouble ()
        {
            _activationController.MousePrimaryDoubleClick();
        }

        public override void MouseSecondaryPressed ()
        {
            _activationController.MouseSecondaryPressed();
        }

        public override void MouseSecondaryReleased (float holdTime)
        {
            _activationController.MouseSecondaryReleased(holdTime);
        }

        /// <summary>
        /// Keyboard and gamepad cycling both reach the same CycleNext and CyclePrev calls.
        /// </summary>
        public override void KeyboardPrimaryCycleNext ()
        {
            _activationController.CycleNext();
        }

        public override void KeyboardPrimaryCyclePrev ()
        {
            _activationController.CyclePrev();
        }

        public override void KeyboardEscape ()
        {
            _activationController.EscapePressed();
        }

        public override void GamepadConfirmButtonPressed ()
        {
            _activationController.GamepadConfirmButtonPressed();
        }

        public override void GamepadCancelButtonPressed ()
        {
            _activationController.GamepadCancelButtonPressed();
        }

        public override void GamepadPrimaryCycleNext ()
        {
            _activationController.CycleNext();
        }

        public override void GamepadPrimaryCyclePrev ()
        {
            _activationController.CyclePrev();
        }
        #endregion

        #region Commands
        public override void SetUnitAsActive (IUnitScript unit)
        {
            _activationController.SetUnitAsActiveCommand(unit);
        }

        /// <summary>
        /// The unit argument is not forwarded for the move and aim commands. The skip commands do
        /// forward it.
        /// </summary>
        public override void MoveToSquare (IUnitScript unit, ISquareScript square, ISquareScript lastSquare)
        {
            _activationController.MoveToSquareCommand(square, lastSquare);
        }

        public override void CompleteMove (IUnitScript unit, ISquareScript square)
        {
            _activationController.CompleteMoveCommand(square);
        }

        public override void AimAction (IUnitScript unit, IAbilityComponent ability, ISquareScript target)
        {
            _activationController.AimActionCommand(ability, target);
        }

        public override void CompleteAimedAction (IUnitScript unit, IAbilityComponent ability, ISquareScript target)
        {
            _activationController.CompleteAimedActionCommand(ability, target);
        }

        public override void SetUnitActivationType (UnitActivationType unitActivationType)
        {
            _activationController.SetUnitActivationType(unitActivationType);
        }

        public override void SkipCurrentActionStep (IUnitScript unit)
        {
            _activationController.SkipCurrentActionStep(unit);
        }

        public override void SkipMoveAction (IUnitScript unit)
        {
            _activationController.SkipMoveCommand(unit);
        }

        public override void SkipAimedAction (IUnitScript unit)
        {
            _activationController.SkipActionCommand(unit);
        }
        #endregion
    }
}
