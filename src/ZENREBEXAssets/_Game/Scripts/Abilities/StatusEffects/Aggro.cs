/*
 * One-shot hidden buff. When applied, it raises the target unit's aggro by the given amount and
 * then removes itself from the target's status list, so it does not stay attached.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Aggro : StatusEffect
    {
        protected int aggroAmount;

        public Aggro(ICombatObject source, int aggroAmount) : base(source)
        {
            this.aggroAmount = aggroAmount;
            hidden = true;
        }

        public override StatusEffectID ID { get { return StatusEffectID.Aggro; } }

        public override StatusEffectType Type { get { return StatusEffectType.Buff; } }

        public override int Power { get { return aggroAmount; } }

        public override string Name { get { return string.Format("{0}{1}", ID, aggroAmount); } }

        public override string Description { get { return string.Format("提升 <color=#ffa500ff>仇恨</color> <color=#ffa500ff>{0}</color>。", aggroAmount); } }

        protected override void OnApply()
        {
            // Combat objects that are not units get no aggro change.
            IUnitScript unit = target as IUnitScript;

            if (unit != null)
            {
                unit.AdjustAggro(aggroAmount);
            }

            // Removal runs whether or not the target was a unit, so the effect is consumed on
            // every apply.
            target.Status.RemoveStatusEffect(this);
        }
    }
}
