/*
 * Loot contracts: an item's display data, level, type and identifier, with a nullable rarity, so
 * an item can have none. A second contract holds abilities attached to loot. A drop source picks
 * an item from an item pack, a difficulty and an enemy rank, and a registry entry has a settable
 * unique identifier.
 */
using System.Collections.ObjectModel;
using UnityEngine;

using ItemPack;
using SolroRel.Units;
using DifficultySetting;

namespace Loot
{
    public interface ILoot
    {
        string Description { get; }
        Sprite Image { get; }
        int Level { get; }
        string Name { get; }
        LootRarity? Rarity { get; }
        ItemType Type { get; }
        string UniqueIdentifier { get; }
    }

    public interface ILootAbilities
    {
        ReadOnlyCollection<CharacterData.Ability.IAbilityData> Abilities { get; }
    }

    public interface ILootDrop
    {
        ILoot GetLootItem(ItemPack.ItemPack itemPack, Difficulty difficultySetting, UnitRank enemyRank);
    }

    public interface ILootRegistryItem
    {
        string UniqueIdentifier { get; set; }
    }
}
