/*
 * Heal-over-time buff. It heals once as soon as it is applied, then keeps healing on ticks while
 * more than one turn of life remains. A one-turn heal removes itself right after its immediate
 * heal, so it never ticks.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Heal : StatusEffect
    {
        protected int healing = 1;

        public Heal(ICombatObject source, int healAmount, int duration, Sprite sprite) : base(source)
        {
            healing = healAmount;
            life = duration;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Heal; } }

        public override StatusEffectType Type { get { return StatusEffectType.Buff; } }

        public override int Power { get { return healing; } }

        public override string Name { get { return string.Format("{0}{1}", ID, healing); } }

        public override string Description { get { return string.Format("每回合恢复目标 <color=#004d00>{0}</color> 生命值。 持续 {1} 回合。", healing, durationText); } }

        protected override void OnApply()
        {
            CombatController.AddDirectAction(source, target, new DirectActionData(Name, healing));  //生命恢复
            // With duration 1 the target is healed exactly once, here, and the effect is removed
            // at once.
            if (life <= 1)
                target.Status.RemoveStatusEffect(this);
        }

        protected override void OnTick()
        {
            // The life check mirrors OnApply's removal rule, so the ticks continue the healing
            // only while more than one turn remains.
            if (life > 1)
                CombatController.AddDirectAction(source, target, new DirectActionData(Name, healing));
        }
    } 
}
