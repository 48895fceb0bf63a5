/*
 * Routes a loot item to one of four slot managers chosen by its item type, assigning it on equip
 * and clearing that slot on unequip. Each change goes through the SlotManager.LootItem setter,
 * which raises that slot's assigned event so its visuals refresh. Backpack items are accepted and
 * ignored, and any other unlisted type throws.
 */
using System;
using Loot;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.EquipSlots
{
  public class EquipSlotsManager : UIBehaviour
  {
    [SerializeField]
    private SlotManager _armorSlotManager;
    [SerializeField]
    private SlotManager _crystalSlotManager;
    [SerializeField]
    private SlotManager _trinketSlotManager;
    [SerializeField]
    private SlotManager _weaponSlotManager;

    public SlotManager ArmorSlotManager {
      get { return _armorSlotManager; }
    }

    public SlotManager CrystalSlotManager {
      get { return _crystalSlotManager; }
    }

    public SlotManager TrinketSlotManager {
      get { return _trinketSlotManager; }
    }

    public SlotManager WeaponSlotManager {
      get { return _weaponSlotManager; }
    }

    /// <summary>
    /// A null item is ignored rather than clearing a slot; clearing goes through UnequipItem
    /// instead.
    /// </summary>
    public void EquipItem(LootItemData lootItem)
    {
      if (lootItem == null) {
        return;
      }

      switch (lootItem.Type) {
        case ItemType.Weapon:
          _weaponSlotManager.LootItem = lootItem;
          break;
        case ItemType.Armor:
          _armorSlotManager.LootItem = lootItem;
          break;
        case ItemType.Crystal:
          _crystalSlotManager.LootItem = lootItem;
          break;
        case ItemType.Trinket:
          _trinketSlotManager.LootItem = lootItem;
          break;
        // Backpack has no slot here, so it is a silent no-op instead of an error.
        case ItemType.Backpack:
          break;
        default:
          throw new ArgumentOutOfRangeException("lootItem", "Unexpected type passed in.");
      }
    }

    /// <summary>
    /// Clears the slot for the item's type without comparing against what the slot holds, so any
    /// item of that type empties it.
    /// </summary>
    public void UnequipItem(LootItemData lootItem)
    {
      if (lootItem == null)
      {
        return;
      }

      switch (lootItem.Type) {
        case ItemType.Weapon:
          _weaponSlotManager.LootItem = null;
          break;
        case ItemType.Armor:
          _armorSlotManager.LootItem = null;
          break;
        case ItemType.Crystal:
          _crystalSlotManager.LootItem = null;
          break;
        case ItemType.Trinket:
          _trinketSlotManager.LootItem = null;
          break;
        case ItemType.Backpack:
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }
}
