/*
 * Timed max-health debuff. Applying it passes healthMod unchanged to the target's
 * DirectHealthChange, and Power, the name and the description all show that same value.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Sicken : StatusEffect
    {
        public Sicken(ICombatObject source, int maxHealthReduction, int duration, Sprite sprite) : base(source)
        {
            life = duration;
            healthMod = maxHealthReduction;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Sicken; } }

        public override StatusEffectType Type { get { return StatusEffectType.Debuff; } }

        public override int Power { get { return healthMod; } }

        public override string Name { get { return string.Format("{0}{1}", ID, Power); } }

        public override string Description { get { return string.Format("减少 <color=red>最大生命值</color><color=#800000>{0}</color> {1}", healthMod, durationText); } }

        protected override void OnApply()
        {
            // The sign is taken as given: a maxHealthReduction of -2 sends -2 here and shows as
            // "Sicken-2".
            target.DirectHealthChange(healthMod);
        }
    }
}
