/*
 * Describes one crystal level of a hero: its crystal colour and level, base stats, base action
 * dice faces and base abilities. These are supplied through one of three constructors and read
 * back through read-only properties.
 */
using SolroRel.Abilities;
using SolroRel.UnitDataManagement;

namespace SolroRel.Units.Heroes
{
    public class HeroLevel : IHeroLevel
    {
        protected CrystalColor crystalColor;

        protected int crystalLevel;

        protected ISpecialQuality specialQuality;

        /// <summary>
        /// Defaults keep the two-argument constructor usable. Stats fall back to 4 health, 4
        /// movement and 0 armor, and dice faces and abilities start as empty arrays rather than
        /// null.
        /// </summary>
        protected IUnitStats unitStats = UnitStats.Default;

        protected ActionDiceFace[] baseDiceFaces = new ActionDiceFace[0];

        protected IAbility[] baseAbilities = new IAbility[0];

        public HeroLevel(CrystalColor crystalColor, int crystalLevel)
        {
            this.crystalColor = crystalColor;
            this.crystalLevel = crystalLevel;
        }

        /// <summary>
        /// This constructor leaves baseAbilities as the empty default array.
        /// </summary>
        public HeroLevel(CrystalColor crystalColor, int crystalLevel, int health, int movement, int armor, ActionDiceFace[] baseDiceFaces)
        {
            this.crystalColor = crystalColor;
            this.crystalLevel = crystalLevel;
            this.unitStats = new UnitStats(health, movement, armor);
            // The array is stored as passed, not copied, so later edits by the caller show through
            // BaseDiceFaces.
            this.baseDiceFaces = baseDiceFaces;
        }

        public HeroLevel(CrystalColor crystalColor, int crystalLevel, int health, int movement, int armor, ActionDiceFace[] baseDiceFaces, IAbility[] baseAbilities)
        {
            this.crystalColor = crystalColor;
            this.crystalLevel = crystalLevel;
            this.unitStats = new UnitStats(health, movement, armor);
            this.baseDiceFaces = baseDiceFaces;
            this.baseAbilities = baseAbilities;
        }

        public CrystalColor CrystalColor => crystalColor;

        public int CrystalLevel => crystalLevel;

        public IUnitStats BaseStats => unitStats;

        public ActionDiceFace[] BaseDiceFaces => baseDiceFaces;

        public IAbility[] BaseAbilities => baseAbilities;

        public ISpecialQuality SpecialQuality => specialQuality;
    }
}
