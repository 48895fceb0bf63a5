/*
 * Read-only unit stats value. The constructor defaults give 1 health, 0 armor and 4 movement, but
 * default(MockUnitStats) gives all zeros.
 */
using UnityEngine;

namespace SolroRel.UnitDataManagement
{
    public struct MockUnitStats : IUnitStats
    {
        private int _maxHealth, _armor, _movement;

        public MockUnitStats(int maxHealth = 1, int armor = 0, int movement = 4)
        {
            _maxHealth = maxHealth;
            _armor = armor;
            _movement = movement;
        }

        public int Armor
        {
            get { return _armor; }
        }

        public int MaxHealth
        {
            get { return _maxHealth; }
        }

        public int Movement
        {
            get { return _movement; }
        }
    }
}
