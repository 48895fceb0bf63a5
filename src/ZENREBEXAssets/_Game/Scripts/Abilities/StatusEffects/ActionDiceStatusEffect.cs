/*
 * Base for hidden, persistent state effects that push a dice face, chosen by each subclass, onto
 * the target's action dice. The effect has no source and zero life, and it is flagged for removal
 * at round end.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.SFX;
using SolroRel.Units;
using SolroRel.VFX;

namespace SolroRel.Abilities.StatusEffects
{
    public abstract class ActionDiceStatusEffect : StatusEffect
    {
        public ActionDiceStatusEffect() : base(null)
        {
            life = 0;
            persistent = true;
            hidden = true;
            removedOnRoundEnd = true;
        }

        public override StatusEffectType Type { get { return StatusEffectType.State; } }

        public abstract ActionDiceFace DiceFace { get; }

        protected override void OnApply()
        {
            // Skips reassignment when the target already shows that face, so applying it again
            // does nothing.
            if(target != null && target.AssignedDice != DiceFace)
            {
                target.AssignActionDice(DiceFace);
            }
        }
    }
}
