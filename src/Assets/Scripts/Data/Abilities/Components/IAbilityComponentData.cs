/*
 * Read-only data for one ability component: aiming, targets, range, power, speed, attack kind,
 * animation, visual data, special properties, area effects, and collections of physical, spawn,
 * status and tile effects. The runtime IAbilityComponent has similar members but uses ints where
 * this data uses shorts for power and range.
 */
using System.Collections.ObjectModel;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.VFX;
using CharacterData.AreaEffect;
using CharacterData.Effects;

namespace CharacterData.AbilityComponent
{
    public interface IAbilityComponentData
    {
        string Name { get; }
        AimingType AimingType { get; }
        SpecialProperties SpecialProperties { get; }
        AbilityEffectsID AbilityVfx { get; }
        AbilityEffectsData AbilityEffectsData { get; }
        CharacterAnimationType AnimationType { get; }
        AttackType AttackType { get; }
        IAreaEffectData DiagonalAreaEffect { get; }
        /// <summary>
        /// IAbilityComponent has no matching member for this whole-board flag.
        /// </summary>
        bool EffectsEntireBoard { get; }
        IAreaEffectData OrthogonalAreaEffect { get; }
        ReadOnlyCollection<PhysicalEffectData> PhysicalEffects { get; }
        short Power { get; }
        short RangeMaximum { get; }
        short RangeMinimum { get; }
        ReadOnlyCollection<SpawnEffectData> SpawnEffects { get; }
        /// <summary>
        /// Speed is held as a CombatPhase, the type IAbilityComponent exposes under the name
        /// CombatPhase.
        /// </summary>
        CombatPhase Speed { get; }
        /// <summary>
        /// Status effects for the user and for the target are kept in separate collections.
        /// </summary>
        ReadOnlyCollection<StatusEffectData> StatusEffectsSelf { get; }
        ReadOnlyCollection<StatusEffectData> StatusEffectsTarget { get; }
        ReadOnlyCollection<TileEffectData> TileEffects { get; }
        AbilityType Type { get; }
        ValidTargets ValidTargets { get; }
    }
}
