/*
 * Offensive tile effect lasting duration turns that calls the inherited Trigger on placement and
 * on every tick. OnTrigger, if CanTrigger permits, builds a Poison status effect with strength
 * damage and queues it on the occupant as a direct action. Queuing does not start combat, so the
 * poison lands when the queue next runs.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects
{
    public class PoisonTileEffect : TileEffect
    {
        protected int damage = 1;
        
        public PoisonTileEffect(int damage, int duration, Sprite sprite)
        {
            this.damage = damage;

            life = duration;
            tileEffectID = TileEffectID.Poison;
            tileEffectType = TileEffectType.Offensive;
            hasTickEffect = true;

            this.sprite = sprite;
        }

        /// <summary>
        /// ID then damage, so damage 2 gives "Poison2".
        /// </summary>
        public override string Name => string.Format("{0}{1}", tileEffectID, damage);
        public override string Description => string.Format("施加中毒{0}DEBUFF。", damage);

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
            // Null source, with 1 as the fourth argument.
            IStatusEffect poison = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Poison, damage, 1, StatusEffectID.None);
            CombatController.AddDirectAction(null, occupyingCombatObject, new DirectActionData(new System.Collections.Generic.List<IStatusEffect>() { poison }));
        }

        protected override void OnDeath()
        {
        }
    }
}
