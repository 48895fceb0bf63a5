/*
 * Timed buff that stores the given movement bonus as its movement modifier. It reports the value
 * unchanged as Power, in the name (for example "Hasten2") and in the description. No apply, remove
 * or expire hook is overridden.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Hasten : StatusEffect
    {
        public Hasten(ICombatObject source, int movementBonus, int duration, Sprite sprite) : base(source)
        {
            life = duration;
            moveMod = movementBonus;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Hasten; } }

        public override StatusEffectType Type { get { return StatusEffectType.Buff; } }

        public override int Power { get { return moveMod; } }

        public override string Name { get { return string.Format("{0}{1}", ID, moveMod); } }

        public override string Description { get { return string.Format("提升 <color=green>移动</color><color=#004d00>{0}</color> {1}", moveMod, durationText); } }
    }
}
