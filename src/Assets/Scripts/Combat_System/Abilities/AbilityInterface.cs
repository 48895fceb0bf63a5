using UnityEngine;

namespace SolroRel.Abilities
{
    public interface IAbility
    {

        // Display name of the ability
        string Name { get; }

        // Die face required to cast this ability
        ActionDiceFace CastingRequirement { get; }

        // When this ability is triggered
        AbilityTriggerType TriggerType { get; }

        // Number of components in this ability
        int Length { get; }

        // Description of the ability
        string Description { get; }

        // Icon of the ability that appears in the UI
        Sprite Icon { get; }

        // Returns the first component of this ability
        IAbilityComponent GetFirst();

        // Returns the component at the given index
        IAbilityComponent Get(int index);

        // Checks to see if this ability can be cast with the given die face
        bool IsCastable(ActionDiceFace diceFace);
    }
}
