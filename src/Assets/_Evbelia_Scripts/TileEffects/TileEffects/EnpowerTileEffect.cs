/*
 * Supportive tile effect that lasts duration turns and reacts both when placed and on each tick by
 * calling the inherited Trigger. OnTrigger, if CanTrigger allows, queues an Enpower status effect
 * of strength power on the unit standing there. It does this through
 * CombatController.AddDirectAction, which only queues the status effect and leaves it to the next
 * combat run.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects
{
    public class EnpowerTileEffect : TileEffect
    {
        protected int power = 1;
        
        public EnpowerTileEffect(int power, int duration, Sprite sprite)
        {
            this.power = power;

            life = duration;
            tileEffectID = TileEffectID.Enpower;
            tileEffectType = TileEffectType.Supportive;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        /// <summary>
        /// ID followed by power, so power 2 gives "Enpower2".
        /// </summary>
        public override string Name => string.Format("{0}{1}", tileEffectID, power);
        public override string Description => string.Format("施加强化{0}BUFF。", power);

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
            // Null source and a fixed 1 as the fourth argument.
            IStatusEffect statusEffect = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Enpower, power, 1, StatusEffectID.None);
            CombatController.AddDirectAction(null, occupyingCombatObject, new DirectActionData(new System.Collections.Generic.List<IStatusEffect>() { statusEffect }));
        }

        protected override void OnDeath()
        {
        }
    }
}
