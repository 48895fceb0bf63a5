/*
 * Abstract base holding the shared data of a combat object. Subclasses set the protected fields
 * and supply HealthTotal and ArmorBase, while the other members are plain getters.
 */
using UnityEngine;

namespace SolroRel.Units
{
    public abstract class CombatObjectData : ICombatObjectData
    {
        /// <summary>
        /// Stays "Billy" unless a subclass assigns a name.
        /// </summary>
        protected string name = "Billy";
        protected Allegiance allegiance;
        protected UnitRank rank;
        protected Faction faction;
        protected GameObject graphicsPrefab;

        protected CombatObjectData() { }

        public string Name { get { return name; } }
        public Allegiance Allegiance { get { return allegiance; } }
        public abstract int HealthTotal { get; }
        public UnitRank Rank { get { return rank; } }
        public Faction Faction { get { return faction; } }
        public abstract int ArmorBase { get; }
        public GameObject GraphicsPrefab { get { return graphicsPrefab; } }

    }
}
