/*
 * Timed debuff that stores a movement modifier of -100 and a fixed power of 0, and overrides no
 * hooks. Its description tells the player that movement drops to 0 for the duration. Its name is
 * the bare ID with no number.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Stop : StatusEffect
    {
        public Stop(ICombatObject source, int duration, Sprite sprite) : base(source)
        {
            life = duration;
            moveMod = -100;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Stop; } }

        public override StatusEffectType Type { get { return StatusEffectType.Debuff; } }

        public override int Power { get { return 0; } }

        public override string Name { get { return string.Format("{0}", ID); } }

        public override string Description { get { return string.Format("<color=green>移动</color>降低至<color=#800000>0</color> {0}", durationText); } }
    }
}
