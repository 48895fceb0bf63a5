using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects
{
    public interface IStatusEffectAction
    {
        /// <summary>
        /// Allows an ICombatActionData to generate a new status effect
        /// </summary>
        IStatusEffect GetStatusEffect(Units.ICombatObject source);
    }

    public interface IStatusEffectsHost
    {
        int HealthModification { get; }
        int ArmorModification { get; }
        int MovementModification { get; }
        int BlockModification { get; }
        int PowerModification { get; }
        int RangeModification { get; }

        void ApplyStatusEffect(IStatusEffect statusEffect);

        void RemoveStatusEffect(IStatusEffect statusEffect);

        void RemoveStatusEffect(StatusEffectID statusEffectID);

        /// <summary>
        /// At the end of combat, this wrangles up any non-permanent effects that a unit has
        /// </summary>
        void RemoveAllStatusEffects();

        void RemoveAllBuffs();

        void RemoveAllDebuffs();

        /// <summary>
        /// Used by spawner to remove lingering effects at the end of each round
        /// </summary>
        void RemoveOnRoundEndEffects();

        /// <summary>
        /// Used at the end of combat to return all 
        /// </summary>
        List<IStatusEffect> GetAllStatusEffects();

        /// <summary>
        /// Used so that the host can show icons for current effects
        /// </summary>
        List<IStatusEffect> GetVisibleEffects();

        /// <summary>
        /// Called at the start of the unit's round
        /// </summary>
        void TickStatusEffects();

        /// <summary>
        /// Activated on the host when the host has completed moving during an activation
        /// </summary>
        /// <param name="distance">How far the host moved</param>
        void TriggerMoveCompletedEffects(int distance);

        /// <summary>
        /// Activated on the host when the host has completed performing an action during an activation
        /// </summary>
        void TriggerActionCompletedffects();

        /// <summary>
        /// Used by IStatusEffect to block abilities from functioning
        /// </summary>
        bool HasStatusEffect(StatusEffectID statusEffectID);
    }
}
