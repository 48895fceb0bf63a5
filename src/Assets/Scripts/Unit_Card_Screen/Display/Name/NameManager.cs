/*
 * Passes each unit change on to the listeners of the serialized unit event.
 */
using Unit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEvent;

namespace UnitCard.Display.Name
{
    public class NameManager : UIBehaviour
    {
        [SerializeField]
        private UnitDataEvent _onUnitChanged;

        public void UpdateUnit(UnitData unit)
        {
            _onUnitChanged.Invoke(unit);
        }
    }
}
