/*
 * Accepts consumable inventory items dropped onto this UI element and adds them to the quest
 * selection. It returns early when the dragged object has no drag handler, holds an item that is
 * not a consumable, holds a disabled item, has no backpack equipped, or does not fit according to
 * the quest selection. It adds the item's whole inventory count at once.
 */
using GuildHall.Inventory;
using GuildHall.QuestSelectionData;
using Loot;
using Loot.Consumables;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ConsumableItems
{
    public class ConsumableitemDropHandler : UIBehaviour, IDropHandler
    {
        public void OnDrop(PointerEventData eventData)
        {
            InventoryItemDragHandler dragHandler = eventData.pointerDrag.GetComponent<InventoryItemDragHandler>();
            if (dragHandler == null)
            {
                return;
            }

            if (dragHandler.InventoryItem.LootItem.Type != ItemType.Consumable)
            {
                return;
            }

            if (!dragHandler.InventoryItem.ItemEnabled)
            {
                return;
            }

            // Items need an equipped backpack, since the backpack supplies the slots.
            if (QuestSelectionInformation.Instance.EquippedBackpack == null)
            {
                return;
            }

            // The capacity check runs first with the same item and full count that the add below
            // uses.
            if (!QuestSelectionInformation.Instance.CanAddItem((ConsumableItemData)dragHandler.InventoryItem.LootItem, dragHandler.InventoryItem.Count))
            {
                return;
            }

            QuestSelectionInformation.Instance.AddConsumableItem((ConsumableItemData)dragHandler.InventoryItem.LootItem, dragHandler.InventoryItem.Count);
        }
    }
}
