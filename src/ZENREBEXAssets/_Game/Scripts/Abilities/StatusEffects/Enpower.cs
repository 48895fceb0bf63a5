/*
 * Timed buff that stores the given increase as its power modifier. It reports the value unchanged
 * as Power, as the name suffix ("Enpower2" for 2) and in the description. No apply, remove or
 * expire hook is overridden, so it acts only through the stored modifier.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Enpower : StatusEffect
    {

        public Enpower(ICombatObject source, int powerIncrease, int duration, Sprite sprite) : base(source)
        {
            life = duration;
            powerMod = powerIncrease;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Enpower; } }

        public override StatusEffectType Type { get { return StatusEffectType.Buff; } }

        public override int Power { get { return powerMod; } }

        public override string Name { get { return string.Format("{0}{1}", ID, powerMod); } }

        public override string Description { get { return string.Format("提升 <color=yellow>力量</color><color=#004d00>{0}</color> {1}。", powerMod, durationText); } }
    }
}
