/*
 * One-shot buff that takes only a source and sets no duration, sprite or modifier. When applied,
 * it asks the target's status to drop all debuffs and then removes itself.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Remedy : StatusEffect
    {
        public Remedy(ICombatObject source) : base(source)
        { }

        public override StatusEffectID ID { get { return StatusEffectID.Remedy; } }

        public override StatusEffectType Type { get { return StatusEffectType.Buff; } }

        public override int Power { get { return 0; } }

        public override string Name { get { return string.Format("{0}", ID); } }

        public override string Description { get { return string.Format("移除所有减益效果。"); } }

        protected override void OnApply()
        {
            target.Status.RemoveAllDebuffs();
            // Without this call the remedy would stay in the target's status list after it has
            // done its work.
            target.Status.RemoveStatusEffect(this);
        }
    }
}
