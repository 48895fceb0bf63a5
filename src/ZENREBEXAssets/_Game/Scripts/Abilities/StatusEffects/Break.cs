/*
 * Timed armor debuff. Applying it passes armorMod unchanged to the target's DirectArmorChange,
 * while Power, the name and the description show the value with its sign flipped.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Break : StatusEffect
    {
        public Break(ICombatObject source, int armorBonus, int duration, Sprite sprite) : base(source)
        {
            life = duration;
            armorMod = armorBonus;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Break; } }

        public override StatusEffectType Type { get { return StatusEffectType.Debuff; } }

        /// <summary>
        /// With armorBonus -2, Power is 2 and Name reads "Break2", while DirectArmorChange receives
        /// -2.
        /// </summary>
        public override int Power { get { return -armorMod; } }

        public override string Name { get { return string.Format("{0}{1}", ID, Power); } }

        public override string Description { get { return string.Format("减少 <color=#808080ff>最大护甲</color><color=#800000>{0}</color> {1}", -armorMod, durationText); } }

        protected override void OnApply()
        {
            target.DirectArmorChange(armorMod);
        }
    }
}
