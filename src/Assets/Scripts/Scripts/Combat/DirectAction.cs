/*
 * Changes a target's health, armor or block directly, or applies status effects to it, without
 * going through ability targeting. DirectActionData holds either a named set of adjustments or a
 * list of status effects. DirectAction carries that data from a source to one target, does no
 * preresolve work, and in Resolve logs the values and hands the data to the target's
 * ResolveDirectCombatAction. Its phase comes from the caller, unlike DeathAction.
 */
using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.PlayerSettingsData;
using SolroRel.Units;
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.Combat
{
    /// <summary>
    /// Class that holds information related to a direct manipulation of
    /// a unit's resources. This manipulation generally
    /// happens during the Action Phase and is the results of a status
    /// effect like a poison or igniting that is on the unit.
    /// </summary>
    public class DirectActionData
    {
        protected int healthAdjustment;
        protected int armorAdjustment;
        protected int blockAdjustment;

        protected string directSourceName = string.Empty;

        protected List<IStatusEffect> appliedStatusEffects = new List<IStatusEffect>();

        /// <summary>
        /// Armor and block default to 0, so DirectActionData("Poison", -3) changes only health. The
        /// status effect list stays empty from its initializer.
        /// </summary>
        public DirectActionData(string directSourceName, int healthAdjustment, int armorAdjustment = 0, int blockAdjustment = 0)
        {
            this.directSourceName = directSourceName;
            this.healthAdjustment = healthAdjustment;
            this.armorAdjustment  = armorAdjustment;
            this.blockAdjustment  = blockAdjustment;
        }

        /// <summary>
        /// All three adjustments stay 0 and the name stays string.Empty. The caller's list is kept
        /// by reference, so later changes the caller makes to it still show through
        /// AppliedStatusEffects.
        /// </summary>
        public DirectActionData(List<IStatusEffect> appliedStatusEffects)
        {
            this.appliedStatusEffects = appliedStatusEffects;
        }

        public string DirectSourceName
        {
            get { return directSourceName; }
        }

        public int HealthAdjustment
        {
            get { return healthAdjustment; }
        }

        public int ArmorAdjustment
        {
            get { return armorAdjustment; }
        }

        public int BlockAdjustment
        {
            get { return blockAdjustment; }
        }

        public List<IStatusEffect> AppliedStatusEffects
        {
            // Each read copies the list, so callers cannot add or remove the stored effects, but
            // the effect objects themselves are shared.
            get { return new List<IStatusEffect>(appliedStatusEffects); }
        }
    }

    public class DirectAction : CombatAction
    {
        protected DirectActionData directActionData;
        protected ICombatObject    directTarget;


        public DirectAction(ICombatObject source, ICombatObject directTarget, DirectActionData directActionData, CombatPhase combatPhase)
        {
            this.source           = source;
            this.directTarget     = directTarget;
            this.directActionData = directActionData;
            this.combatPhase      = combatPhase;
        }

        public override CombatActionType ActionType
        {
            get { return CombatActionType.DirectAction; }
        }

        public override float DefaultDelayTime
        {
            // Gives 0.3 at Normal game speed and 0.1 for any other setting.
            get { return (PlayerSettings.GameSpeed == GameSpeed.Normal ? 0.3f : 0.1f); }
        }

        public ICombatObject DirectTarget
        {
            get { return directTarget; }
        }

        public override void Preresolve()
        {
        }

        /// ===========================================================================
        /// Resolves the Direct Action on the target
        /// ===========================================================================
        public override void Resolve()
        {
            // Reading AppliedStatusEffects here builds a throwaway copy only to take its Count.
            Debug.Log($"Resolving direct action against {directTarget.Name}: health {directActionData.HealthAdjustment} armor {directActionData.ArmorAdjustment}; status effects {directActionData.AppliedStatusEffects.Count}");

            directTarget.ResolveDirectCombatAction(source, directActionData);
        }
    }
}
