/*
 * Base behaviour for a unit's UI card, which animates between a docked layout and a full-view
 * layout. Three flags (active, selected, moused over) are set through change-guarded handlers, and
 * each handler calls UpdateState. UpdateState shows the full view when any flag is set and starts
 * the matching coroutine from the subclass. A dead flag masks all three flags. Hover events from
 * cardManager drive the mouse-over flag, so cardManager must be set before AddPointerEvents or
 * RemovePointerEvents runs.
 */
using System.Collections;
using System.Collections.Generic;
using DigitalRuby.Tween;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Units;
using Unit;
using UnitCard.Data;
using UnitCard.Display.CenterSection;
using UnityEngine;

namespace SolroRel.UI.UnitUI
{
	public abstract class UICardScript : MonoBehaviour
	{
		protected RectTransform rectTransform;
		protected CanvasGroup canvasGroup;

		protected List<IStatusEffect> displayedStatusEffects = new List<IStatusEffect>();

		protected CardManager cardManager;
		protected StatusEffectsManager statusEffectsManager;


		public abstract ICombatObject CombatObject { get; }


		protected Vector2 dockedPosition = new Vector2();
		protected Vector2 fullViewPosition = new Vector2();


		/// <summary>
		/// Dead masks each flag, so a dead card reports false for all three even while the raw
		/// flags are still true.
		/// </summary>
		public bool UnitIsActive => _active && !_dead;
		public bool UnitIsSelected => _selected && !_dead;
		public bool UnitIsMousedOver => _mouseOver && !_dead;

		public CardAnimState CurrentState => currentState;

		private bool _dead;

		private bool _active;
		private bool _selected;
		private bool _mouseOver;

		protected CardAnimState currentState;
		private CardAnimState _targetState;

		private void Awake()
		{
			useGUILayout = false;
			rectTransform = GetComponent<RectTransform>();
			// SetToDeadState dims the card and blocks input through this CanvasGroup.
			canvasGroup = gameObject.AddComponent<CanvasGroup>();
			statusEffectsManager = GetComponentInChildren<StatusEffectsManager>();
		}

		public abstract void UpdateUIElements();

		public abstract void SetDockedPosition(Vector2 dockedPosition);

		public abstract void SetFullViewPosition(Vector2 fullViewPosition);

		// Generate correct set of commands for animation card into docked position
		protected abstract IEnumerator AnimateToDockedState();

		// Generate correct set of commands for animation card into full view position
		protected abstract IEnumerator AnimateToFullViewState();

		/// <summary>
		/// Clears the display and then re-adds each effect, so the result mirrors the given list
		/// exactly; the as-cast passes null for an effect that is not a StatusEffect.
		/// </summary>
		protected void UpdateStatusEffectsDisplay(List<IStatusEffect> currentStatusEffects)
		{
			statusEffectsManager.RemoveAllStatusEffects();

			foreach (IStatusEffect statusEffect in currentStatusEffects)
			{
				statusEffectsManager.AddStatusEffect(statusEffect as StatusEffect);
			}
		}

		/// <summary>
		/// For example, active false and selected true gives FullView. No coroutine is started
		/// while the object is inactive in the hierarchy, so the card then keeps its current
		/// layout.
		/// </summary>
		protected void UpdateState()
		{
			if (UnitIsActive || UnitIsSelected || UnitIsMousedOver)
			{
				_targetState = CardAnimState.FullView;
			}
			else
			{
				_targetState = CardAnimState.Docked;
			}

			if (_targetState == CardAnimState.FullView && gameObject.activeInHierarchy)
			{
				StartCoroutine(AnimateToFullViewState());
			}
			else if (_targetState == CardAnimState.Docked && gameObject.activeInHierarchy)
			{
				StartCoroutine(AnimateToDockedState());
			}
		}

		protected void OnUnitSetActive(bool active)
		{
			// Returning early on an unchanged value keeps repeated events from restarting the
			// animation coroutine.
			if (_active == active)
			{
				return;
			}

			_active = active;

			UpdateState();
		}

		protected void OnSelectedUnit(bool selected)
		{
			if (_selected == selected)
			{
				return;
			}

			_selected = selected;

			UpdateState();
		}

		protected void OnMouseOverUnit(bool mouseOver)
		{
			if (_mouseOver == mouseOver)
			{
				return;
			}

			_mouseOver = mouseOver;

			UpdateState();
		}

		protected void AddPointerEvents()
		{
			cardManager.OnCardHoverEnter.AddListener(PointerEnteredCard);
			cardManager.OnCardHoverExit.AddListener(PointerExitedCard);
			cardManager.OnCardSelected.AddListener(PointerClickedCard);
		}

		protected void RemovePointerEvents()
		{
			cardManager.OnCardHoverEnter.RemoveListener(PointerEnteredCard);
			cardManager.OnCardHoverExit.RemoveListener(PointerExitedCard);
			cardManager.OnCardSelected.RemoveListener(PointerClickedCard);
		}

		/// <summary>
		/// The unitData argument is ignored, so every hover-enter from cardManager counts for this
		/// card.
		/// </summary>
		protected void PointerEnteredCard(Unit.UnitData unitData)
		{
			OnMouseOverUnit(true);
		}

		protected void PointerExitedCard(Unit.UnitData unitData)
		{
			OnMouseOverUnit(false);
		}

		protected void PointerClickedCard(Unit.UnitData unitData)
		{
		}

		protected void SetToDeadState(bool destroy)
		{
			// Setting the dead flag first makes the Unit* properties report false from here on.
			_dead = true;

			RemovePointerEvents();

			_active = false;
			_selected = false;
			_mouseOver = false;

			StartCoroutine(AnimateToDockedState());

			canvasGroup.alpha = 0.4f;
			canvasGroup.interactable = false;

			if (destroy)
			{
				DestroySelf();
			}
		}

		protected void DestroySelf()
		{
			// Destroy(this) removes only this component, not its GameObject.
			UICardController.RemoveDeadUICard(this, cardManager);

			Destroy(this);
		}
	}
}
