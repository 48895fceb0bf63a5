/*
 * IUnit implementation built from fixed values. Max health, armor and movement are read through a
 * MockUnitStats created in the constructor. Current health and the three abilities are separate
 * settable fields. Rank is always Hero, and every equipment slot returns null.
 */
using UnityEngine;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.Units;
using SolroRel.ItemSystems.Equipment;

namespace SolroRel.UnitDataManagement
{
    public class MockHeroUnit : IUnit
    {
        private IAbility _attackSpecial;
        private IAbility _defenseSpecial;
        private IAbility _standardAttack;

        private AttackType _attackType;
        /// <summary>
        /// Light unless a subclass changes it. Nothing here assigns it.
        /// </summary>
        protected ArmorClass _armorClass = ArmorClass.Light;

        private IUnitStats _unitStats;

        /// <summary>
        /// The constructor does not copy healthTotal here. new MockHeroUnit("A", 10, 4, 2, t)
        /// reports HealthTotal 10 but CurrentHealth 1 until it is set.
        /// </summary>
        private int _health = 1;
        private string _name = "Billy";

        public MockHeroUnit(string name, int healthTotal, int movement, int armorBase, AttackType attackType)
        {
            _name = name;
            _attackType = attackType;
            // The parameter order differs: this constructor takes health, movement, armor, while
            // MockUnitStats takes health, armor, movement. The values are reordered to match.
            _unitStats = new MockUnitStats(healthTotal, armorBase, movement);
        }

        public int Armor
        {
            get { return _unitStats.Armor; }
        }

        public ArmorClass ArmorClass
        {
            get { return _armorClass; }
        }

        /// <summary>
        /// The ability properties stay null until assigned.
        /// </summary>
        public IAbility AttackSpecial
        {
            get { return _attackSpecial; }
            set { _attackSpecial = value; }
        }

        public AttackType AttackType
        {
            get { return _attackType; }
        }

        public int CurrentHealth
        {
            get { return _health; }
            set { _health = value; }
        }

        public IAbility DefenseSpecial
        {
            get { return _defenseSpecial; }
            set { _defenseSpecial = value; }
        }

        /// <summary>
        /// Gear, SpecialEquipment, Trinket and Weapon all return null, so callers must handle a
        /// missing item.
        /// </summary>
        public Equipment Gear
        {
            get { return null; }
        }

        public int HealthTotal
        {
            get { return _unitStats.MaxHealth; }
        }

        public int MovementAmount
        {
            get { return _unitStats.Movement; }
        }

        public string Name
        {
            get { return _name; }
        }

        public UnitRank Rank
        {
            get { return UnitRank.Hero; }
        }

        public Equipment SpecialEquipment
        {
            get { return null; }
        }

        public IAbility StandardAttack
        {
            get { return _standardAttack; }
            set { _standardAttack = value; }
        }

        public Equipment Trinket
        {
            get { return null; }
        }

        public Equipment Weapon
        {
            get { return null; }
        }
    }
}
