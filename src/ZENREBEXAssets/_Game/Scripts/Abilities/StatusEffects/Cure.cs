/*
 * One-shot buff. When applied, it asks the target's status to remove effects with the chosen ID
 * and then removes itself, so it does not remain listed.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Cure : StatusEffect
    {
        protected StatusEffectID cureType;

        public Cure(ICombatObject source, StatusEffectID cureType) : base(source)
        {
            this.cureType = cureType;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Cure; } }

        public override StatusEffectType Type { get { return StatusEffectType.Buff; } }

        public override int Power { get { return 0; } }

        public override string Name { get { return string.Format("{0}{1}", ID, cureType); } }

        public override string Description { get { return string.Format("移除所有类型{0}的减益效果。", cureType); } }

        protected override void OnApply()
        {
            target.Status.RemoveStatusEffect(cureType);
            // This explicit removal is what makes the cure one-shot, since the call above targets
            // cureType rather than this instance.
            target.Status.RemoveStatusEffect(this);
        }
    }
}
