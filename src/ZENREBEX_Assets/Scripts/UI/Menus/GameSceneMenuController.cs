/*
 * Owns the menu stack of the game scene. It instantiates menu prefabs under their UI roots,
 * records which one is active, and routes input from the input controller to that active menu
 * only. At most one regular menu is active at a time, and a confirmation popup may sit on top of
 * it; the covered menu is kept in _menuUnderPopup and restored when the popup closes. Each show
 * method ends in AMenuWasOpened, and each close goes through AMenuWasClosed; these tell
 * InputController about the change and create or fade out one shared background blocker. Static
 * wrappers reach the instance set in Awake and do nothing once OnDestroy has cleared it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Selvefen.Animation;
using SolroRel.GameStates;
using SolroRel.UI.Menus;

namespace SolroRel.UI
{

	public class GameSceneMenuController : MonoBehaviour
	{
		//	prefabs
		[SerializeField][Header("Background Blocking Element")]
		GameObject			_backgroundBlockerPrefab;
		[SerializeField][Header("Action Wheel Prefabs")]
		GameObject			_unitActionWheelPrefab;
		[SerializeField][Header("Consumable Items Menu")]
		GameObject			_consumableItemsMenuPrefab;
		/// <summary>
		/// Parent for the consumables menu; CreateMenuInstance falls back to _menuRoot when a root
		/// is left unassigned.
		/// </summary>
		[SerializeField] RectTransform			_consumableItemsRoot;
		[SerializeField][Header("Action Confirmation UI")]
		GameObject			_actionConfirmationPrefab;
		/// <summary>
		/// Shared parent of the action confirmation UI and the confirmation popup; each is added as
		/// last sibling, so the newest draws on top.
		/// </summary>
		[SerializeField] RectTransform			_actionConfirmationRoot;
		[SerializeField][Header("Confirmation Popup")]
		GameObject			_confirmationPopupPrefab;
		[SerializeField][Header("Level Completion Popup")]
		GameObject			_levelCompleteMultiTileVictory;
		[SerializeField] RectTransform			_levelCompletionRoot;
		[SerializeField][Header("Story Modules")]
		GameObject			_storyModuleWrapperPrefab;
		[SerializeField] RectTransform			_storyModuleRoot;

		/// <summary>
		/// Default parent for menus, and the parent of the action wheel and the background blocker.
		/// </summary>
		[Header("Internal")]
		[SerializeField] RectTransform		_menuRoot;

		//	general
		static GameSceneMenuController		_instance = null;
		public static GameSceneMenuController		Instance { get { return _instance; } }
		
		/// <summary>
		/// The single menu that receives forwarded input; it is also set to the confirmation UI or
		/// popup while those are showing.
		/// </summary>
		MenuScript			_activeMenu;
		
		/// <summary>
		/// Non-null while either the action confirmation UI or the confirmation popup is open, so
		/// ConfirmationPopupIsActive is true for both.
		/// </summary>
		IMenuScript			_activeConfirmationPopup;

		/// <summary>
		/// The menu that was active when ShowConfirmationPopupUI opened; it becomes active again
		/// when the active menu closes.
		/// </summary>
		MenuScript			_menuUnderPopup;

		/// <summary>
		/// One dimming element shared by open menus that block the background; null when none is
		/// shown or once the old one starts fading out.
		/// </summary>
		CanvasGroup			_backgroundBlocker;

		/// <summary>
		/// Returns null when no controller exists, so the static checks below then report that no
		/// menu is open.
		/// </summary>
		public static IMenuScript		ActiveMenu { get { return (_instance != null) ? _instance._activeMenu : null; } }
		public static bool				AMenuIsActive { get { return ActiveMenu == null ? false : true; } }
		public static bool				ActiveMenuAbsorbsInput { get { return ActiveMenu != null ? ActiveMenu.AbsorbsInput : false; } }
		public		   bool				ConfirmationPopupIsActive { get { return _activeConfirmationPopup == null ? false : true; } }



		//	***	UNITY_EVENTS	***
		//
		void Awake()
		{
			// Each Awake overwrites the static, so the static wrappers talk to the most recently
			// awakened controller.
			_instance = this;
			//disable any calls to OnGUI()
			useGUILayout = false;
		}

		//	***	PUBLIC INTERFACES	***
		//
		public void ShowMenu(GameSceneMenuID menuID, bool forceShowMenu = false)
		{
			ShowMenuByID(menuID, forceShowMenu);
		}

		void ShowMenuByID(GameSceneMenuID menuID, bool forceShowMenu)
		{
			Debug.Log(string.Format("Show Menu of ID - {0}", menuID));
			// A non-forced request never replaces an open menu; a forced one closes the active
			// menu first, even when that menu is a confirmation popup.
			if(ActiveMenu != null)
			{
				if (!forceShowMenu && ConfirmationPopupIsActive)
					return;
				else if (forceShowMenu)
					CloseMenuByReference(_activeMenu);
				else
					return;
			}
				
			IMenuScript menuScript = null;

			// Only these three IDs are built here; the action wheel and both confirmation UIs have
			// their own entry points, and any other ID logs an error and opens nothing.
			switch (menuID)
			{
				case GameSceneMenuID.ConsumableItems:
					menuScript = CreateMenuInstance(_consumableItemsMenuPrefab, _consumableItemsRoot);
					break;
				case GameSceneMenuID.EncounterEndPopup:
					menuScript = CreateMenuInstance(_levelCompleteMultiTileVictory, _levelCompletionRoot);
					break;
				case GameSceneMenuID.StoryModuleWrapper:
					menuScript = CreateMenuInstance(_storyModuleWrapperPrefab, _storyModuleRoot);
					break;
				default:
					Debug.LogError(string.Format(
						"GameSceneMenuController.ShowMenu ERROR! Menu of id {0} was NOT found!",
						menuID)
					);
					return;
			}
			AMenuWasOpened(menuScript);
		}

		private void AMenuWasOpened(IMenuScript menuScript)
		{
			InputController.AMenuWasOpened();
			// Only one blocker exists at a time, so a popup opened over a blocking menu reuses the
			// blocker already shown.
			if (menuScript.BlocksBackground && !_backgroundBlocker)
				CreateBackgroundBlockerInstance();
		}

		public static void CloseMenu(GameSceneMenuID menuID)
		{
			if (!_instance)
				return;
			_instance.CloseMenuByID(menuID);

		}

		public static void CloseMenu(MenuScript menu)
		{
			if (!_instance)
				return;
			_instance.CloseMenuByReference(menu);
		}

		public void CloseMenuByReference(MenuScript menu)
		{
			if (menu != null)
			{
				//	if closed menu was the confirmation popup
				if (menu == _activeConfirmationPopup)
					_activeConfirmationPopup = null;
				// Closing the active menu restores the menu saved under a popup, or null if none
				// was saved; a menu that is not active is still destroyed but leaves the active
				// one in place.
				if (menu == _activeMenu)
				{
					_activeMenu = _menuUnderPopup;
					_menuUnderPopup = null;
				}
				menu.CloseAndDestroy();
			}
			// Runs even when menu is null, as when CloseMenuByID finds no matching active menu, so
			// the input controller and blocker are still updated.
			AMenuWasClosed();
		}

		void CloseMenuByID(GameSceneMenuID menuID)
		{
			CloseMenuByReference(GetActiveMenuByID(menuID));
		}

		void AMenuWasClosed()
		{
			// The input controller and background are released only once nothing at all is active,
			// e.g. after a popup closes with no menu under it.
			if (!AMenuIsActive)
			{
				InputController.AllMenusWereClosed();
				if (_backgroundBlocker != null)
				{
					StartCoroutine(DestroyBackgroundElement(_backgroundBlocker, 0.3f));
					// Cleared immediately rather than after the fade, so a menu opened during the
					// 0.3 s fade builds a fresh blocker instead of reusing the one being
					// destroyed.
					_backgroundBlocker = null;
				} 
			}
		}

		MenuScript GetActiveMenuByID(GameSceneMenuID menuID)
		{
			// Only the active menu can be found by ID; a menu covered by a popup yields null.
			if (_activeMenu != null && _activeMenu.MenuID == menuID)
			{
				return _activeMenu;
			}
			return null;
		}

		IMenuScript CreateMenuInstance(GameObject menuPrefab, RectTransform menuRoot = null)
		{
			if(menuRoot == null)
				menuRoot = _menuRoot;
			GameObject go = Instantiate(menuPrefab, Vector3.zero, Quaternion.identity);
			// Copies the prefab name so the instance does not carry the "(Clone)" suffix Unity
			// appends.
			go.name = menuPrefab.name;
			RectTransform rt = go.GetComponent<RectTransform>();
			// worldPositionStays false keeps the prefab's local layout under the new parent; last
			// sibling draws it above earlier menus under the same root.
			rt.SetParent(menuRoot, false);
			rt.SetAsLastSibling();
			rt.anchoredPosition = Vector2.zero;
			MenuScript menuScript = go.GetComponent<MenuScript>();
				// Setup runs before Show because Show can depend on what Setup built;
				// ConsumablesMenu, for example, animates the items its Setup created.
				menuScript.Setup(this);
			_activeMenu = menuScript;
			menuScript.Show();
			return menuScript;
		}

		public void ShowActionWheelForUnit(IActivationController activationController)
		{
			// A second request while the wheel is active closes it. A consumables menu is swapped
			// out only when no consumable action is running; any other open menu, or a
			// confirmation, blocks the wheel.
			if(ActiveMenu != null)
			{
				//	if the active menu is the action wheel already, close the action wheel
				if(ActiveMenu.MenuID == GameSceneMenuID.UnitActionWheel)
				{
					CloseMenuByID(GameSceneMenuID.UnitActionWheel);
					return;
				}
				//	if confimation menu is active, ignore this command
				else if (ConfirmationPopupIsActive)
					return;
				//	if consumable menu is active, replace it in this menu's place
				else if (ActiveMenu.MenuID == GameSceneMenuID.ConsumableItems &&
					!SolroRel.ConsumableActions.ConsumableActionController.Active)
				{
					// This close happens before the unit check below, so if the unit has no
					// actions left, the consumables menu is gone and no wheel replaces it.
					CloseMenuByID(GameSceneMenuID.ConsumableItems);
				}
				else
					return;
					
			}
				
			//	can only spawn an action wheel IF the active unit still has actions left
			if (activationController == null ||
				activationController.ActiveUnit == null ||
				!(activationController.ActiveUnit.HasActionsLeft))
				return;

			GameObject go = Instantiate(_unitActionWheelPrefab, Vector3.zero, Quaternion.identity);
			go.name = "Action Wheel";
			RectTransform rt = go.GetComponent<RectTransform>();
			// Unlike CreateMenuInstance, this leaves the anchored position as the prefab defines
			// it.
			rt.SetParent(_menuRoot, false);
			rt.SetAsLastSibling();

			UnitActionWheel menuScript = go.GetComponent<UnitActionWheel>();
			menuScript.Setup(this, activationController);
			_activeMenu = menuScript;
			menuScript.Show();

			AMenuWasOpened(menuScript);
		}

		public static void ShowActionConfirmationUI(Vector3 anchorPoint, ConfirmAction confirmActionDelegate, CancelAction cancelActionDelegate)
		{
			if (!_instance)
				return;
			_instance.ShowActionConfirmation(anchorPoint, confirmActionDelegate, cancelActionDelegate);
		}

		public void ShowActionConfirmation(Vector3 anchorPoint, ConfirmAction confirmActionDelegate, CancelAction cancelActionDelegate)
		{
			if (ActiveMenu != null)
			{
				//	if the menu controller already has a confirmation UI active, ignore this command
				if (ActiveMenu.MenuID == GameSceneMenuID.ActionConfirmation)
					return;
				//	if a confirmation popup is currently active, prevent this command from being carried out
				//	as we don't want to create a new confirmation menu UI object overtop teh current one
				else if (ConfirmationPopupIsActive)
					return;
				//	otherwise, close the active menu and replace it with the confirmation UI
				else
					CloseMenuByReference(_activeMenu);
			}

			GameObject go = Instantiate(_actionConfirmationPrefab, Vector3.zero, Quaternion.identity);
			go.name = "Action Confirmation";
			RectTransform rt = go.GetComponent<RectTransform>();
			rt.SetParent(_actionConfirmationRoot, false);
			rt.SetAsLastSibling();

			ActionConfirmationUI menuScript = go.GetComponent<ActionConfirmationUI>();
			menuScript.Setup(anchorPoint, confirmActionDelegate, cancelActionDelegate);
			_activeMenu = menuScript;
			menuScript.Show();

			// Recorded as the popup too, so while it is shown, a non-forced ShowMenu, the action
			// wheel and ShowConfirmationPopupUI all refuse to open anything.
			_activeConfirmationPopup = menuScript;

			//	notify input controller
			AMenuWasOpened(menuScript);
		}

		public static void ShowConfirmationPopup(string displayText, ConfirmAction confirmActionDelegate, CancelAction cancelActionDelegate)
		{
			if (!_instance)
				return;
			_instance.ShowConfirmationPopupUI(displayText, confirmActionDelegate, cancelActionDelegate);
		}

		public void ShowConfirmationPopupUI(string displayText, ConfirmAction confirmActionDelegate, CancelAction cancelActionDelegate)
		{
			//	cannot open another confirmation popup if one is already active
			if (ConfirmationPopupIsActive)
				return;

			GameObject go = Instantiate(_confirmationPopupPrefab, Vector3.zero, Quaternion.identity);
			go.name = "Confirmation Popup";
			RectTransform rt = go.GetComponent<RectTransform>();
			rt.SetParent(_actionConfirmationRoot, false);
			rt.SetAsLastSibling();

			ConfirmationPopup menuScript = go.GetComponent<ConfirmationPopup>();
			menuScript.Setup(this, displayText, confirmActionDelegate, cancelActionDelegate);
			// Stacks the popup over whatever was active instead of closing it; one saved level is
			// enough because a second popup is refused above.
			_menuUnderPopup = _activeMenu;
			_activeMenu = menuScript;
			menuScript.Show();

			//	confirmation menu script is an object that is open, but greedily absorbs all user input
			//	i.e. Confirmation popup doesn't allow confirm() or cancel() input calls to cascade downwards
			_activeConfirmationPopup = menuScript;

			//	notify input controller
			AMenuWasOpened(menuScript);
		}

		//	***	INPUT CONTROLLER CASCADED CALLS	***
		//
		public void MouseMoved(Vector3 mousePos)
		{
			// Input reaches only the top of the stack, so a menu under a popup receives nothing
			// until the popup closes.
			if (ActiveMenu != null)
				ActiveMenu.MouseMoved(mousePos);
		}

		public void MousePrimaryPressed()
		{
			if (ActiveMenu != null)
				ActiveMenu.MousePrimaryPressed();
		}

		public void MousePrimaryReleased()
		{
			if (ActiveMenu != null)
				ActiveMenu.MousePrimaryReleased();
		}

		public void MouseSecondaryPressed()
		{
			if (ActiveMenu != null)
				ActiveMenu.MouseSecondaryPressed();
		}

		public void MouseSecondaryReleased(float holdTime)
		{
			if (ActiveMenu != null)
				ActiveMenu.MouseSecondaryReleased(holdTime);
		}

		public void KeyboardEscape()
		{
			//	any function using keyboard input should be handled by the subclass itself, NOT go through the menu controller
		}

		public void GamepadConfirm()
		{
			if (ActiveMenu != null)
				ActiveMenu.GamepadConfirm();
		}

		public void GamepadCancel()
		{
			if (ActiveMenu != null)
				ActiveMenu.GamepadCancel();
		}

		public void Navigation(NavDir navDir, Vector2 axisInput)
		{
			if (ActiveMenu != null)
				ActiveMenu.Navigation(navDir, axisInput);
		}

		void CreateBackgroundBlockerInstance()
		{
			GameObject go = Instantiate(_backgroundBlockerPrefab, Vector3.zero, Quaternion.identity);
			go.name = "Menu Background";
			RectTransform rt = go.GetComponent<RectTransform>();
			rt.SetParent(_menuRoot, false);
			// First sibling puts the blocker behind every menu parented to _menuRoot.
			rt.SetAsFirstSibling();
			_backgroundBlocker = go.GetComponent<CanvasGroup>();
			AnimateInBackground(_backgroundBlocker, 0.3f);
		}

		/// <summary>
		/// Fade-out and destruction share one duration: with delay 0.3, the element fades for 0.3
		/// s, then waits for one more end of frame before being destroyed.
		/// </summary>
		IEnumerator DestroyBackgroundElement(CanvasGroup backgroundElement, float delay)
		{
			AnimateOutBackground(backgroundElement, delay);

			//	2. Wait for animation to end
			if (delay > 0.0f)
				yield return new WaitForSeconds(delay);

			//	3. destroy background object here
			yield return new WaitForEndOfFrame();
			// Unity's overloaded bool check is false once the object has been destroyed, so an
			// element already removed during the wait is skipped.
			if(backgroundElement)
				Destroy(backgroundElement.gameObject);
		}

		void AnimateInBackground(CanvasGroup backgroundElement, float duration)
		{
			if (!backgroundElement)
				return;
			// Reset to transparent first so the fade always starts from zero, whatever alpha the
			// prefab has.
			backgroundElement.alpha = 0.0f;
			
			//	animate the background object here
			Animate.Alpha(backgroundElement, 1.0f, duration, 0.0f);
		}

		void AnimateOutBackground(CanvasGroup backgroundElement, float duration)
		{
			if (!backgroundElement)
				return;
			Animate.Alpha(backgroundElement, 0.0f, duration, 0.0f);

		}

		//	***	GARBAGE	***
		//
		void OnDestroy()
		{
			// Clears the singleton so static calls such as CloseMenu become no-ops once this
			// controller is destroyed.
			_instance = null;
		}
	}

}
