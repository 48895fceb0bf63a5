/*
 * Supportive tile effect that lasts duration turns and calls the inherited Trigger both when
 * spawned and on each tick. OnTrigger, if CanTrigger allows, queues a Shell status effect of
 * strength armorIncrease on the square's occupant. It is sent as a direct action with no source,
 * so it applies only when CombatController next runs its queue.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects
{
    public class ShellTileEffect : TileEffect
    {
        protected int armorIncrease = 1;
        
        public ShellTileEffect(int armorIncrease, int duration, Sprite sprite)
        {
            this.armorIncrease = armorIncrease;

            life = duration;
            tileEffectID = TileEffectID.Shell;
            tileEffectType = TileEffectType.Supportive;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        /// <summary>
        /// The armor bonus follows the ID, so armorIncrease 2 reads "Shell2".
        /// </summary>
        public override string Name => string.Format("{0}{1}", tileEffectID, armorIncrease);
        public override string Description => string.Format("施加坚壳{0}BUFF。", armorIncrease);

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
            // Null source and a fixed 1 in the fourth argument.
            IStatusEffect statusEffect = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Shell, armorIncrease, 1, StatusEffectID.None);
            CombatController.AddDirectAction(null, occupyingCombatObject, new DirectActionData(new System.Collections.Generic.List<IStatusEffect>() { statusEffect }));
        }

        protected override void OnDeath()
        {
        }
    }
}
