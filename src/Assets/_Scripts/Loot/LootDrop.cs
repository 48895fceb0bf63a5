/*
 * Picks one loot item for a defeated enemy. First it decides a rarity by weighted random choice,
 * then it draws from the item pack's list for that rarity. Each weight starts from a fixed base
 * (common 8, rare 3, mystic 1), is scaled by the difficulty setting and then by a per-rank
 * multiplier table. If no item is left to drop at the chosen rarity, the choice falls back from
 * mystic to rare to common. Non-consumable items that the player already owns, or that have
 * already dropped in the current adventure, are left out so they cannot drop twice.
 */
using System.Collections.Generic;
using System.Linq;
using ReusableScripts.MonoBehaviours;

using UnityEngine;
using SolroRel.Adventures;
using SolroRel.Units;
using DataStorage.Inventory;

namespace Loot
{
    public class LootDrop : ILootDrop
    {
        private const float _commonItemBaseDropValue = 8f;
        private const float _rareItemBaseDropValue   = 3f;
        private const float _mysticItemBaseDropValue = 1f;

        /// <summary>
        /// Multiplies each rarity's weight by enemy rank. A 0 removes that rarity for the rank, so
        /// minions never roll mystic and bosses never roll common. A rank missing from this table
        /// keeps its weights unchanged.
        /// </summary>
        private Dictionary<UnitRank, Dictionary<LootRarity, float>> _rankItemDropMultipliers = new Dictionary<UnitRank, Dictionary<LootRarity, float>>
        {
            {
                UnitRank.Minion, new Dictionary<LootRarity, float>
                {
                    {LootRarity.Common, 1},
                    {LootRarity.Rare,   1},
                    {LootRarity.Mystic, 0}
                }
            },
            {
                UnitRank.Elite, new Dictionary<LootRarity, float>
                {
                    {LootRarity.Common, 0.5f},
                    {LootRarity.Rare,   1.25f},
                    {LootRarity.Mystic, 1}
                }
            },
            {
                UnitRank.Miniboss, new Dictionary<LootRarity, float>
                {
                    {LootRarity.Common, 0.2f},
                    {LootRarity.Rare,   1.25f},
                    {LootRarity.Mystic, 2}
                }
            },
            {
                UnitRank.Boss, new Dictionary<LootRarity, float>
                {
                    {LootRarity.Common, 0},
                    {LootRarity.Rare,   0.67f},
                    {LootRarity.Mystic, 8}
                }
            },
            {
                UnitRank.Spawner, new Dictionary<LootRarity, float>
                {
                    {LootRarity.Common, 1},
                    {LootRarity.Rare,   2},
                    {LootRarity.Mystic, 2}
                }
            }
        };

        /// <summary>
        /// Makes a weighted roll over the three adjusted weights. Ignoring difficulty, a Minion
        /// gives 8, 3 and 0, for a total of 11. A roll of 5.2 is below 8 and gives Common, while
        /// 9.5 is below 11 and gives Rare. A Boss gives 0, 2.01 and 8, so a roll below 2.01 gives
        /// Rare and anything higher gives Mystic.
        /// </summary>
        LootRarity DecideRarity(DifficultySetting.Difficulty difficultySetting, UnitRank enemyRank)
        {
            float commonCount   = _commonItemBaseDropValue;
            float rareCount     = _rareItemBaseDropValue;
            float mysticCount   = _mysticItemBaseDropValue;
            
            // Modify by Difficulty
            difficultySetting.RarityMultiplier(ref commonCount,  LootRarity.Common);
            // The difficulty setting changes each weight in place through ref, before the rank
            // multipliers are applied.
            difficultySetting.RarityMultiplier(ref rareCount,    LootRarity.Rare);
            difficultySetting.RarityMultiplier(ref mysticCount,  LootRarity.Mystic);

            // Modify by Enemy Rank
            if (_rankItemDropMultipliers.ContainsKey(enemyRank) && _rankItemDropMultipliers[enemyRank].ContainsKey(LootRarity.Common)) {
                commonCount *= _rankItemDropMultipliers[enemyRank][LootRarity.Common];
            }
            if (_rankItemDropMultipliers.ContainsKey(enemyRank) && _rankItemDropMultipliers[enemyRank].ContainsKey(LootRarity.Rare)) {
                rareCount *= _rankItemDropMultipliers[enemyRank][LootRarity.Rare];
            }
            if (_rankItemDropMultipliers.ContainsKey(enemyRank) && _rankItemDropMultipliers[enemyRank].ContainsKey(LootRarity.Mystic)) {
                mysticCount *= _rankItemDropMultipliers[enemyRank][LootRarity.Mystic];
            }

            // Adjust Rates
            float totalRarityRate = commonCount + rareCount + mysticCount;

            // The ranges are laid end to end: [0, common) is Common, then [common, common+rare) is
            // Rare, and whatever is left is Mystic.
            float randomNumber = Random.Range(0f, totalRarityRate);
            if (randomNumber < commonCount)
            {
                return LootRarity.Common;
            }
            else if (randomNumber < commonCount + rareCount)
            {
                return LootRarity.Rare;
            }
            else
            {
                return LootRarity.Mystic;
            }
        }

        public ILoot GetLootItem(ItemPack.ItemPack itemPack, DifficultySetting.Difficulty difficultySetting, UnitRank enemyRank)
        {
            // Insignificant enemies never drop anything. Minions first have a 50% chance of
            // dropping nothing, and only then roll for rarity.
            if(enemyRank == UnitRank.Insignificant) {return null;}
            if(enemyRank == UnitRank.Minion && Random.Range(0f, 1f) < 0.5f) {return null;}

            LootRarity firstTryRarity = DecideRarity(difficultySetting, enemyRank);
            LootRarity currentTryRarity = firstTryRarity;

            // Each pass tries one rarity and then steps down a level. The loop always ends: it
            // returns an item, or it returns null once the Common list is empty too.
            while (true)
            {
                List<LootItemData> itemList = new List<LootItemData>();
                
                switch (currentTryRarity)
                {
                    case LootRarity.Common:
                        itemList = itemPack.CommonLoot;
                    break;

                    case LootRarity.Rare:
                        itemList = itemPack.RareLoot;
                    break;

                    case LootRarity.Mystic:
                        itemList = itemPack.MysticLoot;
                    break;

                    // A rarity value not listed above is treated as Common.
                    default:
                        itemList = itemPack.CommonLoot;
                    break;
                }

                // Only Consumables can drop more than once.
                itemList = new List<LootItemData>(itemList);
                // Works on a copy so the item pack's own lists are not changed. Null entries are
                // removed. Non-consumables are removed when an inventory item or an item already
                // dropped this adventure shares their unique identifier. Consumables stay in the
                // list however often they have dropped.
                itemList.RemoveAll(x => x == null || (x.Type != ItemType.Consumable && 
                    (
                        PlayerInventory.Instance.InventoryItems.Any(y => y.ItemIdentifier == x.UniqueIdentifier) ||
                        AdventureManager.Instance.GetDroppedLoot().Any(z => z.UniqueIdentifier == x.UniqueIdentifier)
                    )));

                if (itemList != null && itemList.Count > 0)
                {
                    // Uses the int overload of Random.Range, whose upper bound is excluded, so the
                    // index falls between 0 and Count - 1.
                    return itemList[Mathf.FloorToInt(Random.Range(0, itemList.Count))];
                }
                else if (currentTryRarity == LootRarity.Mystic)
                {
                    currentTryRarity = LootRarity.Rare;
                }
                else if (currentTryRarity == LootRarity.Rare)
                {
                    currentTryRarity = LootRarity.Common;
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
