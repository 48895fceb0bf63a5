/*
 * Keeps the player's inventory as a list of item entries. The list is filled lazily, and it is
 * saved and restored through the hooks this class overrides from LoadSaveItem. Reading
 * InventoryItems is what loads the list on first use: it writes an autosave when the active
 * profile has no save slots, then loads from the slot with the lowest identifier. Consumables
 * stack by raising an entry's Count, while non-consumables are limited to one entry per
 * identifier. Only the add paths raise CollectionModified; the reductions change the list without
 * raising it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Loot;
using ReusableScripts.Generic;
using UnityEngine;

namespace DataStorage.Inventory
{
    public class PlayerInventory : LoadSaveItem<PlayerInventoryData, PlayerInventory>
    {
        /// <summary>
        /// Raised after a successful add. ClearInformation drops every subscriber, so listeners
        /// must subscribe again after a clear.
        /// </summary>
        public event Action CollectionModified;

        private List<InventoryItem> _inventoryItems;
        public ReadOnlyCollection<InventoryItem> InventoryItems
        {
            get
            {
                if (_inventoryItems != null)
                {
                    return _inventoryItems.AsReadOnly();
                }

                if (Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveSlots == null ||
                    Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveSlots.Count <= 0)
                {
                    Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveAutoSave();
                }

                // The Aggregate keeps the accumulator only when its identifier is strictly
                // smaller, so on a tie the later slot wins. For slots with identifiers 3, 1 and 2:
                // 3 against 1 gives 1, then 1 against 2 keeps 1. Aggregate throws on an empty
                // sequence, which is why the autosave above is written first when no slots are
                // listed.
                Load(Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveSlots.Aggregate((x, curMin) => x.SaveSlotIdentifier < curMin.SaveSlotIdentifier ? x : curMin).SaveSlotFolderPath);

                // This relies on Load having set _inventoryItems through CreateDefaults or
                // OnObjectDeserialized.
                return _inventoryItems.AsReadOnly();
            }
        }

        protected override string _fileName
        {
            get { return "Inventory.dat"; }
        }

        protected override void ClearInformation()
        {
            CollectionModified = null;

            // Setting the list to null makes the next read of InventoryItems run a fresh Load.
            if (_inventoryItems != null)
            {
                _inventoryItems.Clear();
                _inventoryItems = null;
            }
        }

        protected override void CreateDefaults()
        {
            List<InventoryItem> startingInventory = new List<InventoryItem>();
            // Repeated identifiers in the starting inventory merge into one entry whose Count is
            // the number of repeats, whatever the item type. For example, A, B, A gives A with
            // Count 2 and B with Count 1, and the entry keeps the ItemType of the first
            // occurrence.
            foreach (Loot.LootItemData curLootItem in Singleton<StartingInventoryAccess>.Instance.StartingInventory.InventoryItems)
            {
                InventoryItem duplicateItem =
                    startingInventory.FirstOrDefault(x => x.ItemIdentifier == curLootItem.UniqueIdentifier);

                if (duplicateItem == null)
                {
                    startingInventory.Add(new InventoryItem(curLootItem.UniqueIdentifier, curLootItem.ItemType, 1));
                }
                else
                {
                    duplicateItem.Count++;
                }
            }

            _inventoryItems = startingInventory;
        }

        protected override PlayerInventoryData CreateSerializableObject()
        {
            // If nothing has been loaded, the list is replaced by an empty one, so a save at that
            // point writes an empty inventory.
            if (_inventoryItems == null)
            {
                _inventoryItems = new List<InventoryItem>();
            }
            
            return new PlayerInventoryData(_inventoryItems.ToArray());
        }

        protected override void OnObjectDeserialized(PlayerInventoryData deserializedObject)
        {
            // The deserialized array is copied into a new list so that later adds and removals can
            // resize it.
            _inventoryItems = new List<InventoryItem>(deserializedObject.InventoryItems);
        }

        /// <summary>
        /// The add, reduce and consume methods use _inventoryItems directly, so the list must
        /// already be loaded, for example by reading InventoryItems.
        /// </summary>
        public void AddItemToInventory(ILoot loot)
        {
            if (loot.Type != ItemType.Consumable)
            {
                AddNonConsumable(loot);
            }
            else
            {
                AddConsumable(loot);
            }
        }

        public void ReduceConsumableItem(ILoot loot)
        {
            // Only the first entry with a matching identifier is changed.
            InventoryItem item = _inventoryItems.FirstOrDefault(x => x.ItemIdentifier == loot.UniqueIdentifier);

            if (item == null)
            {
                Debug.LogErrorFormat("Can not remove consumable item ({0}), because there are none in the inventory.", loot.UniqueIdentifier);
                return;
            }

            item.Count--;

            // When the count reaches zero or below, the entry is removed entirely, so a later add
            // starts a new entry at Count 1.
            if (item.Count <= 0)
            {
                _inventoryItems.Remove(item);
            }
        }

        public void ReduceConsumableItem(ILoot loot, int amount)
        {
            // Each unit runs a full single reduction. With an amount of 3 on an entry at Count 2,
            // two passes remove the entry and the third logs the missing-item error. An amount of
            // zero or less does nothing.
            for (int itemReductionIndex = 0; itemReductionIndex < amount; itemReductionIndex++)
            {
                ReduceConsumableItem(loot);
            }
        }

        private void AddConsumable(ILoot loot, int amount = 1)
        {
            InventoryItem item = _inventoryItems.FirstOrDefault(x => x.ItemIdentifier == loot.UniqueIdentifier);
            
            // An existing stack grows by amount. Otherwise new entries are added, each with Count
            // 1; with the default amount of 1 that is one entry.
            if (item != null)
            {
                item.Count += amount;
            }
            else
            {
                for (int itemAddIndex = 1; itemAddIndex <= amount; itemAddIndex++)
                {
                    _inventoryItems.Add(new InventoryItem(loot.UniqueIdentifier, loot.Type, 1));
                }
            }

            if (CollectionModified != null)
            {
                CollectionModified();
            }
        }

        private void AddNonConsumable(ILoot loot)
        {
            // A second copy of a non-consumable is refused with a warning, and no event is raised.
            if (_inventoryItems.Any(x => x.ItemIdentifier == loot.UniqueIdentifier))
            {
                Debug.LogWarningFormat("Trying to add identifier that is already in the inventory. ({0} - {1})", loot.Name, loot.UniqueIdentifier);
                return;
            }

            _inventoryItems.Add(new InventoryItem(loot.UniqueIdentifier, loot.Type, 1));

            if (CollectionModified != null)
            {
                CollectionModified();
            }
        }
    }
}
