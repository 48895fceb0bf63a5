/*
 * Pairs a loot rarity with a drop-rate factor. Difficulty keeps a list of these, and its
 * RarityMultiplier scales a drop value by the factor of the matching entry. The constructor's
 * default of 1 leaves a drop value unchanged.
 */
namespace DifficultySetting
{
    using Loot;
    using System;
    using UnityEngine;

    [Serializable]
    public class DifficultyDropRateMultiplier 
    {
        [SerializeField] float _multiplier;
        [SerializeField] LootRarity _rarity;

        public DifficultyDropRateMultiplier(LootRarity rarity, float multiplier = 1)
        {
            _rarity = rarity;
            _multiplier = multiplier;
        }

        public float Multiplier
        {
            get { return _multiplier; }
            set { _multiplier = value; }
        }

        public LootRarity Rarity
        {
            get { return _rarity; }
            set { _rarity = value; }
        }
    }
}
