/*
 * Scene object for one board square. Setup binds it to an ISquare model, which supplies
 * coordinates and type, and tints it. It tracks the combat object standing on it, whether an
 * obstacle covers it, an optional tile effect, and scratch flags that pathfinding writes and
 * ResetWalkable clears. Occupy fires the current tile effect, and abilities aimed at the square
 * are passed on to its occupant. Hovering the mouse shows the effect's tooltip after half a
 * second.
 */
using UnityEngine;
using System.Collections;
using SolroRel.Pathfinding;
using SolroRel.GridSystem;
using SolroRel.Abilities;
using SolroRel.Units;
using SolroRel.Abilities.TileEffects;
using SolroRel.Combat;
using SolroRel.Targeting;
using SolroRel.UI;

namespace SolroRel
{
    [SelectionBase]
    public class SquareScript : MonoBehaviour, ITargetable, ISquareScript
    {
        #region Protected Fields

        protected PathNode pathNode;
        protected ISquare square;
        protected bool mouseOver;
        protected float mouseOverCounter;
        protected ITileEffect currentTileEffect;
        /// <summary>
        /// Found in Awake. Setup relies on it to apply the square's colour.
        /// </summary>
        protected MeshRenderer meshRenderer;

        #endregion
        #region Private Fields

        /// <summary>
        /// Scratch pathfinding state; ResetWalkable clears all three together.
        /// </summary>
        private bool walkable;
        private bool wasChecked;
        private int checkedWithSteps;
        private ICombatObject _occupyingObject;

        private bool _coveredByObstacle;

        #endregion
        #region Properties

        public string Name
        {
            get
            {
                // Like X, Y, GridPoint and Type, this reads through square, so it throws if used
                // before Setup has run.
                return string.Format("Square {0}", GridPoint.ToString());
            }
        }

        public int X
        {
            get
            {
                return square.GridPoint.x;
            }
        }

        public int Y
        {
            get
            {
                return square.GridPoint.y;
            }
        }

        public GridPoint GridPoint
        {
            get 
            {
                return square.GridPoint;
            }
        }

        public SquareType Type
        {
            get
            {
                return square.Type;
            }
        }

        public bool Walkable
        {
            get
            {
                return walkable;
            }
            set
            {
                walkable = value;
            }
        }

        public bool WasChecked
        {
            get
            {
                return wasChecked;
            }
            set
            {
                wasChecked = value;
            }
        }

        public int CheckedWithSteps
        {
            get
            {
                return checkedWithSteps;
            }
            set
            {
                checkedWithSteps = value;
            }
        }

        public bool IsValidTarget
        {
            get
            {
                // Every square counts as a valid target, whether or not it is occupied.
                return true;
            }
        }

        public bool IsOccupied
        {
            get
            {
                return OccupyingObject != null;
            }
        }

        public ICombatObject OccupyingObject
        {
            get
            {
                return _occupyingObject;
            }
        }

        public bool IsOccupiedByUnit
        {
            get
            {
                // True only when the occupant is an IUnitScript. Other combat objects make the
                // square occupied, but not occupied by a unit.
                return OccupyingObject != null && OccupyingObject is IUnitScript;
            }
        }

        public bool IsOpen
        {
            get
            {
                // All three conditions must hold. For example, an Open-type square covered by an
                // obstacle is not open.
                return square.Type == SquareType.Open && !IsOccupied && !IsCoveredByObstacle;
            }
        }

        public bool IsCoveredByObstacle
        {
            get
            {
                return _coveredByObstacle;
            }
        }

        public ITileEffect CurrentTileEffect
        {
            get
            {
                return currentTileEffect;
            }
        }

        #endregion
        #region Unity Methods

        private void Awake()
        {
            useGUILayout = false;
            // GetComponentInChildren also searches this GameObject itself.
            meshRenderer = GetComponentInChildren<MeshRenderer>();
        }

        #endregion
        #region General Methods

        public void Setup(ISquare square, Color squareColor)
        {
            this.square = square;

            // The GameObject name includes the square type as well as the point, unlike the Name
            // property.
            name = string.Format("Square {0} {1}", square.Type, square.GridPoint.ToString());

            // Using .material gives each square its own material instance, so each square can be
            // tinted separately.
            meshRenderer.material.color = squareColor;
        }

        public void SetPathNode(PathNode pathNode)
        {
            this.pathNode = pathNode;
        }

        #endregion
        #region Getters and Setters

        public Vector3 WorldPos
        {
            get
            {
                return transform.position;
            }
        }

        #endregion
        #region Occupation

        /// <summary>
        /// Any previous occupant is overwritten without running the exit path. The new occupant
        /// triggers the tile effect at once.
        /// </summary>
        public void Occupy(ICombatObject combatObject)
        {
            _occupyingObject = combatObject;

            OnSquareEntered();
        }

        public void ClearOccupation()
        {
            _occupyingObject = null;

            OnSquareExited();
        }

        protected void OnSquareEntered()
        {
            TriggerTileEffects();
        }

        protected void OnSquareExited()
        {

        }

        #endregion
        #region Pathfinding

        /// <summary>
        /// Puts the square back to not walkable, unchecked, with zero steps.
        /// </summary>
        public void ResetWalkable()
        {
            walkable = false;
            wasChecked = false;
            checkedWithSteps = 0;
        }

        public void SetObstacleStatus(bool isObstacle)
        {
            _coveredByObstacle = isObstacle;
        }

        #endregion
        #region Tile Effect

        /// <summary>
        /// A square holds one effect at a time, and setting one replaces the last. Setting an
        /// effect doesn't trigger it; only Occupy does.
        /// </summary>
        public void SetTileEffect(ITileEffect tileEffect)
        {
            currentTileEffect = tileEffect;
        }

        public void ClearTileEffect()
        {
            currentTileEffect = null;
        }

        #endregion
        #region Combat

        /// <summary>
        /// Triggers the tile effect currently assigned to this square, if there is one.
        /// </summary>
        protected void TriggerTileEffects()
        {
            if (currentTileEffect != null)
            {
                currentTileEffect.Trigger();
            }
        }

        /// <summary>
        /// Resolves an ability action
        /// </summary>
        /// <param name="combatActionData">Combat action data that contains information regarding the action.</param>
        /// <param name="abilityAction">Ability action that will have effects applied to this character.</param>
        public void ResolveCombatAbility(ICombatObject source, CombatActionData combatActionData, AbilityAction abilityAction)
        {
            // On an empty square the ability has no effect.
            if (OccupyingObject != null)
            {
                OccupyingObject.ResolveCombatAbilityAction(source, combatActionData, abilityAction);
            }
        }

        #endregion
        #region Events

        /// <summary>
        /// On mouse enter we'll show tooltips if there is a tile effect assigned to this square and the mouse has been here for
        /// a specified duration (delay).
        /// </summary>
        private void OnMouseEnter()
        {
            mouseOver = true;

            // No tooltip starts while the pointer is over UI or when the square has no effect.
            if (!InputController.IsPointerOverUI && CurrentTileEffect != null)
            {
                StartCoroutine(ShowTooltipAfterDelay(0.5f));
            }
        }

        /// <summary>
        /// On mouse exit we will clear tooltips if there is a tile effect assigned to the square.
        /// </summary>
        private void OnMouseExit()
        {
            mouseOver = false;

            if (!InputController.IsPointerOverUI && CurrentTileEffect != null)
            {
                Tooltips.Clear();
            }
        }

        /// <summary>
        /// This coroutine is responsible for handling delays in showing tooltips.
        /// </summary>
        private IEnumerator ShowTooltipAfterDelay(float delay)
        {
            yield return new WaitForSeconds(delay);

            // Everything is checked again after the wait. For example, if the mouse enters at 0 s
            // and leaves at 0.3 s, mouseOver is false at 0.5 s and no tooltip appears.
            if (mouseOver && !InputController.IsPointerOverUI && CurrentTileEffect != null)
            {
                Tooltips.ShowTooltip(CurrentTileEffect, Vector3.zero);
            }
        }

        #endregion
    }
}
