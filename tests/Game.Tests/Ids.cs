/*
 * Holds the string identifiers that the tests pass to the level, loot and item pack registries.
 * Each one must match an asset those registries load, or the lookups in the tests find nothing to
 * start or compare.
 */
namespace Game.Tests
{
    /// <summary>The identifiers of the data assets in src/Resources that the tests name.</summary>
    static class Ids
    {
        public const string OldMill = "3e0f6a52-1b7c-4d2a-9c11-5a0d2f6b8e01";
        public const string SunkenCrypt = "9c4d7e21-6a3b-4f8e-8d52-3b1e0a7c9d02";
        public const string IronSword = "7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a01";
        public const string LeatherJerkin = "7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a02";
        public const string EmberCrystal = "7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a03";
        /// <summary>
        /// The tests cast this item to a backpack, so it must name a backpack asset.
        /// </summary>
        public const string SmallPack = "7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a05";
        public const string HealingDraught = "7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a06";
        public const string ShortBow = "7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a07";
        public const string ChainHauberk = "7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a08";
        public const string HuntingKnife = "7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a12";
        /// <summary>
        /// An item pack identifier, passed to LootAccess.GetRandomItem as the pack to draw from
        /// rather than looked up as a loot item.
        /// </summary>
        public const string OldMillPack = "7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a13";
    }
}
