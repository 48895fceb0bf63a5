/*
 * Draws one consumable in the consumables menu and passes pointer events on to that menu, which
 * decides what is highlighted and picked. Setup fills in the icon and name, shrinks the item to a
 * quarter of its size at its parent's origin, and leaves it closed to the pointer.
 * AnimateTransform then moves and scales it into place, and SetInteractable opens it to the
 * pointer. While the menu reports an item as locked, hovering over items no longer changes the
 * highlight.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using Selvefen.Animation;
using SolroRel.ConsumableActions;

namespace SolroRel.UI.Menus
{
	/// <summary>
	/// One consumable in the consumables menu: its icon and name. Pointing at it highlights it and shows its
	/// tooltip; clicking it picks it, and the menu starts aiming it.
	/// </summary>
	public class ConsumableMenuItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
	{
		[SerializeField][Header("Components")]
		protected Image					icon;
		[SerializeField]
		protected TextMeshProUGUI		nameText;
		[SerializeField]
		protected CanvasGroup			canvasGroup;
		[SerializeField]
		protected GameObject			highlight;

		/// <summary>
		/// Taken in Awake, so Setup and AnimateTransform must run only after Awake has run.
		/// </summary>
		protected RectTransform			rectTransform;

		ConsumablesMenu					_consumablesMenu;
		RuntimeConsumableData			_consumableData;

		/// <summary>
		/// Mirrors the canvas group's interactable and raycast flags, and stays false for good once
		/// Disable has run.
		/// </summary>
		bool							_interactable = false;
		bool							_disabled = false;
		bool							_mouseOver = false;
		bool							_selected = false;

		public RuntimeConsumableData	ConsumableData { get { return _consumableData; } }

		void Awake()
		{
			useGUILayout = false;
			rectTransform = GetComponent<RectTransform>();
		}

		public void Setup(ConsumablesMenu consumablesMenu, RuntimeConsumableData consumableData)
		{
			_consumablesMenu = consumablesMenu;
			_consumableData = consumableData;
			name = consumableData.Name;

			icon.sprite = consumableData.Icon;
			nameText.text = consumableData.Name;

			//	items grow out of the backpack when the menu shows them
			rectTransform.localPosition = Vector3.zero;
			rectTransform.localScale = Vector3.one * 0.25f;

			SetInteractable(false);
			UpdateHighlight();
		}

		public void AnimateTransform(Vector3 targetPosition, Vector3 targetScale, float duration)
		{
			gameObject.SetActive(true);
			Animate.LocalPosition(rectTransform, targetPosition, duration);
			Animate.Scale(rectTransform, targetScale, duration);
		}

		public void SetInteractable(bool interactable)
		{
			// Disable wins over any later call: after Disable, SetInteractable(true) still leaves
			// the item closed.
			_interactable = interactable && !_disabled;
			canvasGroup.interactable = _interactable;
			// With raycasts blocked off, the pointer handlers below get no events, so a closed
			// item can't be highlighted or picked.
			canvasGroup.blocksRaycasts = _interactable;
		}

		//	a disabled item stays in the list, greyed out, and cannot be picked
		public void Disable()
		{
			_disabled = true;
			canvasGroup.alpha = 0.4f;
			SetInteractable(false);
		}

		public void SetMouseOver(bool mouseOver)
		{
			_mouseOver = mouseOver;
			if (_mouseOver)
				Tooltips.ShowTooltip(_consumableData, rectTransform.position);
			else
				Tooltips.Clear();
			UpdateHighlight();
		}

		public void Select()
		{
			_selected = true;
			UpdateHighlight();
		}

		public void Unselect()
		{
			_selected = false;
			UpdateHighlight();
		}

		void UpdateHighlight()
		{
			// Either reason keeps the highlight on, so unselecting an item that is still under the
			// pointer leaves it lit.
			highlight.SetActive(_mouseOver || _selected);
		}

		//	***	POINTER EVENTS	***
		//
		public void OnPointerEnter(PointerEventData eventData)
		{
			// While an item is locked, hovering over other items leaves the menu's highlight as it
			// is.
			if (_interactable && !_consumablesMenu.ItemIsLocked)
				_consumablesMenu.HighlightItem(this);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			// Unlike entering, leaving does not check _interactable, so leaving any item clears
			// the menu's highlight unless an item is locked.
			if (!_consumablesMenu.ItemIsLocked)
				_consumablesMenu.ClearHighlightedItem();
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (_interactable)
				_consumablesMenu.LockItem(this);
		}
	}
}
