using System;
using System.Collections.Generic;
using UnityEngine;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public interface IStatusEffect
    {
        // Unit that applied the effect
        ICombatObject Source { get; }

        // ID used for comparison and source of effect
        StatusEffectID ID { get; }

        // Buff vs Debuff
        StatusEffectType Type { get; }

        // Display name for effect
        string Name { get; }

        // Determines intensity modifier for certain effects
        int Power { get; }

        // Generic effect description
        string Description { get; }

        // If true, this prevents the effect from appearing in the UI
        bool Hidden { get; }

        // If true, this prevents the effect from applying power effects (would be used with stun effect)
        bool Muted { get; }

        #region Duration Variables

        // Remaining turns for duration
        int RemainingDuration { get; }

        // If this is independent of duration
        bool Persistent { get; }

        bool RemovedOnRoundEnd { get; }

        #endregion

        List<StatusEffectID> Immunities { get; }

        // Visual representation of the effect that appears in the UI
        Sprite Sprite { get; }

        // Effect bonus to the host's maximum health
        int HealthModification { get; }

        // Effect bonus to the host's defensive armor
        int ArmorModification { get; }

        // Effect bonus to the host's allowed movement speed
        int MovementModification { get; }

        // Effect bonus to the host's block value versus attacks
        int BlockModification { get; }

        // Effect bonus to the host's attack power
        int PowerModification { get; }
        
        // Effect bonus to the host's attack range bonus
        int RangeModification { get; }

        // Marks this effect to be removed when the current round ends
        void SetAsRemoveOnRoundEnd();

        // Method to apply this effect to an entity
        void Apply(ICombatObject target);

        // Decrements displayed effect (if duration is > 0) and applies base power than removes if duration==0
        void Tick();

        // Disables this effect
        void Remove();

        // Triggered when host completes a movement action
        void HostCompletedMove(int distance);

        // Triggered when host completes any action
        void HostCompletedAction();
    }
}
