/*
 * Removes the consumables in one linked item slot from the quest selection.
 */
using UnityEngine;
using GuildHall.QuestSelectionData;
using Loot.Consumables;
using ReusableScripts.MonoBehaviours;
using UnityEngine.EventSystems;

namespace GuildHall.ConsumableItems
{
    public class UnequipItem : UIBehaviour
    {
        [SerializeField]
        private ItemSlot _itemSlot = null;

        public void UnequipConsumableItem()
        {
            if (_itemSlot.RepresentingItem == null)
            {
                return;
            }

            // Only this slot's amount is removed, so a stack split over several slots loses just
            // this share.
            QuestSelectionInformation.Instance.RemoveConsumableItem((ConsumableItemData)_itemSlot.RepresentingItem, _itemSlot.Amount);
        }
    }
}
