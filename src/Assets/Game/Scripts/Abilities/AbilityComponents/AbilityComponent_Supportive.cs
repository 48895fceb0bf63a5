/*
 * Builds supportive ability components, either from values given in code or from a character data
 * record. Both constructors mark the component Supportive, set triggersDefenses to false, and
 * limit valid targets to allies, self and empty squares. The data-record constructor also copies
 * the name, parent ability, index, aim, range, area patterns and parsed effect lists, much as the
 * movement component does. The code-value constructor sets only power, aim, area type, range and
 * phase.
 */
using System.Linq;

using UnityEngine;

using SolroRel.Units;
using SolroRel.Combat;

namespace SolroRel.Abilities
{
    public class SupportiveComponent : AbilityComponent, IAbilityComponent
    {
        /// <summary>
        /// The healing amount is stored as power. This constructor sets no name, index or parent
        /// ability, so those keep their base values.
        /// </summary>
        public SupportiveComponent( int healing, AimingType aimingType, AreaEffectType areaEffect, int rangeMin, int rangeMax, CombatPhase combatPhase )
        {
            // Establish AbilityComponent members
            this.abilityType = AbilityType.Supportive;
            this.triggersDefenses = false;
            this.power = healing;
            this.aimingType = aimingType;
            this.areaEffect = areaEffect;           
            this.rangeMin = rangeMin;
            this.rangeMax = rangeMax;
            this.combatPhase = combatPhase;

            // Establish valid targets for support
            this.validTargets = ValidTargets.Ally | ValidTargets.Self | ValidTargets.Empty;
        }

        /// <summary>
        /// Alternately construct from AbilityComponentData...
        /// </summary>
        /// <param name="abilityComponentData"></param>
        /// <param name="parentAbility"></param>
        /// <param name="componentIndex"></param>
        public SupportiveComponent( CharacterData.AbilityComponent.IAbilityComponentData abilityComponentData, IAbility parentAbility, int componentIndex )
        {
            // Establish AbilityComponent members
            this.componentName = abilityComponentData.Name;
            this.componentIndex = componentIndex;
            this.parentAbility = parentAbility;

            // These fixed settings come before the data is copied, and no later line changes them.
            this.abilityType = AbilityType.Supportive;
            this.triggersDefenses = false;
            this.power = abilityComponentData.Power;

            // Establish valid targets for support
            this.validTargets = ValidTargets.Ally | ValidTargets.Self | ValidTargets.Empty;

            // No field from the record touches validTargets, so every supportive component built
            // here accepts allies, self and empty squares whatever the record holds.
            this.attackType = abilityComponentData.AttackType;
            this.aimingType = abilityComponentData.AimingType;
            this.combatPhase = abilityComponentData.Speed;
            this.rangeMin = abilityComponentData.RangeMinimum;
            this.rangeMax = abilityComponentData.RangeMaximum;

            // Area Effect Data
            if( abilityComponentData.OrthogonalAreaEffect != null )
                this.orthogonalAreaEffect = new AreaEffectPattern( abilityComponentData.OrthogonalAreaEffect );

            // A null diagonal or orthogonal pattern in the record leaves that field unset instead
            // of building an empty pattern.
            if( abilityComponentData.DiagonalAreaEffect != null )
                this.diagonalAreaEffect = new AreaEffectPattern( abilityComponentData.DiagonalAreaEffect );

            this.effectsEntireBoard = abilityComponentData.EffectsEntireBoard;
            this.specialPropertiesFlags = abilityComponentData.SpecialProperties;
            this.animationType = abilityComponentData.AnimationType;
            // The status, tile, physical and spawn records go through the base parsing helpers,
            // and abilityEffectsData is kept as it is.
            this.applyToTarget = ParseStatusEffectData( abilityComponentData.StatusEffectsTarget );
            this.applyToSelf = ParseStatusEffectData( abilityComponentData.StatusEffectsSelf );
            this.tileEffectActions = ParseTileEffectData( abilityComponentData.TileEffects );
            this.physicalEffectActions = ParsePhysicalEffectData( abilityComponentData.PhysicalEffects );
            this.spawnEffectActions = ParseSpawnEffectData( abilityComponentData.SpawnEffects );
            this.abilityEffectsData = abilityComponentData.AbilityEffectsData;
        }
    }
}
