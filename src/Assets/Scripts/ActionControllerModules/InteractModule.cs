/*
 * Lets the active unit use an interactable object on the board. Setup highlights the objects the
 * handler reports in range of the unit. Each cursor move looks up the object under the cursor and
 * keeps it only if the unit is a hero standing inside that object's interaction zone. A press on a
 * kept object stores the unit and object as a pending interaction. A confirmation dialog, or an
 * immediate confirm, then runs the interaction on the object and tells the activation controller.
 * Cancelling clears the pending interaction and reports the cancel instead.
 */
using UnityEngine;
using System.Collections.Generic;

using SolroRel.Zones;
using SolroRel.Abilities;
using SolroRel.InteractableObjects;
using SolroRel.UI;
using SolroRel.Combat;

namespace SolroRel.GameStates.ActionModules
{
    public class InteractModule : ActionControllerModule
    {        
        /// <summary>
        /// The pending flag, unit and object are set together in BeginPendingInteractAction and
        /// cleared together, so ConfirmInteract can rely on the unit and object it reads.
        /// </summary>
        private bool _pendingInteractAction;
        private Units.IUnitScript _pendingInteractUnit;
        private InteractableObjectScript _pendingInteractObject;
        /// <summary>
        /// Holds the object under the cursor only while it is a valid interaction for the active
        /// unit; otherwise it is null.
        /// </summary>
        private InteractableObjectScript _cursorOverObject;

        private List<InteractableObjectScript> _objectsInRange = new List<InteractableObjectScript>();

        public InteractModule(IActivationController activationController)
            : base(activationController)
        {
            Debug.Log("New Interact Module was created.");

            this.activationController = activationController;
        }

        public override ActionModuleID ID { get { return ActionModuleID.Interact; } }
        public override bool IsDragging { get { return false; } }
        public override bool IsAiming { get { return true; } }
        public override bool HasPendingAction { get { return _pendingInteractAction; } }

        public override void Setup(IAbilityComponent currentAbility, int abilitySequenceIndex, ISquareScript mouseOverSquare)
        {
            Debug.Log(string.Format("Interact Module was setup. (Active Unit {0})", activationController.ActiveUnit.Name));

            this.currentAbility = currentAbility;
            this.abilitySequenceIndex = abilitySequenceIndex;

            UpdateBoardInformationDisplay();

            // Objects are looked up from the unit's grid point. Their in-range highlight stays
            // until Clear hides all object highlights.
            _objectsInRange = ObjectInteractionHandler.GetObjectsInRange(activeUnit.GridPoint);

            if(_objectsInRange != null && _objectsInRange.Count > 0)
            {
                foreach(InteractableObjectScript io in _objectsInRange)
                {
                    io.SetInRangeHighlight(true);
                }
            }
        }

        public override void Clear()
        {
            base.Clear();
            _objectsInRange.Clear();
            ObjectInteractionHandler.HideAllObjectHighlights();
        }

        protected override void ActionComplete()
        {
            if (activationController == null || activeUnit == null)
            {
                return;
            }

            Debug.Log(string.Format("Interact Module: Action Complete"));

            activationController.InteractActionComplete();
        }

        //
        // Calculationss
        private void UpdateAimingInteract(GridPoint cursorPos)
        {
            // The previous object's valid highlight is turned off before the new lookup, so at
            // most one object shows it.
            if (_cursorOverObject)
            {
                _cursorOverObject.SetValidInteraction(false);
                _cursorOverObject = null;
            }

            _cursorOverObject = ObjectInteractionHandler.GetInteractableObjectAt(cursorPos);

            if (_cursorOverObject != null)
            {
                if (InteractionPairIsValid(activeUnit, _cursorOverObject))
                {
                    _cursorOverObject.SetValidInteraction(true);
                    activeUnit.LookAt(_cursorOverObject.GridPoint);
                }
                else
                {
                    // An invalid object is not kept, so a press over it finds nothing to act on.
                    _cursorOverObject = null;
                }
            }
        }

        private bool InteractionPairIsValid(Units.IUnitScript unit, InteractableObjectScript interactableObject)
        {
            if (interactableObject == null)
            { return false; }

            // Only hero-rank units may interact, and only while standing on a square of the
            // object's interaction zone.
            if (unit.Rank != Units.UnitRank.Hero)
            { return false; }

            if (!interactableObject.InteractionZone.GridPoints.Contains(unit.GridPoint))
            { return false; }
            
            return true;
        }

        private void AttemptToSetPendingAction()
        {
            // A press is ignored while a confirmation is open, when no valid object is under the
            // cursor, and when the active unit is not a valid target.
            if (_pendingInteractAction)
            {
                return;
            }

            if(_cursorOverObject == null)
            {
                return;
            }

            if (activeUnit == null || !activeUnit.IsValidTarget)
            { return; }

            BeginPendingInteractAction(activeUnit, _cursorOverObject);
        }

        //
        // Pending Action
        private void BeginPendingInteractAction(Units.IUnitScript unit, InteractableObjectScript interactableObject)
        {
            // The fields are filled before the branch because, with confirmation off,
            // ConfirmInteract runs inside this call and reads them.
            _pendingInteractAction = true;

            _pendingInteractObject = interactableObject;
            _pendingInteractUnit = unit;

            if(SolroRel.PlayerSettingsData.PlayerSettings.ShowActionConfirmation)
            {
                GameSceneMenuController.Instance.ShowActionConfirmation(interactableObject.transform.position, ConfirmInteract, CancelInteract);
            }
            else
            {
                ConfirmInteract();
            }
        }

        private void ClearPendingInteractAction()
        {
            _pendingInteractAction = false;
            _pendingInteractUnit = null;
            _pendingInteractObject = null;            
        }

        private void ConfirmInteract()
        {
            // The object performs the interaction first, then the controller is told the action is
            // complete, and only then are the pending fields cleared.
            _pendingInteractObject.CompleteUnitInteraction(_pendingInteractUnit);

            ActionComplete();

            ClearPendingInteractAction();
        }

        private void CancelInteract()
        {
            ClearPendingInteractAction();
            
            // The controller is told about the cancel after the pending state has been cleared.
            activationController.CanceledInteractAction();
        }

        //
        // Base Controlls
        override public void ConfirmActions()
        {
            if (!_pendingInteractAction)
            { return; }

            if (activeUnit == null)
            { return; }

            ConfirmInteract();
        }

        override public void CancelActions()
        {
            if (!_pendingInteractAction)
            { return; }

            if (activeUnit == null)
            { return; }

            CancelInteract();
        }

        override public void CancelPendingActionsOrDrag()
        {
            // This module has no drag, so this only cancels. CancelActions does nothing when no
            // interaction is pending.
            CancelActions();
        }

        //
        // Base Input Events
        override public void MouseEnteredNewSquare(ISquareScript mouseOverSquare, GridPoint mousePoint)
        {
            lastMouseOverSquare = mouseOverSquare;

            UpdateAimingInteract(mousePoint);
        }

        override public void MainInputPressedOverSquare(ISquareScript squareScript)
        {
            // Where the press happened is not used. The target is whatever valid object the last
            // cursor move found.
            AttemptToSetPendingAction();
        }

        //
        // Completing Actions
        override public void MoveToSquare(ISquareScript targetSquare, ISquareScript lastSquare)
        {
            Debug.LogError("ERROR! Attempting to call MoveToSquare with a InteractModule");
        }

        override public void CompleteMove(ISquareScript endSquare)
        {
            Debug.LogError("ERROR! Attempting to call CompleteMove with a InteractModule");
        }

        override public void AimAction(IAbilityComponent ability, ISquareScript target)
        {
            Debug.LogError("ERROR! Attempting to call AimAction with an InteractModule");
        }

        override public void CompleteAimedAction(IAbilityComponent ability, ISquareScript target)
        {
            Debug.LogError("ERROR! Attempting to call CompleteAimedAction with an InteractModule");
        }

        //
        //
        // Zone and Path Display
        override public void UpdateBoardInformationDisplay()
        {
            // No zones are drawn in this mode, so object highlights are the only board display.
            BoardInformationDisplay.ClearAll();
        }
    }
}
