/*
 * Timed max-armor buff that changes the target's armor directly. armorMod is added on apply and
 * subtracted on both removal and expiry, so either ending path returns the armor by the same
 * amount.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Shell : StatusEffect
    {
        public Shell(ICombatObject source, int armorBonus, int duration, Sprite sprite) : base(source)
        {
            life = duration;
            armorMod = armorBonus;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Shell; } }

        public override StatusEffectType Type { get { return StatusEffectType.Buff; } }

        public override int Power { get { return armorMod; } }

        public override string Name { get { return string.Format("{0}{1}", ID, armorMod); } }

        public override string Description { get { return string.Format("提升 <color=#808080ff>最大护甲</color><color=#004d00>{0}</color> {1}", armorMod, durationText); } }

        protected override void OnApply()
        {
            target.DirectArmorChange(armorMod);
        }

        /// <summary>
        /// With armorMod 2, applying adds 2, and this hook or OnExpire takes the 2 back.
        /// </summary>
        protected override void OnRemove()
        {
            target.DirectArmorChange(-armorMod);
        }

        protected override void OnExpire()
        {
            target.DirectArmorChange(-armorMod);
        }
    }
}
