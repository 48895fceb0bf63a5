/*
 * Supportive tile effect with no strength value, lasting duration turns. Both spawning and each
 * tick call the inherited Trigger. OnTrigger, when CanTrigger allows, queues a Remedy status
 * effect on the occupant as a sourceless direct action, which takes effect on the next combat run.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects
{
    public class RemedyTileEffect : TileEffect
    {
        public RemedyTileEffect(int duration, Sprite sprite)
        {
            life = duration;
            tileEffectID = TileEffectID.Remedy;
            tileEffectType = TileEffectType.Supportive;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        /// <summary>
        /// Has no value to append, so the name is the ID alone.
        /// </summary>
        public override string Name => string.Format("{0}", tileEffectID);
        public override string Description => string.Format("移除目标所有负面状态。");

        protected override void OnSpawned()
        {
            Trigger();
        }

        protected override void OnTick()
        {
            Trigger();
        }

        protected override void OnTrigger()
        {
            if (!CanTrigger())
            {
                return;
            }

            ICombatObject occupyingCombatObject = squareScript.OccupyingObject;
            // Passes 0 as the value because this effect carries no strength; the fourth argument
            // is 1.
            IStatusEffect statusEffect = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Remedy, 0, 1, StatusEffectID.None);
            CombatController.AddDirectAction(null, occupyingCombatObject, new DirectActionData(new System.Collections.Generic.List<IStatusEffect>() { statusEffect }));
        }

        protected override void OnDeath()
        {
        }
    }
}
