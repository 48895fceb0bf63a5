/*
 * Wraps an ability's authored data and builds one runtime component for each authored component
 * whose type it recognises. Name, icon, description, trigger and casting checks are read straight
 * from the data on each access. Components are reached by position through Get, and GetFirst
 * returns the one at index 0.
 */
using System.Collections.Generic;
using CharacterData.Ability;
using CharacterData.AbilityComponent;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities
{
    /// <summary>
    /// An ability of a unit in combat, built from its data: one component for each authored step.
    /// </summary>
    public class Ability : IAbility
    {
        private IAbilityData _abilityData;
        private List<IAbilityComponent> _components = new List<IAbilityComponent>();

        public Ability(IAbilityData abilityData)
        {
            _abilityData = abilityData;

            // Each component gets the loop index i, which is its position in the data. If an entry
            // is skipped, that index and the component's position in _components no longer match.
            for (int i = 0; i < abilityData.AbilityComponents.Count; i++)
            {
                IAbilityComponentData componentData = abilityData.AbilityComponents[i];

                switch (componentData.Type)
                {
                    case AbilityType.Offensive:
                        _components.Add(new OffensiveComponent(componentData, this, i));
                        break;
                    case AbilityType.Supportive:
                        _components.Add(new SupportiveComponent(componentData, this, i));
                        break;
                    case AbilityType.MovementWalk:
                        // A walk movement is built from the authored Power alone; it gets none of
                        // the other component data.
                        _components.Add(new MoveWalk(componentData.Power, this, i));
                        break;
                    case AbilityType.MovementAim:
                        _components.Add(new MoveAim(componentData, this, i));
                        break;
                    case AbilityType.Spawning:
                        _components.Add(new SpawningComponent(componentData, this, i));
                        break;
                    default:
                        // An entry of an unhandled type is logged and skipped. For example, data
                        // [Offensive, unhandled, Supportive] gives Length 2, and Get(1) returns
                        // the Supportive component with ComponentIndex 2.
                        Debug.LogWarning(string.Format("Warning! {0} has a component of type {1}, which no ability component handles.", abilityData.Name, componentData.Type));
                        break;
                }
            }
        }

        public string Name { get { return _abilityData.Name; } }
        public ActionDiceFace CastingRequirement { get { return _abilityData.CastingRequirement; } }
        public AbilityTriggerType TriggerType { get { return _abilityData.TriggerType; } }
        /// <summary>
        /// Counts the components that were built, not the authored entries.
        /// </summary>
        public int Length { get { return _components.Count; } }
        public string Description { get { return _abilityData.Description; } }
        public Sprite Icon { get { return _abilityData.Icon; } }

        public IAbilityComponent GetFirst()
        {
            return Get(0);
        }

        public IAbilityComponent Get(int index)
        {
            // An out-of-range index returns null instead of throwing, so GetFirst returns null for
            // an ability with no components.
            return index >= 0 && index < _components.Count ? _components[index] : null;
        }

        public bool IsCastable(ActionDiceFace diceFace)
        {
            return _abilityData.IsCastable(diceFace);
        }
    }
}
