/*
 * Supportive tile effect lasting duration turns. On placement and on each tick it calls the
 * inherited Trigger. OnTrigger, if CanTrigger passes, queues a Hasten status effect carrying
 * movementIncrease for whatever occupies the square. The status effect is sent as a direct action
 * without a source, so it does not start combat and waits for the next queue run.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects
{
    public class HastenTileEffect : TileEffect
    {
        protected int movementIncrease = 1;
        
        public HastenTileEffect(int movementIncrease, int duration, Sprite sprite)
        {
            this.movementIncrease = movementIncrease;

            life = duration;
            tileEffectID = TileEffectID.Hasten;
            tileEffectType = TileEffectType.Supportive;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        /// <summary>
        /// The movement bonus is appended to the ID, so movementIncrease 1 yields "Hasten1".
        /// </summary>
        public override string Name => string.Format("{0}{1}", tileEffectID, movementIncrease);
        public override string Description => string.Format("施加加速{0}BUFF。", movementIncrease);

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
            // Null source with a fixed 1 in the fourth argument.
            IStatusEffect statusEffect = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Hasten, movementIncrease, 1, StatusEffectID.None);
            CombatController.AddDirectAction(null, occupyingCombatObject, new DirectActionData(new System.Collections.Generic.List<IStatusEffect>() { statusEffect }));
        }

        protected override void OnDeath()
        {
        }
    }
}
