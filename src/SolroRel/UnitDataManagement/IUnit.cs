/*
 * Read-only view of a unit's stats, abilities, and weapon, gear and trinket slots plus a special
 * one. CurrentHealth is the only settable member, so health is the one value changed through this
 * interface.
 */
using SolroRel.Abilities;
using SolroRel.Combat;
using SolroRel.ItemSystems.Equipment;
using SolroRel.Units;

namespace SolroRel.UnitDataManagement
{
    public interface IUnit
    {
        int Armor { get; }
        ArmorClass ArmorClass { get; }
        IAbility AttackSpecial { get; }
        AttackType AttackType { get; }
        int CurrentHealth { get; set; }
        IAbility DefenseSpecial { get; }
        Equipment Gear { get; }
        int HealthTotal { get; }
        int MovementAmount { get; }
        string Name { get; }
        UnitRank Rank { get; }
        Equipment SpecialEquipment { get; }
        IAbility StandardAttack { get; }
        Equipment Trinket { get; }
        Equipment Weapon { get; }
    }
}
