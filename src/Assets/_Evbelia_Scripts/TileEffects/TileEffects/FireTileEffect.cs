/*
 * Offensive tile effect with a life of duration turns. Spawning and every tick both call the
 * inherited Trigger. OnTrigger then, when CanTrigger allows, queues a Fire status effect of
 * strength damage on the square's occupant. The effect reaches the occupant only as a sourceless
 * direct action, applied when CombatController next runs its queue.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects
{
    public class FireTileEffect : TileEffect
    {
        protected int damage = 1;
        
        public FireTileEffect(int damage, int duration, Sprite sprite)
        {
            this.damage = damage;

            life = duration;
            tileEffectID = TileEffectID.Fire;
            tileEffectType = TileEffectType.Offensive;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        /// <summary>
        /// ID plus damage, so damage 4 reads "Fire4".
        /// </summary>
        public override string Name => string.Format("{0}{1}", tileEffectID, damage);
        public override string Description => string.Format("施加燃烧{0}DEBUFF。", damage);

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
            // Built with a null source, the damage as its value and 1 as its fourth argument.
            IStatusEffect statusEffect = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Fire, damage, 1, StatusEffectID.None);
            CombatController.AddDirectAction(null, occupyingCombatObject, new DirectActionData(new System.Collections.Generic.List<IStatusEffect>() { statusEffect }));
        }

        protected override void OnDeath()
        {
        }
    }
}
