/*
 * Holds the state of one ability step in protected fields, which subclasses fill and which
 * properties expose. Only ValidTargets and SpecialProperties can be set from outside, and the flag
 * helpers combine those two with bitwise tests. The status effect action lists turn into concrete
 * effects for a given source on each call. The Parse helpers convert the read-only authored data
 * collections into the action lists that subclasses store.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using SolroRel.Abilities;
using SolroRel.Abilities.PhysicalEffects;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Abilities.TileEffects;
using SolroRel.VFX;

namespace SolroRel.Units
{
    /// <summary>
    /// The base of an ability's components: one step of an ability, with its power, range, area, targets and the
    /// effects that it applies. The subclasses fill the fields from their data.
    /// </summary>
    public abstract class AbilityComponent : IAbilityComponent
    {
        /// <summary>
        /// Starts empty. AbilityName returns this value only when there is no parent ability.
        /// </summary>
        protected string componentName = string.Empty;
        /// <summary>
        /// Ability sets this to the component's position in the authored data list, which is not
        /// always its position in Ability's own list.
        /// </summary>
        protected int componentIndex;
        protected IAbility parentAbility;
        protected AbilityType abilityType;
        /// <summary>
        /// Stays Generic unless a subclass assigns a different attack type.
        /// </summary>
        protected AttackType attackType = AttackType.Generic;
        protected bool triggersDefenses;
        protected CombatPhase combatPhase;
        protected int power;
        protected AimingType aimingType;
        protected ValidTargets validTargets;
        protected int rangeMin;
        protected int rangeMax;
        protected AreaEffectType areaEffect;
        /// <summary>
        /// Either pattern may be null. IsAreaOfEffect counts any non-null pattern as an area
        /// effect.
        /// </summary>
        protected AreaEffectPattern orthogonalAreaEffect;
        protected AreaEffectPattern diagonalAreaEffect;
        protected bool effectsEntireBoard;
        protected SpecialProperties specialPropertiesFlags;
        /// <summary>
        /// The effect lists start empty rather than null. Their properties hand out these same List
        /// instances, so changes made by callers show up here.
        /// </summary>
        protected List<IStatusEffectAction> applyToTarget = new List<IStatusEffectAction>();
        protected List<IStatusEffectAction> applyToSelf = new List<IStatusEffectAction>();
        protected List<ITileEffectAction> tileEffectActions = new List<ITileEffectAction>();
        protected List<IPhysicalEffectAction> physicalEffectActions = new List<IPhysicalEffectAction>();
        protected List<ISpawnEffectAction> spawnEffectActions = new List<ISpawnEffectAction>();
        protected CharacterAnimationType animationType;
        protected AbilityEffectsData abilityEffectsData;

        public string ComponentName { get { return componentName; } }
        public string AbilityName { get { return parentAbility != null ? parentAbility.Name : componentName; } }
        public IAbility ParentAbility { get { return parentAbility; } }
        public int ComponentIndex { get { return componentIndex; } }
        public AbilityType Type { get { return abilityType; } }
        public AttackType AttackType { get { return attackType; } }
        public bool TriggersDefenses { get { return triggersDefenses; } }
        public CombatPhase CombatPhase { get { return combatPhase; } }
        public int Power { get { return power; } }
        public AimingType AimingType { get { return aimingType; } }
        public ValidTargets ValidTargets { get { return validTargets; } set { validTargets = value; } }
        public int RangeMin { get { return rangeMin; } }
        public int RangeMax { get { return rangeMax; } }
        public AreaEffectType AreaEffectType { get { return areaEffect; } }
        public IAreaEffectPattern OrthogonalAreaEffect { get { return orthogonalAreaEffect; } }
        public IAreaEffectPattern DiagonalAreaEffect { get { return diagonalAreaEffect; } }
        /// <summary>
        /// Any one of four conditions makes this true. For example, a Single area with both
        /// patterns null and effectsEntireBoard false gives false, while adding an orthogonal
        /// pattern alone gives true.
        /// </summary>
        public bool IsAreaOfEffect { get { return effectsEntireBoard || areaEffect != AreaEffectType.Single || orthogonalAreaEffect != null || diagonalAreaEffect != null; } }
        public SpecialProperties SpecialProperties { get { return specialPropertiesFlags; } set { specialPropertiesFlags = value; } }
        public List<IStatusEffectAction> ApplyToTarget { get { return applyToTarget; } }
        public List<IStatusEffectAction> ApplyToSelf { get { return applyToSelf; } }
        public List<ITileEffectAction> TileEffectActions { get { return tileEffectActions; } }
        public List<IPhysicalEffectAction> PhysicalEffectActions { get { return physicalEffectActions; } }
        public List<ISpawnEffectAction> SpawnEffectActions { get { return spawnEffectActions; } }
        public CharacterAnimationType AnimationType { get { return animationType; } }
        public AbilityEffectsData AbilityEffectsData { get { return abilityEffectsData; } }

        public bool Has( SpecialProperties specialProperty )
        {
            // Every bit of the argument must be set, so a combined A|B flag needs both A and B. An
            // argument with no bits set always returns true.
            return ( specialPropertiesFlags & specialProperty ) == specialProperty;
        }

        public void Add( SpecialProperties specialProperty )
        {
            // Uses bitwise OR, so adding a flag that is already present changes nothing.
            specialPropertiesFlags |= specialProperty;
        }

        public bool CanTarget( ValidTargets target )
        {
            // Has the same all-bits rule as Has: each target bit asked for must be allowed.
            return ( validTargets & target ) == target;
        }

        public void AddTarget( ValidTargets target )
        {
            validTargets |= target;
        }

        public List<IStatusEffect> GetTargetStatusEffects( ICombatObject source )
        {
            // Calls every action again for the given source and returns a new list each time. Null
            // effects are dropped, so the result can be shorter than ApplyToTarget.
            return applyToTarget.Select( action => action.GetStatusEffect( source ) ).Where( effect => effect != null ).ToList();
        }

        public List<IStatusEffect> GetSelfStatusEffects( ICombatObject source )
        {
            return applyToSelf.Select( action => action.GetStatusEffect( source ) ).Where( effect => effect != null ).ToList();
        }

        protected List<IStatusEffectAction> ParseStatusEffectData( ReadOnlyCollection<CharacterData.Effects.StatusEffectData> statusEffects )
        {
            // Copies ID, Power and Duration into new actions, in the same order. An empty
            // collection gives an empty list.
            return statusEffects.Select( data => (IStatusEffectAction)new StatusEffectAction( data.ID, data.Power, data.Duration ) ).ToList();
        }

        protected List<ITileEffectAction> ParseTileEffectData( ReadOnlyCollection<CharacterData.AbilityComponent.TileEffectData> tileEffects )
        {
            return tileEffects.Select( data => (ITileEffectAction)new TileEffectAction( data.ID, data.Power, data.Duration ) ).ToList();
        }

        protected List<IPhysicalEffectAction> ParsePhysicalEffectData( ReadOnlyCollection<CharacterData.AbilityComponent.PhysicalEffectData> physicalEffects )
        {
            // Physical effects carry only ID and Power; they have no duration.
            return physicalEffects.Select( data => (IPhysicalEffectAction)new PhysicalEffectAction( data.ID, data.Power ) ).ToList();
        }

        protected List<ISpawnEffectAction> ParseSpawnEffectData( ReadOnlyCollection<CharacterData.AbilityComponent.SpawnEffectData> spawnEffects )
        {
            // Each spawn action keeps only the authored enemy reference.
            return spawnEffects.Select( data => (ISpawnEffectAction)new SpawnEffectAction( data.Enemy ) ).ToList();
        }
    }
}
