/*
 * Describes one attack or ability hit: a name, source, power, ability type, allowed targets,
 * whether defenses trigger, whether armor and block are bypassed, and status effects to apply.
 * AbilityAction gets one from the source's GenerateAttackData for each target square, adds that
 * tile's damage-zone value to Power, and passes it to the square to resolve.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Extensions;
using SolroRel.Units;
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.Abilities
{
    public class CombatActionData
    {
        /// <summary>
        /// Defaults match Empty below. Armor is not ignored but block is, so a new instance skips
        /// block until a caller sets IgnoreBlock to false.
        /// </summary>
        protected string name = "None";
        protected ICombatObject source = null;
        protected int power = 0;
        protected AbilityType abilityType = AbilityType.Offensive;
        protected bool triggersDefenses = true;
        protected ValidTargets validTargets = ValidTargets.Opponent;
        protected bool ignoreArmor = false;
        protected bool ignoreBlock = true;

        protected List<IStatusEffect> appliedStatusEffects = new List<IStatusEffect>();

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public ICombatObject Source
        {
            get { return source; }
            set { source = value; }
        }

        public int Power
        {
            get { return power; }
            // Callers may change this after creation: a base power of 5 on a tile with a zone
            // value of 2 resolves at 7.
            set { power = value; }
        }

        public AbilityType AbilityType
        {
            get { return abilityType; }
            set { abilityType = value; }
        }

        public bool TriggersDefenses
        {
            get { return triggersDefenses; }
            set { triggersDefenses = value; }
        }

        public ValidTargets ValidTargets
        {
            get { return validTargets; }
            set { validTargets = value; }
        }

        public bool IgnoreArmor
        {
            get { return ignoreArmor; }
            set { ignoreArmor = value; }
        }

        public bool IgnoreBlock
        {
            get { return ignoreBlock; }
            set { ignoreBlock = value; }
        }

        public List<IStatusEffect> AppliedStatusEffects
        {
            // Returns the stored list itself, so adding to it changes this action's effects,
            // unlike DirectActionData, which hands out a copy.
            get { return appliedStatusEffects; }
            set { appliedStatusEffects = value; }
        }

        public bool CanTarget(ValidTargets target)
        {
           // Checks the stored target flags against target through the Has extension.
           return validTargets.Has(target);
        }

        public void AddTarget(ValidTargets target)
        {
           validTargets.Include(target); 
        }
        
        /// <summary>
        /// Builds a new instance on every read, so callers can change the result without affecting
        /// anyone else. The status effect list comes fresh from the field initializer.
        /// </summary>
        public static CombatActionData Empty
        {
            get
            {
                CombatActionData combatActionData = new CombatActionData();
                combatActionData.name             = "None";
                combatActionData.source           = null;
                combatActionData.power            = 0;
                combatActionData.abilityType      = AbilityType.Offensive;
                combatActionData.triggersDefenses = true;
                combatActionData.validTargets     = ValidTargets.Opponent;
                combatActionData.ignoreArmor      = false;
                combatActionData.ignoreBlock      = true;
                return combatActionData;
            }
        }
    }
}
