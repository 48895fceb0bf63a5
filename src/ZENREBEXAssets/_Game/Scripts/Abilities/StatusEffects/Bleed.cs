/*
 * Damage-over-time debuff that deals a fixed amount of damage to its host each time the host
 * moves, lasting for the given number of rounds.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Bleed : StatusEffect
    {
        protected int damage = 1;

        public Bleed(ICombatObject source, int damage, int duration, Sprite sprite) : base(source)
        {
            this.damage = damage;
            life = duration;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Bleed; } }

        public override StatusEffectType Type { get { return StatusEffectType.Debuff; } }

        public override int Power { get { return damage; } }

        public override string Name { get { return string.Format("{0}{1}", ID, damage); } }

        public override string Description { get { return string.Format("每次执行招式后对目标造成 <color=red>{0}</color> 点伤害。 持续{1}回合。", damage, durationText); } }

        protected override void OnHostMove(int distance)
        {
            // The distance moved is ignored. With damage 3, a move of any length queues the same
            // DirectActionData labelled "Bleed3" with -3, sent through the combat controller with
            // the original source.
            CombatController.AddDirectAction(source, target, new DirectActionData(Name, -damage)); //造成伤害
        }

    } 
}
