/*
 * Tracks the consumables picked for a quest as an ordered list of item and quantity pairs, from
 * which the number of equip slots used is derived using each item's stack limit. Adding always
 * appends a new pair, while removal finds the first pair whose identifier matches. Stack-based
 * removal turns stacks into a unit count and hands off to quantity removal. Null items,
 * non-positive amounts and items not present are logged as warnings and ignored.
 */
using Loot;
using UnityEngine;
using Loot.Consumables;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace GuildHall.QuestSelectionData
{
    public class EquippedConsumables
    {
        /// <summary>
        /// Pairs are not merged by item, so the same consumable can appear in several entries.
        /// </summary>
        private List<KeyValuePair<ConsumableItemData, int>> _equippedConsumableItems = new List<KeyValuePair<ConsumableItemData, int>>();

        public ReadOnlyCollection<KeyValuePair<ConsumableItemData, int>> EquippedConsumableItems
        {
            get
            {
                // The read-only wrapper views the live list, so callers see later changes but
                // cannot edit it.
                return _equippedConsumableItems.AsReadOnly();
            }
        }

        public int NumberOfEquipSlots
        {
            get
            {
                // Each pair costs its quantity divided by StackLimit, rounded up, with a minimum
                // of one. The float cast avoids integer truncation: 7 units with StackLimit 5
                // gives 1.4, which rounds up to 2 slots.
                return _equippedConsumableItems.Sum(x => Mathf.Max(1, Mathf.CeilToInt((float)x.Value / x.Key.StackLimit)));
            }
        }

        /// <summary>
        /// Add a quantity of a given consumable item to the list of equipped consumables.
        /// </summary>
        public void AddConsumableItems(ConsumableItemData consumableItem, int count = 1)
        {
            if (consumableItem == null)
            {
                Debug.LogWarning("Can not equip a null consumable item.");
                return;
            }

            if (count <= 0)
            {
                Debug.LogWarning("道具添加不可少于1。");
                return;
            }

            // Equipping 3 and then 2 of one item yields two pairs that are charged slots
            // separately.
            _equippedConsumableItems.Add(new KeyValuePair<ConsumableItemData, int>(consumableItem, count));
        }

        /// <summary>
        /// Remove all items from the list of equipped consumables.
        /// </summary>
        public void ClearConsumableItems()
        {
            _equippedConsumableItems.Clear();
        }

        /// <summary>
        /// Remove a quantity of a given consumable item from the list of equipped consumables.
        /// </summary>
        public void RemoveConsumableItems(ConsumableItemData consumableItem, int count = 1)
        {
            if (consumableItem == null)
            {
                Debug.LogWarning("Can not remove a null item.");
                return;
            }

            if (count <= 0)
            {
                Debug.LogWarning("道具移除不可少于1。");
                return;
            }

            // This check ensures FindIndex below never returns -1.
            if (_equippedConsumableItems.All(x => x.Key.UniqueIdentifier != consumableItem.UniqueIdentifier))
            {
                Debug.LogWarningFormat("已装备消耗品中未发现{0}。无法移除不存在物品。", consumableItem.Name);
                return;
            }

            int indexToRemove = _equippedConsumableItems.FindIndex(x => x.Key.UniqueIdentifier == consumableItem.UniqueIdentifier);
            KeyValuePair<ConsumableItemData, int> itemToRemove = _equippedConsumableItems[indexToRemove];
            // Only the first matching pair changes. With pairs of 3 and 2, removing 4 drops the
            // first pair and leaves the second at 2.
            if (itemToRemove.Value > count)
                _equippedConsumableItems[indexToRemove] = new KeyValuePair<ConsumableItemData, int>(itemToRemove.Key, itemToRemove.Value - count);
            else
                _equippedConsumableItems.RemoveAt(indexToRemove);
        }

        public void RemoveItemByStacks(ConsumableItemData consumableItem, int stacks = 1)
        {
            if (consumableItem == null)
            {
                Debug.LogWarning("Can not remove a null item.");
                return;
            }

            if (stacks <= 0)
            {
                Debug.LogWarning("道具移除不可少于1。");
                return;
            }

            if (_equippedConsumableItems.All(x => x.Key.UniqueIdentifier != consumableItem.UniqueIdentifier))
            {
                Debug.LogWarningFormat("已装备消耗品中未发现{0}。无法移除不存在物品。", consumableItem.Name);
                return;
            }

            // Two stacks with StackLimit 5 removes 10 units.
            RemoveConsumableItems(consumableItem, consumableItem.StackLimit * stacks);
        }
    }
}
