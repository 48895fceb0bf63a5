using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Adventures;
using SolroRel.GameStates;
using SolroRel.UI.Menus;
using SolroRel.Units;
using SolroRel.Zones;

namespace SolroRel.ConsumableActions
{
	/// <summary>
	/// Aims a consumable picked in the consumables menu. The squares of the units it can be used on (the active unit
	/// and its allies) are shown on the board; the player picks one with the mouse, or the selected unit with a gamepad,
	/// and the consumable's status effects go to that unit. Cancelling hands control back to the menu.
	/// </summary>
	public class ConsumableActionController : MonoBehaviour
	{
		static ConsumableActionController		_activeController = null;
		//	true while a consumable is being aimed
		public static bool						Active { get { return _activeController != null; } }

		RuntimeConsumableData					_consumableData;
		ConsumablesMenu							_consumablesMenu;

		IUnitScript								_user;
		List<IUnitScript>						_validTargets = new List<IUnitScript>();

		ISquareScript							_mouseOverSquare;
		bool									_primaryPressed = false;
		bool									_secondaryPressed = false;
		bool									_finished = false;

		//	***	UNITY_EVENTS	***
		//
		void Awake()
		{
			useGUILayout = false;
		}

		void OnDestroy()
		{
			if (_activeController == this)
				_activeController = null;
		}

		//	***	PUBLIC INTERFACE	***
		//
		public void Setup(RuntimeConsumableData consumableData, ConsumablesMenu consumablesMenu)
		{
			_activeController = this;
			_consumableData = consumableData;
			_consumablesMenu = consumablesMenu;
			name = string.Format("Consumable Action - {0}", consumableData.Name);

			_user = ActivationController.Instance.ActiveUnit;
			_validTargets = UnitController.GetUnitsOfAllegiance(_user.Allegiance);

			BoardInformationDisplay.ClearAll();
			BoardInformationDisplay.DrawCombatZone(_validTargets.Select(unit => unit.GridPoint).ToList(), SpecialColors.Blue);
		}

		//	***	INPUT CONTROLLER CASCADED CALLS	***
		//
		public void MouseMoved()
		{
			//	the aim follows the square under the mouse (UpdateMouseOverSquare), not the pointer itself
		}

		public void UpdateMouseOverSquare(ISquareScript squareScript)
		{
			_mouseOverSquare = squareScript;
		}

		//	a click counts only if it also started while aiming, not the click that picked the consumable
		public void MousePrimaryPressed()
		{
			_primaryPressed = true;
		}

		public void MousePrimaryReleased()
		{
			if (!_primaryPressed)
				return;
			_primaryPressed = false;

			if (_mouseOverSquare != null)
				UseOn(_mouseOverSquare.OccupyingObject as IUnitScript);
		}

		public void MouseSecondaryPressed()
		{
			_secondaryPressed = true;
		}

		public void MouseSecondaryReleased()
		{
			if (!_secondaryPressed)
				return;
			_secondaryPressed = false;

			Cancel();
		}

		//	with a gamepad, the consumable goes to the selected unit (the menu cycles the selection)
		public void GamepadConfirm()
		{
			UseOn(SelectionController.SelectedObject as IUnitScript);
		}

		public void GamepadCancel()
		{
			Cancel();
		}

		//	***	CONSUMABLE ACTION	***
		//
		void UseOn(IUnitScript target)
		{
			if (_finished || target == null || !_validTargets.Contains(target))
				return;
			_finished = true;

			foreach (IStatusEffect statusEffect in _consumableData.CreateStatusEffects(_user))
				target.Status.ApplyStatusEffect(statusEffect);

			//	the consumable is spent for the rest of the adventure
			AdventureManager.Instance.UsedAConsumable(_consumableData.BaseItemData);

			_consumablesMenu.CompletedConsumableAction();
			End();
		}

		void Cancel()
		{
			if (_finished)
				return;
			_finished = true;

			_consumablesMenu.CanceledConsumableAction();
			End();
		}

		void End()
		{
			_activeController = null;
			BoardInformationDisplay.ClearCombatZone();
			//	give the board back to the active unit's display
			ActivationController.ConsumableActionFinished();
			Destroy(gameObject);
		}
	}
}
