/*
 * Drives the targeting of a unit's ability. While aiming, each new square under the cursor is
 * tested against the attack zone. For a valid square the unit turns toward it and the damage area
 * is drawn. A click or gamepad press on the current valid square makes the action pending: the
 * cursor is pinned to the target, and a confirmation dialog either waits for an answer or is
 * skipped. Confirming reports the ability, target square and damage zone to the activation
 * controller, while cancelling returns to aiming. AimAction and CompleteAimedAction let a caller
 * aim and finish without input or confirmation.
 */
using UnityEngine;
using System.Collections.Generic;

using SolroRel.PlayerSettingsData;
using SolroRel.Abilities;
using SolroRel.Zones;
using SolroRel.CameraSystem;
using SolroRel.SFX;
using SolroRel.UI;
using SolroRel.Combat;

namespace SolroRel.GameStates.ActionModules
{
    public class AimModule : ActionControllerModule
    {    
        /// <summary>
        /// True while cursor moves should update the aim. It is turned off while an action is
        /// pending, so hovering cannot move the chosen target.
        /// </summary>
        protected bool aimingAbility;
      
        /// <summary>
        /// The square under the cursor when it last lay inside the attack zone, or null when it lay
        /// outside. A press must hit this exact square to queue the action, and it is the target
        /// reported on completion.
        /// </summary>
        protected ISquareScript validAimSquare;

        /// <summary>
        /// Set once a non-empty damage zone has been drawn, so leaving the attack zone erases the
        /// preview once instead of on every square.
        /// </summary>
        protected bool _displayingDamageZone;

        protected bool pendingAimedAction;

        public AimModule(IActivationController activationController)
            : base(activationController)
		{
            Debug.Log("New Aim Module was created.");

            this.activationController = activationController;
        }

        public override ActionModuleID ID { get { return ActionModuleID.Aim; } }
        public override bool IsDragging { get { return false; } }
        public override bool IsAiming { get { return aimingAbility; } }
        public override bool HasPendingAction { get { return pendingAimedAction; } }
      
        public override void Setup(IAbilityComponent currentAbility, int abilitySequenceIndex, ISquareScript mouseOverSquare)
		{
			Debug.Log(string.Format("Aim Module was setup. (Active Unit {0})", activationController.ActiveUnit.Name));

            this.currentAbility = currentAbility;
            this.abilitySequenceIndex = abilitySequenceIndex;

            // The board is redrawn before the first aim update because
            // UpdateBoardInformationDisplay clears the board, which would wipe a damage preview
            // drawn earlier.
            BeginAiming();
            UpdateBoardInformationDisplay();

            if (aimingAbility && mouseOverSquare != null)
            {
                AimingAbilityUpdate(mouseOverSquare);
            }
        }

        protected override void ActionComplete()
        {
            // Does nothing if the controller, ability or active unit is missing. Otherwise it
            // hands over the stored target square and the last computed damage zone.
            if (activationController == null || currentAbility == null || activeUnit == null)
            { return; }

            Debug.Log(string.Format("ActionController: Action Complete ({0})", currentAbility.Type.ToString()));

            activationController.AimedActionComplete(currentAbility, validAimSquare, damageZone);
        }

        private void PendingAimedAction(ISquareScript validTargetSquare)
        {
            // The flag is set before the confirm path runs because ConfirmActions returns early
            // when nothing is pending. Clearing aimingAbility freezes the target while the dialog
            // is open.
            pendingAimedAction = true;
            aimingAbility = false;
            
            if (validTargetSquare != null)
            {
                // Pins the cursor to the target square's world position until ClearAimedAction
                // releases it. Both confirming and cancelling release it.
                InputController.Instance.OverrideMousePos(validTargetSquare.WorldPos);
            }

            if(PlayerSettings.ShowActionConfirmation)
            {
                GameSceneMenuController.Instance.ShowActionConfirmation(validTargetSquare.WorldPos, ConfirmActions, CancelActions);
            }
            else
            {
                ConfirmActions();
            }
        }

        private void ConfirmAimedAction()
        {
            ActionComplete();
            ClearAimedAction();
        }

        private void CancelAimedAction()
        {
            // Cancelling resumes aiming. validAimSquare is kept, so another press on the same
            // square can queue the action again without moving the cursor.
            aimingAbility = true;

            ClearAimedAction();
        }

        private void ClearAimedAction()
        {
            pendingAimedAction = false;
            
            InputController.Instance.ReleaseMouseOverride();
        }

        private void BeginAiming()
        {
            aimingAbility = true;
        }

        private void AimingAbilityUpdate(ISquareScript mouseOverSquare)
        {
            if(activeUnit == null)
            { return; }

            if(currentAbility == null)
            {
                Debug.LogError("AimingAbilityUpdate: ERROR!! currentAbility is null!");
                return;
            }
            
            // Only squares inside the attack zone are valid aim points. Any other square drops the
            // target and removes the damage preview.
            bool isValidAimSquare = attackZone.Contains(mouseOverSquare.GridPoint);

            if (isValidAimSquare)
            {
                this.validAimSquare = mouseOverSquare;

                ActionDiceFace castingRequirement = currentAbility.ParentAbility.CastingRequirement;
                AbilityType abilityType = currentAbility.Type;

                InputController.SetMouseIndicatorToCrosshair();

                // Centered abilities place the damage zone on the aimed square itself, with
                // rotation index 0.
                if (currentAbility.AimingType == AimingType.Centered)
                {
                    GridZoneController.UpdateUnitFacing(activeUnit, activeUnit.CurrentSquare.GridPoint, validAimSquare.GridPoint);
                    
                    damageZone = GridZoneController.GetDamageZoneGridPoints(validAimSquare.GridPoint, currentAbility, 0);

                    if(damageZone.Count > 0)
                    {
                        _displayingDamageZone = true;
                    }

                    BoardInformationDisplay.DrawAttackZone(attackZone, damageZone, abilityType, castingRequirement);
                }
                else if (currentAbility.AimingType == AimingType.Directional ||
                    currentAbility.AimingType == AimingType.Self)
                {
                    // Directional and self abilities anchor the damage zone on the unit's own
                    // square. The aimed square only selects the nearest rotation index, so any two
                    // aim squares with the same index give the same zone.
                    GridZoneController.UpdateUnitFacing(activeUnit, activeUnit.CurrentSquare.GridPoint, validAimSquare.GridPoint);
                    
                    int abilityRotationIndex = GridZoneController.GetClosestRotationIndexBetweenTwoPoints(activeUnit.CurrentSquare.GridPoint, validAimSquare.GridPoint);

                    damageZone = GridZoneController.GetDamageZoneGridPoints(activeUnit.CurrentSquare.GridPoint, currentAbility, abilityRotationIndex);

                    if (damageZone.Count > 0)
                    {
                        _displayingDamageZone = true;
                    }

                    BoardInformationDisplay.DrawAttackZone(attackZone, damageZone, abilityType, castingRequirement);
                }
            }
            else
            {
                // Clearing the target here means a later press on this square queues nothing.
                validAimSquare = null;

                if(_displayingDamageZone)
                {                   
                    // Redraws the attack zone with an empty damage list, which erases the preview.
                    BoardInformationDisplay.DrawAttackZone(attackZone, new List<AreaEffectPoint>(), currentAbility.Type, currentAbility.ParentAbility.CastingRequirement);
                    _displayingDamageZone = false;
                }
   
                InputController.SetMouseIndicatorToNormal();
            }
        }

        override public void ConfirmActions()
        {
            if (!pendingAimedAction) { return; }

            if (activeUnit == null)
            { return; }

            ConfirmAimedAction();
        }

        override public void CancelActions()
        {
            if (!pendingAimedAction) { return; }

            if (activeUnit == null)
            { return; }

            CancelAimedAction();
        }

        override public void CancelPendingActionsOrDrag()
        {
            if (pendingAimedAction)
            {
                CancelActions();
            }
        }

        //
        // Base Input Events
        override public void MouseEnteredNewSquare(ISquareScript mouseOverSquare, GridPoint mousePoint)
        {
            lastMouseOverSquare = mouseOverSquare;

            if (mouseOverSquare == null)
            { return; }

            if (aimingAbility)
            {
                AimingAbilityUpdate(mouseOverSquare);
            }
        }

        override public void ReleasedClickOverSquare(ISquareScript squareScript)
        {
            return;
        }

        override public void MainInputPressedOverSquare(ISquareScript squareScript)
        {
            // Presses are ignored while an action waits for confirmation.
            if (squareScript == null || pendingAimedAction || activeUnit == null)
            { return; }

            if (aimingAbility)
            {
                //
                // "Submit" aimed ability if mouse was clicked over a valid aiming square 
                if (squareScript == validAimSquare)
                {
                    PendingAimedAction(validAimSquare);
                }
            }
            else
            {
                // A press while aiming is off only turns aiming back on; it does not queue
                // anything.
                BeginAiming();
            }
        }

        override public void MousePrimaryDouble()
        {
            // A double click confirms a pending action in place of answering the dialog.
            if(HasPendingAction && lastMouseOverSquare != null)
            {
                ConfirmActions();
            }
        }

        override public void GamepadConfirm(ISquareScript squareScript)
        {
            if (squareScript == null || activeUnit == null)
            { return; }

            // The first press starts aiming when it is off. A later press over the current valid
            // square queues the action.
            if (!aimingAbility)
            {
                BeginAiming();
            }
            else
            {
                if (squareScript == validAimSquare)
                {
                    PendingAimedAction(validAimSquare);
                }
            }
        }

        //
        // Completing Actions
        override public void MoveToSquare(ISquareScript targetSquare, ISquareScript lastSquare)
        {
            Debug.LogError("ERROR! Attempting to call MoveToSquare with a AimModule");
        }

        override public void CompleteMove(ISquareScript endSquare)
        {
            Debug.LogError("ERROR! Attempting to call CompleteMove with a AimModule");
        }

        override public void AimAction(IAbilityComponent ability, ISquareScript target)
        {            
            // A different ability replaces the current one, and the board is cleared and redrawn
            // for it before the target is evaluated, so the damage preview uses the new ability.
            if(ability != currentAbility)
            {
                currentAbility = ability;

                BoardInformationDisplay.ClearAll();
                DisplayAttackZone(activeUnit.CurrentSquare);
            }

            AimingAbilityUpdate(target);
        }

        override public void CompleteAimedAction(IAbilityComponent ability, ISquareScript target)
        {
            AimAction(ability, target);

            // Reports straight to the controller with the passed target, skipping the pending
            // state, the cursor pin and the dialog. The damage zone is the one AimAction just
            // computed, or the previous one if the target lay outside the attack zone.
            activationController.AimedActionComplete(ability, target, damageZone);
        }

        //
        //
        // Zone and Path Display
        override public void UpdateBoardInformationDisplay()
        {
            if (activeUnit != null)
            {
                BoardInformationDisplay.ClearAll();

                // Walking abilities show the movement zone in its inactive state instead of an
                // attack zone.
                if (currentAbility.Type == AbilityType.MovementWalk)
                {
                    DisplayMovementZone(activeUnit);
                    SetMovementZoneToActive(false);
                }
                else
                {
                    DisplayAttackZone(activeUnit.CurrentSquare);
                }
            }
            else
            {
                BoardInformationDisplay.ClearAll();
            }
        }
    }
}
