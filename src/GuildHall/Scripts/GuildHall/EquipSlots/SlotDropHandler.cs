using System;
using GuildHall.Communications;
using GuildHall.Inventory;
using Meta.MetaInformation;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.EquipSlots
{
  [RequireComponent(typeof(SlotManager))]
  public class SlotDropHandler : UIBehaviour, IDropHandler
  {
    private SlotManager _slotManager;

    protected override void Awake()
    {
      base.Awake();
      _slotManager = GetComponent<SlotManager>();
    }

    /*
     * IDropHandler
     */
    public void OnDrop(PointerEventData eventData)
    {
      // Make sure the object contains the InventoryItemDragHandler script.
      var itemDragHandler = eventData.pointerDrag.GetComponent<InventoryItemDragHandler>();
      if (itemDragHandler == null) {
        return;
      }

      // Check if we're allowed to assign this item to here.
      if (itemDragHandler.InventoryItem.LootItem.Type != _slotManager.ItemTypeAllowed) {
        return;
      }

      if (!itemDragHandler.InventoryItem.ItemEnabled &&
          itemDragHandler.InventoryItem.LootItem.Type != global::Loot.ItemType.Consumable) {
        return;
      }

      // Assign the item being held on the mouse to this.
      //  This will fire the SlotManager's event that will update the graphics.
      MetaInformation.Instance.CurrentlySelectedHero.EquipItem((global::Loot.LootItemData)itemDragHandler.InventoryItem.LootItem);
      CommunicationHub.Instance.OnHeroItemEquipped.Invoke((global::Loot.LootItemData)itemDragHandler.InventoryItem.LootItem);
    }
  }
}
