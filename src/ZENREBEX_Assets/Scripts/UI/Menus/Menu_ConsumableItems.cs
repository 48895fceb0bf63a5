/*
 * Lists the player's consumables as a column of animated buttons. Once one is picked, it hands
 * input to a spawned ConsumableActionController until that action completes or is canceled. Setup
 * builds one hidden item per entry of a snapshot of BackpackMenu.Consumables, Show animates them
 * into place and enables interaction, and CloseAndDestroy plays the reverse animation. LockItem
 * turns the current highlight into a locked choice and creates the controller, and
 * CompletedConsumableAction or CanceledConsumableAction release it. While a controller exists,
 * pointer and gamepad inputs are forwarded to it, and navigation cycles units instead of items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SolroRel.UI.Menus;
using SolroRel.ConsumableActions;

namespace SolroRel.UI.Menus
{
	public class ConsumablesMenu : MenuScript
	{
		[SerializeField][Header("Menu Item Prefab")]
		protected GameObject			menuItemPrefab;
		[SerializeField]
		protected RectTransform			menuItemRoot;

		[SerializeField][Header("Selection Indicator")]
		protected Image					selectionIndicator;
		[Header("Consumable Action Controller Prefab")][SerializeField]
		protected GameObject			consumableActionControllerPrefab;

		public override GameSceneMenuID		MenuID { get { return GameSceneMenuID.ConsumableItems; } }

		/// <summary>
		/// Gates Navigation only; it becomes true after the show animation and false as soon as
		/// hiding starts.
		/// </summary>
		private bool					_interactable = false;
		
		private List<ConsumableMenuItem>	_consumableMenuItems = new List<ConsumableMenuItem>();
		private ConsumableMenuItem			_highlightedItem = null;
		/// <summary>
		/// -1 means nothing is highlighted; HighlightItem and ClearHighlightedItem keep it in step
		/// with _highlightedItem.
		/// </summary>
		private int							_highlightedItemIndex = -1;

		/// <summary>
		/// Non-null only between LockItem and one of the two completion callbacks; while it is set,
		/// input goes to the action rather than the list.
		/// </summary>
		private ConsumableActionController	_actionControllerScript;
		private bool							_itemIsLocked = false;
		public		bool						ItemIsLocked { get { return _itemIsLocked; } }

		/// <summary>
		/// The last direction seen, used to require a return to Center between navigation steps.
		/// </summary>
		NavDir								_lastNav = NavDir.Center;
		

		protected override void Awake()
		{
			base.Awake();
		}

		public override void		Setup(GameSceneMenuController	menuController)
		{
			this.menuController = menuController;

			// The loop works on a snapshot of the backpack contents taken at setup.
			List<RuntimeConsumableData> consumablesCopy = new List<RuntimeConsumableData>(BackpackMenu.Consumables);
			_consumableMenuItems = new List<ConsumableMenuItem>();
			for (int i = 0; i < consumablesCopy.Count; i++)
			{
				GameObject		go = Instantiate(menuItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
					go.transform.SetParent(menuItemRoot, false);
				ConsumableMenuItem		consumableMenuItem = go.GetComponent<ConsumableMenuItem>();
					consumableMenuItem.Setup(this, consumablesCopy[i]);
				_consumableMenuItems.Add(consumableMenuItem);
				go.SetActive(false);
			}
			
			//	if any tutorial is active, give them a chance to tweak the item menu
			if(Tutorials.TutorialController.Instance
				&& Tutorials.TutorialController.Instance.ActiveTutorial
				&& Tutorials.TutorialController.Instance.ActiveTutorial is Tutorials.UseConsumableOnUnit)
			{
				foreach(ConsumableMenuItem menuItem in _consumableMenuItems)
				{
					// Disable is called on each item whose base data differs from the tutorial's
					// target, so only matching items are left enabled.
					if (menuItem.ConsumableData.BaseItemData != (Tutorials.TutorialController.Instance.ActiveTutorial as Tutorials.UseConsumableOnUnit).TargetConsumableItem)
						menuItem.Disable();
				}
			}
		}

		public void CompletedConsumableAction()
		{
			//	notify the backpack singleton that the unit used an action
			BackpackMenu.Instance.UnitUsedAConsumableAction();
			//	close the backpack
			BackpackMenu.CloseBackpack();
			//	clean up the references to the consumable action script
			_actionControllerScript = null;
			// Unlocking also unselects and clears the highlight, so the next gamepad confirm needs
			// a fresh highlight.
			ClearLockedItem();
		}

		/// <summary>
		/// Same cleanup as completion but without touching the backpack, so the list stays open for
		/// another choice.
		/// </summary>
		public void CanceledConsumableAction()
		{
			_actionControllerScript = null;
			ClearLockedItem();
		}

		public void LockItem(ConsumableMenuItem menuItem)
		{
			// A second confirm while an item is locked is ignored, so only one action controller
			// is spawned per lock.
			if (_itemIsLocked)
				return;
			//	only lock if backpack's conditions are met
			//	locking should prevent any timing-related race conditions caused by back-to-back user input (even on the same frame)
			if (!BackpackMenu.Instance.CanUseConsumableItem)
				return;
			_itemIsLocked = true;
			// Highlighting first makes the chosen item the one that receives Select, whether it
			// came from a direct call or from the gamepad highlight.
			HighlightItem(menuItem);
			if (_highlightedItem)
				_highlightedItem.Select();

			GameObject go = Instantiate(consumableActionControllerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			go.transform.SetParent(menuItemRoot.parent.parent.parent, false);
			_actionControllerScript = go.GetComponent<ConsumableActionController>();
			// Setup receives this menu; CompletedConsumableAction and CanceledConsumableAction are
			// the public ways to release the lock.
			_actionControllerScript.Setup(menuItem.ConsumableData, this);
		}

		void ClearLockedItem()
		{
			_itemIsLocked = false;
			if (_highlightedItem)
				_highlightedItem.Unselect();
			ClearHighlightedItem();
		}

		public void HighlightItem(int itemIndex)
		{
			// Repeating the same index does nothing, so pushing against a clamped end does not
			// clear and reapply the highlight.
			if (itemIndex == _highlightedItemIndex)
				return;
			ClearHighlightedItem();
			// An out-of-range index leaves nothing highlighted; with 3 items, index 3 or -1 clears
			// the highlight and returns.
			if (itemIndex < 0 || itemIndex > _consumableMenuItems.Count - 1)
				return;
			_highlightedItemIndex = itemIndex;
			_highlightedItem = _consumableMenuItems[_highlightedItemIndex];
			_highlightedItem.SetMouseOver(true);
		}

		public void HighlightItem(ConsumableMenuItem menuItem)
		{
			if (_highlightedItem == menuItem)
				return;
			// IndexOf returns -1 for an item not in this menu, which the int overload turns into a
			// cleared highlight.
			int itemIndex = _consumableMenuItems.IndexOf(menuItem);
			HighlightItem(itemIndex);
		}

		public void ClearHighlightedItem()
		{
			if (_highlightedItem)
			{
				_highlightedItem.SetMouseOver(false);
				_highlightedItem = null;
				_highlightedItemIndex = -1;
			}
		}

		//	***
		//
		public IEnumerator				ShowMenuItems()
		{
			// Item i ends at y = i * 94 + 106, so item 0 sits lowest at 106 and item 2 at 294;
			// items animate from the last one down, 0.02 s apart, each over 0.26 s.
			float			offsetY = 106.0f;
			float			height = 94.0f;
			for(int i = _consumableMenuItems.Count - 1; i >= 0; i--)
			{
				Vector3		targetPos = new Vector3(0.0f, i * height + offsetY, 0.0f);
				_consumableMenuItems[i].AnimateTransform(targetPos, Vector3.one, 0.26f);
				yield return new WaitForSeconds(0.02f);
			}
			//	allow functional interaction with buttons after short delay
			yield return new WaitForSeconds(0.1f);
			// Interaction starts only after the stagger plus 0.1 s; with 5 items, that is 5 * 0.02
			// + 0.1 = 0.2 s.
			_interactable = true;
			for(int i = 0; i < _consumableMenuItems.Count; i++)
			{
				_consumableMenuItems[i].SetInteractable(true);
			}
			// Gamepad users get item 0, the lowest one, highlighted so that confirm has a target.
			if (InputController.GamepadCursorMode)
				HighlightItem(0);
		}

		public IEnumerator				HideMenuItems()
		{
			_interactable = false;
			for (int i = 0; i < _consumableMenuItems.Count; i++)
			{
				_consumableMenuItems[i].SetInteractable(false);
			}

			// Items shrink to quarter scale at the origin in index order, 0.018 s apart, and are
			// deactivated 0.3 s after the last one starts.
			for (int i = 0; i < _consumableMenuItems.Count; i++)
			{
				_consumableMenuItems[i].AnimateTransform(Vector3.zero, Vector3.one * 0.25f, 0.24f);
				yield return new WaitForSeconds(0.018f);
			}
			yield return new WaitForSeconds(0.3f);
			//	disable thje gameobject
			for (int i = 0; i < _consumableMenuItems.Count; i++)
			{
				_consumableMenuItems[i].gameObject.SetActive(false);
			}
		}

		//	***	INPUT CONTROLLER CASCADED CALLS	***
		//
		public override void		MouseMoved(Vector3 mousePos)
		{
			if (_actionControllerScript)
				_actionControllerScript.MouseMoved();
		}

		public override void		UpdateMouseOverSquare(ISquareScript squareScript)
		{
			if (_actionControllerScript)
				_actionControllerScript.UpdateMouseOverSquare(squareScript);
		}

		public override void		MousePrimaryPressed()
		{
			if (_actionControllerScript)
				_actionControllerScript.MousePrimaryPressed();
		}

		public override void		MousePrimaryReleased()
		{
			if (_actionControllerScript)
				_actionControllerScript.MousePrimaryReleased();
		}

		public override void		MouseSecondaryPressed()
		{
			if (_actionControllerScript)
				_actionControllerScript.MouseSecondaryPressed();
		}

		public override void		MouseSecondaryReleased(float holdTime)
		{
			if (_actionControllerScript)
				_actionControllerScript.MouseSecondaryReleased();
		}

		/// <summary>
		/// Escape cancels a running action first; only when no action is running does it close the
		/// whole backpack.
		/// </summary>
		public override void		KeyboardEscape()
		{
			if (_actionControllerScript)
				_actionControllerScript.GamepadCancel();
			else
				BackpackMenu.CloseBackpack();
		}

		public override void		GamepadConfirm()
		{
			if(_actionControllerScript)
				_actionControllerScript.GamepadConfirm();
			//	if the backpack itself was what got called, select the highlighted item and begin the consumable action controller
			else if (!_itemIsLocked && _highlightedItem)
				LockItem(_highlightedItem);
		}

		public override void		GamepadCancel()
		{
			if (_actionControllerScript)
				_actionControllerScript.GamepadCancel();
			else
				BackpackMenu.CloseBackpack();
		}

		public override void		Navigation(NavDir navDir, Vector2 axisInput)
		{
			if (!_interactable)
				return;

			// A repeated direction is ignored, and so is a change between two non-center
			// directions, so each push moves one step and the stick must return to Center first;
			// North followed by NorthEast does nothing.
			if (navDir == _lastNav || (navDir != NavDir.Center && _lastNav != NavDir.Center))
				return;
			_lastNav = navDir;

			if (_actionControllerScript)
			{
				//	allow the player to select other units to preview the effect of the consumable item
				if (navDir == NavDir.NorthEast || navDir == NavDir.East || navDir == NavDir.SouthEast)
					SelectionController.CycleNextUnit(GameController.Instance.ActivePlayer.PlayerIndex);
				else if (navDir == NavDir.NorthWest || navDir == NavDir.West || navDir == NavDir.SouthWest)
					SelectionController.CyclePrevUnit(GameController.Instance.ActivePlayer.PlayerIndex);
			}
			else
			{
				// Indices grow upward on screen, so northern directions increase the index. Center
				// leaves it unchanged, except that -1 clamps to 0 and highlights the first item.
				int index = _highlightedItemIndex;
				if (navDir == NavDir.North || navDir == NavDir.NorthWest || navDir == NavDir.NorthEast)
					index++;
				else if (navDir == NavDir.South || navDir == NavDir.SouthWest || navDir == NavDir.SouthEast)
					index--;
				//	clamp at top and bottom of list
				if (index < 0)
					index = 0;
				else if (index >= _consumableMenuItems.Count)
					index = _consumableMenuItems.Count - 1;
				HighlightItem(index);
			}
		}
		
		//	***	PUBLIC INTERFACE	***
		//
		public override void		Show()
		{
			StartCoroutine(ShowMenuItems());
		}
		public override void		Hide()
		{
			StartCoroutine(HideMenuItems());
		}

		public override void		SetToNonInteractable()
		{
		}

		/// <summary>
		/// Starts the hide animation and a separate 0.4 s destruction timer in parallel, rather
		/// than waiting for the hide coroutine to finish.
		/// </summary>
		public override void		CloseAndDestroy()
		{
			StartCoroutine(HideMenuItems());
			StartCoroutine(DestroySelfAfterDelay(0.4f));
		}
	}

}
