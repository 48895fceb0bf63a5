/*
 * Offensive board-square effect lasting duration turns. When spawned and on every tick it calls
 * the inherited Trigger. If CanTrigger allows, OnTrigger queues a Break status effect of strength
 * armorDecrease on the square's occupant. The status effect travels as a sourceless direct action
 * through CombatController, so it resolves only when the combat queue next runs.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects
{
    public class BreakTileEffect : TileEffect
    {
        protected int armorDecrease = 1;
        
        public BreakTileEffect(int armorDecrease, int duration, Sprite sprite)
        {
            this.armorDecrease = armorDecrease;

            life = duration;
            tileEffectID = TileEffectID.Break;
            tileEffectType = TileEffectType.Offensive;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        /// <summary>
        /// Appends the strength to the ID name, so armorDecrease 2 gives "Break2".
        /// </summary>
        public override string Name => string.Format("{0}{1}", tileEffectID, armorDecrease);
        public override string Description => string.Format("施加破甲{0}DEBUFF。", armorDecrease);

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
            // The status effect has a null source and a fixed 1 in its fourth argument.
            IStatusEffect statusEffect = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Break, armorDecrease, 1, StatusEffectID.None);
            CombatController.AddDirectAction(null, occupyingCombatObject, new DirectActionData(new System.Collections.Generic.List<IStatusEffect>() { statusEffect }));
        }

        protected override void OnDeath()
        {
        }
    }
}
