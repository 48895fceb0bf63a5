/*
 * Read-only data for a whole ability: its component data entries, casting die face, trigger,
 * description, icon and name. It also checks whether a given die face can cast the ability.
 */
using System.Collections.ObjectModel;
using UnityEngine;
using SolroRel;
using SolroRel.Abilities;
using CharacterData.AbilityComponent;

namespace CharacterData.Ability
{
    public interface IAbilityData
    {
        ReadOnlyCollection<IAbilityComponentData> AbilityComponents { get; }
        ActionDiceFace CastingRequirement { get; }
        string Description { get; }
        Sprite Icon { get; }
        string Name { get; }
        AbilityTriggerType TriggerType { get; }

        bool IsCastable(ActionDiceFace dieFace);
    }
}
