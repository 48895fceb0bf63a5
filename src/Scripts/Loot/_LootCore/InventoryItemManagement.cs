/*
 * Keeps a grid of InventoryItem display objects in step with the player's stored loot and with
 * what is equipped. UpdateInventoryItems builds the grid from MetaInformation's available loot,
 * grouping consumables into stacks capped by their StackLimit and creating one slot per other
 * item, then orders the grid by type and rarity. ItemWasEquipped and ItemWasUnequipped route by
 * item type: hero gear and backpacks only toggle ItemEnabled on their slot, while consumables are
 * taken out of or put back into stacks and then re-sorted. Every path shares the _inventoryItems
 * list of slot objects instantiated under _gridParentObject.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DataStorage.Inventory;
using GuildHall.MetaStateData;
using GuildHall.QuestSelectionData;
using Loot;
using Loot.Consumables;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.Inventory
{
    public class InventoryItemManagement : UIBehaviour
    {
        /// <summary>
        /// Container the slot objects are parented under; SortItems rearranges their sibling order
        /// here.
        /// </summary>
        [SerializeField]
        private Transform _gridParentObject;
        /// <summary>
        /// Prefab instantiated for each new slot; it must carry an InventoryItem component, since
        /// CreateDisplaySlot reads it with GetComponent.
        /// </summary>
        [SerializeField]
        private GameObject _inventoryItemPrefab;

        /// <summary>
        /// Every slot created by CreateDisplaySlot is added here, and the consumable paths remove
        /// entries when they destroy a slot.
        /// </summary>
        private List<InventoryItem> _inventoryItems = new List<InventoryItem>();
        public ReadOnlyCollection<InventoryItem> InventoryItems
        {
            get
            {
                // Unity's overloaded equality treats destroyed objects as null, so this drops
                // slots whose GameObjects were destroyed before the list is handed out.
                this._inventoryItems.RemoveAll((InventoryItem x) => x == null);
                // The wrapper is read-only but views the live list, so later changes show through
                // it.
                return this._inventoryItems.AsReadOnly();
            }
        }

        protected override void Start()
        {
            base.Start();
            this.UpdateInventoryItems();
            // Assigning the selected hero to itself runs the property's setter again with the same
            // value, after the grid has been built.
            Singleton<MetaInformation>.Instance.CurrentlySelectedHero = Singleton<MetaInformation>.Instance.CurrentlySelectedHero;
        }

        public void ItemWasEquipped(LootItemData lootItem)
        {
            // Passing the amount explicitly routes to the two-argument overload with one unit.
            this.ItemWasEquipped(lootItem, 1);
        }

        public void ItemWasEquipped(LootItemData lootItem, int amount = 1)
        {
            if (lootItem == null) { return; }

            // Hero gear and backpacks only toggle their slot's enabled state, while consumables
            // change stack contents; any other item type throws.
            switch (lootItem.Type)
            {
                case ItemType.Consumable:
                    this.ConsumableEquipped(lootItem, amount);
                    break;
                case ItemType.Weapon:
                case ItemType.Armor:
                case ItemType.Crystal:
                case ItemType.Trinket:
                    this.HeroItemEquipped(lootItem);
                    break;
                case ItemType.Backpack:
                    this.BackpackEquipped(lootItem);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        public void ItemWasUnequipped(LootItemData lootItem)
        {
            this.ItemWasUnequipped(lootItem, 1);
        }

        public void ItemWasUnequipped(LootItemData lootItem, int amount = 1)
        {
            if (lootItem == null) { return; }

            // The unequip handlers mirror the equip path: they re-enable slots or, for
            // consumables, put units back into stacks.
            switch (lootItem.Type)
            {
                case ItemType.Consumable:
                    this.ConsumableUnequipped(lootItem, amount);
                    break;
                case ItemType.Weapon:
                case ItemType.Armor:
                case ItemType.Crystal:
                case ItemType.Trinket:
                    this.HeroItemUnequipped(lootItem);
                    break;
                case ItemType.Backpack:
                    this.BackpackUnequipped(lootItem);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        public void UpdateInventoryItems()
        {
            // If the list has been set to null, it is rebuilt with a capacity sized to the stored
            // loot.
            if (this._inventoryItems == null)
            {
                this._inventoryItems = new List<InventoryItem>(Singleton<MetaInformation>.Instance.AvailableLootItems.Count);
            }

            foreach (DataStorage.Inventory.InventoryItem inventoryItem in Singleton<MetaInformation>.Instance.AvailableLootItems)
            {
                // Consumable entries carry a Count that is expanded into stack units; other
                // entries yield one slot each and pass whether the player has seen them.
                if (inventoryItem.ItemType == ItemType.Consumable)
                {
                    LootItemData lootItem = Singleton<LootAccess>.Instance.GetLootItemFromIdentifier(inventoryItem.ItemIdentifier);
                    this.PopulateConsumable(lootItem, inventoryItem.Count);
                }
                else
                {
                    this.PopulateNonConsumable(Singleton<LootAccess>.Instance.GetLootItemFromIdentifier(inventoryItem.ItemIdentifier), inventoryItem.BeenSeenByPlayer);
                }
            }

            // Sorting runs once after all slots exist, so the grid shows items grouped by type and
            // then by rarity.
            this.SortItems();
        }

        private void BackpackEquipped(LootItemData lootItem)
        {
            // First throws if no slot has this identifier, so a backpack must already be displayed
            // before it is equipped.
            this._inventoryItems.First(x => x.LootItem.UniqueIdentifier == lootItem.UniqueIdentifier).ItemEnabled = false;
        }

        private void BackpackUnequipped(LootItemData lootItem)
        {
            this._inventoryItems.First(x => x.LootItem.UniqueIdentifier == lootItem.UniqueIdentifier).ItemEnabled = true;
        }

        private void ConsumableEquipped(LootItemData lootItem, int amount)
        {
            // Only enabled stacks qualify; if there are none, nothing changes.
            InventoryItem[] maximumSlotFilledItems = this._inventoryItems.Where(x => x.LootItem.UniqueIdentifier == lootItem.UniqueIdentifier && x.ItemEnabled).ToArray();
            if (maximumSlotFilledItems.Length <= 0) { return; }
            // Aggregate keeps the larger count, with ties going to the later stack; with stacks of
            // 3 and 5, the 5-stack is the one removed.
            InventoryItem itemToRemove = maximumSlotFilledItems.Aggregate((x, curMax) => x.Count > curMax.Count ? x : curMax);
            this._inventoryItems.Remove(itemToRemove);
            Object.Destroy(itemToRemove.gameObject);
            // Also destroys whatever object the drag handler is currently dragging.
            Object.Destroy(InventoryItemDragHandler.DraggingItem);

            // Turn off all items with the same identifier, because only one stack can be equipped at a time.
            InventoryItem[] itemsToAdjust = this._inventoryItems.Where(x => x.LootItem.UniqueIdentifier == lootItem.UniqueIdentifier && x.ItemEnabled).ToArray();
            foreach (var adjustmentItem in itemsToAdjust)
            {
                adjustmentItem.ItemEnabled = false;
            }

            // Needs an ItemSorter on this same GameObject to re-sort the consumable slots.
            this.gameObject.GetComponent<ItemSorter>().SortItems(ItemType.Consumable);
        }

        private void ConsumableUnequipped(LootItemData lootItem, int amount)
        {
            // Puts amount units back, filling existing stacks that are below StackLimit before
            // creating new slots.
            this.PopulateConsumable(lootItem, amount);

            // Unlike the equip path, every stack with this identifier is re-enabled, not only the
            // enabled ones.
            InventoryItem[] itemsToAdjust = this._inventoryItems.Where(x => x.LootItem.UniqueIdentifier == lootItem.UniqueIdentifier).ToArray();
            foreach (var adjustmentItem in itemsToAdjust)
            {
                adjustmentItem.ItemEnabled = true;
            }

            this.gameObject.GetComponent<ItemSorter>().SortItems(ItemType.Consumable);
            this.gameObject.GetComponent<ItemFilter>().UpdateFilter();
        }

        private void CreateDisplaySlot(LootItemData lootItem, bool beenSeenByPlayer)
        {
            // A consumable first tries to join a stack with the same identifier that is below its
            // StackLimit; a new slot is made only when no such stack exists.
            if (lootItem.Type == ItemType.Consumable)
            {
                InventoryItem existingConsumableItem = this._inventoryItems.Where(x => x.LootItem.UniqueIdentifier == lootItem.UniqueIdentifier)
                    .FirstOrDefault(x => x.Count < ((ConsumableItemData)x.LootItem).StackLimit);

                if (existingConsumableItem)
                {
                    existingConsumableItem.Count++;
                    return;
                }
            }

            InventoryItem inventoryItem = Instantiate(this._inventoryItemPrefab).GetComponent<InventoryItem>();
            // Passing false makes the slot keep the prefab's local layout values instead of
            // preserving its world position when parented to the grid.
            inventoryItem.transform.SetParent(this._gridParentObject, false);
            inventoryItem.LootItem = lootItem;
            inventoryItem.ItemEnabled = true;
            this._inventoryItems.Add(inventoryItem);

            // Trinkets already worn by any available hero start disabled; this match compares
            // references, not identifiers.
            if (lootItem.Type == ItemType.Trinket && Singleton<MetaInformation>.Instance.AvailableHeroes.Any(x => x.EquippedTrinketItem != null && x.EquippedTrinketItem == lootItem))
            {
                inventoryItem.ItemEnabled = false;
            }

            // Only hero gear gets the new-item marker here; backpacks and consumables never set
            // it.
            if (lootItem.Type != ItemType.Backpack && lootItem.Type != ItemType.Consumable)
            {
                inventoryItem.NewItem = !beenSeenByPlayer;
            }
        }

        private int CurrentNumberOfItemsDisplayed(string itemIdentifier)
        {
            // Sums the unit counts of all stacks with this identifier, so stacks of 5 and 2 report
            // 7.
            return this._inventoryItems.Where(x => x.LootItem.UniqueIdentifier == itemIdentifier).Sum(x => x.Count);
        }

        private int GetItemDisplayNumber(LootItemData lootItem)
        {
            // Expected visible units are the stored loot entries with this identifier minus the
            // units currently equipped as consumables; 4 entries with 1 equipped unit give 3.
            return Singleton<MetaInformation>.Instance.AvailableLootItems.Count(x => x.ItemIdentifier == lootItem.UniqueIdentifier) -
                   SingletonMonoBehaviour<QuestSelectionInformation>.Instance.EquippedConsumables.Where(x => x.Key.UniqueIdentifier == lootItem.UniqueIdentifier).Sum(x => x.Value);
        }

        private void HeroItemEquipped(LootItemData lootItem)
        {
            // Like backpacks, hero gear toggles the first slot with the identifier, which relies
            // on each non-consumable having only one slot.
            this._inventoryItems.First(x => x.LootItem.UniqueIdentifier == lootItem.UniqueIdentifier).ItemEnabled = false;
        }

        private void HeroItemUnequipped(LootItemData lootItem)
        {
            this._inventoryItems.First(x => x.LootItem.UniqueIdentifier == lootItem.UniqueIdentifier).ItemEnabled = true;
        }

        private void PopulateConsumable(LootItemData lootItem)
        {
            if (lootItem == null)
            {
                Debug.LogWarning("Trying to populate a null consumable item.");
                return;
            }

            int itemsBeingDisplayedCount = this.CurrentNumberOfItemsDisplayed(lootItem.UniqueIdentifier);
            int itemDisplayNumber = this.GetItemDisplayNumber(lootItem);
            // Compares the units on screen with the expected number: too few adds one unit through
            // CreateDisplaySlot, and too many removes the excess.
            if (itemsBeingDisplayedCount < itemDisplayNumber)
            {
                this.CreateDisplaySlot(lootItem, false);
            }
            else if (itemsBeingDisplayedCount > itemDisplayNumber)
            {
                this.RemoveConsumableDisplayItems(lootItem, itemsBeingDisplayedCount - itemDisplayNumber);
            }
            else
            {
                this._inventoryItems.Aggregate((x, curMin) => x.Count < curMin.Count ? x : curMin).Count++;
            }
        }

        private void PopulateConsumable(LootItemData lootItem, int count)
        {
            if (lootItem == null)
            {
                Debug.LogWarning("Trying to populate a null consumable item.");
                return;
            }

            // Each iteration places one unit, so a count of 3 can top up existing stacks or create
            // new slots.
            for (int index = 0; index < count; index++)
            {
                // When any stack of this identifier is below StackLimit, the smallest stack gets
                // the unit, and that stack is below the limit too; with a limit of 5 and stacks of
                // 5 and 2, three units bring the 2-stack up to 5, and the next unit makes a new
                // slot.
                if (this._inventoryItems.Count > 0 &&
                    this._inventoryItems.Where(x => x.LootItem.UniqueIdentifier == lootItem.UniqueIdentifier)
                        .Any(x => x.Count < ((ConsumableItemData)lootItem).StackLimit))
                {
                    this._inventoryItems.Where(x => x.LootItem.UniqueIdentifier == lootItem.UniqueIdentifier)
                        .Aggregate((x, curMin) => x.Count < curMin.Count ? x : curMin).Count++;
                }
                else
                {
                    // No stack has room, so CreateDisplaySlot's own stack check also finds none
                    // and makes a new slot.
                    this.CreateDisplaySlot(lootItem, false);
                }
            }
        }

        private void PopulateNonConsumable(LootItemData lootItem, bool beenSeenByPlayer)
        {
            if (lootItem == null) { return; }
            // This code only works if we can assume that there will only be one of each non-consumable item.
            if (this._inventoryItems.All(x => x.LootItem.UniqueIdentifier != lootItem.UniqueIdentifier))
            {
                this.CreateDisplaySlot(lootItem, beenSeenByPlayer);
            }
        }

        private void RemoveConsumableDisplayItems(LootItemData lootItem, int numberToRemove)
        {
            // Nothing to remove if the displayed count already matches the expected count.
            if (this.CurrentNumberOfItemsDisplayed(lootItem.UniqueIdentifier) == this.GetItemDisplayNumber(lootItem)) { return; }

            // Picks the stack with the smallest count for this identifier; Aggregate throws if
            // there is none.
            InventoryItem lowestAmountItem = this._inventoryItems
                                                 .Where(x => x.LootItem.UniqueIdentifier == lootItem.UniqueIdentifier)
                                                 .Aggregate((curMin, x) => curMin == null || x.Count < curMin.Count ? x : curMin);

            // A stack larger than the excess is only reduced; otherwise it is destroyed, and
            // recursion takes the leftover from the next smallest stack.
            if (lowestAmountItem.Count > numberToRemove)
            {
                lowestAmountItem.Count -= numberToRemove;
            }
            else
            {
                // With stacks of 3 and 1 and two units to remove, the 1-stack is destroyed, and
                // the remainder of 1 brings the 3-stack down to 2.
                int remainder = numberToRemove - lowestAmountItem.Count;
                this._inventoryItems.Remove(lowestAmountItem);
                Object.Destroy(lowestAmountItem.gameObject);

                if (remainder > 0)
                {
                    this.RemoveConsumableDisplayItems(lootItem, remainder);
                }
            }
        }

        private void SortItems()
        {
            foreach (var inventoryItem in this._inventoryItems.OrderBy(x => x.LootItem.Type).ThenBy(x => x.LootItem.Rarity))
            {
                // Moving each slot to the end in sorted order leaves the grid's children ordered
                // by Type, then Rarity; OrderBy is stable, so equal items keep their list order.
                inventoryItem.transform.SetAsLastSibling();
            }
        }
    }
}
