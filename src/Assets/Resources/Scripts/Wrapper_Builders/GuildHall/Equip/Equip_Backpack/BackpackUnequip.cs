/*
 * Unequips the backpack by clearing the quest selection and then announcing the removal through
 * the communication hub.
 */
using UnityEngine;
using GuildHall.QuestSelectionData;
using GuildHall.Communications;
using UnityEngine.EventSystems;

namespace GuildHall.ConsumableItems
{
    public class BackpackUnequip : UIBehaviour
    {
        [SerializeField]
        private BackpackManager _backpackManager = null;

        public void UnequipBackpack()
        {
            QuestSelectionInformation.Instance.EquippedBackpack = null;
            // The event gets the backpack still held by the manager, because this method does not
            // clear the manager itself.
            CommunicationHub.Instance.OnBackpackUnequipped.Invoke(_backpackManager.CurrentlyEquippedBackpack);
        }
    }
}
