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
            InventoryItemDragHandler idh = eventData.pointerDrag.GetComponent<InventoryItemDragHandler>();
            if (idh == null) return;
            if (idh.InventoryItem.LootItem.Type != Loot.ItemType.Backpack) return;

            SingletonMonoBehaviour<QuestSelectionInformation>.Instance.EquippedBackpack = (BackpackItemData) idh.InventoryItem.LootItem;
        }
    }
}
