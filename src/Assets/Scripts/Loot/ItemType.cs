/*
 * Kinds of loot item, numbered 0 to 7 in declared order.
 */
namespace Loot
{
    public enum ItemType
    {
        Weapon,
        Armor,
        Crystal,
        Trinket,
        Backpack,
        Consumable,
        Potion,
        ItemPack
    }
}
