/*
 * Serializable inspector data for one step of an ability: how it aims, what it can target, its
 * power and range, and its effect lists. Ability reads Type to choose the runtime component class.
 * The collection properties return read-only views over the serialized lists, and the two area
 * effects start as empty instances rather than null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CharacterData.AreaEffect;
using CharacterData.Effects;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.VFX;
using UnityEngine;

namespace CharacterData.AbilityComponent
{
    /// <summary>
    /// One step of an ability as authored: how it aims, what it hits and the effects it applies.
    /// </summary>
    [Serializable]
    public class AbilityComponentData : IAbilityComponentData
    {
        [SerializeField] private string _name;
        [SerializeField] private AimingType _aimingType;
        [SerializeField] private SpecialProperties _specialProperties;
        [SerializeField] private AbilityEffectsID _abilityVfx;
        [SerializeField] private AbilityEffectsData _abilityEffectsData;
        [SerializeField] private CharacterAnimationType _animationType;
        [SerializeField] private AttackType _attackType;
        /// <summary>
        /// Created empty so that DiagonalAreaEffect and OrthogonalAreaEffect never return null for
        /// a new instance.
        /// </summary>
        [SerializeField] private AreaEffectData _diagonalAreaEffect = new AreaEffectData();
        [SerializeField] private bool _effectsEntireBoard;
        [SerializeField] private AreaEffectData _orthogonalAreaEffect = new AreaEffectData();
        [SerializeField] private List<PhysicalEffectData> _physicalEffects = new List<PhysicalEffectData>();
        /// <summary>
        /// Power and the two ranges are stored as short. AbilityComponent's int fields take them
        /// without loss.
        /// </summary>
        [SerializeField] private short _power;
        [SerializeField] private short _rangeMaximum;
        [SerializeField] private short _rangeMinimum;
        [SerializeField] private List<SpawnEffectData> _spawnEffects = new List<SpawnEffectData>();
        /// <summary>
        /// Exposed as Speed and typed as CombatPhase, which matches AbilityComponent's combatPhase
        /// field.
        /// </summary>
        [SerializeField] private CombatPhase _speed;
        [SerializeField] private List<StatusEffectData> _statusEffectsSelf = new List<StatusEffectData>();
        /// <summary>
        /// Status effects on the target and on the user are kept in separate lists.
        /// AbilityComponent parses them into ApplyToTarget and ApplyToSelf.
        /// </summary>
        [SerializeField] private List<StatusEffectData> _statusEffectsTarget = new List<StatusEffectData>();
        [SerializeField] private List<TileEffectData> _tileEffects = new List<TileEffectData>();
        /// <summary>
        /// Ability's constructor switches on this value. For MovementWalk it passes on only Power,
        /// and an unhandled value is logged and skipped.
        /// </summary>
        [SerializeField] private AbilityType _type;
        [SerializeField] private ValidTargets _validTargets;

        public string Name { get { return _name; } }
        public AimingType AimingType { get { return _aimingType; } }
        public SpecialProperties SpecialProperties { get { return _specialProperties; } }
        public AbilityEffectsID AbilityVfx { get { return _abilityVfx; } }
        public AbilityEffectsData AbilityEffectsData { get { return _abilityEffectsData; } }
        public CharacterAnimationType AnimationType { get { return _animationType; } }
        public AttackType AttackType { get { return _attackType; } }
        public IAreaEffectData DiagonalAreaEffect { get { return _diagonalAreaEffect; } }
        public bool EffectsEntireBoard { get { return _effectsEntireBoard; } }
        public IAreaEffectData OrthogonalAreaEffect { get { return _orthogonalAreaEffect; } }
        /// <summary>
        /// AsReadOnly wraps the list without copying it, so later edits to the serialized list show
        /// through the wrapper.
        /// </summary>
        public ReadOnlyCollection<PhysicalEffectData> PhysicalEffects { get { return _physicalEffects.AsReadOnly(); } }
        public short Power { get { return _power; } }
        public short RangeMaximum { get { return _rangeMaximum; } }
        public short RangeMinimum { get { return _rangeMinimum; } }
        public ReadOnlyCollection<SpawnEffectData> SpawnEffects { get { return _spawnEffects.AsReadOnly(); } }
        public CombatPhase Speed { get { return _speed; } }
        public ReadOnlyCollection<StatusEffectData> StatusEffectsSelf { get { return _statusEffectsSelf.AsReadOnly(); } }
        public ReadOnlyCollection<StatusEffectData> StatusEffectsTarget { get { return _statusEffectsTarget.AsReadOnly(); } }
        public ReadOnlyCollection<TileEffectData> TileEffects { get { return _tileEffects.AsReadOnly(); } }
        public AbilityType Type { get { return _type; } }
        public ValidTargets ValidTargets { get { return _validTargets; } }
    }
}
