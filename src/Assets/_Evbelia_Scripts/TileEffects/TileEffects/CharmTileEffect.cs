/*
 * Offensive tile effect with a life of duration turns. OnSpawned and OnTick both go through the
 * inherited Trigger, so placement and each later tick behave the same. OnTrigger, when CanTrigger
 * passes, queues a Charm status effect of the given power on the occupant as a direct action that
 * resolves on the next combat run.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects
{
    public class CharmTileEffect : TileEffect
    {
        protected int power = 1;
        
        public CharmTileEffect(int power, int duration, Sprite sprite)
        {
            this.power = power;

            life = duration;
            tileEffectID = TileEffectID.Charm;
            tileEffectType = TileEffectType.Offensive;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        /// <summary>
        /// Joins the ID and the power, so power 3 reads "Charm3".
        /// </summary>
        public override string Name => string.Format("{0}{1}", tileEffectID, power);
        public override string Description => string.Format("施加魅惑{0}DEBUFF。", power);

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
            // Both the status effect and the direct action are given a null source; the fourth
            // argument is 1.
            IStatusEffect statusEffect = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Charm, power, 1, StatusEffectID.None);
            CombatController.AddDirectAction(null, occupyingCombatObject, new DirectActionData(new System.Collections.Generic.List<IStatusEffect>() { statusEffect }));
        }

        protected override void OnDeath()
        {
        }
    }
}
