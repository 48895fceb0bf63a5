/*
 * Timed debuff built on the block modifier. It overrides no apply, remove or expire hook, and only
 * reports the stored modifier with its sign flipped.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Charm : StatusEffect
    {
        public Charm(ICombatObject source, int blockAmount, int duration, Sprite sprite) : base(source)
        {
            life = duration;
            blockMod = blockAmount;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Charm; } }

        public override StatusEffectType Type { get { return StatusEffectType.Debuff; } }

        /// <summary>
        /// A blockAmount of -3 gives Power 3, the name "Charm3" and 3 in the description.
        /// </summary>
        public override int Power { get { return -blockMod; } }

        public override string Name { get { return string.Format("{0}{1}", ID, Power); } }

        public override string Description { get { return string.Format("减少 <color=#808080ff>障碍</color><color=#800000>{0}</color> {1}。", -blockMod, durationText); } }
    }
}
