/*
 * Reorders inventory item objects under one content parent so the grid shows them grouped by item
 * type and sorted within each group. Each per-type sort collects the InventoryItem components on
 * the parent and its descendants, keeps one type, orders them with LINQ, then moves each to the
 * end of its parent's child list in that order. Because every moved item goes last, a group sorted
 * later lands after one sorted earlier, and unsorted types stay in front. Toggling the
 * GridLayoutGroup afterwards makes it lay the children out again in their new order.
 */
using Extensions;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace GuildHall.Inventory
{
    public class ItemSorter : UIBehaviour
    {
        /// <summary>
        /// Must carry a GridLayoutGroup, since both public sorts fetch it with GetComponent and set
        /// enabled on the result with no null check.
        /// </summary>
        [SerializeField] private Transform _contentParent;

        /// <summary>
        /// Runs the six sorts in a fixed order, so the final sequence is weapons, armor, crystals,
        /// trinkets, consumables, then backpacks.
        /// </summary>
        public void SortAllItems()
        {
            SortWeaponItems();
            SortArmorItems();
            SortCrystalItems();
            SortTrinketItems();
            SortConsumableItems();
            SortBackpackItems();

            GridLayoutGroup gridLayoutGroup = _contentParent.GetComponent<GridLayoutGroup>();
            gridLayoutGroup.enabled = false;
            gridLayoutGroup.enabled = true;
        }

        /// <summary>
        /// Sorts only one group, which therefore moves behind all other items. A type with no
        /// matching case moves nothing, but the grid is still refreshed.
        /// </summary>
        public void SortItems(Loot.ItemType itemType)
        {
            switch (itemType)
            {
                case Loot.ItemType.Weapon:
                    SortWeaponItems();
                    break;
                case Loot.ItemType.Armor:
                    SortArmorItems();
                    break;
                case Loot.ItemType.Crystal:
                    SortCrystalItems();
                    break;
                case Loot.ItemType.Trinket:
                    SortTrinketItems();
                    break;
                case Loot.ItemType.Consumable:
                    SortConsumableItems();
                    break;
                case Loot.ItemType.Backpack:
                    SortBackpackItems();
                    break;
            }

            GridLayoutGroup gridLayoutGroup = _contentParent.GetComponent<GridLayoutGroup>();
            gridLayoutGroup.enabled = false;
            gridLayoutGroup.enabled = true;
        }

        /// <summary>
        /// Every Armor item is cast to ArmorItemData, so an Armor item whose data is another type
        /// throws InvalidCastException.
        /// </summary>
        private void SortArmorItems()
        {
            InventoryItem[] ARmorItems = _contentParent.GetComponentsInChildren<InventoryItem>().Where(x => x.LootItem.Type == Loot.ItemType.Armor).ToArray();
            if (Singleton<MetaInformation>.Instance.CurrentlySelectedHero != null)
            {
                // A descending sort on a bool puts true first, so armor matching the selected
                // hero's class leads. Example: hero class A with an A item at level 5 and a B item
                // at level 1 gives the A item first. Ties are broken by class, then level
                // ascending, rarity descending and name.
                ARmorItems = ARmorItems.OrderByDescending(x => Singleton<MetaInformation>.Instance.CurrentlySelectedHero.HeroUnit.ArmorClass == ((Loot.Armor.ArmorItemData)x.LootItem).Class).
                                        ThenBy(x => ((Loot.Armor.ArmorItemData)x.LootItem).Class).
                                        ThenBy(x => x.LootItem.Level).
                                        ThenByDescending(x => x.LootItem.Rarity).
                                        ThenBy(x => x.LootItem.Name).ToArray();
            }
            else
            {
                // With no selected hero, class is sorted descending instead of matching first,
                // followed by the same tie-breakers.
                ARmorItems = ARmorItems.OrderByDescending(x => ((Loot.Armor.ArmorItemData)x.LootItem).Class).
                        ThenBy(x => x.LootItem.Level).
                        ThenByDescending(x => x.LootItem.Rarity).
                        ThenBy(x => x.LootItem.Name).ToArray();
            }

            foreach (InventoryItem item in ARmorItems)
            {
                item.transform.SetAsLastSibling();
            }

        }

        private void SortBackpackItems()
        {
            InventoryItem[] BackpackItems = _contentParent.GetComponentsInChildren<InventoryItem>().Where(x => x.LootItem.Type == Loot.ItemType.Backpack).ToArray();

            // Backpacks are ordered by name only.
            BackpackItems = BackpackItems.OrderBy(x => x.LootItem.Name).ToArray();

            foreach (InventoryItem item in BackpackItems)
            {
                item.transform.SetAsLastSibling();
            }

        }

        private void SortConsumableItems()
        {
            InventoryItem[] consumableItems = _contentParent.GetComponentsInChildren<InventoryItem>().Where(x => x.LootItem.Type == Loot.ItemType.Consumable).ToArray();

            // Stacks with the same name show the larger count first, so two potion stacks of 5 and
            // 2 appear as 5 then 2.
            consumableItems = consumableItems.OrderBy(x => x.LootItem.Name).ThenByDescending(x => x.Count).ToArray();

            foreach (InventoryItem item in consumableItems)
            {
                item.transform.SetAsLastSibling();
            }
        }

        private void SortCrystalItems()
        {
            InventoryItem[] crystalItems = _contentParent.GetComponentsInChildren<InventoryItem>().Where(x => x.LootItem.Type == Loot.ItemType.Crystal).ToArray();
            if(Singleton<MetaInformation>.Instance.CurrentlySelectedHero != null)
            {
                // Crystals whose color the selected hero's usable colors report as Has come first,
                // then color, level ascending, rarity descending and name.
                crystalItems = crystalItems.OrderByDescending(x => Singleton<MetaInformation>.Instance.CurrentlySelectedHero.HeroUnit.UsableCrystalColors.Has(((Loot.Crystal.CrystalItemData)x.LootItem).Color)).
                        ThenBy(x => ((Loot.Crystal.CrystalItemData)x.LootItem).Color).
                        ThenBy(x => x.LootItem.Level).
                        ThenByDescending(x => x.LootItem.Rarity).
                        ThenBy(x => x.LootItem.Name).ToArray();
            }
            else
            {
                // With no hero selected, crystals are grouped by color in descending order.
                crystalItems = crystalItems.
                        OrderByDescending(x => ((Loot.Crystal.CrystalItemData)x.LootItem).Color).
                        ThenBy(x => x.LootItem.Level).
                        ThenByDescending(x => x.LootItem.Rarity).
                        ThenBy(x => x.LootItem.Name).ToArray();
            }

            foreach (InventoryItem item in crystalItems)
            {
                item.transform.SetAsLastSibling();
            }
        }

        private void SortTrinketItems()
        {
            InventoryItem[] TrinketItems = _contentParent.GetComponentsInChildren<InventoryItem>().Where(x => x.LootItem.Type == Loot.ItemType.Trinket).ToArray();

            // Unlike the other groups, trinkets put the highest level first. Within a level,
            // higher rarity comes first, then name.
            TrinketItems = TrinketItems.OrderByDescending(x => x.LootItem.Level).ThenByDescending(x => x.LootItem.Rarity).
                                                ThenBy(x => x.LootItem.Name).ToArray();

            foreach (InventoryItem item in TrinketItems)
            {
                item.transform.SetAsLastSibling();
            }

        }

        private void SortWeaponItems()
        {
            InventoryItem[] WeaponItems = _contentParent.GetComponentsInChildren<InventoryItem>().Where(x => x.LootItem.Type == Loot.ItemType.Weapon).ToArray();
            if (Singleton<MetaInformation>.Instance.CurrentlySelectedHero != null)
            {
                // Weapons whose type the hero's WeaponType reports as Has come first, then weapon
                // type, level ascending, rarity descending and name.
                WeaponItems = WeaponItems.OrderByDescending(x => Singleton<MetaInformation>.Instance.CurrentlySelectedHero.HeroUnit.WeaponType.Has(((Loot.Weapon.WeaponItemData)x.LootItem).Type)).
                                        ThenBy(x => ((Loot.Weapon.WeaponItemData)x.LootItem).Type).
                                        ThenBy(x => x.LootItem.Level).
                                        ThenByDescending(x => x.LootItem.Rarity).
                                        ThenBy(x => x.LootItem.Name).ToArray();
            }
            else
            {
                WeaponItems = WeaponItems.OrderByDescending(x => ((Loot.Weapon.WeaponItemData)x.LootItem).Type).
                        ThenBy(x => x.LootItem.Level).
                        ThenByDescending(x => x.LootItem.Rarity).
                        ThenBy(x => x.LootItem.Name).ToArray();
            }

            // Moving items to the end one at a time in sorted order leaves them contiguous and in
            // that order after all earlier-sorted groups.
            foreach (InventoryItem item in WeaponItems)
            {
                item.transform.SetAsLastSibling();
            }

        }
    }
}
