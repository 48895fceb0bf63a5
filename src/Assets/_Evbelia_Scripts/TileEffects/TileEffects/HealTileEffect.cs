/*
 * Supportive tile effect that lives for duration turns and calls the inherited Trigger both on
 * spawn and on every tick. OnTrigger, when CanTrigger allows, queues a Heal status effect of
 * strength heal on the occupant. It goes through CombatController as a direct action without a
 * source and resolves during the next combat run.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects
{
    public class HealTileEffect : TileEffect
    {
        protected int heal = 1;
        
        public HealTileEffect(int heal, int duration, Sprite sprite)
        {
            this.heal = heal;

            life = duration;
            tileEffectID = TileEffectID.Heal;
            tileEffectType = TileEffectType.Supportive;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        /// <summary>
        /// Heal amount appended to the ID, so heal 5 gives "Heal5".
        /// </summary>
        public override string Name => string.Format("{0}{1}", tileEffectID, heal);
        public override string Description => string.Format("施加治疗{0}BUFF。", heal);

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
            // Null source, and 1 passed as the fourth argument.
            IStatusEffect statusEffect = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Heal, heal, 1, StatusEffectID.None);
            CombatController.AddDirectAction(null, occupyingCombatObject, new DirectActionData(new System.Collections.Generic.List<IStatusEffect>() { statusEffect }));
        }

        protected override void OnDeath()
        {
        }
    }
}
