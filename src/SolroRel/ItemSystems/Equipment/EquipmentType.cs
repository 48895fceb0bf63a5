/*
 * Sorts equipment into weapon, gear and trinket slots, and names weapons by ID and by type.
 */
using System;
using SolroRel.Abilities;

namespace SolroRel.ItemSystems.Equipment
{
    public enum EquipmentType : int
    {
        None = 0,

        Weapon = 1,
        Gear = 2,
        Trinket = 3
    }

    public enum WeaponID : int
    {
        RustyShiv = 0,
        SteelDagger = 1,
    }

    /// <summary>
    /// Each WeaponType is its own bit, so types combine: Dagger | Sword is 9.
    /// </summary>
    [Flags]
    public enum WeaponType : int
    {
        None = 0,
        Dagger = 1,
        Axe = 2,
        Hammer = 4,
        Sword = 8,
        Lance = 16,
        Greatsword = 32,
        Crossbow = 64,
        Bow = 128,
        Gun = 256,
        Staff = 512
    }
}
