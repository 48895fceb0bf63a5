using System;
using System.Collections.Generic;
using SolroRel.Abilities.TileEffects;
using SolroRel.VFX;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Abilities.PhysicalEffects;

namespace SolroRel.Abilities
{
    public interface IAbilityComponent
    {

        // Display name of the component
        string ComponentName { get; }

        // Name of the ability that this component belongs to
        string AbilityName { get; }

        // Reference to the parent ability of this component
        IAbility ParentAbility { get; }

        // Index of this component within the parent ability's component list
        int ComponentIndex { get; }

        // Category of this component's ability (Offensive, Supportive, or Movement)
        AbilityType Type { get; }

        // Determines if this attack is ranged or melee (used for bonuses)
        AttackType AttackType { get; }

        // If true, this component will trigger resolving the defenses that the target has when it is hit by a combat action
        bool TriggersDefenses { get; }

        // Speed of the ability
        CombatPhase CombatPhase { get; }

        // Base power of this component's ability
        int Power { get; }

        // If the ability requires the user to target something, or if it is self-targeted
        AimingType AimingType { get; }

        // Which entities (if any) this component can target (could be self, ally, or opponent)
        ValidTargets ValidTargets { get; set; }

        // Range of the ability in squares
        int RangeMin { get; }
        int RangeMax { get; }

        // What type of Area of Effect (If any) is applied with this ability
        AreaEffectType AreaEffectType { get; }

        // The orthogonal area of effect that this component's ability will affect
        IAreaEffectPattern OrthogonalAreaEffect { get; }

        // The diagonal area of effect that this component's ability will affect
        IAreaEffectPattern DiagonalAreaEffect { get; }

        // Used to determine if the component effects a single square, or more than one square
        bool IsAreaOfEffect { get; }

        // Special properties assigned to this component
        SpecialProperties SpecialProperties { get; set; }

        // The abilities that this component will apply to the unit it targeted
        List<IStatusEffectAction> ApplyToTarget { get; }

        // The abilities that this component will apply to itself
        List<IStatusEffectAction> ApplyToSelf { get; }

        // Tile effects that are applied to the tiles affected by this ability
        List<ITileEffectAction> TileEffectActions { get; }

        // Physical effects that have an action on the target special quality
        List<IPhysicalEffectAction> PhysicalEffectActions { get; }

        // Special effect that spawns new unit
        List<ISpawnEffectAction> SpawnEffectActions { get; }

        // Animation tied to this component's ability
        CharacterAnimationType AnimationType { get; }

        // Visual data tied to this component
        VFX.AbilityEffectsData AbilityEffectsData { get; }

        // Checks to see if this component has a special property
        bool Has(SpecialProperties specialProperty);

        // Assigns a special property to this component
        void Add(SpecialProperties specialProperty);

        // Checks to see if this component has a target that it can effect
        bool CanTarget(ValidTargets target);

        // Enables this component to target another valid target
        void AddTarget(ValidTargets target);

        // List of status effects that may be applied to the target if it hits
        List<StatusEffects.IStatusEffect> GetTargetStatusEffects(Units.ICombatObject source);

        // List of status effects that may be applied to the user if it hits
        List<StatusEffects.IStatusEffect> GetSelfStatusEffects(Units.ICombatObject source);
    }
}
