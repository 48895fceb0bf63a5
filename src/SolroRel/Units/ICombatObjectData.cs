
/*
 * Base data for a combat object: name, health total, base armor, allegiance, rank and faction.
 */
namespace SolroRel.Units
{
    public interface ICombatObjectData
    {
        string Name { get; }

        int HealthTotal { get; }
        int ArmorBase { get; }

        Allegiance Allegiance { get; }
        UnitRank Rank { get; }

        Faction Faction { get; }
    }
}
