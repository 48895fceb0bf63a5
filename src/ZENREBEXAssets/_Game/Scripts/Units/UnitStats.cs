/*
 * Read-only bundle of max health, movement and base armor. The only constructor overwrites all
 * three field defaults.
 */
using SolroRel.UnitDataManagement;

namespace SolroRel.Units
{
    public class UnitStats : IUnitStats
    {
        protected int armorBase = 0;

        protected int healthTotal = 4;

        protected int movementAmount = 4;

        public UnitStats(int health, int movement, int armor)
        {
            healthTotal = health;
            movementAmount = movement;
            armorBase = armor;
        }

        public int MaxHealth => healthTotal;

        public int Movement => movementAmount;

        public int Armor => armorBase;

        /// <summary>
        /// Builds a new instance on every access, so callers never share one object.
        /// </summary>
        public static UnitStats Default => new UnitStats(4, 4, 0); //已定义 常规4血 4移 0护甲
    }
}
