/*
 * Timed power debuff that stores the given reduction as its power modifier and overrides no hooks.
 * It reports the value unchanged, so a powerReduction of -2 gives Power -2 and the name
 * "Weaken-2".
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Weaken : StatusEffect
    {
        public Weaken(ICombatObject source, int powerReduction, int duration, Sprite sprite) : base(source)
        {
            life = duration;
            powerMod = powerReduction;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Weaken; } }

        public override StatusEffectType Type { get { return StatusEffectType.Debuff; } }

        public override int Power { get { return powerMod; } }

        public override string Name { get { return string.Format("{0}{1}", ID, Power); } }

        public override string Description { get { return string.Format("减少 <color=yellow>力量</color><color=#800000>{0}</color> {1}。", powerMod, durationText); } }
    }
}
