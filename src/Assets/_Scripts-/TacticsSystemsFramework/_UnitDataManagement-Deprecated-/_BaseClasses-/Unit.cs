/*
 * Abstract base that holds the attributes every unit exposes through IUnit. Armor, maximum health
 * and movement come from the _unitStats object a subclass assigns, so those getters throw until it
 * is set. Health is stored as accumulated damage rather than as a current value. The equipment
 * slots return null, and the armor class is fixed at Light.
 */
using UnityEngine;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.ItemSystems.Equipment;
using SolroRel.Units;

namespace SolroRel.UnitDataManagement
{
    /// <summary>
    /// This class represents the basic attributes that every unit must have defined.
    /// </summary>
    [System.Serializable]
    public abstract class Unit : IUnit
    {
        protected IAbility _attackSpecial;
        protected AttackType _attackType;
        protected IAbility _defenseSpecial;
        protected string _name;
        protected UnitRank _rank;
        protected IAbility _standardAttack;

        /// <summary>
        /// Stores the damage taken rather than the current health, so CurrentHealth follows any
        /// change to MaxHealth.
        /// </summary>
        protected int _totalDamage;
        protected IUnitStats _unitStats;

        protected Unit()
        {
        }

        public int Armor
        {
            get { return _unitStats.Armor; }
        }

        public ArmorClass ArmorClass
        {
            get { return ArmorClass.Light; }
        }

        public IAbility AttackSpecial
        {
            get { return _attackSpecial; }
        }

        public AttackType AttackType
        {
            get { return _attackType; }
        }

        public int CurrentHealth
        {
            // With MaxHealth 10, setting 7 stores damage 3. If MaxHealth later becomes 12, the
            // getter returns 9. Nothing is clamped, so setting a value above MaxHealth stores
            // negative damage.
            get { return _unitStats.MaxHealth - _totalDamage; }
            set { _totalDamage = _unitStats.MaxHealth - value; }
        }

        public IAbility DefenseSpecial
        {
            get { return _defenseSpecial; }
        }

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
            get { return _rank; }
        }

        public Equipment SpecialEquipment
        {
            get { return null; }
        }

        public IAbility StandardAttack
        {
            get { return _standardAttack; }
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
