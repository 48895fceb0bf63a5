namespace Loot
{
    /// <summary>
    /// How rare a loot item is, from the least to the most rare. Unknown stands for any rarity.
    /// </summary>
    public enum LootRarity
    {
        Unknown,
        Common,
        Rare,
        Mystic
    }
}
