/*
 * Wound is a debuff that deals a fixed amount of damage to its target through CombatController
 * direct actions. OnApply deals the first hit right away. OnTick adds another hit only while life
 * is above 1. A wound lasting one turn removes itself right after that first hit.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Wound : StatusEffect
    {
        protected int damage = 1;

        public Wound(ICombatObject source, int damage, int duration, Sprite sprite) : base(source)
        {
            this.damage = damage;
            life = duration;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Wound; } }

        public override StatusEffectType Type { get { return StatusEffectType.Debuff; } }

        public override int Power { get { return damage; } }

        /// <summary>
        /// With damage 3, the name reads "Wound3".
        /// </summary>
        public override string Name { get { return string.Format("{0}{1}", ID, Power); } }

        public override string Description { get { return string.Format("每回合对目标造成 <color=#800000>{0}</color> 点伤害。持续{1}回合。", damage, durationText); } }

        protected override void OnApply()
        {
            // The damage is passed negated as the action's amount.
            CombatController.AddDirectAction(source, target, new DirectActionData(Name, -damage));  //造成伤害
            // With a duration of 1, the effect drops itself here, so it never reaches a tick.
            if (life <= 1)
                target.Status.RemoveStatusEffect(this);
        }

        protected override void OnTick()
        {
            if (life > 1)
                CombatController.AddDirectAction(source, target, new DirectActionData(Name, -damage));
        }
    }
}
