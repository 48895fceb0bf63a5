/*
 * Timed movement debuff that stores the given value as its movement modifier and overrides no
 * hooks. It reports the modifier negated, so a movementBonus of -2 shows as Power 2, the name
 * "Slow2" and 2 in the description.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Slow : StatusEffect
    {
        public Slow(ICombatObject source, int movementBonus, int duration, Sprite sprite) : base(source)
        {
            life = duration;
            moveMod = movementBonus;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Slow; } }

        public override StatusEffectType Type { get { return StatusEffectType.Debuff; } }

        public override int Power { get { return -moveMod; } }

        public override string Name { get { return string.Format("{0}{1}", ID, Power); } }

        public override string Description { get { return string.Format("减少 <color=green>移动</color><color=#800000>{0}</color> {1}", -moveMod, durationText); } }
    }
}
