/*
 * Runs the hero placement phase: the player picks up hero units and drops them on squares in the
 * valid starting zone, and dropping onto another hero swaps the two. Setup stores the game state
 * and the zone, then shows the panel. Mouse and gamepad handlers drive it: MouseEnteredNewSquare
 * tracks the hovered zone square, MousePrimaryPressed picks a hero up, and MousePrimaryReleased
 * either places it or sends it back. While dragging, only graphics move; a unit's real position
 * and square change only in PlaceUnitOnSquare. End cancels any drag, hides the panel and destroys
 * this object.
 */
using UnityEngine;
using System.Collections.Generic;

using SolroRel.CameraSystem;
using SolroRel.Abilities;
using SolroRel.GameStates;
using SolroRel.SFX;
using SolroRel.Units;
using SolroRel.VFX;
using SolroRel.Zones;

namespace SolroRel.HeroFormation
{
    public class HeroFormationController : MonoBehaviour
    {
        /// <summary>
        /// Passed as the time argument to every animated graphics move and reset for the dragged
        /// unit and the swap preview.
        /// </summary>
        private const float SNAP_TIME = 0.15f;
        private HeroFormationPanel panel;
        private HeroFormationSetup _heroFormationGameState;
        /// <summary>
        /// Squares outside this list are never taken as a drag target or drop square.
        /// </summary>
        List<GridPoint> validStartingZone = new List<GridPoint>();

        /// <summary>
        /// While dragging, this keeps the last in-zone square hovered, so moving the pointer out of
        /// the zone leaves the unit hovering there.
        /// </summary>
        protected ISquareScript lastValidSquare;
        protected ISquareScript lastMouseOverSquare;

        private bool draggingUnit;
        private IUnitScript dragUnit;

        /// <summary>
        /// Swap preview state: the hero on the hovered square, and the dragged unit's original
        /// square, where that hero is shown.
        /// </summary>
        private bool swapingUnit;
        private IUnitScript swapUnit;
        private ISquareScript swapTargetSquare;

        public bool DraggingUnit { get { return draggingUnit; } }

        void Awake()
        {
            // Turns off Unity's GUI layout pass for this behaviour.
            useGUILayout = false;
        }

        public void Setup(HeroFormationSetup heroFormationGameState, GridPoint[] validStartingZone)
        {
            _heroFormationGameState = heroFormationGameState;
            this.validStartingZone = new List<GridPoint>(validStartingZone);

            // The panel is looked up in the scene, not passed in, so it must exist before Setup is
            // called.
            panel = FindObjectOfType<HeroFormationPanel>();
            panel.ShowPanel();
        }

        public void End()
        {
            ClearDragAction();

            // Covers End being called without a prior Setup.
            if (panel == null)
            {
                panel = FindObjectOfType<HeroFormationPanel>();
            }
            panel.HidePanel();
            panel = null;

            Destroy(gameObject);
        }

        public void ReadyButtonPressed()
        {
            _heroFormationGameState.ConfirmHeroFormation();
        }

        /// <summary>
        /// Only marks the unit as picked up; the first hover position comes from the
        /// DraggingUnitUpdate that follows.
        /// </summary>
        private void BeginDragging()
        {
            draggingUnit = true;
            dragUnit.PickedUp(true);
            InputController.ResetMouseIndicator();
        }

        private void DraggingUnitUpdate(ISquareScript mouseOverSquare)
        {
            if (!draggingUnit)
            {
                BeginDragging();
            }

            // The unit's graphics hover over the square while its CurrentSquare stays the original
            // one.
            SnapUnitToSquare(dragUnit, mouseOverSquare, true, SNAP_TIME);
            UpdateSwap();

            // Turns the unit from its original square toward the hovered square.
            if (mouseOverSquare != dragUnit.CurrentSquare)
                GridZoneController.UpdateUnitFacing(dragUnit, dragUnit.CurrentSquare.GridPoint, mouseOverSquare.GridPoint);
        }

        private void CompleteDragAction()
        {
            // Swap-free example: drag from A to empty B. The unit moves to B, A is cleared because
            // the unit still owned it, and the smoke plays at B.
            PlaceUnitOnSquare(dragUnit, lastValidSquare);
            UnitDroppedVFX(dragUnit.CurrentSquare);

            ClearDrag();
        }

        /// <summary>
        /// A revert happens only when a drag actually started; the drag fields are cleared in
        /// either case.
        /// </summary>
        private void ClearDragAction()
        {
            if (draggingUnit)
            {
                SnapUnitBackToOriginalSquare(dragUnit);
                UnitDroppedVFX(dragUnit.CurrentSquare);
            }

            ClearDrag();
        }

        private void ClearDrag()
        {
            draggingUnit = false;
            // Camera follow is always unpaused, so a cancelled or finished drag never leaves it
            // paused.
            SimpleCameraControls.PauseFollow = false;

            if (dragUnit != null)
            {
                dragUnit.Dropped(false);
                dragUnit = null;
            }
        }

        private void UpdateSwap()
        {
            // The swap applies only to a different hero on the hovered square; an empty square or
            // the unit's own square ends any preview.
            if (lastValidSquare.IsOccupiedByUnit && lastValidSquare.OccupyingObject != dragUnit && lastValidSquare.OccupyingObject.Allegiance == Allegiance.Heroes)
            {
                var occupyingUnit = lastValidSquare.OccupyingObject as IUnitScript;
                // Hovering from one hero to another resets the first before the second is
                // previewed.
                if (swapingUnit && swapUnit != occupyingUnit)
                {
                    ClearSwap();
                }
                if (!swapingUnit)
                {
                    swapingUnit = true;
                    // During a drag this is still the unit's starting square, because only
                    // graphics have moved.
                    swapTargetSquare = dragUnit.CurrentSquare;
                    swapUnit = lastValidSquare.OccupyingObject as IUnitScript;
                    SnapUnitToSquare(swapUnit, swapTargetSquare, false, SNAP_TIME);
                }
            }
            else if (swapingUnit)
            {
                ClearSwap();
            }
        }

        private void CompleteSwapAction()
        {
            PlaceUnitOnSquare(swapUnit, swapTargetSquare);
            ClearSwap();
        }

        private void ClearSwap()
        {
            if (swapUnit != null)
            {
                swapUnit.ResetGraphicsPosition(SNAP_TIME);
            }

            swapingUnit = false;
            swapTargetSquare = null;
            swapUnit = null;
        }

        private void PlaceUnitOnSquare(IUnitScript unit, ISquareScript squareScript)
        {
            unit.SetPosition(squareScript.WorldPos);
            unit.ResetGraphicsPosition(0);

            // The square is cleared only if this unit still owns it. In a swap, the swapped hero's
            // old square already belongs to the dragged unit, so that occupation is kept.
            if (unit.CurrentSquare != null && unit.CurrentSquare.OccupyingObject == unit)
            {
                unit.CurrentSquare.ClearOccupation();
            }

            squareScript.Occupy(unit);
            unit.SetSquare(squareScript);
        }

        private void SnapUnitToSquare(IUnitScript unit, ISquareScript square, bool hoverOverSquare, float time = 0)
        {
            Vector3 snapPosition = square.WorldPos;
            if (hoverOverSquare)
            {
                // Sets an absolute height, not an offset above the square.
                snapPosition.y = 0.5f;
            }

            unit.SetGraphicsPosition(snapPosition, time);
        }

        private void SnapUnitBackToOriginalSquare(IUnitScript unit)
        {
            if (unit == null)
            {
                return;
            }

            unit.SetPosition(unit.CurrentSquare.WorldPos);
            unit.ResetGraphicsPosition(0);
        }

        public void MouseEnteredNewSquare(ISquareScript mouseOverSquare)
        {
            lastMouseOverSquare = mouseOverSquare;

            // With no drag in progress, lastValidSquare is rebuilt from scratch, so it becomes the
            // hovered square if it is in the zone, or null if not.
            if (!draggingUnit || mouseOverSquare == null)
            {
                lastValidSquare = null;
            }

            bool validUpdate = false;

            // Re-entering the square already held skips the drag update, so the snap and swap are
            // not restarted.
            if (mouseOverSquare != null && mouseOverSquare != lastValidSquare)
            {
                if (validStartingZone.Contains(mouseOverSquare.GridPoint))
                {
                    lastValidSquare = mouseOverSquare;
                    validUpdate = true;
                }
            }

            if (draggingUnit && lastValidSquare != null)
            {
                InputController.SetWorldPosition(lastValidSquare.WorldPos);

                if (validUpdate)
                {
                    DraggingUnitUpdate(lastValidSquare);
                }
            }
        }

        public void MousePrimaryPressed()
        {
            if (lastValidSquare == null)
            {
                return;
            }

            // Only a hero on an in-zone square can be picked up.
            if (!draggingUnit && lastValidSquare.IsOccupiedByUnit && lastValidSquare.OccupyingObject.Allegiance == Allegiance.Heroes)
            {
                dragUnit = lastValidSquare.OccupyingObject as IUnitScript;
                BeginDragging();
                DraggingUnitUpdate(lastValidSquare);
            }
        }

        public void MousePrimaryReleased()
        {
            SimpleCameraControls.PauseFollow = false;

            if (dragUnit == null)
            {
                return;
            }

            if (draggingUnit)
            {
                // Dropping with no valid square, for example after the pointer left the grid,
                // sends the unit back to its own square.
                if (dragUnit != null && lastValidSquare != null && validStartingZone.Contains(lastValidSquare.GridPoint))
                {
                    CompleteDragAction();

                    // This runs after the drag is placed, so the dragged unit holds the target
                    // square and the swapped hero's move does not clear it.
                    if (swapingUnit)
                    {
                        CompleteSwapAction();
                    }
                }
                else
                {
                    ClearDragAction();
                }

                ClearDrag();
                // On a cancelled drop this animates the previewed hero back to its own square;
                // after a completed swap it does nothing.
                ClearSwap();
            }

            // Resyncs hover state to the square actually under the pointer, which may lie outside
            // the zone.
            lastValidSquare = lastMouseOverSquare;
            if (lastMouseOverSquare != null)
            {
                InputController.SetWorldPosition(lastMouseOverSquare.WorldPos);
            }
        }

        public void GamepadConfirmPressed()
        {
            // The hovered hero is selected before it is picked up.
            if (!draggingUnit && lastValidSquare != null && lastValidSquare.IsOccupiedByUnit && lastValidSquare.OccupyingObject.Allegiance == Allegiance.Heroes)
            {
                SelectionController.SelectUnit(lastValidSquare.OccupyingObject, false);
            }

            // Confirm toggles: it picks up when idle and drops when dragging.
            if (draggingUnit)
            {
                MousePrimaryReleased();
            }
            else
            {
                MousePrimaryPressed();
            }
        }

        public void GamepadCancelPressed()
        {
            // Cancel reverts the dragged unit and the swap preview, then refocuses the camera and
            // cursor on the selected object.
            if (draggingUnit)
            {
                ClearDragAction();
            }
            ClearDrag();
            ClearSwap();

            if (SelectionController.AnObjectIsSelected)
            {
                SimpleCameraControls.SetFollowTarget((SelectionController.SelectedObject as IUnitScript).UnitGraphicsTransform, SelectionController.SelectedObject.Allegiance);
                InputController.MoveCursorToPoint(SelectionController.SelectedObject.GridPoint);
            }
        }

        void UnitDroppedVFX(ISquareScript squareScript)
        {
            // The smoke is raised 0.1 above the square.
            VFXController.PlayEffectsAt(VFXType.SmokePuffGround, squareScript.WorldPos + new Vector3(0f, 0.1f, 0f), 0f);
            AudioController.PlaySoundEffect(SoundEffectID.UnitDropped, squareScript.WorldPos, 0f);
        }
    }
}
