using UnityEngine;
using SolroRel.Units;
using SolroRel.UnitGroups;

namespace SolroRel {
    /// <summary>
    /// Responsible for which object is selected, and provides some
    /// helper methods for the PlayerController to use to cycle through units
    /// to choose which one you want.
    /// </summary>
    public class SelectionController {

        // A unit was successfully selected!
        public static event UnitWasSelected OnUnitSelected;
        // A unit was forcefully unselected
        public static event UnitWasUnselected OnUnitUnselected;

        /// <summary>
        /// The one shared selection for the whole game; null means nothing is selected. Only
        /// SelectUnit, ClearSelection and ResetSystem write it.
        /// </summary>
        protected static ICombatObject selectedObject = null;
        public static ICombatObject SelectedObject {
            get {
                return selectedObject;
            }
        }

        public static bool AnObjectIsSelected {
            get {
                return SelectedObject != null;
            }
        }

        // Two methods to cycle to the next/prev valid character that can receive
        // a dice. This is used for keyboard control when distributing the dice.
        public static void CycleNextCanReceiveDice(int playerIndex) {
            // Select the next unit
            ICombatObject combatObject = UnitController.GetNextUnitForDiceSelection(playerIndex);
            // if we got a null check the spawn points
            if (combatObject == null) {
                // Spawn points are only offered once no unit is left to take a die.
                combatObject = SpawnPointController.GetNextUnitForDiceSelection(playerIndex);
            }
            // If this is not null, select it.
            if (combatObject != null) {
                SelectUnit(combatObject, false);
            }
        }

        public static void CyclePrevCanReceiveDice(int playerIndex) {
            // Select the prev unit
            ICombatObject combatObject = UnitController.GetPrevUnitForDiceSelection(playerIndex);
            // if we got a null check the spawn points
            if (combatObject == null) {
                combatObject = SpawnPointController.GetPrevUnitForDiceSelection(playerIndex);
            }
            // If this is not null, select it.
            if (combatObject != null) {
                SelectUnit(combatObject, false);
            }
        }

        public static void CycleNextUnitToActivate(int playerIndex, UnitGroup activeGroup, bool forceSelection = false) {
            // While the active tutorial ignores player selection, cycling does nothing; SelectUnit
            // below would refuse anyway since it is called without forcing.
            if (Tutorials.TutorialController.Instance && Tutorials.TutorialController.Instance.ActiveTutorial && Tutorials.TutorialController.Instance.ActiveTutorial.IgnorePlayerUnitSelection) {
                return;
            }

            // Select the next unit
            IUnitScript unit = UnitController.GetNextUnitToActivate(playerIndex, activeGroup);
            // If this is not null, select it.
            if (unit != null) {
                SelectUnit(unit, false);
            }
        }

        public static void CyclePrevUnitToActivate(int playerIndex, UnitGroup activeGroup, bool forceSelection = false) {
            if (Tutorials.TutorialController.Instance && Tutorials.TutorialController.Instance.ActiveTutorial && Tutorials.TutorialController.Instance.ActiveTutorial.IgnorePlayerUnitSelection) {
                return;
            }

            // Select the prev unit
            IUnitScript unit = UnitController.GetPrevUnitToActivate(playerIndex, activeGroup);
            // If this is not null, select it.
            if (unit != null) {
                SelectUnit(unit, false);
            }
        }

        // Two methods to cycle to the next/prev valid character 
        // assuming that the target should be valid.
        public static void CycleNextUnit(int playerIndex) {
            // Select the next unit
            IUnitScript unit = UnitController.GetNextUnit(playerIndex);
            // If this is not null, select it.
            if (unit != null) {
                SelectUnit(unit, false);
            }
        }

        public static void CyclePrevUnit(int playerIndex) {
            // Select the prev unit
            IUnitScript unit = UnitController.GetPrevUnit(playerIndex);
            // If this is not null, select it.
            if (unit != null) {
                SelectUnit(unit, false);
            }
        }

        /// <summary>
        /// Selects the give object as the current UnitBrain scripted character.
        /// It handles situations where you don't want to select an object, i.e.
        /// it's currently in the combat.
        /// 
        /// </summary>
        /// <param name="objectToSelect">The object to select.</param>
        public static void SelectUnit(ICombatObject objectToSelect, bool forceSelection = false) {
            // forceSelection only skips this tutorial gate; the validity and combat checks still
            // apply.
            if (!forceSelection && Tutorials.TutorialController.Instance && Tutorials.TutorialController.Instance.ActiveTutorial && Tutorials.TutorialController.Instance.ActiveTutorial.IgnorePlayerUnitSelection) {
                return;
            }

            // The old selection is dropped before the new one is checked, so passing null or an
            // invalid target, or calling during combat, leaves nothing selected.
            ClearSelection(false);

            if (objectToSelect != null &&
                objectToSelect.IsValidTarget &&
                !Combat.CombatController.InProgress) {
                objectToSelect.Select();
                // Stored before the event fires so handlers reading SelectedObject see the new
                // object.
                selectedObject = objectToSelect;
                UnitWasSelected(objectToSelect);
            }
        }

        /// <summary>
        /// Deselects the current unit with a call to its UnSelect object. It
        /// does not care when you do it. It really just says you don't want to
        /// use it anymore. Poof. Gone.
        /// </summary>
        public static void ClearSelection(bool onlyClear) {
            // onlyClear drops the reference without calling Unselect or raising the unselected
            // event.
            if (!onlyClear && selectedObject != null) {
                selectedObject.Unselect();
                // The field still holds the old object here; it is cleared only after handlers
                // run.
                UnitWasUnselected(selectedObject);
            }
            selectedObject = null;
        }

        /// <summary>
        /// Static fields and events outlive scenes, so subscribers and the reference are dropped
        /// here, without calling Unselect or raising events.
        /// </summary>
        public static void ResetSystem() {
            selectedObject = null;
            OnUnitSelected = null;
            OnUnitUnselected = null;
        }

        // trigger the unit selected event
        private static void UnitWasSelected(ICombatObject combatObject) {
            // An event with no subscribers is null, so raising it unchecked would throw.
            if (OnUnitSelected != null) {
                OnUnitSelected(combatObject);
            }
        }

        // and unselected
        private static void UnitWasUnselected(ICombatObject combatObject) {
            if (OnUnitUnselected != null) {
                OnUnitUnselected(combatObject);
            }
        }
    }
}
