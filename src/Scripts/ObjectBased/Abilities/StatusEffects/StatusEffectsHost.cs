using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SolroRel.Units;
using SolroRel.CombatEvent;
using SolroRel.FloatingTextSystem;
using SolroRel.SFX;
using SolroRel.ThoughtBubbles;

namespace SolroRel.Abilities.StatusEffects
{
    public class StatusEffectsHost : IStatusEffectsHost
    {
        protected ICombatObject host;
        protected List<IStatusEffect> currentStatusEffects = new List<IStatusEffect>();

        protected int healthMod;
        protected int armorMod;
        protected int moveMod;
        protected int blockMod;
        protected int powerMod;
        protected int rangeMod;

        public StatusEffectsHost(ICombatObject host)
        {
            this.host = host;
        }

        #region Properties
        public int HealthModification { get { return healthMod; } }

        public int ArmorModification { get { return armorMod; } }

        public int MovementModification { get { return moveMod; } }

        public int BlockModification { get { return blockMod; } }

        public int PowerModification { get { return powerMod; } }

        public int RangeModification { get { return rangeMod; } }
        #endregion Properties

        /// <summary>
        /// Either Applies a new Status Effect or refreshes the remaining duration of an existing status effect
        /// </summary>
        /// <param name="statusEffect"></param>
        public void ApplyStatusEffect(IStatusEffect statusEffect)
        {
            if (statusEffect == null)
            {
                return;
            }

            if (!statusEffect.Hidden && !statusEffect.Muted)
            {
                Debug.Log("\tCombat Log: " + $"{host.Name} has gained the {statusEffect.Type} of {statusEffect.Name} ({statusEffect.Description})");
            }

            if (ImmuneToStatusEffect(statusEffect.ID))
            {
                if (!statusEffect.Hidden && !statusEffect.Muted)
                {
                    Debug.Log("\tCombat Log: " + $"{host.Name} is immune to {statusEffect.Type} {statusEffect.ID}!");
                }
                return;
            }

            currentStatusEffects.Add(statusEffect);
            UpdateStatModifications();

            statusEffect.Apply(host);

            //May overwrite the existing status effect with this new one
            CheckForOverwrite(statusEffect);
            host.OnStatChange();

            if (!statusEffect.Hidden && !statusEffect.Muted && statusEffect.Type != StatusEffectType.State)
            {
                CombatEvents.CombatObjectGainedStatusEffects(host, statusEffect, statusEffect.Source);
            }
        }

        /// <summary>
        /// check if this new status effect overwrites an existing status effect. This occurs if a newer status effect has
        /// a higher power rating than this effect.
        /// </summary>
        private void CheckForOverwrite(IStatusEffect statusEffect)
        {
            List<IStatusEffect> sameIDs = currentStatusEffects.Where(item => item.ID == statusEffect.ID).ToList();

            if (sameIDs.Count > 1)
            {
                IStatusEffect statusEffectToKeep = sameIDs.OrderByDescending(item => item.Power).ThenByDescending(item => item.RemainingDuration).ToList()[0];

                RemoveStatusEffectByIDExcluding(statusEffect.ID, statusEffectToKeep);
            }
        }

        /// <summary>
        /// Removes a status effect from the host's list of status effects
        /// </summary>
        /// <param name="statusEffect"></param>
        public void RemoveStatusEffect(IStatusEffect statusEffect)
        {
            currentStatusEffects.Remove(statusEffect);

            statusEffect.Remove();
            UpdateStatModifications();
            host.OnStatChange();
        }

        /// <summary>
        /// Removes a specific status effect from the host's list of status effects
        /// </summary>
        /// <param name="statusEffectID"></param>
        public void RemoveStatusEffect(StatusEffectID statusEffectID)
        {
            if (currentStatusEffects.Count == 0)
            { return; }

            for (int i = currentStatusEffects.Count - 1; i >= 0; i--)
            {
                if (currentStatusEffects[i].ID == statusEffectID)
                {
                    RemoveStatusEffect(currentStatusEffects[i]);
                }
            }
        }

        /// <summary>
        /// Removes a specific Status Effect ignoring the specified reference to the exclusion effect
        /// </summary>
        /// <param name="statusEffectID"></param>
        public void RemoveStatusEffectByIDExcluding(StatusEffectID statusEffectID, IStatusEffect exclude)
        {
            if (currentStatusEffects.Count == 0)
            { return; }

            for (int i = currentStatusEffects.Count - 1; i >= 0; i--)
            {
                if (currentStatusEffects[i].ID == statusEffectID && currentStatusEffects[i] != exclude)
                {
                    RemoveStatusEffect(currentStatusEffects[i]);
                }
            }
        }

        public void RemoveAllStatusEffects()
        {
            while (currentStatusEffects.Count > 0)
            {
                RemoveStatusEffect(currentStatusEffects[0]);
            }
        }

        public void RemoveAllBuffs()
        {
            if (currentStatusEffects.Count == 0)
            { return; }

            for (int i = currentStatusEffects.Count - 1; i >= 0; i--)
            {
                if (currentStatusEffects[i].Type == StatusEffectType.Buff)
                {
                    RemoveStatusEffect(currentStatusEffects[i]);
                }
            }
        }

        public void RemoveAllDebuffs()
        {
            if (currentStatusEffects.Count == 0)
            { return; }

            for (int i = currentStatusEffects.Count - 1; i >= 0; i--)
            {
                if (currentStatusEffects[i].Type == StatusEffectType.Debuff)
                {
                    RemoveStatusEffect(currentStatusEffects[i]);
                }
            }
        }

        public void RemoveOnRoundEndEffects()
        {
            if (currentStatusEffects.Count == 0)
            { return; }

            for (int i = currentStatusEffects.Count - 1; i >= 0; i--)
            {
                if (currentStatusEffects[i].RemovedOnRoundEnd)
                {
                    RemoveStatusEffect(currentStatusEffects[i]);
                }
            }
        }

        /// <summary>
        /// Returns a list of all current effects on this object
        /// </summary>
        /// <returns></returns>
        public List<IStatusEffect> GetAllStatusEffects()
        {
            return new List<IStatusEffect>(currentStatusEffects);
        }

        /// <summary>
        /// Returns a list of all visible effects on this object
        /// </summary>
        /// <returns></returns>
        public List<IStatusEffect> GetVisibleEffects()
        {
            return currentStatusEffects.Where(item => item.Hidden == false).ToList();
        }

        /// <summary>
        /// Returns true if this host has the specified status effect
        /// </summary>
        /// <param name="statusEffectID"></param>
        /// <returns></returns>
        public bool HasStatusEffect(StatusEffectID statusEffectID)
        {
            for (int i = 0; i < currentStatusEffects.Count; i++)
            {
                if (currentStatusEffects[i].ID == statusEffectID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Acts as a tick of time for all status effects on this object. Counts down duration and removes any expired status effects.
        /// </summary>
        public void TickStatusEffects()
        {
            Debug.Log("Tick Status Effects for " + host.Name);

            for (int i = (currentStatusEffects.Count - 1); i >= 0; i--)
            {
                currentStatusEffects[i].Tick();
            }
        }

        /// <summary>
        /// Triggers any status effects that occur as a result of the host performing a move action
        /// </summary>
        public void TriggerMoveCompletedEffects(int distance)
        {
            for (int i = currentStatusEffects.Count - 1; i >= 0; i--)
            {
                currentStatusEffects[i].HostCompletedMove(distance);
            }
        }

        /// <summary>
        /// Triggers any status effects that occur as a result of the host performing a non-move action
        /// </summary>
        public void TriggerActionCompletedffects()
        {
            Debug.Log("Trigger OnAction Status Effects for " + host.Name);

            for (int i = currentStatusEffects.Count - 1; i >= 0; i--)
            {
                currentStatusEffects[i].HostCompletedAction();
            }
        }

        /// <summary>
        /// Returns true if the host is immune to this status effect
        /// </summary>
        /// <param name="statusEffectID"></param>
        /// <returns></returns>
        private bool ImmuneToStatusEffect(StatusEffectID statusEffectID)
        {
            List<StatusEffectID> immunities = new List<StatusEffectID>();

            for (int i = 0; i < currentStatusEffects.Count; i++)
            {
                immunities.AddRange(currentStatusEffects[i].Immunities);
            }

            return immunities.Contains(statusEffectID);
        }


        #region Stat Modifier
        /// <summary>
        /// Loops through all status effects, adding up the stat modifiers together
        /// </summary>
        protected void UpdateStatModifications()
        {
            ResetStatModifications();

            for (int i = 0; i < currentStatusEffects.Count; i++)
            {
                IStatusEffect iEffect = currentStatusEffects[i];

                if (iEffect == null)
                {
                    continue;
                }

                healthMod += iEffect.HealthModification;
                armorMod += iEffect.ArmorModification;
                moveMod += iEffect.MovementModification;
                blockMod += iEffect.BlockModification;
                powerMod += iEffect.PowerModification;
                rangeMod += iEffect.RangeModification;
            }
        }

        /// <summary>
        /// Resets the stat modifiers to 0
        /// </summary>
        protected void ResetStatModifications()
        {
            healthMod = 0;
            armorMod = 0;
            moveMod = 0;
            blockMod = 0;
            powerMod = 0;
            rangeMod = 0;
        }
        #endregion Stat Modifier
    }
}
