/*
 * Handles a drop on this UI element and, when the dragged object carries an inventory item of type
 * Backpack, makes that item the equipped backpack of the shared quest selection, which runs that
 * setter's trimming and events.
 */
using GuildHall.Inventory;
using GuildHall.QuestSelectionData;
using Loot.Backpack;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using UnityEngine.EventSystems;

namespace GuildHall.ConsumableItems 
{
    public class BackpackDropHandler : UIBehaviour, IDropHandler
    {
        public void OnDrop(PointerEventData eventData)
        {
            InventoryItemDragHandler dragHandler = eventData.pointerDrag.GetComponent<InventoryItemDragHandler>();
            if (dragHandler == null) return;
            if (dragHandler.InventoryItem.LootItem.Type != Loot.ItemType.Backpack) return;

            SingletonMonoBehaviour<QuestSelectionInformation>.Instance.EquippedBackpack = (BackpackItemData) dragHandler.InventoryItem.LootItem;
        }
    }
}
