/*
 * Shows a signed stat change as text with a colour for gains or losses, and hides its own
 * GameObject when the change is zero.
 */
using UnityEngine;
using UnityEvent;
using System;
using UnityEngine.EventSystems;

namespace GuildHall.ConsumableItems
{
    [ExecuteInEditMode]
    public class StatModificationDisplay : UIBehaviour
    {
        [SerializeField]
        private ColorEvent _onValueColorUpdate = null;
        [SerializeField]
        private StringEvent _onValueUpdate = null;
        [SerializeField]
        private Color _decreasingColor = Color.red;
        [SerializeField]
        private Color _increasingColor = Color.green;

        public void UpdateValue(int value)
        {
            // A value of zero deactivates the object, but both events below still fire with "0".
            gameObject.SetActive(value != 0);

            _onValueUpdate.Invoke(value.ToString());
            // Zero and negative values both take the decreasing colour.
            _onValueColorUpdate.Invoke(value > 0 ? _increasingColor : _decreasingColor);
        }
    }
}

namespace UnityEvent
{
    [System.Serializable]
    public class ColorEvent : UnityEngine.Events.UnityEvent<Color> { }
}
