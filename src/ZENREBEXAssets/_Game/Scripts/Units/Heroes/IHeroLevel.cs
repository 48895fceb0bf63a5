using SolroRel.Abilities;
using SolroRel.UnitDataManagement;

namespace SolroRel.Units.Heroes
{
    /// <summary>
    /// One level of a hero on a crystal: its base stats, base dice faces, base abilities and special quality.
    /// </summary>
    public interface IHeroLevel
    {
        CrystalColor CrystalColor { get; }

        int CrystalLevel { get; }

        IUnitStats BaseStats { get; }

        ActionDiceFace[] BaseDiceFaces { get; }

        IAbility[] BaseAbilities { get; }

        ISpecialQuality SpecialQuality { get; }
    }
}
