/*
 * Builds offensive ability components from values given in code rather than from a data record.
 * Every overload marks the component Offensive, names it "Attack" followed by the damage, and
 * stores the damage as power. Each overload then adds its own mix of combat phase, aiming type,
 * area effect and range bounds. Any field an overload does not take keeps whatever value the base
 * AbilityComponent gives it, and none of them sets a component index or parent ability.
 */
using UnityEngine;

using SolroRel.Units;
using SolroRel.Combat;

namespace SolroRel.Abilities
{
    public class Attack : AbilityComponent
    {
        public Attack( int damage ) 
        {
            this.abilityType = AbilityType.Offensive;
            // The name carries only the damage, so damage 12 gives "Attack12"; two attacks with
            // equal damage but different range or aim end up with the same name.
            this.componentName = string.Format( "Attack{0}", damage );

            this.power = damage;
        }

        public Attack( int damage, CombatPhase combatSpeed )
        {
            this.abilityType = AbilityType.Offensive;
            this.componentName = string.Format( "Attack{0}", damage );

            this.power = damage;
            this.combatPhase = combatSpeed;
        }

        public Attack( int damage, AimingType targetingType, AreaEffectType areaEffect )
        {
            this.abilityType = AbilityType.Offensive;
            this.componentName = string.Format( "Attack{0}", damage );

            this.power = damage;
            this.aimingType = targetingType;
            this.areaEffect = areaEffect;
        }

        public Attack( int damage, AimingType targetingType, AreaEffectType areaEffect, CombatPhase combatSpeed )
        {
            this.abilityType = AbilityType.Offensive;
            this.componentName = string.Format( "Attack{0}", damage );

            this.power = damage;
            this.aimingType = targetingType;
            this.areaEffect = areaEffect;
            this.combatPhase = combatSpeed;
        }

        /// <summary>
        /// The range bounds are stored as given, and nothing here checks that rangeMin is no
        /// greater than rangeMax or that either is non-negative.
        /// </summary>
        public Attack( int damage, int rangeMin, int rangeMax )
        {
            this.abilityType = AbilityType.Offensive;
            this.componentName = string.Format( "Attack{0}", damage );

            this.power = damage;
            this.rangeMin = rangeMin;
            this.rangeMax = rangeMax;
        }

        public Attack( int damage, int rangeMin, int rangeMax, CombatPhase combatSpeed )
        {
            this.abilityType = AbilityType.Offensive;
            this.componentName = string.Format( "Attack{0}", damage );

            this.power = damage;
            this.combatPhase = combatSpeed;
            this.rangeMin = rangeMin;
            this.rangeMax = rangeMax;
        }

        /// <summary>
        /// This overload sets aim, area and range together but leaves the combat phase at its base
        /// value.
        /// </summary>
        public Attack( int damage, AimingType targetingType, AreaEffectType areaEffect, int rangeMin, int rangeMax )
        {
            this.abilityType = AbilityType.Offensive;
            this.componentName = string.Format( "Attack{0}", damage );

            this.power = damage;
            this.aimingType = targetingType;
            this.areaEffect = areaEffect;
            this.rangeMin = rangeMin;
            this.rangeMax = rangeMax;
        }
    }
}
