using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SolroRel.Adventures;
using SolroRel.Combat;
using SolroRel.ConsumableActions;
using SolroRel.GameStates;
using SolroRel.Tutorials;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;

namespace SolroRel.UI.Menus
{
	/// <summary>
	/// The backpack on the game scene's HUD: it opens the consumables menu, lists the consumables left in the
	/// adventure's backpack, and lets the active unit use one in place of its action.
	/// </summary>
	public class BackpackMenu : MonoBehaviour
	{
		static BackpackMenu					_instance = null;
		public static BackpackMenu			Instance { get { return _instance; } }

		//	the consumables still in the backpack: those the adventure set out with, less the ones used so far
		public static List<RuntimeConsumableData>	Consumables
		{
			get
			{
				if (!AdventureManager.Instance)
					return new List<RuntimeConsumableData>();
				return AdventureManager.Instance.GetAvailableConsumables()
					.Select(consumable => new RuntimeConsumableData(consumable))
					.ToList();
			}
		}

		//	a consumable takes the place of the action of the player's active unit, and waits for any combat to end
		public bool							CanUseConsumableItem
		{
			get
			{
				IUnitScript activeUnit = ActivationController.Instance != null ? ActivationController.Instance.ActiveUnit : null;
				return activeUnit != null && !TurnOrder.IsAITurn && !activeUnit.PerformedActionThisTurn && !CombatController.InProgress;
			}
		}

		//	***	UNITY_EVENTS	***
		//
		void Awake()
		{
			_instance = this;
			useGUILayout = false;
		}

		void OnDestroy()
		{
			if (_instance == this)
				_instance = null;
		}

		//	***	PUBLIC INTERFACE	***
		//
		//	called by the backpack button: it opens the backpack, or shuts it again while no consumable is being aimed
		public void ToggleBackpack()
		{
			if (GameSceneMenuController.ActiveMenu != null && GameSceneMenuController.ActiveMenu.MenuID == GameSceneMenuID.ConsumableItems)
			{
				if (!ConsumableActionController.Active)
					CloseBackpack();
				return;
			}

			//	a tutorial may keep the backpack shut
			if (TutorialController.Instance
				&& TutorialController.Instance.ActiveTutorial
				&& !TutorialController.Instance.ActiveTutorial.AllowBackpackMenu)
				return;

			GameSceneMenuController.Instance.ShowMenu(GameSceneMenuID.ConsumableItems);
		}

		public static void CloseBackpack()
		{
			GameSceneMenuController.CloseMenu(GameSceneMenuID.ConsumableItems);
		}

		//	the active unit has used a consumable: that was its action for this turn
		public void UnitUsedAConsumableAction()
		{
			IUnitScript activeUnit = ActivationController.Instance.ActiveUnit;
			activeUnit.CompletedAbilityAction();
			ActivationController.Instance.SkipActionCommand(activeUnit);
		}
	}
}
