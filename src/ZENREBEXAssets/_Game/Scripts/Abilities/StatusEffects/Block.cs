/*
 * Timed buff that stores the given amount as its block modifier, along with a sprite. It overrides
 * no apply, remove or expire hook. It reports the amount unchanged as Power, as the name suffix
 * ("Block2" for 2) and in the description.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Block : StatusEffect
    {

        public Block(ICombatObject source, int blockAmount, int duration, Sprite sprite) : base(source)
        {
            life = duration;
            blockMod = blockAmount;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Block; } }

        public override StatusEffectType Type { get { return StatusEffectType.Buff; } }

        public override int Power { get { return blockMod; } }

        public override string Name { get { return string.Format("{0}{1}", ID, blockMod); } }

        public override string Description { get { return string.Format("提升 <color=#808080ff>格挡</color> <color=#004d00>{0}</color> {1}。", blockMod, durationText); } }
    }
}
