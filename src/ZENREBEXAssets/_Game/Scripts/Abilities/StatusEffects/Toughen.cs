/*
 * Timed max-health buff. Applying it passes healthMod to the target's DirectHealthChange, and the
 * same value appears as Power, the name suffix and the description figure.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Toughen : StatusEffect
    {
        public Toughen(ICombatObject source, int maxHealthIncrease, int duration, Sprite sprite) : base(source)
        {
            life = duration;
            healthMod = maxHealthIncrease;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Toughen; } }

        public override StatusEffectType Type { get { return StatusEffectType.Buff; } }

        public override int Power { get { return healthMod; } }

        public override string Name { get { return string.Format("{0}{1}", ID, healthMod); } }

        public override string Description { get { return string.Format("提升 <color=red>最大生命值</color><color=#004d00>{0}</color> {1}", healthMod, durationText); } }

        protected override void OnApply()
        {
            // With maxHealthIncrease 3, this sends +3 and the name reads "Toughen3". No remove or
            // expire hook is overridden here.
            target.DirectHealthChange(healthMod);
        }
    }
}
