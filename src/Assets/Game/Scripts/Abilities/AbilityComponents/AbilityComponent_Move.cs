/*
 * Builds a movement-with-aim ability component from a character data record by copying its name,
 * power, aim, speed, range, area patterns and effect lists into the base AbilityComponent fields.
 * The parent ability and this component's index within it are stored with it. Unlike the
 * supportive component, it sets triggersDefenses to true and leaves the valid-target set as the
 * base class has it.
 */
using UnityEngine;

using SolroRel.Units;
using SolroRel.Combat;

namespace SolroRel.Abilities
{
    public class MoveAim : AbilityComponent, IAbilityComponent
    {
        public MoveAim( CharacterData.AbilityComponent.IAbilityComponentData abilityComponentData, IAbility parentAbility, int componentIndex )
        {
            // Establish AbilityComponent members
            this.componentName = abilityComponentData.Name;
            this.componentIndex = componentIndex;
            this.parentAbility = parentAbility;

            this.abilityType = AbilityType.MovementAim;
            // This flag is fixed here and never read from the data record.
            this.triggersDefenses = true;
            this.power = abilityComponentData.Power;

            this.attackType = abilityComponentData.AttackType;
            this.aimingType = abilityComponentData.AimingType;
            // The record's Speed value is stored as the combat phase.
            this.combatPhase = abilityComponentData.Speed;
            this.rangeMin = abilityComponentData.RangeMinimum;
            this.rangeMax = abilityComponentData.RangeMaximum;

            // Area Effect Data
            if( abilityComponentData.OrthogonalAreaEffect != null )
                this.orthogonalAreaEffect = new AreaEffectPattern( abilityComponentData.OrthogonalAreaEffect );

            // Each area pattern is wrapped only when the record supplies one, so a null diagonal
            // entry, like a null orthogonal one above, leaves that field at its base value.
            if( abilityComponentData.DiagonalAreaEffect != null )
                this.diagonalAreaEffect = new AreaEffectPattern( abilityComponentData.DiagonalAreaEffect );

            this.effectsEntireBoard = abilityComponentData.EffectsEntireBoard;
            this.specialPropertiesFlags = abilityComponentData.SpecialProperties;
            this.animationType = abilityComponentData.AnimationType;
            // The base Parse helpers turn the raw status, tile, physical and spawn records into
            // action lists, while abilityEffectsData is stored without being parsed.
            this.applyToTarget = ParseStatusEffectData( abilityComponentData.StatusEffectsTarget );
            this.applyToSelf = ParseStatusEffectData( abilityComponentData.StatusEffectsSelf );
            this.tileEffectActions = ParseTileEffectData( abilityComponentData.TileEffects );
            this.physicalEffectActions = ParsePhysicalEffectData( abilityComponentData.PhysicalEffects );
            this.spawnEffectActions = ParseSpawnEffectData( abilityComponentData.SpawnEffects );
            this.abilityEffectsData = abilityComponentData.AbilityEffectsData;
        }
    }
}
