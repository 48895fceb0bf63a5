/*
 * Passes a darkness meter action's cost and name to two string events, so bound UI text shows
 * them, and shows placeholder text when there is no action.
 */
using CharacterData.Spawner;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnitCard.Display.SpawnerActions
{
    public class DarknessMeterAction : UIBehaviour
    {
        private CharacterData.Spawner.DarknessMeterAction _darknessMeterAction;

        [SerializeField]
        private UnityEvent.StringEvent _onActionTitleChange;

        [SerializeField]
        private UnityEvent.StringEvent _onCostChange;

        public void UpdateDarknessMeterAction(CharacterData.Spawner.DarknessMeterAction darknessMeterAction)
        {
            // A null action resets the display to a cost of "0" and a fixed placeholder title, so
            // the previous action's values are not left on screen.
            if (darknessMeterAction == null)
            {
                _darknessMeterAction = null;
                _onCostChange.Invoke("0");
                _onActionTitleChange.Invoke("No Darkness Meter Action");
                return;
            }

            _darknessMeterAction = darknessMeterAction;
            _onCostChange.Invoke(_darknessMeterAction.Cost.ToString());
            _onActionTitleChange.Invoke(_darknessMeterAction.Name);
        }
    }
}
