/*
 * Timed buff that grants immunity to one effect type. The constructor adds that type to the
 * immunities set and picks a matching icon. Applying it removes any existing effects of that type
 * from the target.
 */
using System;
using Selvefen.Animation;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.UI;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class Immune : StatusEffect
    {
        protected StatusEffectID immuneType;
        

        public Immune(ICombatObject source, StatusEffectID immuneType, int duration) : base(source)
        {
            this.immuneType = immuneType;
            life = duration;
            immunities.Add(immuneType);
            // Must come after immuneType is assigned, because GetImmuneSprite switches on that
            // field.
            sprite = GetImmuneSprite();
        }

        public override StatusEffectID ID { get { return StatusEffectID.Immune; } }

        public override StatusEffectType Type { get { return StatusEffectType.Buff; } }

        public override int Power { get { return 0; } }

        public override string Name { get { return string.Format("{0}{1}", ID, immuneType); } }

        public override string Description { get { return string.Format("移除所有类型{0}的减益效果，并对其免疫{1}。", immuneType, durationText); } }

        private Sprite GetImmuneSprite()
        {
            // Only Bleed, Fire and Poison have their own icons; any other type, such as Slow, gets
            // the generic Nullify icon.
            switch (immuneType)
            {
                case StatusEffectID.Bleed:
                    return IconManager.GetIcon(IconID.BleedNullify);
                case StatusEffectID.Fire:
                    return IconManager.GetIcon(IconID.FireNullify);
                case StatusEffectID.Poison:
                    return IconManager.GetIcon(IconID.PoisonNullify);
                default:
                    return IconManager.GetIcon(IconID.Nullify);
            }
        }

        protected override void OnApply()
        {
            // Uses the same ID-based removal as Cure, but this effect itself stays attached for
            // its life.
            target.Status.RemoveStatusEffect(immuneType);
        }
    }
}
