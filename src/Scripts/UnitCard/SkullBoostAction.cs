/*
 * Formats a skull boost value as text and hands it to a string event; for example, 3 becomes "Gain
 * 3 Energy".
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnitCard.Display.SpawnerActions
{
    public class SkullBoostAction : UIBehaviour
    {
        [SerializeField]
        private UnityEvent.StringEvent _onSkullBostChange;

        public void UpdateSkullBoostValue(Int32 skullBoost)
        {
            _onSkullBostChange.Invoke(String.Format("Gain {0} Energy", skullBoost));
        }
    }
}
