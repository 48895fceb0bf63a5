/*
 * Finds game loot by loading seven item registry assets from Unity Resources and turning their
 * entries into loaded LootItemData assets. The registries are loaded once in the constructor.
 * Every query then flattens all of them and filters entries by item type or rarity, so an entry's
 * own Type decides its category, not the registry it sits in. Each selected entry goes through
 * BuildItemResourcesPath to get a folder-and-name path, which Resources.Load then reads. Two of
 * the three random pickers also read PlayerInventory.Instance to skip items the player already
 * holds, so that singleton must exist before they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DataStorage.Inventory;
using Loot.Armor;
using ReusableScripts.Generic;
using UnityEngine;

namespace Loot
{
    public class LootAccess : Singleton<LootAccess>
    {
        /// <summary>
        /// Holds the seven loaded registries in a fixed order; the queries read this list but
        /// nothing here changes it after construction.
        /// </summary>
        private List<ItemRegistry> _itemRegistries;

        public LootAccess()
        {
            // Resources.Load returns null for a path with no asset, and every query below reads
            // RegistryItems from each element, so all seven assets must be present under a
            // Resources folder.
            _itemRegistries = new List<ItemRegistry>
            {
                Resources.Load<ItemRegistry>("Item Registries/Armor Registry"),
                Resources.Load<ItemRegistry>("Item Registries/Backpack Registry"),
                Resources.Load<ItemRegistry>("Item Registries/Consumable Registry"),
                Resources.Load<ItemRegistry>("Item Registries/Crystal Registry"),
                Resources.Load<ItemRegistry>("Item Registries/Item Pack Registry"),
                Resources.Load<ItemRegistry>("Item Registries/Trinket Registry"),
                Resources.Load<ItemRegistry>("Item Registries/Weapon Registry")
            };
        }

        /// <summary>
        /// Recomputed on each enumeration rather than cached, so the filter runs across all
        /// registries every time a getter walks it; an entry that appears in two registries is
        /// yielded twice.
        /// </summary>
        private IEnumerable<RegistryItem> _armorItems =>
            _itemRegistries.SelectMany(x => x.RegistryItems.Where(y => y.Type == ItemType.Armor));

        private IEnumerable<RegistryItem> _backpackItems =>
            _itemRegistries.SelectMany(x => x.RegistryItems.Where(y => y.Type == ItemType.Backpack));

        private IEnumerable<RegistryItem> _commonItems =>
            _itemRegistries.SelectMany(x => x.RegistryItems.Where(y => y.Rarity == LootRarity.Common));

        private IEnumerable<RegistryItem> _consumableItems =>
            _itemRegistries.SelectMany(x => x.RegistryItems.Where(y => y.Type == ItemType.Consumable));

        private IEnumerable<RegistryItem> _crystalItems =>
            _itemRegistries.SelectMany(x => x.RegistryItems.Where(y => y.Type == ItemType.Crystal));

        private IEnumerable<RegistryItem> _itemPacks =>
            _itemRegistries.SelectMany(x => x.RegistryItems.Where(y => y.Type == ItemType.ItemPack));

        private IEnumerable<RegistryItem> _mysticItems =>
            _itemRegistries.SelectMany(x => x.RegistryItems.Where(y => y.Rarity == LootRarity.Mystic));

        private IEnumerable<RegistryItem> _rareItems =>
            _itemRegistries.SelectMany(x => x.RegistryItems.Where(y => y.Rarity == LootRarity.Rare));

        private IEnumerable<RegistryItem> _trinketItems =>
            _itemRegistries.SelectMany(x => x.RegistryItems.Where(y => y.Type == ItemType.Trinket));

        private IEnumerable<RegistryItem> _weaponItems =>
            _itemRegistries.SelectMany(x => x.RegistryItems.Where(y => y.Type == ItemType.Weapon));

        /// <summary>
        /// Returns all loot stored in the armor registries.
        /// </summary>
        public IEnumerable<LootItemData> GetAllArmorLoot()
        {
            var allArmorLoot = new List<LootItemData>();

            // One load per registry entry; a path with no asset adds a null element instead of
            // being skipped, so the list count equals the number of armor entries.
            foreach (var armor in _armorItems)
            {
                var resourcesPath = BuildItemResourcesPath(armor.Type, armor.Name, armor.Identifier);

                allArmorLoot.Add(Resources.Load<LootItemData>(resourcesPath));
            }

            return allArmorLoot;
        }

        /// <summary>
        /// Returns all loot stored in the backpack registries.
        /// </summary>
        public IEnumerable<LootItemData> GetAllBackpackLoot()
        {
            var allBackpackLoot = new List<LootItemData>();

            foreach (var backpack in _backpackItems)
            {
                var resourcesPath = BuildItemResourcesPath(backpack.Type, backpack.Name, backpack.Identifier);

                allBackpackLoot.Add(Resources.Load<LootItemData>(resourcesPath));
            }

            return allBackpackLoot;
        }

        /// <summary>
        /// Returns all loot stored in the crystal registries.
        /// </summary>
        public IEnumerable<LootItemData> GetAllCrystalLoot()
        {
            var allCrystalLoot = new List<LootItemData>();

            foreach (var crystal in _crystalItems)
            {
                var resourcesPath = BuildItemResourcesPath(crystal.Type, crystal.Name, crystal.Identifier);

                allCrystalLoot.Add(Resources.Load<LootItemData>(resourcesPath));
            }

            return allCrystalLoot;
        }

        /// <summary>
        /// Returns all loot stored in the equipment registries.
        /// </summary>
        public IEnumerable<LootItemData> GetAllEquippableLoot()
        {
            var allEquippableLoot = new List<LootItemData>();

            // The result holds armor, backpack, crystal, weapon, then trinket loot in that order;
            // consumables and item packs are left out.
            allEquippableLoot.AddRange(GetAllArmorLoot());
            allEquippableLoot.AddRange(GetAllBackpackLoot());
            allEquippableLoot.AddRange(GetAllCrystalLoot());
            allEquippableLoot.AddRange(GetAllWeaponLoot());
            allEquippableLoot.AddRange(GetAllTrinketLoot());

            return allEquippableLoot;
        }

        /// <summary>
        /// Returns all loot stored in the all item registries.
        /// </summary>
        public IEnumerable<LootItemData> GetAllLoot()
        {
            var allLoot = new List<LootItemData>();

            allLoot.AddRange(GetAllEquippableLoot());

            // Consumables are appended after the equippable block, and item pack entries are not
            // included.
            foreach (var loot in _consumableItems)
            {
                var resourcesPath = BuildItemResourcesPath(loot.Type, loot.Name, loot.Identifier);

                allLoot.Add(Resources.Load<LootItemData>(resourcesPath));
            }

            return allLoot;
        }

        /// <summary>
        /// Returns all loot stored in the trinket registries.
        /// </summary>
        public IEnumerable<LootItemData> GetAllTrinketLoot()
        {
            var allTrinketLoot = new List<LootItemData>();

            foreach (var trinket in _trinketItems)
            {
                var resourcesPath = BuildItemResourcesPath(trinket.Type, trinket.Name, trinket.Identifier);

                allTrinketLoot.Add(Resources.Load<LootItemData>(resourcesPath));
            }

            return allTrinketLoot;
        }

        /// <summary>
        /// Returns all loot stored in the weapon registries.
        /// </summary>
        public IEnumerable<LootItemData> GetAllWeaponLoot()
        {
            var allWeaponLoot = new List<LootItemData>();

            foreach (var weapon in _weaponItems)
            {
                var resourcesPath = BuildItemResourcesPath(weapon.Type, weapon.Name, weapon.Identifier);

                allWeaponLoot.Add(Resources.Load<LootItemData>(resourcesPath));
            }

            return allWeaponLoot;
        }

        public LootItemData GetLootItemFromIdentifier(string identifier)
        {
            // Takes the first match in registry order using string equality, so a duplicate
            // identifier in a later registry is never reached.
            var item = _itemRegistries.SelectMany(x => x.RegistryItems).FirstOrDefault(x => x.Identifier == identifier);

            // A missing match is detected through a null Name on the value FirstOrDefault returns,
            // so an entry whose Name is null is also reported as not found.
            if (item.Name == null)
            {
                Debug.LogWarning("There was no item found with the identifier given.");

                return null;
            }

            var resourcesPath = BuildItemResourcesPath(item.Type, item.Name, item.Identifier);

            return Resources.Load<LootItemData>(resourcesPath);
        }

        public LootItemData GetRandomItem(LootRarity rarity = LootRarity.Unknown)
        {
            // Unknown acts as a wildcard for rarity. An entry is dropped when its identifier
            // matches the ItemIdentifier of any inventory item, consumables included, and entries
            // of every type, item packs too, stay in the pool.
            var restrictedItems = _itemRegistries.SelectMany(x => x.RegistryItems
                    .Where(y => rarity == LootRarity.Unknown || y.Rarity == rarity)).Where(x => PlayerInventory.Instance
                                    .InventoryItems.All(y => y.ItemIdentifier != x.Identifier)).ToList();

            // Null means every entry of the requested rarity is already owned, or none has that
            // rarity.
            if (restrictedItems.Count == 0)
            {
                return null;
            }

            // Random.Range with int arguments excludes the upper bound, so with 3 candidates the
            // index is 0, 1 or 2.
            var randomIndex = UnityEngine.Random.Range(0, restrictedItems.Count);

            var resourcesPath = BuildItemResourcesPath(restrictedItems[randomIndex].Type, restrictedItems[randomIndex].Name, restrictedItems[randomIndex].Identifier);

            return Resources.Load<LootItemData>(resourcesPath);
        }

        /// <summary>
        /// First throws InvalidOperationException when no item pack entry has this identifier.
        /// Unlike the other pickers, this one does not check the player's inventory.
        /// </summary>
        public LootItemData GetRandomItem(string itemPackIdentifier, LootRarity rarity = LootRarity.Unknown, params ItemType[] itemTypes)
        {
            // Gather the item pack from the resources.
            var itemPackData = _itemPacks.First(x => x.Identifier == itemPackIdentifier);

            var resourcesPath = BuildItemResourcesPath(ItemType.ItemPack, itemPackData.Name, itemPackData.Identifier);

            var itemPack = Resources.Load<ItemPack.ItemPack>(resourcesPath);

            // Candidates from all five tiers go into one flat list, so the pick is uniform per
            // entry rather than weighted by tier, and an item listed in two tiers gets two
            // chances.
            var lootChoices = new List<LootItemData>();

            // Add any common loot.
            lootChoices.AddRange(itemPack.CommonLoot.Where(x => (rarity == LootRarity.Unknown || x.Rarity == rarity) && x.Rarity.HasValue && itemTypes.Any(y => x.ItemType == y)));

            // Add any uncommon loot.
            lootChoices.AddRange(itemPack.UncommonLoot.Where(x => (rarity == LootRarity.Unknown || x.Rarity == rarity) && x.Rarity.HasValue && itemTypes.Any(y => y == x.ItemType)));

            // Add any rare loot.
            lootChoices.AddRange(itemPack.RareLoot.Where(x => (rarity == LootRarity.Unknown || x.Rarity == rarity) && x.Rarity.HasValue && itemTypes.Any(y => y == x.ItemType)));

            // Add any ultra rare loot.
            lootChoices.AddRange(itemPack.UltraRareLoot.Where(x => (rarity == LootRarity.Unknown || x.Rarity == rarity) && x.Rarity.HasValue && itemTypes.Any(y => y == x.ItemType)));

            // Add any mystic loot.
            lootChoices.AddRange(itemPack.MysticLoot.Where(x => (rarity == LootRarity.Unknown || x.Rarity == rarity) && x.Rarity.HasValue && itemTypes.Any(y => y == x.ItemType)));

            // If itemTypes is left empty, Any never matches, so every candidate is rejected and
            // this branch returns null.
            if (lootChoices.Count == 0)
            {
                return null;
            }

            // Return a random item.
            return lootChoices[UnityEngine.Random.Range(0, lootChoices.Count)];
        }

        /// <summary>
        /// Unlike the overload above, rarity is matched exactly, so passing Unknown only selects
        /// entries whose Rarity is Unknown, and there is no item type filter.
        /// </summary>
        public LootItemData GetRandomItem(string itemPackIdentifier, LootRarity rarity, IEnumerable<ILoot> restrictiveItems)
        {
            // Gather the item pack from the resources.
            var itemPackData = _itemPacks.First(x => x.Identifier == itemPackIdentifier);

            var resourcesPath = BuildItemResourcesPath(ItemType.ItemPack, itemPackData.Name, itemPackData.Identifier);

            var itemPack = Resources.Load<ItemPack.ItemPack>(resourcesPath);

            // Each candidate must also pass ItemPack.ContainsItem and be absent from
            // restrictiveItems, which Contains checks with default equality and enumerates once
            // per candidate.
            var lootChoices = new List<LootItemData>();

            // Add any common loot.
            lootChoices.AddRange(itemPack.CommonLoot.Where(x => x.Rarity == rarity && x.Rarity.HasValue && itemPack.ContainsItem(x) && !restrictiveItems.Contains(x)));

            // Add any uncommon loot.
            lootChoices.AddRange(itemPack.UncommonLoot.Where(x => x.Rarity == rarity && x.Rarity.HasValue && itemPack.ContainsItem(x) && !restrictiveItems.Contains(x)));

            // Add any rare loot.
            lootChoices.AddRange(itemPack.RareLoot.Where(x => x.Rarity == rarity && x.Rarity.HasValue && itemPack.ContainsItem(x) && !restrictiveItems.Contains(x)));

            // Add any ultra rare loot.
            lootChoices.AddRange(itemPack.UltraRareLoot.Where(x => x.Rarity == rarity && x.Rarity.HasValue && itemPack.ContainsItem(x) && !restrictiveItems.Contains(x)));

            // Add any mystic loot.
            lootChoices.AddRange(itemPack.MysticLoot.Where(x => x.Rarity == rarity && x.Rarity.HasValue && itemPack.ContainsItem(x) && !restrictiveItems.Contains(x)));

            // Owned items are removed by matching their UniqueIdentifier against inventory
            // ItemIdentifier values, but consumables stay eligible even when already held. For
            // example, an owned weapon is dropped while an owned consumable can still be rolled.
            lootChoices.RemoveAll(x => PlayerInventory.Instance.InventoryItems.Any(y => y.ItemIdentifier == x.UniqueIdentifier) && x.ItemType != ItemType.Consumable);

            if (lootChoices.Count == 0)
            {
                return null;
            }

            // Return a random item.
            return lootChoices[UnityEngine.Random.Range(0, lootChoices.Count)];
        }

        /// <summary>
        /// Builds a path relative to a Resources folder: a type folder, then a slash, then the name
        /// with the identifier in parentheses. For Weapon, name Sword and identifier W1, the result
        /// is Weapon Items/Sword (W1).
        /// </summary>
        private string BuildItemResourcesPath(ItemType type, string name, string identifier)
        {
            var resourcesPathBuilder = new StringBuilder();

            switch (type)
            {
                case ItemType.ItemPack:
                    resourcesPathBuilder.Append("Item Packs");
                    break;
                case ItemType.Consumable:
                    resourcesPathBuilder.Append("Consumable Items");
                    break;
                case ItemType.Weapon:
                    resourcesPathBuilder.Append("Weapon Items");
                    break;
                case ItemType.Backpack:
                    resourcesPathBuilder.Append("Backpack Items");
                    break;
                case ItemType.Armor:
                    resourcesPathBuilder.Append("Armor Items");
                    break;
                case ItemType.Crystal:
                    resourcesPathBuilder.Append("Crystal Items");
                    break;
                case ItemType.Trinket:
                    resourcesPathBuilder.Append("Trinket Items");
                    break;
                default:
                    // Any other ItemType value throws ArgumentOutOfRangeException, which passes up
                    // through whichever getter reached that entry.
                    throw new ArgumentOutOfRangeException();
            }

            resourcesPathBuilder.Append($"/{name} ({identifier})");

            return resourcesPathBuilder.ToString();
        }
    }
}
