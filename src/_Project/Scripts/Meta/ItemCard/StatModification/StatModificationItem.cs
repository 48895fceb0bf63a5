using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard.StatModification
{
    // This is a lightweight class to handle the display and complex object management in the case of stat modifications.
    public class StatModificationItem : UIBehaviour
    {
        #region FIELDS AND PROPERTIES

        [SerializeField]
        private TextMeshProUGUI _statTextItem;

        [SerializeField]
        private Color _negativeValueColor = Color.red;

        [SerializeField]
        private Color _positiveValueColor = Color.black;

        #endregion

        #region METHODS

        public void UpdateStat(int value)
        {
            gameObject.SetActive(value != default(int));
            _statTextItem.color = value < 0 ? _negativeValueColor : _positiveValueColor;
            // Gotta make sure that we have the right negative sign!
            _statTextItem.text = string.Format("{0}{1}", value < 0 ? "-" : string.Empty, Math.Abs(value));
        }

        #endregion
    }
}
