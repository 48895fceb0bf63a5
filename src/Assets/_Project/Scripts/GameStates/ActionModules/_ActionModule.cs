/*
 * Provides the shared base for action modules, each of which handles player input for one kind of
 * unit action during a game state. It keeps the working lists (movement zone, attack zone, damage
 * zone, path) and the ability and sequence state that subclasses fill and read. Its helpers turn
 * that state into board overlays through BoardInformationDisplay. Subclasses implement the
 * confirm, cancel, move and aim flow and UpdateBoardInformationDisplay. SetDragDisplayAction
 * changes which ability is previewed and then calls UpdateBoardInformationDisplay, so any override
 * of that method decides what gets redrawn.
 */
using System.Collections.Generic;
using UnityEngine;
using SolroRel.Pathfinding;
using SolroRel.Abilities;
using SolroRel.Zones;
using SolroRel.Units;

namespace SolroRel.GameStates.ActionModules
{
    public abstract class ActionControllerModule
    {
        public abstract ActionModuleID ID { get; }

        /// <summary>
        /// DisplayMovementZone and DisplayAttackZone replace these lists each time they run rather
        /// than adding to them, so a list holds only the most recent calculation.
        /// </summary>
        protected List<GridPoint> movementZone                 = new List<GridPoint>();
        protected List<GridPoint> attackZone                   = new List<GridPoint>();
        protected List<AreaEffectPoint> damageZone             = new List<AreaEffectPoint>();
        /// <summary>
        /// DisplayPath draws whatever this list holds, and this class only reads it.
        /// </summary>
        protected List<PathNode> path                          = new List<PathNode>();

        protected IActivationController activationController;
        protected IAbilityComponent currentAbility;
        /// <summary>
        /// Index into the active unit's OnCast abilities. A negative or too-large value makes
        /// DisplayDragAttackZone draw nothing instead of throwing.
        /// </summary>
        protected int dragDisplayAbilityIndex;
        /// <summary>
        /// Selects one component of an ability through Get; the drag preview uses it only when it
        /// lies in 0..Length-1.
        /// </summary>
        protected int abilitySequenceIndex;
        protected ISquareScript lastMouseOverSquare;

        public abstract bool IsDragging { get; }
        public abstract bool IsAiming { get; }
        public abstract bool HasPendingAction { get; }

        public ActionControllerModule(IActivationController activationController)
        {
            Debug.Log("New ActionControllerModule was created.");
            this.activationController = activationController;
        }

        public abstract void Setup(IAbilityComponent currentAbility, int abilitySequenceIndex, ISquareScript mouseOverSquare);

        protected IUnitScript activeUnit
        {
            get
            {
                // Returns null when there is no activation controller, so callers that read
                // members of activeUnit must handle that case.
                return (activationController != null) ? activationController.ActiveUnit : null;
            }
        }

        /// <summary>
        /// Only the ability and the mouse indicator are reset; the zone and path lists keep their
        /// last contents.
        /// </summary>
        public virtual void Clear()
        {
            currentAbility = null;
            InputController.ResetMouseIndicator();
        }

        /// <summary>
        /// The input hooks below are empty by default, so a subclass only overrides the events it
        /// reacts to.
        /// </summary>
        public virtual void MouseEnteredNewSquare(ISquareScript mouseOverSquare, GridPoint mousePoint)
        {
        }

        public virtual void ReleasedClickOverSquare(ISquareScript squareScript)
        {
        }

        public virtual void MainInputPressedOverSquare(ISquareScript squareScript)
        {
        }

        public virtual void MousePrimaryDouble()
        {
        }

        public virtual void GamepadConfirm(ISquareScript squareScript)
        {
        }

        protected void DisplayAttackZone(ISquareScript atSquare)
        {
            // Needs a non-null currentAbility and activeUnit, because both are dereferenced here
            // without checks. It passes an empty damage list and false as the last argument,
            // whereas the drag preview passes true.
            attackZone = GridZoneController.GetEntireEffectAreaGridPoints(atSquare.GridPoint, currentAbility, activeUnit.Allegiance);
            BoardInformationDisplay.DrawAttackZone(attackZone, new List<AreaEffectPoint>(), currentAbility.Type, currentAbility.ParentAbility.CastingRequirement, false);
        }

        protected void DisplayDragAttackZone(ISquareScript atSquare)
        {
            if (activeUnit == null || !activeUnit.IsValidTarget)
                return;

            List<IAbility> activeAbilities = activeUnit.GetActiveAbilities(AbilityTriggerType.OnCast);
            // Bounds-checked lookup: with two OnCast abilities, an index of 2 or -1 yields null,
            // and no zone is drawn.
            IAbility validDragAbility = (dragDisplayAbilityIndex >= 0 && dragDisplayAbilityIndex < activeAbilities.Count) ? activeAbilities[dragDisplayAbilityIndex] : null;
            if (validDragAbility != null && abilitySequenceIndex >= 0 && abilitySequenceIndex < validDragAbility.Length)
            {
                attackZone = GridZoneController.GetEntireEffectAreaGridPoints(atSquare.GridPoint, validDragAbility.Get(abilitySequenceIndex), activeUnit.Allegiance);
                BoardInformationDisplay.DrawAttackZone(attackZone, new List<AreaEffectPoint>(), validDragAbility.Get(abilitySequenceIndex).Type, validDragAbility.CastingRequirement, true);
            }
        }

        protected void DisplayMovementZone(IUnitScript unitScript)
        {
            // In Move activation the range is the unit's MovementRange. In any other activation
            // the current ability's Power is used as the range, so currentAbility must be set. The
            // unit passed in supplies the start square, but the range in Move mode comes from
            // activeUnit.
            if (activationController.CurrentActivationType == UnitActivationType.Move)
            {
                movementZone = GridZoneController.GetWalkablePointsFrom(unitScript.CurrentSquare, activeUnit.MovementRange, unitScript);
            }
            else
            {
                movementZone = GridZoneController.GetWalkablePointsFrom(unitScript.CurrentSquare, currentAbility.Power, unitScript);
            }

			BoardInformationDisplay.DrawMovementZone(movementZone, Color.white);
        }

        protected void SetMovementZoneToActive(bool active)
        {
            Color c = SpecialColors.MovementZone;
            // An inactive movement zone keeps its colour but is drawn at 40% opacity.
            if (!active) c.a = 0.4f;
            BoardInformationDisplay.SetMoveZoneColor(c);
        }

        protected void DisplayPath()
        {
            BoardInformationDisplay.DrawPath(path);
        }

        public void SetDragDisplayAction(int dragDisplayAbilityIndex)
        {
            this.dragDisplayAbilityIndex = dragDisplayAbilityIndex;
            UpdateBoardInformationDisplay();
        }

        public abstract void ConfirmActions();
        protected abstract void ActionComplete();
        public abstract void CancelActions();
        public abstract void CancelPendingActionsOrDrag();

        public abstract void MoveToSquare(ISquareScript targetSquare, ISquareScript lastSquare);
        public abstract void CompleteMove(ISquareScript endSquare);

        public abstract void AimAction(IAbilityComponent ability, ISquareScript target);
        public abstract void CompleteAimedAction(IAbilityComponent ability, ISquareScript target);

        public abstract void UpdateBoardInformationDisplay();
    }
}
