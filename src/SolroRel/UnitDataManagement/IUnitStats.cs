/*
 * Minimal stat view: maximum health, movement and armor, all read-only integers.
 */
using SolroRel.Abilities;
using SolroRel.Combat;
using SolroRel.ItemSystems;
using SolroRel.ItemSystems.Equipment;

namespace SolroRel.UnitDataManagement
{
    public interface IUnitStats
    {
        int MaxHealth { get; }
        int Movement { get; }
        int Armor { get; }
    }
}
