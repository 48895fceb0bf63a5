/*
 * Runs the drag-to-move interaction for the active unit. Pressing on the unit's own square arms a
 * drag. Entering squares inside the movement zone then moves the unit's graphics and rebuilds an
 * A* path. Releasing over an open valid square creates a pending move, which is confirmed at once
 * or through a prompt, depending on a player setting. Confirming places the unit and reports the
 * path length to the activation controller, while cancelling snaps the unit back. Double-click and
 * gamepad confirm reach the same steps by shorter routes. The draggingUnit, canBeginDragging and
 * pendingMovementAction flags together decide what the board display shows.
 */
using UnityEngine;


using SolroRel.CameraSystem;
using SolroRel.Units;
using SolroRel.Abilities;
using SolroRel.VFX;
using SolroRel.SFX;
using SolroRel.Zones;
using SolroRel.Pathfinding;
using SolroRel.UI;
using SolroRel.PlayerSettingsData;
using SolroRel.Combat;

namespace SolroRel.GameStates.ActionModules
{
    public class DragModule : ActionControllerModule
    {     
        /// <summary>
        /// True from BeginDragging until ClearDrag. While set, entering a valid square moves the
        /// input world position there, and the board display shows the path.
        /// </summary>
        protected bool draggingUnit;
       
        /// <summary>
        /// Node count of the path when a move is confirmed or completed, passed to
        /// DragActionComplete. A four-node path reports 4.
        /// </summary>
        protected int moveDistance;

        /// <summary>
        /// Armed by a press on the active unit's square, or by gamepad confirm, and cleared on
        /// every release. The first valid square entered while it is set turns it into an actual
        /// drag.
        /// </summary>
        protected bool canBeginDragging;

        /// <summary>
        /// While set, press and release input is ignored and only ConfirmActions or CancelActions
        /// act. pendingMovementSquare holds the drop target until then.
        /// </summary>
        protected bool pendingMovementAction;
        protected ISquareScript pendingMovementSquare;
        
        public DragModule(IActivationController activationController) 
            : base(activationController)
		{
            Debug.Log("New Drag Module was created.");

            this.activationController = activationController;
        }

        public override ActionModuleID ID { get { return ActionModuleID.Drag; } }
        public override bool IsDragging { get { return draggingUnit; } }
        public override bool IsAiming { get { return false; } }
        public override bool HasPendingAction { get { return pendingMovementAction; } }
       
        public override void Setup(IAbilityComponent currentAbility, int abilitySequenceIndex, ISquareScript mouseOverSquare)
		{
			Debug.Log(string.Format("Drag Module was setup. (Active Unit {0})", activationController.ActiveUnit.Name));

            this.currentAbility = currentAbility;
            this.abilitySequenceIndex = abilitySequenceIndex;

            // Picks one of three displays from the current flags.
            UpdateBoardInformationDisplay();
        }

        protected override void ActionComplete()
        {
            activationController.DragActionComplete(currentAbility, moveDistance);
        }

        private void PendingMovementAction(ISquareScript targetSquare)
        {
            Debug.Log("Pending Movement Action");

            pendingMovementAction = true;

            pendingMovementSquare = targetSquare;

            // Only the graphics move here; the logical square stays the original one until
            // confirmation, which is what lets a cancel snap back.
            activeUnit.SetGraphicsPosition(targetSquare.WorldPos);

            // Ends the drag before the prompt, so later mouse movement no longer drags the unit.
            ClearDrag();

            // With the prompt off, ConfirmActions runs at once and passes its guard because
            // pendingMovementAction is already true.
            if(PlayerSettings.ShowActionConfirmation)
            {
                GameSceneMenuController.Instance.ShowActionConfirmation(targetSquare.WorldPos, ConfirmActions, CancelActions); 
            }
            else
            {
                ConfirmActions();
            }
        }

        private void ConfirmMovementAction()
        {          
            // The path was built during the drag from the unit's current square. It is counted
            // before PlaceUnitOnSquare changes CurrentSquare.
            moveDistance = path.Count;

            PlaceUnitOnSquare(activeUnit, pendingMovementSquare);

            ClearMovementAction();

            BoardInformationDisplay.ClearAll();

            ActionComplete();
        }

        private void CancelMovementAction()
        {           
            // CurrentSquare was never changed, so resetting to it undoes the preview.
            SnapUnitBackToOriginalSquare(activeUnit);                      

            ClearMovementAction();

            ClearNonMovementDisplayInfo();
        }

        //
        //
        // Calculations
        private void ClearMovementAction()
        {
            pendingMovementAction = false;

            pendingMovementSquare = null;
        }

        private void BeginDragging()
        {
            draggingUnit = true;
            
            activeUnit.PickedUp(true);

            InputController.ResetMouseIndicator();
        }

        private void DraggingUnitUpdate(ISquareScript mouseOverSquare)
        {
            // A drag only starts after an armed press, so merely hovering does nothing.
            if (canBeginDragging && !draggingUnit)
            {
                BeginDragging();
            }

            // SnapUnitToSquare fixes the height at 0.5; 0.1 is the time argument passed to
            // SetGraphicsPosition.
            SnapUnitToSquare(activeUnit, mouseOverSquare, 0.1f);
            UpdateUnitPath(mouseOverSquare);

            // Covers the gamepad route, which calls this without MouseEnteredNewSquare having set
            // the field.
            if (lastMouseOverSquare == null)
            {
                lastMouseOverSquare = mouseOverSquare;
            }

            UpdateBoardInformationDisplay();

            // Facing needs the last two nodes, so a one-node path leaves facing unchanged.
            if(path.Count > 1)
            {
                PathNode last = path[path.Count - 1];
                PathNode beforeLast = path[path.Count - 2];

                GridZoneController.UpdateUnitFacing(activeUnit, new GridPoint(beforeLast.x, beforeLast.z), new GridPoint(last.x, last.z));               
            }
        }

        private void UpdateUnitPath(ISquareScript endSquare)
        {
            if (activeUnit == null || endSquare == null)
            { return; }

            // Cleared first, so if either node lookup fails the path stays empty and a completed
            // move reports distance 0.
            path.Clear();
                       
            var startNode = PathNode.GetPathNode(activeUnit.CurrentSquare.X, activeUnit.CurrentSquare.Y);
            var endNode = PathNode.GetPathNode(endSquare.X, endSquare.Y);

            // The nodes are tested by their boolean conversion before pathfinding; a missing node
            // skips the search.
            if (startNode && endNode)
            {
                path = AStar.astar.FindPath(startNode, endNode, activeUnit.Allegiance);
            }
        }

        private bool DropZoneValid(GridPoint point)
        {
            return movementZone.Contains(point);
        }

        private void PlaceUnitOnSquare(IUnitScript unit, ISquareScript squareScript)
        {
            unit.SetPosition(squareScript.WorldPos);
            // Realigns the graphics with the new logical position.
            unit.ResetGraphicsPosition();

            // The old square is released before the new one is occupied, so a unit is recorded on
            // one square at a time.
            if(unit.CurrentSquare != null)
            {
                unit.CurrentSquare.ClearOccupation();
            }

            squareScript.Occupy(unit);
            unit.SetSquare(squareScript);
        }

        private void SnapUnitToSquare(IUnitScript unit, ISquareScript square, float time = 0)
        {           
			Vector3 worldPos = square.WorldPos;
			// Height is forced to 0.5 whatever the square's own height.
			worldPos.y = 0.5f;
            unit.SetGraphicsPosition(worldPos, time);			
        }
					
		private void SnapUnitBackToOriginalSquare(IUnitScript unit)
        {
			if(unit == null)
			{ return; }
			
			// Assumes the unit has a CurrentSquare.
			unit.SetPosition(unit.CurrentSquare.WorldPos);
			unit.ResetGraphicsPosition();
        }
		
		private void UnitDroppedVFX(ISquareScript squareScript)
		{            
            // The effect is raised 0.1 above the square.
            VFXController.PlayEffectsAt(VFXType.SmokePuffGround, squareScript.WorldPos + new Vector3(0f, 0.1f, 0f));

            AudioController.PlaySoundEffect(SoundEffectID.UnitDropped, squareScript.WorldPos);
        }
        
        private void ClearDrag()
        {
            draggingUnit = false;
            canBeginDragging = false;

            // Resumes the camera follow paused in MainInputPressedOverSquare.
            SimpleCameraControls.PauseFollow = false;

            activeUnit.Dropped(false);
        }

        private void ClearNonMovementDisplayInfo()
        {
            BoardInformationDisplay.ClearAttackZone();
            BoardInformationDisplay.ClearPathDots();
            // The movement zone is only deactivated, while attack, damage and path data are
            // emptied.
            SetMovementZoneToActive(false);

            attackZone.Clear();
            damageZone.Clear();
            path.Clear();     
        }

        //
        //
        //        BASE CONTROLLS        // 
        override public void ConfirmActions()
        {
            // Without a pending move this is a no-op, so a stale prompt or double-click does
            // nothing.
            if (!this.pendingMovementAction)
            { return; }

            if (activeUnit == null)
			{ return; }
            
            // Take move action
            ConfirmMovementAction();
        }

        override public void CancelActions()
        {
            if (!pendingMovementAction)
            { return; }

			if (activeUnit == null)
			{ return; }
			
            CancelMovementAction();
        }

        override public void CancelPendingActionsOrDrag()
        {
            // A pending move takes precedence over an ongoing drag.
            if (pendingMovementAction)
            {
                CancelActions();
            }
            else if (draggingUnit)
            {
                SnapUnitBackToOriginalSquare(activeUnit);
                ClearDrag();

                ClearNonMovementDisplayInfo();
            }
        }

        //
        // Base Input Events
        override public void MouseEnteredNewSquare(ISquareScript mouseOverSquare, GridPoint mousePoint)
        {
            // Squares outside the movement zone null lastMouseOverSquare, so a release over them
            // snaps the unit back.
            if(mouseOverSquare != null && DropZoneValid(mouseOverSquare.GridPoint))
            {
                lastMouseOverSquare = mouseOverSquare;
            }
            else
            {
                lastMouseOverSquare = null;
            }

            if (draggingUnit && lastMouseOverSquare != null)
            {
                InputController.SetWorldPosition(lastMouseOverSquare.WorldPos);     
            }

            // Gated on canBeginDragging rather than draggingUnit, so the first valid square after
            // a press starts the drag inside DraggingUnitUpdate.
            if (canBeginDragging && lastMouseOverSquare != null)
            {
                DraggingUnitUpdate(lastMouseOverSquare);
            }
        }

        override public void ReleasedClickOverSquare(ISquareScript squareScript)
        {
            // Cleared on every release, so a press and release without entering a valid square
            // never drags.
            canBeginDragging = false;

            SimpleCameraControls.PauseFollow = false;

            if (pendingMovementAction || activeUnit == null)
            { return; }

            if (draggingUnit)
            {
                // The release square passed in is replaced by the last valid square entered, so
                // dropping over an invalid square snaps back.
                squareScript = lastMouseOverSquare;

                if (activeUnit != null && squareScript != null && squareScript.IsOpen &&
                    DropZoneValid(squareScript.GridPoint))
                {
                    PendingMovementAction(squareScript);

                    UnitDroppedVFX(squareScript);
                }
                else
                {
                    SnapUnitBackToOriginalSquare(activeUnit);
                    ClearDrag();

                    ClearNonMovementDisplayInfo();

                    // The effect plays on the original square the unit returns to.
                    UnitDroppedVFX(activeUnit.CurrentSquare);
                }
            }
        }

        override public void MainInputPressedOverSquare(ISquareScript squareScript)
        {
            if (squareScript == null || pendingMovementAction || activeUnit == null)
            { return; }

            // Only a press on the active unit's own square arms a drag.
            if (!draggingUnit &&
                squareScript.IsOccupiedByUnit && squareScript.OccupyingObject as IUnitScript == activeUnit)
            {
                canBeginDragging = true;

                SimpleCameraControls.PauseFollow = true;
            }
        }

        override public void MousePrimaryDouble()
        {
            if(HasPendingAction)
            {
                ConfirmActions();
            }
            else
            {
                // A double-click during a drag is ignored. Otherwise it moves straight to the last
                // hovered valid unoccupied square, skipping the pending step and the prompt.
                if(draggingUnit)
                {
                    return;
                }
                else if  (lastMouseOverSquare != null && !lastMouseOverSquare.IsOccupiedByUnit && 
                    DropZoneValid(lastMouseOverSquare.GridPoint))
                {
                    MoveToSquare(lastMouseOverSquare, activeUnit.CurrentSquare);
                    CompleteMove(lastMouseOverSquare);
                }
            }
        }

        override public void GamepadConfirm(ISquareScript squareScript)
        {
            if (squareScript == null || activeUnit == null)
            { return; }

            if (!draggingUnit)
            {
                // Gamepad confirm may also start on an empty valid square, in which case the drag
                // begins at once and the unit jumps there.
                if((!squareScript.IsOccupied && DropZoneValid(squareScript.GridPoint)) ||
                    (squareScript.IsOccupiedByUnit && squareScript.OccupyingObject as IUnitScript == activeUnit))
                {
                    canBeginDragging = true;
                    BeginDragging();
                    DraggingUnitUpdate(squareScript);
                }                
            }
            else if (draggingUnit)
            {
                // A second confirm delegates to release handling, which drops on
                // lastMouseOverSquare rather than this square.
                ReleasedClickOverSquare(squareScript);
            }
        }

        //
        // Completing Actions
        override public void MoveToSquare(ISquareScript targetSquare, ISquareScript lastSquare)
        {
            // Lifted, then snapped with a 0.2 transition time.
            activeUnit.PickedUp(true);
            SnapUnitToSquare(activeUnit, targetSquare, 0.2f);

            if(targetSquare != null && lastSquare != null)
            {
                GridZoneController.UpdateUnitFacing(activeUnit, lastSquare.GridPoint, targetSquare.GridPoint);
            }   
        }

        override public void CompleteMove(ISquareScript endSquare)
        {
            // A double-click has no drag path, so the path is rebuilt from the unit's current
            // square before it is counted.
            UpdateUnitPath(endSquare);
            moveDistance = path.Count;

            // The path count is taken before PlaceUnitOnSquare changes CurrentSquare.
            ClearDrag();
            PlaceUnitOnSquare(activeUnit, endSquare);

            UnitDroppedVFX(endSquare);

            // Unlike ConfirmMovementAction, this leaves the board display as it is.
            activationController.DragActionComplete(currentAbility, moveDistance);
        }

        override public void AimAction(IAbilityComponent ability, ISquareScript target)
        {
            // Aiming does not apply to this module, so only an error is logged.
            Debug.LogError("ERROR! Attempting to call AimAction with a DragModule");
        }

        override public void CompleteAimedAction(IAbilityComponent ability, ISquareScript target)
        {
            Debug.LogError("ERROR! Attempting to call CompleteAimedAction with a DragModule");
        }


        //
        //
        // Zone and Path Display
        override public void UpdateBoardInformationDisplay()
        {
            if (activeUnit == null)
            {
                BoardInformationDisplay.ClearAll();
                return;
            }

            // Dragging shows the path and the active zone; a pending move shows the zone around
            // the drop square.
            if (draggingUnit)
            {               
                DisplayPath();
                SetMovementZoneToActive(true);

                // The attack preview is shown only while the unit has not acted this turn.
                if(!activeUnit.PerformedActionThisTurn)
                {
                    DisplayDragAttackZone(lastMouseOverSquare);
                }
            }
            else if(pendingMovementAction)
            {              
                SetMovementZoneToActive(true);
                DisplayDragAttackZone(pendingMovementSquare);
            }
            //
            // Undecided on moving or pushing the attack zone
            else
            {
                BoardInformationDisplay.ClearAll();

                // Walk abilities show the movement zone inactive, and any other ability shows the
                // attack zone from the current square.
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
        }
    }
}
