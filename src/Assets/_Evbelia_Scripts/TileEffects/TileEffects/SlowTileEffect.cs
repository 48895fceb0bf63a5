/*
 * Offensive tile effect with a life of duration turns. On spawn and on every tick it calls the
 * inherited Trigger. OnTrigger, when CanTrigger passes, queues a Slow status effect carrying
 * movementReduction on the occupant as a sourceless direct action. The action waits in the combat
 * queue until the next run resolves it.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects
{
    public class SlowTileEffect : TileEffect
    {
        protected int movementReduction = 1;
        
        public SlowTileEffect(int movementReduction, int duration, Sprite sprite)
        {
            this.movementReduction = movementReduction;

            life = duration;
            tileEffectID = TileEffectID.Slow;
            tileEffectType = TileEffectType.Offensive;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        /// <summary>
        /// Appends the reduction to the ID, so movementReduction 1 gives "Slow1".
        /// </summary>
        public override string Name => string.Format("{0}{1}", tileEffectID, movementReduction);
        public override string Description => string.Format("施加迟缓{0}DEBUFF。", movementReduction);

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
            // Built with a null source and 1 as the fourth argument.
            IStatusEffect statusEffect = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Slow, movementReduction, 1, StatusEffectID.None);
            CombatController.AddDirectAction(null, occupyingCombatObject, new DirectActionData(new System.Collections.Generic.List<IStatusEffect>() { statusEffect }));
        }

        protected override void OnDeath()
        {
        }
    }
}
