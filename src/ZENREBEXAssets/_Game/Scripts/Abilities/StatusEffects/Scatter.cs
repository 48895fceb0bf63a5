/*
 * Visible but muted state marker; its description says the unit is fleeing to the nearest party
 * leader. It sets no modifiers, has zero life, persists, has no tick effect and overrides no
 * hooks.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Scatter : StatusEffect
    {
        public Scatter(ICombatObject source, Sprite sprite) : base(source)
        {
            life = 0; //持续时间，默认0
            persistent = true;
            hidden = false;
            muted = true;
            // Unlike ActionDiceStatusEffect, this marker is kept when a round ends.
            removedOnRoundEnd = false;
            hasTickEffect = false;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Scatter; } }

        public override StatusEffectType Type { get { return StatusEffectType.State; } }

        public override int Power { get { return 0; } }

        public override string Name { get { return string.Format("{0}", ID); } }

        public override string Description { get { return string.Format("这单位正逃向最近的队伍领袖！"); } }
    }
}
